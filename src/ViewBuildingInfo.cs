/*
 * Shows details of one selected building: OpenView stores it and opens the view, and RefreshView
 * fills the rune info, attributes and animation, then picks one detail panel by building class.
 * Defense buildings, camps and alliance centres each get their own panel; anything else falls to
 * the generic one.
 */
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Views/ViewBuildingInfo")]
internal class ViewBuildingInfo : ViewBase
{
    public UILabel title;
    public PanelAttributeList attributeList;
    public ItemBuildingAnim buildingAnim;
    public UILabel buildingLv;

    public PanelBuildingInfoBase buildingInfo;
    public PanelMainBuildingInfo mainBuildingInfo;
    public PanelDefenseBuildingInfo defenseBuildingInfo;
    public PanelTroopBuildingInfo troopBuildingInfo;
    public PanelAllianceCenterBuildingInfo allianceCenterBuildingInfo;
    public ItemBuildingRuneInfo buildingRuneInfo;

    private BuildingBase _selbuilding;

    protected override void Init()
    {
        base.Init();
    }

    public void OpenView(BuildingBase selbuilding)
    {
        // Stored before ActiveAnim because ActiveAnim calls RefreshView, which reads this field.
        _selbuilding = selbuilding;
        ActiveAnim();
    }

    public override void RefreshView()
    {
        base.RefreshView();
        buildingRuneInfo.SetBuilding(_selbuilding);
        attributeList.RefreshItemsByData(_selbuilding);
        buildingAnim.RefreshData(_selbuilding.BuildingType, _selbuilding.BuildingLevel);
        // The level is shown in the title instead, so this label is cleared.
        buildingLv.text = string.Empty;

        BuildingDefenseBase buildingDefend = _selbuilding as BuildingDefenseBase;
        // The defense check runs first, so a defense building never reaches the later branches.
        if (buildingDefend != null)
        {
            defenseBuildingInfo.gameObject.SetActive(true);
            mainBuildingInfo.gameObject.SetActive(false);
            buildingInfo.gameObject.SetActive(false);
            troopBuildingInfo.gameObject.SetActive(false);
            allianceCenterBuildingInfo.gameObject.SetActive(false);
            defenseBuildingInfo.RefreshData(_selbuilding);
        }
        else if (_selbuilding is BuildingCamp)
        {
            defenseBuildingInfo.gameObject.SetActive(false);
            mainBuildingInfo.gameObject.SetActive(false);
            buildingInfo.gameObject.SetActive(false);
            allianceCenterBuildingInfo.gameObject.SetActive(false);
            troopBuildingInfo.gameObject.SetActive(true);
            troopBuildingInfo.RefreshData(_selbuilding);
        }
        else if (_selbuilding is BuildingAllianceCenter)
        {
            // An alliance centre forces a heartbeat refresh of network state before its panel is
            // filled.
            PlayerNetStateManager.ForceRefreshByHeartbeat();
            mainBuildingInfo.gameObject.SetActive(false);
            defenseBuildingInfo.gameObject.SetActive(false);
            buildingInfo.gameObject.SetActive(false);
            troopBuildingInfo.gameObject.SetActive(false);
            allianceCenterBuildingInfo.gameObject.SetActive(true);

            allianceCenterBuildingInfo.RefreshData(_selbuilding);
        }
        else
        {
            mainBuildingInfo.gameObject.SetActive(false);
            defenseBuildingInfo.gameObject.SetActive(false);
            buildingInfo.gameObject.SetActive(true);
            troopBuildingInfo.gameObject.SetActive(false);
            allianceCenterBuildingInfo.gameObject.SetActive(false);
            buildingInfo.RefreshData(_selbuilding);
        }

        // For a level 3 building this gives Name(Lv.3); the title uses BuildingLevelNoneZero,
        // while the animation gets BuildingLevel.
        title.text = string.Format("{0}(Lv.{1})", _selbuilding.BuildingName, _selbuilding.BuildingLevelNoneZero);
    }
}
