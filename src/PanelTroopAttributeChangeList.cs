/*
 * Builds three progress bars for a troop type: training cost, HP and DPS. Each bar shows the
 * current level's value against the maximum level's value, plus the gain the next research level
 * would add. The list goes to the base grid refresh, which calls FillDataByItemData to push each
 * entry into the ItemProgressBar at the same index.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelTroopAttributeChangeList")]
class PanelTroopAttributeChangeList : PanelGrid
{
    #region Methods for PanelTroopAttributeChangeList

    public void RefreshItemsByData(int troopType, BuildingResearchCenter researchCenter)
    {
        List<ItemDataBase> data = new List<ItemDataBase>();
        TroopData maxData = researchCenter.Role.ResearchCenterManager.GetTroopData(troopType, researchCenter.Role.ResearchCenterManager.GetMaxLevel(troopType));
        TroopData curData = researchCenter.Role.ResearchCenterManager.GetTroopData(troopType);
        TroopData nextData = new TroopData();
        // GetNextLevelData fills nextData and returns false when there is no next level. In that
        // case every bar's plus value is zero.
        var isMax = !researchCenter.GetNextLevelData(troopType, nextData);

        ItemProcessBarData progressData = new ItemProcessBarData {spriteName = "Energy", lableText = Localization.instance.Get("TROOP_TRAINING_COST"), maxValue = maxData.TrainingCost, curValue = curData.TrainingCost};
        if (isMax)
        {
            progressData.plusValue = 0;
        }
        else
        {
            // Example: a current cost of 20 and a next-level cost of 25 give a plus value of 5. A
            // smaller next value gives a negative plus value, passed through unchanged.
            progressData.plusValue = nextData.TrainingCost - curData.TrainingCost;
        }
        data.Add(progressData);

        progressData = new ItemProcessBarData { spriteName = "Hp", lableText = Localization.instance.Get("UNIT_HP"), maxValue = maxData.Hp, curValue = curData.Hp};
        if (isMax)
        {
            progressData.plusValue = 0;
        }
        else
        {
            progressData.plusValue = nextData.Hp - curData.Hp;
        }
        data.Add(progressData);

        progressData = new ItemProcessBarData { spriteName = "Dps", lableText = Localization.instance.Get("UNIT_DPS"), maxValue = maxData.Dps, curValue = curData.Dps};
        if (isMax)
        {
            progressData.plusValue = 0;
        }
        else
        {
            progressData.plusValue = nextData.Dps - curData.Dps;
        }
        data.Add(progressData);

        RefreshItemsByData(data, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            // Entries that are not progress bar data, and slots whose button is not an
            // ItemProgressBar, are skipped. Entries line up with _buttons by index.
            ItemProcessBarData tData = data[i] as ItemProcessBarData;

            if (tData == null)
            {
                continue;
            }

            ItemProgressBar btn = _buttons[i] as ItemProgressBar;
            if (btn == null)
            {
                continue;
            }
            btn.Active();
            btn.FillData2(tData.lableText, tData.spriteName, tData.maxValue, tData.curValue, tData.plusValue, ItemProgressBar.ProgressType.Common, ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly, true);
        }
    }

    #endregion
}
