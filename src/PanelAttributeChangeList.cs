/*
 * Builds the rows of a building-info panel: one progress bar per attribute, showing the current
 * level's value, the value at the highest level and the gain the next level would bring.
 * RefreshItemsByData(BuildingBase) reads the building's numeric type, picks the matching subclass,
 * and reads its property rows for the current level, the next level and LevelMax. It fills one
 * ItemProcessBarData per attribute, always starting with hit points, and collects them in display
 * order. The list goes to the PanelGrid overload RefreshItemsByData(list, false). The override
 * FillDataByItemData is where each entry is written into the progress-bar widget at the same index
 * in _buttons.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// Unity lists this component under UI/Panels in the editor's Add Component menu.
/// </summary>
[AddComponentMenu("UI/Panels/PanelAttributeChangeList")]
class PanelAttributeChangeList : PanelGrid
{
    /// <summary>
    /// Has no construction logic; any setup belongs in Init rather than here.
    /// </summary>
    public PanelAttributeChangeList()
    {
    }

    /// <summary>
    /// Adds nothing of its own yet; panel-specific setup added later should come after base.Init()
    /// so the grid state from PanelGrid already exists.
    /// </summary>
    protected override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// The building's BuildingType value must match its runtime class. Each case casts with "as",
    /// so a mismatch gives null and the GetPropertyData call that follows throws
    /// NullReferenceException. A null building fails at the switch. Each case adds one to three
    /// bars; Main, GoldMine, ManaSource and Tower7 add three, and Shrine, Wall, WorkerShack,
    /// LuckyHouse and ResearchCenter add only hit points.
    /// </summary>
    public void RefreshItemsByData(BuildingBase building)
    {
        // List order is display order. FillDataByItemData pairs entry i with button i, so the
        // first row is always hit points.
        var items = new System.Collections.Generic.List<ItemDataBase>();
        // Created before the switch because every case fills this first object with hit-point
        // values. ItemProcessBarData is a reference type, since FillDataByItemData uses an "as"
        // cast on it. Each later row therefore needs a fresh instance; reusing this one after Add
        // would overwrite the row already in the list.
        var pitem = new ItemProcessBarData();
        // Sprite name and label are shared by every building's hit-point row, so they are set once
        // here instead of in each case.
        pitem.spriteName = "Hp";
        // The text is resolved through Localization at refresh time, so the shown label follows
        // whatever language is active when this runs.
        pitem.lableText = Localization.instance.Get("INFO_HP");

        // The stored type is numeric and is cast to the enum. A number with no matching case falls
        // to the default branch and throws.
        switch ((BuildingType) building.BuildingType)
        {
            case BuildingType.Main:
                // This three-lookup pattern repeats in every case: the current level,
                // BuildingLevel + 1, and LevelMax. The max row sets the bar's full length, and
                // next minus current gives the upgrade gain.
                var mainBuilding = building as BuildingMain;
                var mainCurrentData = mainBuilding.GetPropertyData(mainBuilding.BuildingLevel);
                var mainNextData = mainBuilding.GetPropertyData(mainBuilding.BuildingLevel + 1);
                var mainMaxData = mainBuilding.GetPropertyData(mainBuilding.LevelMax);

                // Worked example: max-level Hitpoints 2000, current 800 and next 950 give a bar of
                // 800 out of 2000 with a plus of 150.
                pitem.maxValue = mainMaxData.Hitpoints;
                pitem.curValue = mainCurrentData.Hitpoints;
                // The gain is a plain difference, so a next-level value below the current one
                // shows up as a negative plus value.
                pitem.plusValue = mainNextData.Hitpoints - mainCurrentData.Hitpoints;
                items.Add(pitem);

                // Second row for the main building: gold storage capacity, with the same
                // current/next/max pattern as hit points.
                pitem = new ItemProcessBarData();
                pitem.spriteName = "StoreGoldIcon";
                pitem.lableText = Localization.instance.Get("INFO_GOLD_CAPACITY");
                pitem.maxValue = mainMaxData.GoldCapacity;
                pitem.curValue = mainCurrentData.GoldCapacity;
                pitem.plusValue = mainNextData.GoldCapacity - mainCurrentData.GoldCapacity;
                items.Add(pitem);

                // Third row, for the energy store. It reads ManaCapacity but uses the ENERGY label
                // key and the StoreEnergyIcon sprite.
                pitem = new ItemProcessBarData();
                pitem.spriteName = "StoreEnergyIcon";
                pitem.lableText = Localization.instance.Get("INFO_ENERGY_CAPACITY");
                pitem.maxValue = mainMaxData.ManaCapacity;
                pitem.curValue = mainCurrentData.ManaCapacity;
                pitem.plusValue = mainNextData.ManaCapacity - mainCurrentData.ManaCapacity;
                items.Add(pitem);
                break;
            // The research center shows only the hit-point row.
            case BuildingType.ResearchCenter:
                var researchCenterBuilding = building as BuildingResearchCenter;
                var researchCurrentData = researchCenterBuilding.GetPropertyData(researchCenterBuilding.BuildingLevel);
                var researchNextData = researchCenterBuilding.GetPropertyData(researchCenterBuilding.BuildingLevel + 1);
                var researchMaxData = researchCenterBuilding.GetPropertyData(researchCenterBuilding.LevelMax);

                // Hit points are the only attribute read from the research center's property rows.
                pitem.maxValue = researchMaxData.Hitpoints;
                pitem.curValue = researchCurrentData.Hitpoints;
                pitem.plusValue = researchNextData.Hitpoints - researchCurrentData.Hitpoints;
                items.Add(pitem);
                break;
            // The alliance center adds a troop-capacity row after hit points.
            case BuildingType.AllianceCenter:
                var alliancenCenterBuilding = building as BuildingAllianceCenter;
                var allianceCurrentData = alliancenCenterBuilding.GetPropertyData(alliancenCenterBuilding.BuildingLevel);
                var allianceNextData = alliancenCenterBuilding.GetPropertyData(alliancenCenterBuilding.BuildingLevel + 1);
                var allianceMaxData = alliancenCenterBuilding.GetPropertyData(alliancenCenterBuilding.LevelMax);

                pitem.maxValue = allianceMaxData.Hitpoints;
                pitem.curValue = allianceCurrentData.Hitpoints;
                pitem.plusValue = allianceNextData.Hitpoints - allianceCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "TroopCapacityIcon";
                // Uses the INFO_TROOP_CAPACITY_TOTAL key, unlike the Camp row further down, which
                // uses INFO_TROOP_CAPACITY for the same TroopCapacity field.
                pitem.lableText = Localization.instance.Get("INFO_TROOP_CAPACITY_TOTAL");
                pitem.maxValue = allianceMaxData.TroopCapacity;
                pitem.curValue = allianceCurrentData.TroopCapacity;
                pitem.plusValue = allianceNextData.TroopCapacity - allianceCurrentData.TroopCapacity;
                items.Add(pitem);
                break;
            // The gold mine shows three rows: hit points, how much gold it holds, and how much it
            // produces.
            case BuildingType.GoldMine:
                var goldMineBuilding = building as BuildingGoldMine;
                var goldCurrentData = goldMineBuilding.GetPropertyData(goldMineBuilding.BuildingLevel);
                var goldNextData = goldMineBuilding.GetPropertyData(goldMineBuilding.BuildingLevel + 1);
                var goldMaxData = goldMineBuilding.GetPropertyData(goldMineBuilding.LevelMax);

                pitem.maxValue = goldMaxData.Hitpoints;
                pitem.curValue = goldCurrentData.Hitpoints;
                pitem.plusValue = goldNextData.Hitpoints - goldCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                // Same sprite and key as the main building's gold-capacity row, so the two rows
                // look identical apart from their numbers.
                pitem.spriteName = "StoreGoldIcon";
                pitem.lableText = Localization.instance.Get("INFO_GOLD_CAPACITY");
                pitem.maxValue = goldMaxData.GoldCapacity;
                pitem.curValue = goldCurrentData.GoldCapacity;
                pitem.plusValue = goldNextData.GoldCapacity - goldCurrentData.GoldCapacity;
                items.Add(pitem);

                // Production rate row. ResourcePerHour goes through the same current/next/max
                // arithmetic, e.g. 200 now, 260 next, 500 at max gives a plus of 60.
                pitem = new ItemProcessBarData();
                pitem.spriteName = "Gold";
                pitem.lableText = Localization.instance.Get("INFO_GOLD_SPEED");
                pitem.maxValue = goldMaxData.ResourcePerHour;
                pitem.curValue = goldCurrentData.ResourcePerHour;
                pitem.plusValue = goldNextData.ResourcePerHour - goldCurrentData.ResourcePerHour;
                items.Add(pitem);
                break;
            // The mana source mirrors the gold mine with the mana fields: hit points, ManaCapacity
            // and ResourcePerHour.
            case BuildingType.ManaSource:
                var manaSourceBuilding = building as BuildingManaSource;
                var manaCurrentData = manaSourceBuilding.GetPropertyData(manaSourceBuilding.BuildingLevel);
                var manaNextData = manaSourceBuilding.GetPropertyData(manaSourceBuilding.BuildingLevel + 1);
                var manaMaxData = manaSourceBuilding.GetPropertyData(manaSourceBuilding.LevelMax);

                pitem.maxValue = manaMaxData.Hitpoints;
                pitem.curValue = manaCurrentData.Hitpoints;
                pitem.plusValue = manaNextData.Hitpoints - manaCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "StoreEnergyIcon";
                pitem.lableText = Localization.instance.Get("INFO_ENERGY_CAPACITY");
                pitem.maxValue = manaMaxData.ManaCapacity;
                pitem.curValue = manaCurrentData.ManaCapacity;
                pitem.plusValue = manaNextData.ManaCapacity - manaCurrentData.ManaCapacity;
                items.Add(pitem);

                // Uses the "Energy" sprite, not the StoreEnergyIcon used for capacity, which
                // separates the rate row from the storage row.
                pitem = new ItemProcessBarData();
                pitem.spriteName = "Energy";
                pitem.lableText = Localization.instance.Get("INFO_ENERGY_SPEED");
                pitem.maxValue = manaMaxData.ResourcePerHour;
                pitem.curValue = manaCurrentData.ResourcePerHour;
                pitem.plusValue = manaNextData.ResourcePerHour - manaCurrentData.ResourcePerHour;
                items.Add(pitem);
                break;
            // Gold storage shows hit points and gold capacity, with the same keys and sprite as
            // the main building's gold row.
            case BuildingType.GoldStorage:
                var goldStorageBuilding = building as BuildingGoldStorage;
                var storageCurrentData = goldStorageBuilding.GetPropertyData(goldStorageBuilding.BuildingLevel);
                var storageNextData = goldStorageBuilding.GetPropertyData(goldStorageBuilding.BuildingLevel + 1);
                var storageMaxData = goldStorageBuilding.GetPropertyData(goldStorageBuilding.LevelMax);

                pitem.maxValue = storageMaxData.Hitpoints;
                pitem.curValue = storageCurrentData.Hitpoints;
                pitem.plusValue = storageNextData.Hitpoints - storageCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "StoreGoldIcon";
                pitem.lableText = Localization.instance.Get("INFO_GOLD_CAPACITY");
                pitem.maxValue = storageMaxData.GoldCapacity;
                pitem.curValue = storageCurrentData.GoldCapacity;
                pitem.plusValue = storageNextData.GoldCapacity - storageCurrentData.GoldCapacity;
                items.Add(pitem);
                break;
            // Mana storage pairs hit points with ManaCapacity, labelled as energy capacity.
            case BuildingType.ManaStorage:
                var manaStorageBuilding = building as BuildingManaStorage;
                var manaStorageCurrentData = manaStorageBuilding.GetPropertyData(manaStorageBuilding.BuildingLevel);
                var manaStorageNextData = manaStorageBuilding.GetPropertyData(manaStorageBuilding.BuildingLevel + 1);
                var manaStorageMaxData = manaStorageBuilding.GetPropertyData(manaStorageBuilding.LevelMax);

                pitem.maxValue = manaStorageMaxData.Hitpoints;
                pitem.curValue = manaStorageCurrentData.Hitpoints;
                pitem.plusValue = manaStorageNextData.Hitpoints - manaStorageCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "StoreEnergyIcon";
                pitem.lableText = Localization.instance.Get("INFO_ENERGY_CAPACITY");
                pitem.maxValue = manaStorageMaxData.ManaCapacity;
                pitem.curValue = manaStorageCurrentData.ManaCapacity;
                pitem.plusValue = manaStorageNextData.ManaCapacity - manaStorageCurrentData.ManaCapacity;
                items.Add(pitem);
                break;
            // The barracks adds a queue-length row after hit points.
            case BuildingType.Barracks:
                var barracksBuilding = building as BuildingBarracks;
                var barracksCurrentData = barracksBuilding.GetPropertyData(barracksBuilding.BuildingLevel);
                var barracksNextData    = barracksBuilding.GetPropertyData(barracksBuilding.BuildingLevel + 1);
                var barracksMaxData     = barracksBuilding.GetPropertyData(barracksBuilding.LevelMax);

                pitem.maxValue = barracksMaxData.Hitpoints;
                pitem.curValue = barracksCurrentData.Hitpoints;
                pitem.plusValue = barracksNextData.Hitpoints - barracksCurrentData.Hitpoints;
                items.Add(pitem);

                // The barracks queue row reuses the TroopCapacityIcon sprite.
                pitem = new ItemProcessBarData();
                pitem.spriteName = "TroopCapacityIcon";
                // The bar's full length comes from QueueLength at LevelMax.
                pitem.maxValue = barracksMaxData.QueueLength;
                // Fetches the row for the same BuildingLevel that barracksCurrentData already
                // holds, and reads QueueLength from it.
                pitem.curValue = barracksBuilding.GetPropertyData(barracksBuilding.BuildingLevel).QueueLength;
                pitem.plusValue = barracksNextData.QueueLength - barracksCurrentData.QueueLength;
                // Setting the label after the numbers has no effect on the outcome, because each
                // field of the row is independent.
                pitem.lableText = Localization.instance.Get("INFO_QUEUE_LENGTH");
                items.Add(pitem);
                break;
            // The camp shows hit points and the troops it can hold.
            case BuildingType.Camp:
                var campBuilding = building as BuildingCamp;
                var campCurrentData = campBuilding.GetPropertyData(campBuilding.BuildingLevel);
                var campNextData = campBuilding.GetPropertyData(campBuilding.BuildingLevel + 1);
                var campMaxData = campBuilding.GetPropertyData(campBuilding.LevelMax);

                pitem.maxValue = campMaxData.Hitpoints;
                pitem.curValue = campCurrentData.Hitpoints;
                pitem.plusValue = campNextData.Hitpoints - campCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "TroopCapacityIcon";
                // Key INFO_TROOP_CAPACITY, with the same TroopCapacity field that the alliance
                // center shows under its TOTAL key.
                pitem.lableText = Localization.instance.Get("INFO_TROOP_CAPACITY");
                pitem.maxValue = campMaxData.TroopCapacity;
                pitem.curValue = campCurrentData.TroopCapacity;
                pitem.plusValue = campNextData.TroopCapacity - campCurrentData.TroopCapacity;
                items.Add(pitem);
                break;
            // The shrine has only the hit-point row.
            case BuildingType.Shrine:
                var shrineBuilding = building as BuildingShrine;
                var shrineCurrentData = shrineBuilding.GetPropertyData(shrineBuilding.BuildingLevel);
                var shrineNextData = shrineBuilding.GetPropertyData(shrineBuilding.BuildingLevel + 1);
                var shrineMaxData = shrineBuilding.GetPropertyData(shrineBuilding.LevelMax);

                pitem.maxValue = shrineMaxData.Hitpoints;
                pitem.curValue = shrineCurrentData.Hitpoints;
                pitem.plusValue = shrineNextData.Hitpoints - shrineCurrentData.Hitpoints;
                items.Add(pitem);
                break;
            // The wall has only the hit-point row.
            case BuildingType.Wall:
                var wallBuilding = building as BuildingWall;
                var wallCurrentData = wallBuilding.GetPropertyData(wallBuilding.BuildingLevel);
                var wallNextData = wallBuilding.GetPropertyData(wallBuilding.BuildingLevel + 1);
                var wallMaxData = wallBuilding.GetPropertyData(wallBuilding.LevelMax);

                pitem.maxValue = wallMaxData.Hitpoints;
                pitem.curValue = wallCurrentData.Hitpoints;
                pitem.plusValue = wallNextData.Hitpoints - wallCurrentData.Hitpoints;
                items.Add(pitem);
                break;
            // Towers 1 through 6 share one layout: hit points, then damage per second under the
            // UNIT_DPS key and the "Dps" sprite.
            case BuildingType.Tower1:
                var tower1Building = building as BuildingTower1;
                var tower1CurrentData = tower1Building.GetPropertyData(tower1Building.BuildingLevel);
                var tower1NextData = tower1Building.GetPropertyData(tower1Building.BuildingLevel + 1);
                var tower1MaxData = tower1Building.GetPropertyData(tower1Building.LevelMax);

                pitem.maxValue = tower1MaxData.Hitpoints;
                pitem.curValue = tower1CurrentData.Hitpoints;
                pitem.plusValue = tower1NextData.Hitpoints - tower1CurrentData.Hitpoints;
                items.Add(pitem);

                // DPS row. For example, a current Dps of 30, next 36 and max 80 show 30 of 80 with
                // +6.
                pitem = new ItemProcessBarData();
                pitem.spriteName = "Dps";
                pitem.lableText = Localization.instance.Get("UNIT_DPS");
                pitem.maxValue = tower1MaxData.Dps;
                pitem.curValue = tower1CurrentData.Dps;
                pitem.plusValue = tower1NextData.Dps - tower1CurrentData.Dps;
                items.Add(pitem);
                break;
            // Same two-row layout as Tower1, reading from BuildingTower2's property rows.
            case BuildingType.Tower2:
                var tower2Building = building as BuildingTower2;
                var tower2CurrentData = tower2Building.GetPropertyData(tower2Building.BuildingLevel);
                var tower2NextData = tower2Building.GetPropertyData(tower2Building.BuildingLevel + 1);
                var tower2MaxData = tower2Building.GetPropertyData(tower2Building.LevelMax);

                pitem.maxValue = tower2MaxData.Hitpoints;
                pitem.curValue = tower2CurrentData.Hitpoints;
                pitem.plusValue = tower2NextData.Hitpoints - tower2CurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "Dps";
                pitem.lableText = Localization.instance.Get("UNIT_DPS");
                pitem.maxValue = tower2MaxData.Dps;
                pitem.curValue = tower2CurrentData.Dps;
                pitem.plusValue = tower2NextData.Dps - tower2CurrentData.Dps;
                items.Add(pitem);
                break;
            // Same two-row layout, for BuildingTower3.
            case BuildingType.Tower3:
                var tower3Building = building as BuildingTower3;
                var tower3CurrentData = tower3Building.GetPropertyData(tower3Building.BuildingLevel);
                var tower3NextData = tower3Building.GetPropertyData(tower3Building.BuildingLevel + 1);
                var tower3MaxData = tower3Building.GetPropertyData(tower3Building.LevelMax);

                pitem.maxValue = tower3MaxData.Hitpoints;
                pitem.curValue = tower3CurrentData.Hitpoints;
                pitem.plusValue = tower3NextData.Hitpoints - tower3CurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "Dps";
                pitem.lableText = Localization.instance.Get("UNIT_DPS");
                pitem.maxValue = tower3MaxData.Dps;
                pitem.curValue = tower3CurrentData.Dps;
                pitem.plusValue = tower3NextData.Dps - tower3CurrentData.Dps;
                items.Add(pitem);
                break;
            // Same two-row layout, for BuildingTower4.
            case BuildingType.Tower4:
                var tower4Building = building as BuildingTower4;
                var tower4CurrentData = tower4Building.GetPropertyData(tower4Building.BuildingLevel);
                var tower4NextData = tower4Building.GetPropertyData(tower4Building.BuildingLevel + 1);
                var tower4MaxData = tower4Building.GetPropertyData(tower4Building.LevelMax);

                pitem.maxValue = tower4MaxData.Hitpoints;
                pitem.curValue = tower4CurrentData.Hitpoints;
                pitem.plusValue = tower4NextData.Hitpoints - tower4CurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "Dps";
                pitem.lableText = Localization.instance.Get("UNIT_DPS");
                pitem.maxValue = tower4MaxData.Dps;
                pitem.curValue = tower4CurrentData.Dps;
                pitem.plusValue = tower4NextData.Dps - tower4CurrentData.Dps;
                items.Add(pitem);
                break;
            // Same two-row layout, for BuildingTower5.
            case BuildingType.Tower5:
                var tower5Building = building as BuildingTower5;
                var tower5CurrentData = tower5Building.GetPropertyData(tower5Building.BuildingLevel);
                var tower5NextData = tower5Building.GetPropertyData(tower5Building.BuildingLevel + 1);
                var tower5MaxData = tower5Building.GetPropertyData(tower5Building.LevelMax);

                pitem.maxValue = tower5MaxData.Hitpoints;
                pitem.curValue = tower5CurrentData.Hitpoints;
                pitem.plusValue = tower5NextData.Hitpoints - tower5CurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "Dps";
                pitem.lableText = Localization.instance.Get("UNIT_DPS");
                pitem.maxValue = tower5MaxData.Dps;
                pitem.curValue = tower5CurrentData.Dps;
                pitem.plusValue = tower5NextData.Dps - tower5CurrentData.Dps;
                items.Add(pitem);
                break;
            // Same two-row layout, for BuildingTower6.
            case BuildingType.Tower6:
                var tower6Building = building as BuildingTower6;
                var tower6CurrentData = tower6Building.GetPropertyData(tower6Building.BuildingLevel);
                var tower6NextData = tower6Building.GetPropertyData(tower6Building.BuildingLevel + 1);
                var tower6MaxData = tower6Building.GetPropertyData(tower6Building.LevelMax);

                pitem.maxValue = tower6MaxData.Hitpoints;
                pitem.curValue = tower6CurrentData.Hitpoints;
                pitem.plusValue = tower6NextData.Hitpoints - tower6CurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "Dps";
                pitem.lableText = Localization.instance.Get("UNIT_DPS");
                pitem.maxValue = tower6MaxData.Dps;
                pitem.curValue = tower6CurrentData.Dps;
                pitem.plusValue = tower6NextData.Dps - tower6CurrentData.Dps;
                items.Add(pitem);
                break;
            // Tower7 is the one tower with a third row: after hit points and DPS it shows
            // PauseTime.
            case BuildingType.Tower7:
                var tower7Building = building as BuildingTower7;
                var tower7CurrentData = tower7Building.GetPropertyData(tower7Building.BuildingLevel);
                var tower7NextData = tower7Building.GetPropertyData(tower7Building.BuildingLevel + 1);
                var tower7MaxData = tower7Building.GetPropertyData(tower7Building.LevelMax);

                pitem.maxValue = tower7MaxData.Hitpoints;
                pitem.curValue = tower7CurrentData.Hitpoints;
                pitem.plusValue = tower7NextData.Hitpoints - tower7CurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "Dps";
                pitem.lableText = Localization.instance.Get("UNIT_DPS");
                pitem.maxValue = tower7MaxData.Dps;
                pitem.curValue = tower7CurrentData.Dps;
                pitem.plusValue = tower7NextData.Dps - tower7CurrentData.Dps;
                items.Add(pitem);

                // PauseTime is shown under the FROZEN_TIME key with the "CD" sprite. Its gain is
                // next minus current, like every other row.
                pitem = new ItemProcessBarData();
                pitem.spriteName = "CD";
                pitem.lableText = Localization.instance.Get("FROZEN_TIME");
                pitem.maxValue = tower7MaxData.PauseTime;
                pitem.curValue = tower7CurrentData.PauseTime;
                pitem.plusValue = tower7NextData.PauseTime - tower7CurrentData.PauseTime;
                items.Add(pitem);
                break;
            // The four trap types share one layout: hit points, then AutoFillCountMax under the
            // INFO_REFILL key with the "ReFill" sprite.
            case BuildingType.Trap:
                var trapBuilding = building as BuildingTrap;
                var trapCurrentData = trapBuilding.GetPropertyData(trapBuilding.BuildingLevel);
                var trapNextData = trapBuilding.GetPropertyData(trapBuilding.BuildingLevel + 1);
                var trapMaxData = trapBuilding.GetPropertyData(trapBuilding.LevelMax);

                pitem.maxValue = trapMaxData.Hitpoints;
                pitem.curValue = trapCurrentData.Hitpoints;
                pitem.plusValue = trapNextData.Hitpoints - trapCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "ReFill";
                pitem.lableText = Localization.instance.Get("INFO_REFILL");
                // All three figures for the refill row, current, next and max, come from
                // AutoFillCountMax at different levels.
                pitem.maxValue = trapMaxData.AutoFillCountMax;
                pitem.curValue = trapCurrentData.AutoFillCountMax;
                pitem.plusValue = trapNextData.AutoFillCountMax - trapCurrentData.AutoFillCountMax;
                items.Add(pitem);
                break;
            // Same two rows as Trap, read from BuildingHeavyTrap.
            case BuildingType.HeavyTrap:
                var heavyTrapBuilding = building as BuildingHeavyTrap;

                var heavyTrapCurrentData = heavyTrapBuilding.GetPropertyData(heavyTrapBuilding.BuildingLevel);
                var heavyTrapNextData = heavyTrapBuilding.GetPropertyData(heavyTrapBuilding.BuildingLevel + 1);
                var heavyTrapMaxData = heavyTrapBuilding.GetPropertyData(heavyTrapBuilding.LevelMax);

                pitem.maxValue = heavyTrapMaxData.Hitpoints;
                pitem.curValue = heavyTrapCurrentData.Hitpoints;
                pitem.plusValue = heavyTrapNextData.Hitpoints - heavyTrapCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "ReFill";
                pitem.lableText = Localization.instance.Get("INFO_REFILL");
                pitem.maxValue = heavyTrapMaxData.AutoFillCountMax;
                pitem.curValue = heavyTrapCurrentData.AutoFillCountMax;
                pitem.plusValue = heavyTrapNextData.AutoFillCountMax - heavyTrapCurrentData.AutoFillCountMax;
                items.Add(pitem);
                break;
            
            // Same two rows as Trap, read from BuildingFogTrap.
            case BuildingType.FogTrap:
                var fogTrapBuilding = building as BuildingFogTrap;

                var fogTrapCurrentData = fogTrapBuilding.GetPropertyData(fogTrapBuilding.BuildingLevel);
                var fogTrapNextData = fogTrapBuilding.GetPropertyData(fogTrapBuilding.BuildingLevel + 1);
                var fogTrapMaxData = fogTrapBuilding.GetPropertyData(fogTrapBuilding.LevelMax);

                pitem.maxValue = fogTrapMaxData.Hitpoints;
                pitem.curValue = fogTrapCurrentData.Hitpoints;
                pitem.plusValue = fogTrapNextData.Hitpoints - fogTrapCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "ReFill";
                pitem.lableText = Localization.instance.Get("INFO_REFILL");
                pitem.maxValue = fogTrapMaxData.AutoFillCountMax;
                pitem.curValue = fogTrapCurrentData.AutoFillCountMax;
                pitem.plusValue = fogTrapNextData.AutoFillCountMax - fogTrapCurrentData.AutoFillCountMax;
                items.Add(pitem);
                break;
            // Same two rows as Trap, read from BuildingFrostTrap.
            case BuildingType.FrostTrap:
                var frostTrapBuilding = building as BuildingFrostTrap;

                var frostTrapCurrentData = frostTrapBuilding.GetPropertyData(frostTrapBuilding.BuildingLevel);
                var frostTrapNextData = frostTrapBuilding.GetPropertyData(frostTrapBuilding.BuildingLevel + 1);
                var frostTrapMaxData = frostTrapBuilding.GetPropertyData(frostTrapBuilding.LevelMax);

                pitem.maxValue = frostTrapMaxData.Hitpoints;
                pitem.curValue = frostTrapCurrentData.Hitpoints;
                pitem.plusValue = frostTrapNextData.Hitpoints - frostTrapCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "ReFill";
                pitem.lableText = Localization.instance.Get("INFO_REFILL");
                pitem.maxValue = frostTrapMaxData.AutoFillCountMax;
                pitem.curValue = frostTrapCurrentData.AutoFillCountMax;
                pitem.plusValue = frostTrapNextData.AutoFillCountMax - frostTrapCurrentData.AutoFillCountMax;
                items.Add(pitem);
                break;
            // The worker shack shows only hit points.
            case BuildingType.WorkerShack:
                var workerShackBuilding = building as BuildingWorkerShack;
                var workerShackCurrentData = workerShackBuilding.GetPropertyData(workerShackBuilding.BuildingLevel);
                var workerShackNextData = workerShackBuilding.GetPropertyData(workerShackBuilding.BuildingLevel + 1);
                var workerShackMaxData = workerShackBuilding.GetPropertyData(workerShackBuilding.LevelMax);

                pitem.maxValue = workerShackMaxData.Hitpoints;
                pitem.curValue = workerShackCurrentData.Hitpoints;
                pitem.plusValue = workerShackNextData.Hitpoints - workerShackCurrentData.Hitpoints;
                items.Add(pitem);
                break;
            // The arena adds a capacity row, read from its Capacity field, under the
            // INFO_ARENA_CAPACITY key with the "BattleSoul" sprite.
            case BuildingType.Arena:
                var arenaBuilding = building as BuildingArena;
                var arenaCurrentData = arenaBuilding.GetPropertyData(arenaBuilding.BuildingLevel);
                var arenaNextData = arenaBuilding.GetPropertyData(arenaBuilding.BuildingLevel + 1);
                var arenaMaxData = arenaBuilding.GetPropertyData(arenaBuilding.LevelMax);

                pitem.maxValue = arenaMaxData.Hitpoints;
                pitem.curValue = arenaCurrentData.Hitpoints;
                pitem.plusValue = arenaNextData.Hitpoints - arenaCurrentData.Hitpoints;
                items.Add(pitem);

                pitem = new ItemProcessBarData();
                pitem.spriteName = "BattleSoul";
                pitem.lableText = Localization.instance.Get("INFO_ARENA_CAPACITY");
                pitem.maxValue = arenaMaxData.Capacity;
                pitem.curValue = arenaCurrentData.Capacity;
                pitem.plusValue = arenaNextData.Capacity - arenaCurrentData.Capacity;
                items.Add(pitem);
                break;
            // The lucky house shows only hit points.
            case BuildingType.LuckyHouse:
                var luckyHouseBuilding = building as BuildingLuckyHouse;
                var luckyHouseCurrentData = luckyHouseBuilding.GetPropertyData(luckyHouseBuilding.BuildingLevel);
                var luckyHouseNextData = luckyHouseBuilding.GetPropertyData(luckyHouseBuilding.BuildingLevel + 1);
                var luckyHouseMaxData = luckyHouseBuilding.GetPropertyData(luckyHouseBuilding.LevelMax);

                pitem.maxValue = luckyHouseMaxData.Hitpoints;
                pitem.curValue = luckyHouseCurrentData.Hitpoints;
                pitem.plusValue = luckyHouseNextData.Hitpoints - luckyHouseCurrentData.Hitpoints;
                items.Add(pitem);
                break;
            // Any enum value without a case lands here, including a new BuildingType added later,
            // so each new type needs its own case or opening the panel throws.
            default:
                // Thrown with no message or parameter name, so the exception alone does not say
                // which type value was hit.
                throw new System.ArgumentOutOfRangeException();
        }

        // Hands the finished rows to PanelGrid's list overload with false as the second argument.
        // FillDataByItemData below is where those entries become visible bars.
        RefreshItemsByData(items, false);
    }

    /// <summary>
    /// Pairs data entry i with _buttons[i] by position, so _buttons must hold at least as many
    /// entries as data, at most three here, or the indexing fails. Buttons past data.Count are not
    /// touched by this method.
    /// </summary>
    protected override void FillDataByItemData(System.Collections.Generic.List<ItemDataBase> data)
    {
        // The index counts through data, not through the filled widgets, so a skipped entry still
        // uses up its button slot.
        for (var i = 0; i < data.Count; i++)
        {
            // Entries of another ItemDataBase subtype are skipped; their button stays in whatever
            // state it was in before.
            var itemData = data[i] as ItemProcessBarData;
            if (itemData == null) continue;

            // Only ItemProgressBar widgets can show this data, so a slot holding another widget
            // type is left as is.
            var item = _buttons[i] as ItemProgressBar;
            if (item == null) continue;

            // Activated before FillData2 so the bar is switched on when its text and values are
            // written.
            item.Active();
            // Passes label, sprite, max, current and plus in that order, taken unchanged from the
            // ItemProcessBarData built above. The progress type, the text-suffix format and the
            // trailing true are the same for every row.
            item.FillData2(itemData.lableText, itemData.spriteName, itemData.maxValue, itemData.curValue, itemData.plusValue, ItemProgressBar.ProgressType.Common, ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly, true);
        }
    }
    
}
