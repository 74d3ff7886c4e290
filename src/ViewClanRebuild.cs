/*
 * Offers a rebuild action for one building. OpenView stores the building and, unless it is already
 * upgrading, fills the button with the gold or mana cost picked by the building's cost type. A
 * click asks ResourceManager to charge that cost; its callback starts the upgrade and goes to the
 * main interface. With no idle worker, the worker-lack popup is shown first and its callback makes
 * the same charge.
 */
using System;
using UnityEngine;

/// <summary>
/// 联盟重建建筑
/// </summary>
class ViewClanRebuild : ViewBase {

    public ItemFuncToolBtn ButtonRebuild;

    /// <summary>
    /// Set by OpenView and read by every click handler, so OpenView must run before any click.
    /// </summary>
    private BuildingBase _selBuilding;


    void OnRebuild(int idx)
    {
        if (WorkerManage.Instance.IsHaveLeisureWorker)
        {
            Level.Instance.PlayerRole.ResourceManager.Cost(
                _selBuilding.CostType
                , _selBuilding.CostType == AutoGenerate.Type.CostType.Gold
                    ? _selBuilding.UpgradingCostGold
                    : _selBuilding.UpgradingCostMana, true, DelWorkerDoUpgrade);
        }
        else
        {
            //没有空闲的工人,气泡窗口提示
            WorkerManage.Instance.WorkerLackPopWindow(DelWorkerLackPopWindow);
        }
    }

    private void DelWorkerLackPopWindow()
    {
        Level.Instance.PlayerRole.ResourceManager.Cost(
            _selBuilding.CostType
            , _selBuilding.CostType == AutoGenerate.Type.CostType.Gold
                ? _selBuilding.UpgradingCostGold
                : _selBuilding.UpgradingCostMana, true, DelWorkerDoUpgrade);
    }

    private void DelWorkerDoUpgrade()
    {
        _selBuilding.UpgradeLevelUnsafe();
        UIManager.Instance.GotoView(typeof(ViewInterface),false);       //跳转至interface界面
    }
    
    public void OpenView(BuildingBase building)
    {
		ActiveAnim(true, false, false);
        _selBuilding = building;
        if (_selBuilding.IsUpgrading())
        {
            ButtonRebuild.gameObject.SetActive(false);  //如果当前建筑正在升级
            return;
        }
        ButtonRebuild.gameObject.SetActive(true);
        ItemFuncToolData data = new ItemFuncToolData();
        data.func = Localization.instance.Get("FUNC_REBUILD");
        data.icon = string.Empty;
        data.type = 2;
        if (_selBuilding.CostType == AutoGenerate.Type.CostType.Gold)
        {
            data.cost = _selBuilding.UpgradingCostGold;
            data.costIcon = "Gold";
        }
        else
        {
            data.cost = _selBuilding.UpgradingCostMana;
            data.costIcon = "Energy";
        }
        ButtonRebuild.FillData(data, OnRebuild);
        // Gold maps to the Gold icon and mana to Energy; funcName is cleared after FillData so the
        // button shows no function text.
        ButtonRebuild.funcName.text = string.Empty;
    }

    protected override void ReturnView(int idx)
    {
        UIManager.Instance.GotoView(typeof(ViewClanDetails), false);
    }
}
