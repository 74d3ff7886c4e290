using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// Upgrade screen's info part for any building: what the next level costs and how long it takes,
/// both read from the building's table row of the next level, and the button that starts it.
/// </summary>
[AddComponentMenu("UI/Panels/PanelBuildingUpgradeInfoBase")]
class PanelBuildingUpgradeInfoBase : PanelBase
{
    public UILabel cost;
    public UISprite costIcon;
    public UILabel time;
    public ItemButton btnUpgrade;

    private BuildingBase _building;

    protected override void Init()
    {
        base.Init();
        btnUpgrade.SetBtnCallback(0, OnUpgrade);
    }

    public virtual void RefreshData(BuildingBase building)
    {
        _building = building;
        cost.text = (building.CostType == CostType.Gold ? building.UpgradingCostGold : building.UpgradingCostMana).ToString();
        costIcon.spriteName = ResourceManager.GetCostTypeIcon(building.CostType);
        time.text = TimerManager.SecondFormatToString(building.UpgradingTime, 2, false);
    }

    /// <summary>
    /// As the tool bar's Rebuild: paid and started with an idle builder, else the builder popup
    /// pays once one is freed.
    /// </summary>
    private void OnUpgrade(int idx)
    {
        if (WorkerManage.Instance.IsHaveLeisureWorker)
        {
            DoUpgrade();
        }
        else
        {
            WorkerManage.Instance.WorkerLackPopWindow(DoUpgrade);
        }
    }

    private void DoUpgrade()
    {
        Level.Instance.PlayerRole.ResourceManager.Cost(_building.CostType, _building.CostType == CostType.Gold ? _building.UpgradingCostGold : _building.UpgradingCostMana, true, OnUpgradePaid);
    }

    private void OnUpgradePaid()
    {
        _building.UpgradeLevelUnsafe();
        UIManager.Instance.GotoView(typeof(ViewInterface), false);
    }
}
