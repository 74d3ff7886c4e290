/*
 * Builds the rows of a building store grid and handles what happens when a row is picked.
 * RefreshItemsByData(int, int) makes rows from the player's building defines for one sort, adding
 * crystal "pay trap" rows after traps for sort 5. RefreshItemsByAdorning makes rows from the
 * decoration defines instead. Each row carries a delSelect callback (OnBuild, OnPayTrapBuild or
 * OnAdorningClicked) that checks the count limit, then places the item through
 * Level.Instance.gameScene and raises delOnBuild, or else shows a red screen message. Row i in
 * _datas is paired with _buttons[i], so the order of _datas must match the order of the buttons on
 * screen.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using AutoGenerate.Data;
using UnityEngine;



/// <summary>
/// Panel building store.
/// </summary>
[AddComponentMenu("UI/Panels/PanelBuildingStore")]
class PanelBuildingStore : PanelGrid
{
    public delegate void DelOnBuild();
    /// <summary>
    /// Raised after a building, pay trap or decoration has been placed from this panel, so the
    /// owner can react (for example by closing the store).
    /// </summary>
    public DelOnBuild delOnBuild;
    /// <summary>
    /// The rows on screen, filled by whichever refresh method ran last. FillDataByItemData and
    /// GetCurrentFocusBuildingBtn rely on _datas[i] and _buttons[i] being the same row.
    /// </summary>
    private readonly List<ItemDataBase> _datas = new List<ItemDataBase>();
    /// <summary>
    /// Cached building defines for _buildingSort. The list is reloaded only when it is empty or
    /// when a different sort is asked for.
    /// </summary>
    private readonly List<BuildingDefines> _buildingDefineList = new List<BuildingDefines>();
    private int _buildingSort = 0;

    public static readonly AdorningType[] AdorningTypesDefine = Enum.GetValues(typeof(AdorningType)) as AdorningType[];
 
    /// <summary>
    /// Set to false by the building refresh and to true by the decoration refresh, so it records
    /// which kind of list was built last.
    /// </summary>
    bool displayAdorning = false;

    /// <summary>
    /// Rebuilds the rows for one building sort and hands them to the grid. If jumpedType is above 0
    /// and matches a row's building type, that row's index goes to jumpToItemNow. If nothing
    /// matches, jumpToItemNow keeps its old value.
    /// </summary>
    public void RefreshItemsByData(int buildingSort, int jumpedType = -1)
    {
        displayAdorning = false;
        // The lookup runs only on the first use or when the sort changes. Calling with the same
        // sort again reuses the cached defines and only recomputes counts, costs and
        // affordability.
        if (_buildingDefineList.Count == 0 ||  _buildingSort != buildingSort)
        {
            Level.Instance.PlayerRole.GetBuildingDefineListBySortType(buildingSort, _buildingDefineList);
        }
        _buildingSort = buildingSort;
        _datas.Clear();
        for (int index = 0; index < _buildingDefineList.Count; ++index)
        {
            var buildingDefine = _buildingDefineList[index];
            var buildingType = buildingDefine.BuildingType;
            // Tower6 defines are never listed, whatever the sort.
            if (buildingType == AutoGenerate.Type.BuildingType.Tower6)
                continue;
            
            ItemBuildingData data = new ItemBuildingData();
            _datas.Add(data);
            data.dataType = ItemBuildingData.DataType.NormalBuilding;
            // The enum name is the icon name and the base of the localization keys "<Type>_Name"
            // and "<Type>_INFO".
            data.icon = buildingType.ToString();
            data.buildingName = Localization.instance.Get(buildingType.ToString() + "_Name");
            data.buildingType = (int)buildingType;
            data.cost = buildingDefine.BuildingCost;
            data.additionalEff = string.Empty;
            if (buildingType == AutoGenerate.Type.BuildingType.WorkerShack)
            {
                // The worker shack's price comes from WorkerManage rather than the define, so the
                // shown cost follows the number of shacks already owned.
                data.cost = WorkerManage.Instance.GetNextWorkerShackCost();
            }
            // Affordability is checked against the define's CostType and BuildingCost.
            data.bCanCost = Level.Instance.PlayerRole.ResourceManager.CanBuy(buildingDefine.CostType, buildingDefine.BuildingCost) ;
            data.costIcon = ResourceManager.GetCostTypeIcon(buildingDefine.CostType);
            data.costTime = buildingDefine.BuildingTime;
            data.buildingNum = Level.Instance.PlayerRole.GetBuildingNumber(data.buildingType);
            // The second argument 0 is the same value OnBuild passes for its first check, so the
            // shown limit matches the one used to allow a build.
            data.limitNum = BuildingFactory.LimitNum(data.buildingType, 0);
            data.delSelect = OnBuild;
            data.details = Localization.instance.Get(buildingType.ToString() + "_INFO");
        }
        // Pay trap rows are added only for sort 5. Other sorts show only normal rows.
        if(buildingSort == 5)
        {
            AddPayTrapData(_datas);
        }
        // The grid is filled only after every row, pay trap rows included, is in _datas, so the
        // button indices line up with the final list.
        RefreshItemsByData(_datas, false);

        // The jump index is taken from _datas, so it matches the displayed rows even when Tower6
        // entries are skipped or pay-trap entries are inserted.
        if(jumpedType > 0)
        {
            for (int index = 0; index < _datas.Count; ++index)
            {
                var itemData = _datas[index] as ItemBuildingData;
                if (itemData != null && jumpedType == itemData.buildingType)
                {
                    jumpToItemNow = index;
                    break;
                }
            }
        }
    }
    ViewStoreBuilding view;
    int _willBoughtType;

    /// <summary>
    /// Row callback for decorations. type is an AdorningType value. A GuildFlag needs an alliance
    /// center of level 1 or more. Any decoration can be placed only while the owned count is below
    /// the define's Limit. For example, with Limit 3 an owned count of 2 places one, and a count of
    /// 3 shows the limit message.
    /// </summary>
    void OnAdorningClicked(int type)
    {
        QuestGotoHelp.HideArrow();
        int num = Level.Instance.PlayerRole.AdorningManager.GetAdorningNumber(type);
        AdorningDefines adorningDefine = Level.Instance.PlayerRole.AdorningManager.GetAdorningDefines(type);
        if (type == (int)AutoGenerate.Type.AdorningType.GuildFlag)
        {
            BuildingAllianceCenter allianceCenter = Level.Instance.PlayerRole.AllianceCenter;
            if (allianceCenter == null || allianceCenter.BuildingLevel < 1)
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("GUILDFLAG_REQUIREMENT"), LeTextAnimatorManager.Red);
                return;
            }

        }
        if (num < adorningDefine.Limit)
        {
            // OnAdorningBought reads _willBoughtType, so it must be set before that call.
            _willBoughtType = type;
            OnAdorningBought();
        }
        else
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_BULIDING_LIMIT_REACHED"), LeTextAnimatorManager.Red);
        }

    }

    /// <summary>
    /// The four trap types that get an extra pay trap row in AddPayTrapData.
    /// </summary>
    protected static bool IsTrap(BuildingType buildType)
    {
        // 冰塔，迷雾塔，普通陷阱，重型陷阱1个
        return (buildType == AutoGenerate.Type.BuildingType.FrostTrap
          || buildType == AutoGenerate.Type.BuildingType.FogTrap
          || buildType == AutoGenerate.Type.BuildingType.Trap
          || buildType == AutoGenerate.Type.BuildingType.HeavyTrap);
    }

    /// <summary>
    /// Returns AutoFillCountMax from the property row with key 1 for the given trap type. Any other
    /// type logs an error and returns 0.
    /// </summary>
    protected static int GetPayTrapFillCount(BuildingType buildType)
    {
        switch(buildType)
        {
            case BuildingType.FrostTrap:
            {
                    FrostTrapProperty frostTrapProperty = CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(1);
                    return frostTrapProperty.AutoFillCountMax;
                }
            case BuildingType.FogTrap:
            {
                    FogTrapProperty fogTrapProperty = CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(1);
                    return fogTrapProperty.AutoFillCountMax;
                }
            case BuildingType.Trap:
                {
                    TrapProperty trapProperty = CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(1);
                    return trapProperty.AutoFillCountMax;
                }
            case BuildingType.HeavyTrap:
                {
                    HeavyTrapProperty heavyTrapProperty = CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(1);
                    return heavyTrapProperty.AutoFillCountMax;
                }
            default:
                UnityEngine.Debug.LogError("the building type is wrong" +  buildType);
                return 0;
        }
    }


    /// <summary>
    /// Full price of a pay trap: AutoFillCountMax times FillOneCost from the key-1 property row.
    /// For example, 10 fills at 5 each gives 50. Types other than the four traps log an error and
    /// give 0.
    /// </summary>
    protected static int GetPayTrapTotalPrice(BuildingType buildType)
    {
        switch (buildType)
        {
            case BuildingType.FrostTrap:
                FrostTrapProperty frostTrapProperty = CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(1);
                return frostTrapProperty.AutoFillCountMax* frostTrapProperty.FillOneCost;
            case BuildingType.FogTrap:
                FogTrapProperty fogTrapProperty = CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(1);
                return fogTrapProperty.AutoFillCountMax* fogTrapProperty.FillOneCost;
            case BuildingType.Trap:
                TrapProperty trapProperty = CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(1);
                return trapProperty.AutoFillCountMax* trapProperty.FillOneCost;
            case BuildingType.HeavyTrap:
                HeavyTrapProperty heavyTrapProperty = CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(1);
                return heavyTrapProperty.AutoFillCountMax* heavyTrapProperty.FillOneCost;
            default:
                UnityEngine.Debug.LogError("the building type is wrong" + buildType);
                return 0;
        }
    }

    /// <summary>
    /// Inserts a PayTrap row right after each normal trap row. For example, [Wall, Trap, Tower1]
    /// becomes [Wall, Trap, Trap (pay), Tower1]. Because the insert uses ++index, the loop moves
    /// past the new row and never visits it again.
    /// </summary>
    protected void AddPayTrapData(List<ItemDataBase> dataList)
    {
        for (int index = 0; index < dataList.Count; ++index)
        {
            ItemBuildingData data = dataList[index] as ItemBuildingData;
            if (data != null && data.IsNormalBuilding && IsTrap((BuildingType)data.buildingType))
            {
                ItemBuildingData data2 = new ItemBuildingData();
                // The pay trap row takes the next slot, so it sits directly under its normal trap
                // row in the grid.
                dataList.Insert(++index, data2);
                data2.dataType = ItemBuildingData.DataType.PayTrap;
                data2.icon = data.icon;
                data2.buildingName = data.buildingName + Localization.instance.Get("TRAP_FILLED");
                data2.buildingType = data.buildingType;
                data2.cost = GetPayTrapTotalPrice((BuildingType)data.buildingType);
                // The normal trap row gets its own "TRAP_ONCE" note only when a pay trap row is
                // added after it.
                data.additionalEff =   Localization.instance.Get("TRAP_ONCE");
                data2.additionalEff = string.Format (Localization.instance.Get("TRAP_AUTO"),GetPayTrapFillCount((BuildingType)data.buildingType));
                // Pay traps are always priced in Crystal, whatever cost type the normal trap uses,
                // and their build time is shown as 0.
                data2.bCanCost = Level.Instance.PlayerRole.ResourceManager.CanBuy(CostType.Crystal, data2.cost);
                data2.costIcon = "Crystal";
                data2.costTime = 0;
                // The pay trap row shares the building type, count and limit of its normal row,
                // because both place the same building.
                data2.buildingNum = Level.Instance.PlayerRole.GetBuildingNumber(data2.buildingType);
                data2.limitNum = BuildingFactory.LimitNum(data2.buildingType, 0);;
                data2.delSelect = OnPayTrapBuild;
                data2.details = data.details;
            }
        }
    }

    /// <summary>
    /// Row callback for pay traps. idx is used as a building type here. Under the limit, it places
    /// the trap directly and marks it bBoughtByCrystal. It does not set _willBoughtType or use the
    /// event-controlled position. At or over the limit, it gives the same messages as OnBuild.
    /// </summary>
    void OnPayTrapBuild(int idx)
    {
        int currentNum = Level.Instance.PlayerRole.GetBuildingNumber(idx);
        int limitNum = BuildingFactory.LimitNum(idx, 0);;
        if (currentNum < limitNum)
        {
            // bBoughtByCrystal is set on the instance that BuildABuilding returns, right after it
            // is placed.
            var buildingTrap = Level.Instance.gameScene.BuildABuilding(idx);
            buildingTrap.bBoughtByCrystal = true;
            if (delOnBuild != null)
            {
                delOnBuild();
            }
        }
        else
        {
            // Without a main building there are no levels to compare, so only the generic limit
            // message is shown.
            if (Level.Instance.PlayerRole.BuildingMain == null)
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_BULIDING_LIMIT_REACHED"), LeTextAnimatorManager.Red);
                return;
            }
            var mainLevel =  Level.Instance.PlayerRole.BuildingMain.BuildingLevel;
            var mainLevelMax = Level.Instance.PlayerRole.BuildingMain.LevelMax;
            var limitNumMax = BuildingFactory.LimitNum(idx, mainLevelMax);
            // This branch runs only if the limit at the highest main level would allow another
            // trap. Otherwise no upgrade helps.
            if (currentNum < limitNumMax)
            {
                // Searches for the lowest main level above the current one whose limit is above
                // the count. For example, with main level 3, count 2 and limits 2 at level 4 and 3
                // at level 5, the message names level 5. The loop stops by level mainLevelMax at
                // the latest, because the check above already passed there.
                var limitNumMainLevel = mainLevel + 1;
                for (; limitNumMainLevel <= mainLevelMax; ++limitNumMainLevel)// do not need to check the mainLevelMax existent
                {
                    limitNum = BuildingFactory.LimitNum(idx, limitNumMainLevel);
                    if (currentNum < limitNum)
                    {
                        break;
                    }
                }
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", UtilityEx.TranTextBySymbol(Localization.instance.Get("MESSAGE_UPGRADE_TO_BUILD_MORE"), "&l&", limitNumMainLevel.ToString()), LeTextAnimatorManager.Red);
            }
            else
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_BULIDING_LIMIT_REACHED"), LeTextAnimatorManager.Red);
            }
        }
    }

    //隐藏部分装饰建筑
    private bool IsAdoringHidden(AdorningType type)
    {        
        // Decorations are hidden only under the GarleZa event menu version. Under every other
        // version, all of them are listed.
        if(ConfigManager.Instance.EventMenuVersionTag != ConfigManager.EventMenuVersion.GarleZa)
        {
            return false;
        }

        // Under GarleZa, these nine decoration types are hidden. Every other type is still listed.
        if (type == AdorningType.HunterMonument || type == AdorningType.NinjaMonument ||
            type == AdorningType.MageMonument || type == AdorningType.PriestMonument ||
            type == AdorningType.SwordmanMonument || type == AdorningType.WizzardMonument ||
            type == AdorningType.GuildFlag || type == AdorningType.HordeTotem ||
            type == AdorningType.AllianceTotem)
        {
            return true;
        }
        return false;    
    }
    
    /// <summary>
    /// Rebuilds the rows from every decoration define, sorts them by StoreOrder and fills the grid.
    /// WizzardMonument is always left out, and other types are left out when IsAdoringHidden says
    /// so. If jumpedType is above 0, jumpToItemNow is set to the matching row's index, or to -1
    /// when nothing matches.
    /// </summary>
    public void RefreshItemsByAdorning(int jumpedType = -1)
    {
        _datas.Clear();
        displayAdorning = true;
        foreach (var temp in CharacterDefineData.Instance.Manager.AdorningDefinesData.AdorningDefinesList)
        {
            if (temp.AdorningType == AdorningType.WizzardMonument)
                continue;
            if (IsAdoringHidden(temp.AdorningType))
            {
                continue;
            }
            ItemBuildingData itemBuildingData = new ItemBuildingData();
            // Decoration keys are built from TextID with the suffixes "_NAME" and "_INFO", not
            // from the enum name as building rows are.
            itemBuildingData.buildingName = Localization.instance.Get(temp.TextID + "_NAME");
            itemBuildingData.dataType = ItemBuildingData.DataType.Adorning;
            itemBuildingData.sortOrder = temp.StoreOrder;
            itemBuildingData.icon = temp.AdorningType.ToString();
            itemBuildingData.buildingType = (int)temp.AdorningType;
            itemBuildingData.cost = temp.Cost;
            string effectDesc = GetAdorningEffectDesc(temp.AdorningType);
            // A non-empty effect text is shown in brackets, such as "(text)". An empty one stays
            // empty.
            itemBuildingData.additionalEff = string.IsNullOrEmpty(effectDesc) ? string.Empty : "(" + effectDesc + ")";
            itemBuildingData.bCanCost = Level.Instance.PlayerRole.ResourceManager.CanBuy(temp.CostType, temp.Cost);
            itemBuildingData.costIcon = ResourceManager.GetCostTypeIcon(temp.CostType);
            itemBuildingData.costTime = 0;
            itemBuildingData.buildingNum =
                Level.Instance.PlayerRole.AdorningManager.GetAdorningNumber((int)temp.AdorningType);
            itemBuildingData.limitNum = temp.Limit;
            // Shows a limit of 0 for GuildFlag while there is no alliance center of level 1 or
            // more. This matches the check in OnAdorningClicked.
            if (temp.AdorningType == AdorningType.GuildFlag)
            {
                BuildingAllianceCenter allianceCenter = Level.Instance.PlayerRole.AllianceCenter;
                if (allianceCenter == null || allianceCenter.BuildingLevel < 1)
                {
                    itemBuildingData.limitNum = 0;
                }
            }
            itemBuildingData.delSelect = OnAdorningClicked;
            itemBuildingData.details = Localization.instance.Get(temp.TextID + "_INFO");
            _datas.Add(itemBuildingData);
        }

        // Orders the rows by StoreOrder, lowest first. List.Sort is not stable, so rows with equal
        // StoreOrder may come out in any order.
        _datas.Sort(delegate(ItemDataBase left, ItemDataBase right)
        {
            var leftItem = left as ItemBuildingData;
            var rightItem = right as ItemBuildingData;
            if (leftItem.sortOrder == rightItem.sortOrder)
            {
                return 0;
            }
            else if (leftItem.sortOrder > rightItem.sortOrder)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        });
        // The grid is filled after sorting, so button order follows StoreOrder.
        RefreshItemsByData(_datas, false);
        if (jumpedType > 0)
        {
            // The jump index is looked up after sorting, so it points at the sorted position.
            int index = _datas.FindIndex(delegate(ItemDataBase tmp)
            {
                var itemBuildingData = tmp as ItemBuildingData;
                return itemBuildingData.buildingType == jumpedType;
            });
            jumpToItemNow = index;
        }
    }

    /// <summary>
    /// Returns the localized effect text for a decoration. LuckyBunny formats its text with the
    /// define's BuffNum. GuildFlag and the monuments use the key "&lt;Type&gt;_EFFECT_DESC". Every
    /// other type gets an empty string, which the caller leaves without brackets.
    /// </summary>
    public static string GetAdorningEffectDesc(AdorningType type)
    {
        switch (type)
        {
            case AutoGenerate.Type.AdorningType.LuckyBunny:
                {
                    AdorningDefines adorningDefine =
   CharacterDefineData.Instance.Manager.AdorningDefinesData.GetPropertyByKeyName(AutoGenerate.Type.AdorningType.LuckyBunny);
                    return string.Format(Localization.instance.Get("LUCKYBUNNY_EFFECT_DESC"), adorningDefine.BuffNum);
                }
            case AdorningType.GuildFlag:
            case AdorningType.SwordmanMonument:
            case AdorningType.PriestMonument:
            case AdorningType.MageMonument:
            case AdorningType.NinjaMonument:
            case AdorningType.HunterMonument:
            case AdorningType.WizzardMonument:
                // Joining the enum with a string uses its name, for example
                // "GuildFlag_EFFECT_DESC".
                return Localization.instance.Get(type + "_EFFECT_DESC");
            case AdorningType.Flower:
            case AdorningType.Lampstand:
            case AdorningType.Flower2:
            case AdorningType.HordeTotem:
            case AdorningType.AllianceTotem:
                return string.Empty;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Fills button i from row i, skipping any button that is not an ItemBuildingButton, then sets
    /// up its tip hooks. This assumes _buttons has at least as many entries as datas.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            ItemBuildingButton buildingButton = _buttons[i] as ItemBuildingButton;
            if (buildingButton == null)
            {
                continue;
            }
            ItemBuildingData data = datas[i] as ItemBuildingData;
            buildingButton.FillData(data);
            RegiestTipEvent(buildingButton, data.buildingType);
        }
    }

    /// <summary>
    /// Returns the button of the first row with this building type, or null. When a pay trap row
    /// follows its normal trap row, the normal row is found first. The search uses whichever list
    /// was built last, buildings or decorations.
    /// </summary>
    public ItemBuildingButton GetCurrentFocusBuildingBtn(int buildingType)
    {
        if (null == _datas || _datas.Count == 0)
        {
            return null;
        }
        for (int i = 0; i < _datas.Count; i++)
        {
            var itemData  = _datas[i] as ItemBuildingData;
            if (itemData != null && itemData.buildingType == buildingType)
            {
               return _buttons[i] as ItemBuildingButton;
            }
        }
        return null;
    }

    /// <summary>
    /// For GoldMine, ManaSource, GoldStorage, ManaStorage, Barracks, Camp, Shrine, Tower1, Tower4
    /// and WorkerShack, this attaches an EventButton with the matching tip type. It also gives the
    /// button's EventMenuItem the full button list and the store view's close and back buttons.
    /// Every other type is left unchanged.
    /// </summary>
    protected void RegiestTipEvent(ItemBuildingButton btn, int type)
    {
        BuildingType bType = (BuildingType)type;
        EventButton eventbtn = null;
        switch (bType)
        {
            case AutoGenerate.Type.BuildingType.Main:
                break;
            case AutoGenerate.Type.BuildingType.ResearchCenter:
                break;
            case AutoGenerate.Type.BuildingType.AllianceCenter:
                break;
            case AutoGenerate.Type.BuildingType.GoldMine:
                    eventbtn = GetBtnComponent(btn);
                    eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnGoldMine);
                    // The EventMenuItem is created only once per button, so later refreshes reuse
                    // it and overwrite its fields.
                    if (btn.EventMenuItem == null)
                    {
                        btn.EventMenuItem = new EventMenuItem();
                    }
                    btn.EventMenuItem.ItemList = this._buttons;
                    // The store view is looked up again each time and kept in the view field.
                    view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                    btn.EventMenuItem.EventItemBack = view.btnReturn;
                break;
            case AutoGenerate.Type.BuildingType.ManaSource:
                    eventbtn = GetBtnComponent(btn);
                    eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnEnergy);
                    if (btn.EventMenuItem == null)
                    {
                        btn.EventMenuItem = new EventMenuItem();
                    }
                    btn.EventMenuItem.ItemList = this._buttons;
                    view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                    btn.EventMenuItem.EventItemBack = view.btnReturn;
                break;
            case AutoGenerate.Type.BuildingType.GoldStorage:
                    eventbtn = GetBtnComponent(btn);
                    eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnGoldStorage);
                    if (btn.EventMenuItem == null)
                    {
                        btn.EventMenuItem = new EventMenuItem();
                    }
                    btn.EventMenuItem.ItemList = this._buttons;
                    view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                    btn.EventMenuItem.EventItemBack = view.btnReturn;
                break;
            case AutoGenerate.Type.BuildingType.ManaStorage:
                    eventbtn = GetBtnComponent(btn);
                    eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnEnergyStorage);
                    if (btn.EventMenuItem == null)
                    {
                        btn.EventMenuItem = new EventMenuItem();
                    }
                    btn.EventMenuItem.ItemList = this._buttons;
                    view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                    btn.EventMenuItem.EventItemBack = view.btnReturn;
                break;
            case AutoGenerate.Type.BuildingType.Barracks:
                    eventbtn = GetBtnComponent(btn);
                    eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnBarracks);
                    if (btn.EventMenuItem == null)
                    {
                        btn.EventMenuItem = new EventMenuItem();
                    }
                    btn.EventMenuItem.ItemList = this._buttons;
                    view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                    btn.EventMenuItem.EventItemBack = view.btnReturn;
                break;
            case AutoGenerate.Type.BuildingType.Camp:
                    eventbtn = GetBtnComponent(btn);
                    eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnCamp);
                    if (btn.EventMenuItem == null)
                    {
                        btn.EventMenuItem = new EventMenuItem();
                    }
                    btn.EventMenuItem.ItemList = this._buttons;
                    view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                    btn.EventMenuItem.EventItemBack = view.btnReturn;
                break;
            case AutoGenerate.Type.BuildingType.Shrine:
                    eventbtn = GetBtnComponent(btn);
                    eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnShrine);
                    if (btn.EventMenuItem == null)
                    {
                        btn.EventMenuItem = new EventMenuItem();
                    }
                    btn.EventMenuItem.ItemList = this._buttons;
                    view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                    btn.EventMenuItem.EventItemBack = view.btnReturn;
                break;
            case AutoGenerate.Type.BuildingType.Wall:
                break;
            case AutoGenerate.Type.BuildingType.Tower1:
                eventbtn = GetBtnComponent(btn);
                eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnTower1);
                if (btn.EventMenuItem == null)
                {
                    btn.EventMenuItem = new EventMenuItem();
                }
                btn.EventMenuItem.ItemList = this._buttons;
                view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                btn.EventMenuItem.EventItemClose = view.btnClose;
                btn.EventMenuItem.EventItemBack = view.btnReturn;
                break;
            case AutoGenerate.Type.BuildingType.Tower2:
                break;
            case AutoGenerate.Type.BuildingType.Tower3:
                break;
            case AutoGenerate.Type.BuildingType.Tower4:
                eventbtn = GetBtnComponent(btn);
                eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnTower4);
                if (btn.EventMenuItem == null)
                {
                    btn.EventMenuItem = new EventMenuItem();
                }
                btn.EventMenuItem.ItemList = this._buttons;
                view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                btn.EventMenuItem.EventItemClose = view.btnClose;
                btn.EventMenuItem.EventItemBack = view.btnReturn;
                break;
            case AutoGenerate.Type.BuildingType.Tower5:
                break;
            case AutoGenerate.Type.BuildingType.Tower6:
                break;
            case AutoGenerate.Type.BuildingType.Tower7:
                break;
            case AutoGenerate.Type.BuildingType.Trap:
                break;
            case AutoGenerate.Type.BuildingType.HeavyTrap:
                break;
            case AutoGenerate.Type.BuildingType.FogTrap:
                break;
            case AutoGenerate.Type.BuildingType.FrostTrap:
                break;
            case AutoGenerate.Type.BuildingType.WorkerShack:
                    eventbtn = GetBtnComponent(btn);
                    eventbtn.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnWorker);
                    if (btn.EventMenuItem == null)
                    {
                        btn.EventMenuItem = new EventMenuItem();
                    }
                    btn.EventMenuItem.ItemList = this._buttons;
                    view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                    btn.EventMenuItem.EventItemBack = view.btnReturn;
                break;
            case AutoGenerate.Type.BuildingType.LuckyHouse:
                break;
            
            default:
                break;
        }

    }

    /// <summary>
    /// Reuses the EventButton already on the button and adds one only when none exists, so repeated
    /// refreshes do not stack components.
    /// </summary>
    protected EventButton GetBtnComponent(ItemBuildingButton btn)
    {
        EventButton eventbtn = btn.GetComponent<EventButton>();
        if (eventbtn == null)
        {
            eventbtn = btn.gameObject.AddComponent<EventButton>();
        }
        return eventbtn;
    }


    /// <summary>
    /// Row callback for normal buildings. LuckyHouse rows do nothing. Under the limit at argument
    /// 0, the type is stored and placed. Otherwise the player is told which main building level
    /// allows one more, or that the limit is reached for good.
    /// </summary>
    void OnBuild(int type)
    {
        QuestGotoHelp.HideArrow();
        bool bLimitType = (type == (int)BuildingType.LuckyHouse);
        if (bLimitType)
        {
            return;
        }
        int currentNum = Level.Instance.PlayerRole.GetBuildingNumber(type);
        int limitNum = BuildingFactory.LimitNum(type,0);
        if (currentNum < limitNum)
        {
            // DelOnBuildBought reads _willBoughtType, so it has to be set before the call.
            _willBoughtType = type;
            BuildingDefines bi = CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((BuildingType)type);
            DelOnBuildBought();
        }
        else
        {
            if (Level.Instance.PlayerRole.BuildingMain == null)
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_BULIDING_LIMIT_REACHED"), LeTextAnimatorManager.Red);
                return;
            }
            var mainLevel =  Level.Instance.PlayerRole.BuildingMain.BuildingLevel;
            var mainLevelMax = Level.Instance.PlayerRole.BuildingMain.LevelMax;
            var limitNumMax = BuildingFactory.LimitNum(type, mainLevelMax);
            if (currentNum < limitNumMax)
            {
                // This is the same search as in OnPayTrapBuild. It stops at the first main level
                // whose limit is above the current count, and mainLevelMax at the latest.
                var limitNumMainLevel = mainLevel + 1;
                for (; limitNumMainLevel <= mainLevelMax; ++limitNumMainLevel)// do not need to check the mainLevelMax existent
                {
                    limitNum = BuildingFactory.LimitNum(type, limitNumMainLevel);
                    if (currentNum < limitNum)
                    {
                        break;
                    }
                }
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", UtilityEx.TranTextBySymbol(Localization.instance.Get("MESSAGE_UPGRADE_TO_BUILD_MORE"), "&l&", limitNumMainLevel.ToString()), LeTextAnimatorManager.Red);
            }
            else 
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_BULIDING_LIMIT_REACHED"), LeTextAnimatorManager.Red);
            }
        }
    }

    /// <summary>
    /// Places the building stored in _willBoughtType. When EventState controls the creation
    /// position, the building goes to that position through the Unsafe variant. Otherwise it uses
    /// the scene's default placement. After either, delOnBuild is raised.
    /// </summary>
    private void DelOnBuildBought()
    {
        if (!EventState.Instance.GetIsControlBuildingCreatPos)
        {
            Level.Instance.gameScene.BuildABuilding(_willBoughtType);
        }
        else
        {
            Level.Instance.gameScene.BuildABuildingUnsafe(_willBoughtType, EventState.Instance.GetBuildingCreatPos);
        }
        if (delOnBuild != null)
        {
            delOnBuild.Invoke();
        }
    }

    /// <summary>
    /// Places the decoration stored in _willBoughtType. Like DelOnBuildBought, it uses the
    /// EventState position when one is being controlled, then raises delOnBuild.
    /// </summary>
    private void OnAdorningBought()
    {
        if (!EventState.Instance.GetIsControlBuildingCreatPos)
        {
            Level.Instance.gameScene.BuildAAdorningg(_willBoughtType);
        }
        else
        {
            Level.Instance.gameScene.BuildAAdorninggUnsafe(_willBoughtType, EventState.Instance.GetBuildingCreatPos);
        }
        if (delOnBuild != null)
        {
            delOnBuild.Invoke();
        }
    }
}
