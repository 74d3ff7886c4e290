/*
 * Saves the gold and mana held by all defending buildings as totals in the save data of the map
 * being attacked. A later load spreads those totals back over the buildings in proportion to their
 * record values. Both methods do nothing when AttackMapID is negative, and loading also requires
 * that map to have been played.
 */
using UnityEngine;
using System.Collections.Generic;
public class StageBuildingRes
{
    private float Gole = 0;
    private float mana = 0;

    public void LoadBuildingRes()
    {
        if (LevelStageConfig.AttackMapID < 0)
            return;

        // If the map has not been played, the buildings keep their record values unchanged.
        if (!StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).IsPlay)
            return;

        List<BuildingBase> AllBuilding = new List<BuildingBase>();
        Level.Instance.DefendRole.GetAllBuilding(AllBuilding);

        float totalGold = 0;
        float totalMana = 0;
        foreach (BuildingBase item in AllBuilding)
        {
            // Negative values are set to zero in the record itself, so they neither lower the
            // totals nor receive a share.
            if (item.buildingRecord.gold <= 0)
                item.buildingRecord.gold = 0;
            totalGold += item.buildingRecord.gold;

            if (item.buildingRecord.mana <= 0)
                item.buildingRecord.mana = 0;
            totalMana += item.buildingRecord.mana;
        }

        foreach (BuildingBase item in AllBuilding)
        {
            // Each building gets a share of the saved total by weight: records of 100 and 300 with
            // 200 saved gold become 50 and 150. If every record is zero, all stay zero.
            if (item.buildingRecord.gold <= 0 || totalGold <= 0)
                item.buildingRecord.gold = 0;
            else
                item.buildingRecord.gold = item.buildingRecord.gold / totalGold * StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).Gole;

            if (item.buildingRecord.mana <= 0 || totalMana <= 0)
                item.buildingRecord.mana = 0;
            else
                item.buildingRecord.mana = item.buildingRecord.mana / totalMana * StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).Mana;
        }
    }


    public void SaveBuildingRes()
    {
        if (LevelStageConfig.AttackMapID < 0)
            return;

        Gole = 0;
        mana = 0;
        List<BuildingBase> AllBuilding = new List<BuildingBase>();
        Level.Instance.DefendRole.GetAllBuilding(AllBuilding);
        foreach (BuildingBase item in AllBuilding)
        {
            // Sums the current record values; right after a Load they add up to the saved totals
            // again.
            Gole += item.buildingRecord.gold;
            mana += item.buildingRecord.mana;
        }

        StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).Gole = Gole;
        StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).Mana = mana;
    }
}
