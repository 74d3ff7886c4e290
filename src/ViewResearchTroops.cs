/*
 * Shows the research center's troop list and, while a troop upgrade is running, a panel with its
 * remaining time and a finish-now button. OpenView stores the research center and plays the open
 * animation, and from then on OnUpdate calls RefreshView every tick, which rebuilds the list and
 * shows or hides the researching panel. Finish-now opens a crystal cost dialog whose price is
 * worked out from the remaining time, both while the dialog is open and again when the player
 * confirms.
 */
using UnityEngine;

[AddComponentMenu("UI/Views/ViewResearchTroops")]
class ViewResearchTroops : ViewBase {

    public PanelTroopReserachList troopReserachList;
    public ItemResearchingTroop researchingTroop;

    private BuildingResearchCenter _researchCenter;

    /// <summary>
    /// Passes FinishNow as the confirm action and RefreshFinishNowMsg as the refresh hook, so the
    /// price shown here is only the starting value and the dialog can update it as the remaining
    /// time drops.
    /// </summary>
    private void OnFinishNow(int idx)
    {
        float leftSeconds = _researchCenter.LeftTime;
        int costCrystal = ResourceManager.NeedCostCrystal2Speed(leftSeconds);
        MessageBoxManager.Instance.OpenMessageBoxCost(
            Localization.instance.Get("FINISH_UPGRADE_NOW"),
            Localization.instance.Get("ARE_YOU_SURE_FINISH_RESEARCH"),
            costCrystal + string.Empty,
            "Crystal",
            FinishNow,
            costCrystal,
            RefreshFinishNowMsg);
    }

    /// <summary>
    /// Recomputes the cost at confirm time instead of reusing the dialog's figure, so the charge
    /// matches the time left at that moment, then refreshes so the view reflects the sped-up
    /// research.
    /// </summary>
    private void FinishNow(int idx)
    {
        float leftSeconds = _researchCenter.LeftTime;
        int costCrystal = ResourceManager.NeedCostCrystal2Speed(leftSeconds);
        _researchCenter.SpeedResearch(leftSeconds, costCrystal);
        RefreshView();
    }

    private void RefreshFinishNowMsg(MessageBoxCost messageBox)
    {
        // The dialog may refresh before a research center is set; in that case its text is left
        // unchanged.
        if (_researchCenter != null)
        {
            float leftSeconds = _researchCenter.LeftTime;
            int costCrystal = ResourceManager.NeedCostCrystal2Speed(leftSeconds);
            messageBox.Refresh(Localization.instance.Get("FINISH_UPGRADE_NOW"),
                                  Localization.instance.Get("ARE_YOU_SURE_FINISH_UPGRADE"),
                                  costCrystal + string.Empty);
        }
    }

    public void OpenView(BuildingResearchCenter researchCenter)
    {
        _researchCenter = researchCenter;
        ActiveAnim(true);
    }

    public override void RefreshView()
    {
        base.RefreshView();

        if (_researchCenter == null)
        {
            return;
        }
        // Rebuilt on every refresh, so the list follows the player's data without any separate
        // change event.
        troopReserachList.RefreshItemsByData(Level.Instance.PlayerRole, _researchCenter);

		if (_researchCenter.IsUpgradingTroop())
		{
			// Activation changes only when the state differs, which avoids a SetActive call on
			// every per-frame refresh.
			if (!researchingTroop.gameObject.activeSelf)
			{
				NGUITools.SetActive(researchingTroop.gameObject, true);
			}
			ItemResearchingTroopData data = new ItemResearchingTroopData();
			data.troopType = _researchCenter.UpgradingTroopType;
			data.lv = _researchCenter.UpgradingTroopLv;
			data.time = _researchCenter.LeftTime;
			data.delFinishNow = OnFinishNow;
			researchingTroop.FillData(data);

            // Flags the anchor adjuster under the finish-now button to reposition after the data
            // is refilled.
            ItemPosAnchorAdjuster adjuster = researchingTroop.finishNow.GetComponentInChildren<ItemPosAnchorAdjuster>();
            if (adjuster != null)
            {
                adjuster.repositionNow = true;
            }
		}
		else
		{
			if (researchingTroop.gameObject.activeSelf)
			{
				NGUITools.SetActive(researchingTroop.gameObject, false);
			}
		}
    }

    /// <summary>
    /// Keeps the countdown current by rebuilding the whole view on each update once a research
    /// center is set.
    /// </summary>
    protected override void OnUpdate()
    {
        if (_researchCenter == null)
        {
            return;
        }
		RefreshView();
    }
}
