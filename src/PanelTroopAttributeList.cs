/*
 * Builds three progress bars for a troop type: training cost, HP and DPS. Each bar compares the
 * current research level's value with the maximum level's value. The list goes to the base grid
 * refresh, which fills the ItemProgressBar slots by index. For HP and DPS, the plus value is the
 * bonus from the player's currently active hero.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelTroopAttributeList")]
class PanelTroopAttributeList : PanelGrid
{
    #region Methods for PanelTroopAttributeList

    public void RefreshItemsByData(Role role, int troopType)
    {
        List<ItemDataBase> data = new List<ItemDataBase>();

        ItemProcessBarData powerData = new ItemProcessBarData();
        TroopData curData = role.ResearchCenterManager.GetTroopData(troopType);
        TroopData maxData = role.ResearchCenterManager.GetTroopData(troopType, role.ResearchCenterManager.GetMaxLevel(troopType));
       

        powerData.spriteName = "Energy";
        powerData.lableText = Localization.instance.Get("TROOP_TRAINING_COST");
        powerData.maxValue = maxData.TrainingCost;
        powerData.curValue = curData.TrainingCost;
        // Training cost never gets a plus value; it keeps the data object's default.
        data.Add(powerData);

        // When no hero matches the active hero name, HP and DPS keep their default plus value.
        HeroBase hero = HeroBase.GetHeroByName(Level.Instance.PlayerRole.currentActiveHeroName);

        powerData = new ItemProcessBarData();
        powerData.spriteName = "Hp";
        powerData.lableText = Localization.instance.Get("UNIT_HP");
        powerData.maxValue = maxData.Hp;
        powerData.curValue = curData.Hp;
        if (hero != null)
        {
            // The bonus is base HP times the equipment buff plus the rune manager's addition for
            // this troop type. For example, HP 100 with a buff of 0.1 gives 10 before the rune
            // term is added.
            powerData.plusValue = curData.Hp * hero.EquipmentPackage.AddLifeBuff + hero.runeManager.GetRuneAddedTroopHp(troopType, curData.Hp);
        }
        data.Add(powerData);

        powerData = new ItemProcessBarData();
        powerData.spriteName = "Dps";
        powerData.lableText = Localization.instance.Get("UNIT_DPS");
        powerData.maxValue = maxData.Dps;
        powerData.curValue = curData.Dps;
        if (hero != null)
        {
            powerData.plusValue = curData.Dps * hero.EquipmentPackage.AddDpsBuff + hero.runeManager.GetRuneAddedTroopDps(troopType, curData.Dps);
        }
        data.Add(powerData);

        RefreshItemsByData(data, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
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
