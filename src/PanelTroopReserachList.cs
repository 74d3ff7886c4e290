/*
 * Builds one research entry per troop type except workers. Each entry carries the current level,
 * the maximum level, the next research cost and, when blocked, which building level is missing.
 * The list goes to the base grid refresh, which fills each ItemTroopResearchButton by index. The
 * research center is stored and also handed to every entry.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelTroopReserachList")]
class PanelTroopReserachList : PanelGrid
{
    private BuildingResearchCenter _researchCenter;

    #region Methods for PanelTroopReserachList

    public void RefreshItemsByData(Role role, BuildingResearchCenter researchCenter)
    {
        _researchCenter = researchCenter;

        List<ItemDataBase> data = new List<ItemDataBase>();

        List<AllTroopSettingsProperty> allTroops = new List<AllTroopSettingsProperty>();
        role.GetSoldierInfos(allTroops);

        foreach (AllTroopSettingsProperty p in allTroops)
        {
            if (p.TroopName == TroopName.Worker)
            {
                continue;
            }

            ItemTroopResearchData tData = new ItemTroopResearchData();

            tData.troopType = (int)p.TroopName;
            TroopData data_0 = role.ResearchCenterManager.GetTroopData(tData.troopType);
            if (data_0 != null)
            {
                tData.level = data_0.Level;
            }
            TroopData data_1 = new TroopData();
            // Cost and requirements are set only when a next level exists; at the top level they
            // keep their defaults.
            if (researchCenter.GetNextLevelData(tData.troopType,data_1))
            {
                tData.cost = data_1.ResearchCost;             
                // The barracks requirement is checked first, against the role's highest level of
                // building type 8, and gives type 2. Only when that passes does a lab level
                // shortfall give type 1. Example: required 5 with highest level 4 gives type 2 and
                // required level 5.
                if (p.BarracksLevelRequired > role.GetHeightestBuildingLevel(8))
                {
                    tData.requiredHightLvBuildingType = 2;
                    tData.requiredLv = p.BarracksLevelRequired;
                }
                else if (data_1.LabLevelRequried > _researchCenter.BuildingLevel)
                {
                    tData.requiredHightLvBuildingType = 1;
                    tData.requiredLv = data_1.LabLevelRequried;
                }
            }
            // The maximum level is set for every troop, whether or not a next level exists.
            tData.maxLevel = researchCenter.MaxLevel(tData.troopType);

            //data B
            tData.icon = p.TroopName + "Icon";
            tData.costIcon = "Energy";

            //data C
            tData.researchCenter = _researchCenter;

            data.Add(tData);
        }

        RefreshItemsByData(data, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemTroopResearchButton btn = _buttons[i] as ItemTroopResearchButton;
            if (btn == null)
            {
                continue;
            }
            btn.FillData(data[i] as ItemTroopResearchData);
        }
    }

    #endregion
}
