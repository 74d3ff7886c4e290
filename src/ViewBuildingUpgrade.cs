/*
 * Previews what upgrading a building brings: RefreshView fills the attribute changes, then shows
 * the next level in the title and icon, the upgrade time, and one of four info panels chosen by
 * building type. OpenView stores the building before ActiveAnim, which calls RefreshView.
 */
using AutoGenerate.Type;
using UnityEngine;


[AddComponentMenu("UI/Views/ViewBuildingUpgrade")]
internal class ViewBuildingUpgrade : ViewBase
{
    public UILabel title;
    public UILabel buildingName;
    public ItemBuildingAnim buildingIcon;
    public UILabel updateTime;
    public PanelAttributeChangeList attributeList;

    public PanelBuildingUpgradeInfoBase buildingUpgradeInfoBase;
    public PanelMainBuildingUpgradeInfo mainBuildingUpgradeInfo;
    public PanelDefenseBuildingUpgradeInfo defenseBuildingUpgradeInfo;
    public PanelBarracksBuildingUpgradeInfo barracksBuildingUpgradeInfo;

    private BuildingBase _selBuilding;

    protected override void Init()
    {
        base.Init();
    }

    public void OpenView(BuildingBase selbuilding)
    {
        _selBuilding = selbuilding;
        ActiveAnim();
    }

    public override void RefreshView()
    {
        base.RefreshView();

        // Attribute changes are filled first, apart from the panel chosen below.
        attributeList.RefreshItemsByData(_selBuilding);

        // The title and icon show BuildingLevel + 1, so a level 4 building reads as the level 5
        // upgrade.
        title.text = Localization.instance.Get("UPGRADE_INFO") + Localization.instance.Get("HERO_LEVEL") + (_selBuilding.BuildingLevel + 1);
        buildingName.text = _selBuilding.BuildingName;
        buildingIcon.RefreshData(_selBuilding.BuildingType, _selBuilding.BuildingLevel + 1);
        updateTime.text = TimerManager.SecondFormatToString(_selBuilding.UpgradingTime, 2, false);

        // The int building type is cast to the generated BuildingType enum; each case turns on
        // exactly one of the four panels and refreshes only that one.
        switch ((BuildingType)_selBuilding.BuildingType)
        {
            case BuildingType.Main:
                {
                    NGUITools.SetActive(buildingUpgradeInfoBase.gameObject, false);
                    NGUITools.SetActive(mainBuildingUpgradeInfo.gameObject, true);
                    NGUITools.SetActive(defenseBuildingUpgradeInfo.gameObject, false);
                    NGUITools.SetActive(barracksBuildingUpgradeInfo.gameObject, false);

                    mainBuildingUpgradeInfo.RefreshData(_selBuilding);
                    break;
                }
            case BuildingType.Barracks:
                {
                    NGUITools.SetActive(buildingUpgradeInfoBase.gameObject, false);
                    NGUITools.SetActive(mainBuildingUpgradeInfo.gameObject, false);
                    NGUITools.SetActive(defenseBuildingUpgradeInfo.gameObject, false);
                    NGUITools.SetActive(barracksBuildingUpgradeInfo.gameObject, true);

                    barracksBuildingUpgradeInfo.RefreshData(_selBuilding);
                    break;
                }

            // All seven tower types and the four trap types share the defense panel.
            case BuildingType.Tower1:
            case BuildingType.Tower2:
            case BuildingType.Tower3:
            case BuildingType.Tower4:
            case BuildingType.Tower5:
            case BuildingType.Tower6:
            case BuildingType.Tower7:
            case BuildingType.Trap:
            case BuildingType.HeavyTrap:
            case BuildingType.FogTrap:
            case BuildingType.FrostTrap:
                {
                    NGUITools.SetActive(buildingUpgradeInfoBase.gameObject, false);
                    NGUITools.SetActive(mainBuildingUpgradeInfo.gameObject, false);
                    NGUITools.SetActive(defenseBuildingUpgradeInfo.gameObject, true);
                    NGUITools.SetActive(barracksBuildingUpgradeInfo.gameObject, false);

                    defenseBuildingUpgradeInfo.RefreshData(_selBuilding);
                    break;
                }
            // Any type without its own case uses the base upgrade panel.
            default:
                {
                    NGUITools.SetActive(buildingUpgradeInfoBase.gameObject, true);
                    NGUITools.SetActive(mainBuildingUpgradeInfo.gameObject, false);
                    NGUITools.SetActive(defenseBuildingUpgradeInfo.gameObject, false);
                    NGUITools.SetActive(barracksBuildingUpgradeInfo.gameObject, false);

                    buildingUpgradeInfoBase.RefreshData(_selBuilding);
                    break;
                }
        }
    }
}
