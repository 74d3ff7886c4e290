/*
 * Builds and drives a store grid panel that lists in-app purchase packs first and then gold,
 * energy and soul packs sized from the player's current storage, and carries out a purchase of
 * either kind. RefreshItems fills the shared _datas list in one pass: RefreshIAPItems writes IAP
 * entries at the front and returns their count, the resource loop continues from that index
 * reusing or appending entries, and the leftover tail is trimmed before the grid redraws.
 * Selecting a resource item opens a cost dialog whose confirm runs OnBought, which spends crystals
 * and, in a per-resource callback, credits the resource, queues a server message and refreshes.
 * Selecting an IAP item goes through TryToBuyIap, which stores _lastIAP and _lastIAPRecord and
 * starts a store or per-platform flow. The Callback* methods and OnNetworkMessage then send check
 * messages, forward success to IAPChecker and stop the loading animation. OnDisable removes the
 * listeners added along the way.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AutoGenerate.Data;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

/// <summary>
/// Grid panel whose items are ItemTreasureData entries kept in _datas; each entry's position in
/// _datas is also its idx, which OnSel, OnBought and the purchase callbacks use to find it again.
/// </summary>
[AddComponentMenu("UI/Panels/PanelTreasureStore")]
class PanelTreasureStore : PanelGrid
{
    /// <summary>
    /// Backing list for the grid, shared by every refresh and purchase path. Entries are reused
    /// across refreshes rather than recreated: IAP entries occupy the front and resource entries
    /// follow. Several methods hard-cast elements to ItemTreasureData, so only that type may be
    /// stored here.
    /// </summary>
    private readonly List<ItemDataBase> _datas = new List<ItemDataBase>();
    /// <summary>
    /// Lazily filled cache of every TreasureType value; see GetTreasureTypeList.
    /// </summary>
    private readonly List<TreasureType> _treasureTypes = new List<TreasureType>();
    /// <summary>
    /// Index into _datas of the resource item whose crystal payment is in flight; -1 means none.
    /// OnBought sets it, and the first DelOnBought* callback to run consumes it and resets it to
    /// -1.
    /// </summary>
    private int _lastItemIdx = -1;
    /// <summary>
    /// Shown by RefreshItems only when neither an IAP nor a resource item is listed.
    /// </summary>
    public UILabel emptyTips;
    /// <summary>
    /// Thresholds for the 10% and half packs in GetTreasureNum. They sit slightly above 0.9 and 0.5
    /// and are compared with &lt;=, so a storage percent that comes out at exactly 0.9 or 0.5, or a
    /// float one rounding step above it, still offers the pack.
    /// </summary>
    private const float Percent90 = 0.900001f;
    private const float Percent50 = 0.500001f;
    /// <summary>
    /// Config of the IAP pack being bought, set by TryToBuyIap. The platform callbacks read its
    /// type_id, and the fake-store result credits its gem count and then clears it.
    /// </summary>
    private IAPConfig _lastIAP;
    /// <summary>
    /// Record created by TryToBuyIap for the per-platform flows; the callbacks send its time or
    /// receipt and OnNetworkMessage passes it to IAPChecker. The store-kit path builds its own
    /// record in CallbackFromAppleStore and does not write this field.
    /// </summary>
    private IAPRecord _lastIAPRecord;
    /// <summary>
    /// Number of entries currently listed, IAP and resource together.
    /// </summary>
    public int DataCount
    {
        get { return _datas.Count; }
    }

    /// <summary>
    /// Fills the cache on first call with each TreasureType in enum declaration order, and that
    /// order becomes the display order of resource items after the IAP ones. The cached list itself
    /// is returned, so callers must not modify it.
    /// </summary>
    public List<TreasureType> GetTreasureTypeList()
    {
        if (_treasureTypes.Count == 0)
        {
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (TreasureType treasureType in Enum.GetValues(typeof(TreasureType)))
            {
                _treasureTypes.Add(treasureType);
            }
        }
        return _treasureTypes;
    }

    /// <summary> 刷新所有Item </summary>
    public void RefreshItems(bool bRecordLastPos = false)
    {
        // Registers for UI messages so that a change in IAP buy counts triggers another refresh;
        // OnDisable removes the handler.
        MsgCenter.GUICenter.AddListener(OnGUIMessage, MsgInternalDefine.UI);
        List<TreasureType> treasureTypeList = GetTreasureTypeList();
        // IAP entries take indices 0 to usedCount-1, and the resource loop below continues from
        // usedCount so both kinds share one contiguous list. With ConfigManager.DisableShop set
        // this returns 0 and resource items start at index 0.
        int usedCount = RefreshIAPItems();

        // ReSharper disable once LoopCanBeConvertedToQuery
        foreach (TreasureType treasureType in treasureTypeList)
        {
            // A zero amount means the pack cannot be offered now, because storage is too full or
            // the type is IAP_Items, which GetTreasureNum maps to 0. No slot is used for it, so
            // usedCount stays put.
            int treasureNum = GetTreasureNum(treasureType);
            if (treasureNum == 0) continue;
            ItemTreasureData itemData;
            // Reuses the existing entry at this slot when the list is long enough, otherwise
            // appends a new one. The as-cast relies on every entry being ItemTreasureData.
            if (usedCount < _datas.Count)
            {
                itemData = _datas[usedCount] as ItemTreasureData;
            }
            else
            {
                itemData = new ItemTreasureData();
                _datas.Add(itemData);
            }

            // The fields below are rewritten because a reused entry may previously have held an
            // IAP pack or a different resource.
            itemData.hint = GetTreasureHint(treasureType);
            // Background sprite name is the enum name plus "Icon"; for example, Gold_half gives
            // "Gold_halfIcon".
            itemData.bg = treasureType + "Icon";
            itemData.treasureType = (int)treasureType;
            // idx must equal the entry's position in _datas, because OnSel, OnBought and the
            // DelOnBought* callbacks index _datas with it.
            itemData.idx = usedCount;
            itemData.treasure = treasureNum;
            // The price is computed from the amount just stored. The out parameter supplies the
            // bought resource's icon name, for example "Gold" for any gold pack.
            itemData.cost = GetTreasureCost(treasureType, itemData.treasure, out itemData.treasureIcon);
            itemData.costIcon = GetTreasureCostIcon(treasureType);
            // Every entry routes clicks to OnSel, which then splits IAP and resource handling by
            // treasureType.
            itemData.delSelect = OnSel;

            ++usedCount;
        }
        // Drops entries left from an earlier refresh that listed more items. Example: with 7
        // entries before, 2 IAP packs and 3 offered resource packs give usedCount 5, so entries 5
        // and 6 are removed.
        if (_datas.Count > usedCount)
        {
            _datas.RemoveRange(usedCount, _datas.Count - usedCount);
        }
        // The tips label is active only when the trimmed list is empty.
        emptyTips.gameObject.SetActive(_datas.Count <= 0);
        // bRecordLastPos is passed on unchanged to the grid; refreshes triggered by messages and
        // purchases pass true.
        RefreshItemsByData(_datas, bRecordLastPos);
    }

    public delegate void DelOnBuild();

    public DelOnBuild delOnBuild = null;

    /// <summary>
    /// Handler registered in RefreshItems for UI messages; only onBuyIapCountChanges is acted on,
    /// by rebuilding the list.
    /// </summary>
    private void OnGUIMessage(MsgBase note)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // message that arrives after the panel is destroyed is ignored instead of touching its
        // objects.
        if (this == null)
        {
            return;
        }

        var uiMsg = note as MsgUI;
        if (uiMsg != null)
        {
            if (uiMsg.msgType == MsgUIDefine.onBuyIapCountChanges)
            {
                RefreshItems(true);
            }
        }
    }

    /// <summary>
    /// Entry point for a purchase result reported from outside this panel. It refreshes only on
    /// success, and only while the panel's GameObject exists and is itself active.
    /// </summary>
    public void GetTreasure(bool isSuccess)
    {
        if (this == null || gameObject == null || !gameObject.activeSelf)
        {
            return;
        }

        if (isSuccess)
        {
            RefreshItems(true);
        }
    }

    /// <summary>
    /// Selects the IAP configs whose product_platform matches a filter case-insensitively:
    /// "qihu360" for Qihu360, "mm" for MM and "default" for every other platform. FindAll returns a
    /// new list, so appending to it below leaves the config table itself unchanged.
    /// </summary>
    private  List<IAPConfig> GetIAPByPlatform(PlatformManager.PlatformTypeDefine type)
    {
        string filter = "default";
        if (type == PlatformManager.PlatformTypeDefine.Qihu360)
        {
            filter = "qihu360";
        }
        else if (type == PlatformManager.PlatformTypeDefine.MM)
        {
            filter = "mm";
        }
        List<IAPConfig> filterList = CharacterDefineData.Instance.Manager.IAPConfigData.IAPConfigList.FindAll(item => item.product_platform.ToLower() == filter);
        // On the MM platform, when the current platform object is a PlatformMM reporting
        // ShowFakeIAP, the "fake_mm" configs are appended after the "mm" ones and so appear later
        // in the grid. If the current platform object is not a PlatformMM, nothing is added.
        if (type == PlatformManager.PlatformTypeDefine.MM)
        {
            var mm = PlatformManager.Instance.GetCurrentPlatform() as PlatformMM;
            if (mm != null && mm.ShowFakeIAP())
            {
                List<IAPConfig> mmList = CharacterDefineData.Instance.Manager.IAPConfigData.IAPConfigList.FindAll(item => item.product_platform.ToLower() == "fake_mm");
                for (int index = 0; index < mmList.Count; index ++)
                {
                    filterList.Add(mmList[index]);
                }
            }
        }
        return filterList;
    }

    /// <summary> 刷新要显示的IAP Item </summary>
    private int RefreshIAPItems()
    {
        // With the shop disabled no IAP entries are written, which leaves index 0 free for
        // resource packs.
        if (ConfigManager.DisableShop)
        {
            return 0;
        }
        List<IAPConfig> iapConfogList = GetIAPByPlatform(PlatformManager.CurrentPlatform);
        // Grows _datas until it has at least one entry per config. The list is not shrunk here,
        // because RefreshItems trims the tail later. Example: 3 configs and 5 entries give -2, so
        // nothing is added and entries 3 and 4 remain for resource packs.
        int iapConfogCount = iapConfogList.Count - _datas.Count;
        while (iapConfogCount > 0)
        {
            iapConfogCount--;
            _datas.Add(new ItemTreasureData());
        }

        for (int i = 0; i < iapConfogList.Count; i++)
        {
            // Hard cast, which throws if a slot holds anything other than ItemTreasureData.
            var itemData = (ItemTreasureData)_datas[i];
            IAPConfig iapData = iapConfogList[i];
            // The config is kept on the entry so that OnBought can read it back and pass it to
            // TryToBuyIap.
            itemData.objectData = iapData;
            // Strips a leading "MM_" or "QIHU360_" from type_id so that a prefixed and an
            // unprefixed id map to the same sprite name; for example, "MM_Gem1" becomes "Gem1" and
            // then "Gem1Icon".
            string typeIdNoPlatformName = Regex.Replace(iapData.type_id, @"^(MM_|QIHU360_)", string.Empty);
            string custom_icon = typeIdNoPlatformName + "Icon";

            itemData.bg = custom_icon;
            // Marks the entry as IAP, so OnSel sends it straight to OnBought without the crystal
            // cost dialog.
            itemData.treasureType = (int)TreasureType.IAP_Items;
            itemData.idx = i;
            // For IAP entries, treasure holds the gem count of the pack rather than a resource
            // amount.
            itemData.treasure = iapData.gem;

            itemData.delSelect = OnSel;
            // Only the Apple and LaohuIOS platforms show the configured pp_money price; on every
            // other platform cost is 0.
            if (PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.Apple ||
                PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.LaohuIOS)
            {
                itemData.cost = iapData.pp_money;
            }
            else
            {
                itemData.cost = 0;
            }
            // 根据IAP类型区分
            IAPChecker.IAP_ITEM_TYPE itemType = (IAPChecker.IAP_ITEM_TYPE)iapData.item_type;
            // Starts at 0 and is raised to 1 by the GEM case, so the ad type below resolves to
            // NoticeAdTypeDefine.Treasure1 (1 - 1 + Treasure1).
            int shopConfigIndex = 0;
            switch (itemType)
            {
                case IAPChecker.IAP_ITEM_TYPE.GEM:  // 水晶
                    {
                        ++shopConfigIndex;
                        // A user flagged as a first buyer gets the STORE_IAP_1 text filled with
                        // the gem count. Otherwise the state line comes from the Treasure1 notice
                        // ad record, or is empty when there is no record or its content is empty.
                        // The VIP line is built the same way in both branches.
                        if (MapDataCollection.IsUserFirstBuy)
                        {
                            itemData.state = string.Format(LeLocalization.Dynamic.Get("STORE_IAP_1"), iapData.gem);
                            itemData.vipState = string.Format(LeLocalization.Dynamic.Get("STORE_TREASURE_VIP_1"), iapData.gem);
                        }
                        else {
                            itemData.vipState = string.Format(LeLocalization.Dynamic.Get("STORE_TREASURE_VIP_1"), iapData.gem);
                            NoticeDataManager.NoticeAdTypeDefine adType = (NoticeDataManager.NoticeAdTypeDefine)(shopConfigIndex - 1 + (int)NoticeDataManager.NoticeAdTypeDefine.Treasure1);
                            NoticeADRecord record = NoticeDataManager.Instance.GetADRecordByType(adType);
                            if (record != null && !string.IsNullOrEmpty(record.Content))
                                itemData.state = record.Content;
                            else
                                itemData.state = string.Empty;
                        }
                    }
                    break;
                // IAP items of any other type show no state or VIP text.
                default:
                    itemData.state = string.Empty;
                    itemData.vipState = string.Empty;
                    break;
            }
        }
        // The returned count tells RefreshItems where resource entries begin.
        return iapConfogList.Count;
    }

    /// <summary> 获取宝箱的描述 </summary>
    public string GetTreasureHint(TreasureType treasureType)
    {
        // IAP_Items keeps the empty hint, each resource pack maps to its own localization key, and
        // any value outside the enum throws. RefreshItems calls this only for packs with a
        // non-zero amount, so IAP_Items never reaches it from there.
        string hint = string.Empty;
        switch (treasureType)
        {
            case TreasureType.IAP_Items:
                break;
            case TreasureType.Gold_10:
                hint = Localization.instance.Get("STORE_GOLD_1");
                break;
            case TreasureType.Gold_half:
                hint = Localization.instance.Get("STORE_GOLD_2");
                break;
            case TreasureType.Gold_full:
                hint = Localization.instance.Get("STORE_GOLD_3");
                break;
            case TreasureType.Energy_10:
                hint = Localization.instance.Get("STORE_ENERGY_1");
                break;
            case TreasureType.Energy_half:
                hint = Localization.instance.Get("STORE_ENERGY_2");
                break;
            case TreasureType.Energy_full:
                hint = Localization.instance.Get("STORE_ENERGY_3");
                break;
            case TreasureType.Soul_10:
                hint = Localization.instance.Get("STORE_SOUL_1");
                break;
            case TreasureType.Soul_half:
                hint = Localization.instance.Get("STORE_SOUL_2");
                break;
            case TreasureType.Soul_full:
                hint = Localization.instance.Get("STORE_SOUL_3");
                break;
            default:
                throw new ArgumentOutOfRangeException("treasureType");
        }
        return hint;
    }

    /// <summary> 获取宝箱的价格 </summary>
    public int GetTreasureCost(TreasureType treasureType, int treasureNum, out string costDiscription)
    {
        // Returns the crystal price and, through costDiscription, the icon name of the bought
        // resource. Resource packs take their price from ResourceManager's conversion of the given
        // amount, so the price follows the amount computed by GetTreasureNum. IAP_Items returns
        // fixed values, and RefreshItems never reaches that case because the IAP amount is 0.
        int cost;
        switch (treasureType)
        {
            case TreasureType.IAP_Items:
                cost = 14000;
                costDiscription = "Crystal";
                break;
            case TreasureType.Gold_10:
            case TreasureType.Gold_half:
            case TreasureType.Gold_full:
                cost = ResourceManager.NeedCostCrystal2Gold(treasureNum);
                costDiscription = "Gold";
                break;
            case TreasureType.Energy_10:
            case TreasureType.Energy_half:
            case TreasureType.Energy_full:
                cost = ResourceManager.NeedCostCrystal2Energy(treasureNum);
                costDiscription = "Energy";
                break;
            case TreasureType.Soul_10:
            case TreasureType.Soul_half:
            case TreasureType.Soul_full:
                cost = ResourceManager.NeedCostCrystal2Soul(treasureNum);
                costDiscription = "BattleSoul";
                break;
            default:
                throw new ArgumentOutOfRangeException("treasureType");
        }
        return cost;
    }

    /// <summary> 获取宝箱价格描述 </summary>
    public string GetTreasureCostIcon(TreasureType treasureType)
    {
        // Icon of the currency paid: every resource pack is paid in crystals, IAP_Items reports
        // "CNY", and an unknown value throws.
        string costIcon = string.Empty;
        switch (treasureType)
        {
            case TreasureType.IAP_Items:
                costIcon = "CNY";
                break;
            case TreasureType.Gold_10:
            case TreasureType.Gold_half:
            case TreasureType.Gold_full:
                costIcon = "Crystal";
                break;
            case TreasureType.Energy_10:
            case TreasureType.Energy_half:
            case TreasureType.Energy_full:
                costIcon = "Crystal";
                break;
            case TreasureType.Soul_10:
            case TreasureType.Soul_half:
            case TreasureType.Soul_full:
                costIcon = "Crystal";
                break;
            default:
                throw new ArgumentOutOfRangeException("treasureType");
        }
        return costIcon;
    }

    /// <summary> 获取宝箱所代表的资源数目 </summary>
    /// <returns></returns>
    public int GetTreasureNum(TreasureType treasureType)
    {
        // Amount of a resource pack the player may buy now, where 0 hides the pack. The 10% and
        // half packs are offered only while storage is at or below 90% or 50%, and their size is
        // floor(capacity × fraction) clamped to the free space. The full packs offer exactly the
        // free space while storage is not full.
        int treasure = 0;
        switch (treasureType)
        {
            case TreasureType.IAP_Items:
                break;
            case TreasureType.Gold_10:
                {
                    // Example: GoldCapacity 1005 gives floor(100.5) = 100. If the free space
                    // (capacity minus gold) were only 80, the clamp lowers the amount to 80, so
                    // adding it cannot push gold past capacity.
                    if (Level.Instance.PlayerRole.ResourceManager.GetGoldStoragePercent() <= Percent90)
                    {
                        var totalFloat = (float)(Level.Instance.PlayerRole.ResourceManager.GoldCapacity -
                                                 Level.Instance.PlayerRole.ResourceManager.Gold);
                        treasure = Mathf.FloorToInt(Level.Instance.PlayerRole.ResourceManager.GoldCapacity * 0.1f);
                        if (treasure > totalFloat) treasure = (int)totalFloat;
                    }
                }
                break;
            case TreasureType.Gold_half:
                {
                    // Same pattern with half of capacity: 1001 gives floor(500.5) = 500, which is
                    // then clamped to the free space.
                    if (Level.Instance.PlayerRole.ResourceManager.GetGoldStoragePercent() <= Percent50)
                    {
                        var totalFloat = (float)(Level.Instance.PlayerRole.ResourceManager.GoldCapacity -
                                                 Level.Instance.PlayerRole.ResourceManager.Gold);
                        treasure = Mathf.FloorToInt(Level.Instance.PlayerRole.ResourceManager.GoldCapacity * 0.5f);
                        if (treasure > totalFloat) treasure = (int)totalFloat;
                    }
                }
                break;
            case TreasureType.Gold_full:
                // Example: capacity 1000 with 640 gold offers 360, which tops the store up
                // exactly.
                if (!Level.Instance.PlayerRole.ResourceManager.IsGoldFull())
                {
                    treasure = Level.Instance.PlayerRole.ResourceManager.GoldCapacity -
                                Level.Instance.PlayerRole.ResourceManager.Gold;
                }
                break;
            case TreasureType.Energy_10:
                {
                    // Energy packs follow the gold logic, using mana capacity and current mana.
                    if (Level.Instance.PlayerRole.ResourceManager.GetManaStoragePercent() <= Percent90)
                    {
                        var totalFloat = (float)(Level.Instance.PlayerRole.ResourceManager.ManaCapacity -
                                                 Level.Instance.PlayerRole.ResourceManager.Mana);
                        treasure = Mathf.FloorToInt(Level.Instance.PlayerRole.ResourceManager.ManaCapacity * 0.1f);
                        if (treasure > totalFloat) treasure = (int)totalFloat;
                    }
                }
                break;

            case TreasureType.Energy_half:
                {
                    if (Level.Instance.PlayerRole.ResourceManager.GetManaStoragePercent() <= Percent50)
                    {
                        var totalFloat = (float)(Level.Instance.PlayerRole.ResourceManager.ManaCapacity -
                                                 Level.Instance.PlayerRole.ResourceManager.Mana);
                        treasure = Mathf.FloorToInt(Level.Instance.PlayerRole.ResourceManager.ManaCapacity * 0.5f);
                        if (treasure > totalFloat) treasure = (int)totalFloat;
                    }
                }
                break;
            case TreasureType.Energy_full:
                if (!Level.Instance.PlayerRole.ResourceManager.IsManaFull())
                {
                    treasure = Level.Instance.PlayerRole.ResourceManager.ManaCapacity - Level.Instance.PlayerRole.ResourceManager.Mana;
                }
                break;

            case TreasureType.Soul_10:
                {
                    // Soul packs follow the same logic, using soul capacity and current soul.
                    if (Level.Instance.PlayerRole.ResourceManager.GetSoulStoragePercent() <= Percent90)
                    {
                        var totalFloat = (float)(Level.Instance.PlayerRole.ResourceManager.SoulCapacity -
                                                 Level.Instance.PlayerRole.ResourceManager.Soul);
                        treasure = Mathf.FloorToInt(Level.Instance.PlayerRole.ResourceManager.SoulCapacity * 0.1f);
                        if (treasure > totalFloat) treasure = (int)totalFloat;
                    }
                }
                break;
            case TreasureType.Soul_half:
                {
                    if (Level.Instance.PlayerRole.ResourceManager.GetSoulStoragePercent() <= Percent50)
                    {
                        var totalFloat = (float)(Level.Instance.PlayerRole.ResourceManager.SoulCapacity -
                                                 Level.Instance.PlayerRole.ResourceManager.Soul);
                        treasure = Mathf.FloorToInt(Level.Instance.PlayerRole.ResourceManager.SoulCapacity * 0.5f);
                        if (treasure > totalFloat) treasure = (int)totalFloat;
                    }
                }
                break;
            case TreasureType.Soul_full:
                if (!Level.Instance.PlayerRole.ResourceManager.IsSoulFull())
                {
                    treasure = Level.Instance.PlayerRole.ResourceManager.SoulCapacity - Level.Instance.PlayerRole.ResourceManager.Soul;
                }
                break;
            default:
                throw new ArgumentOutOfRangeException("treasureType");
        }
        return treasure;
    }

    /// <summary>根据ItemData数据填充界面</summary>
    protected override void FillDataByItemData(List<ItemDataBase> datas)
    {
        // Pairs each data entry with the grid button at the same index, so _buttons must hold at
        // least datas.Count entries. Buttons that are not ItemTreasureButton are left unfilled,
        // and every entry must be ItemTreasureData because of the hard cast.
        for (int i = 0; i < datas.Count; i++)
        {
            var item = _buttons[i] as ItemTreasureButton;
            if (item == null) continue;

            var data = (ItemTreasureData)datas[i];
            item.FillData(data);
        }
    }

    /// <summary>
    /// Click handler set on every entry as delSelect, with idx being the entry's position in
    /// _datas. IAP packs go straight to OnBought; resource packs open a cost dialog whose confirm
    /// callback is OnBought with the same idx.
    /// </summary>
    private void OnSel(int idx)
    {
        var data = _datas[idx] as ItemTreasureData;
        if (data == null) return;

        var type = (TreasureType)data.treasureType;
        string title = string.Empty;
        string content = string.Empty;
        switch (type)
        {
            case TreasureType.IAP_Items:
                OnBought(data.idx);
                return;
            case TreasureType.Gold_10:
            case TreasureType.Gold_half:
            case TreasureType.Gold_full:
                {
                    title = Localization.instance.Get("POP_BUY_GOLD_TITLE");
                    // The localized body has its "&n&" placeholder replaced with the amount, for
                    // example 360 for a full gold pack.
                    content = Localization.instance.Get("POP_BUY_GOLD").TranTextBySymbol("&n&", data.treasure.ToString());
                }
                break;
            case TreasureType.Energy_10:
            case TreasureType.Energy_half:
            case TreasureType.Energy_full:
                {
                    title = Localization.instance.Get("POP_BUY_ENERGY_TITLE");
                    content = Localization.instance.Get("POP_BUY_ENERGY").TranTextBySymbol("&n&", data.treasure.ToString());
                }
                break;
            case TreasureType.Soul_10:
            case TreasureType.Soul_half:
            case TreasureType.Soul_full:
                {
                    title = Localization.instance.Get("POP_BUY_SOUL_TITLE");
                    content = Localization.instance.Get("POP_BUY_SOUL").TranTextBySymbol("&n&", data.treasure.ToString());
                }
                break;
            default:
                throw new ArgumentOutOfRangeException("treasureType" + type);
        }

        // The price becomes a string through concatenation. data.idx is handed to the dialog so it
        // can pass that index back to OnBought on confirm.
        MessageBoxManager.Instance.OpenMessageBoxCost(title, content, data.cost + string.Empty,
            data.costIcon, OnBought, data.idx, null);
    }

    /// <summary>
    /// Starts the purchase of the entry at idx. _lastItemIdx is stored before CrystalCost because
    /// the DelOnBought* callbacks take no arguments and find the entry through it.
    /// </summary>
    private void OnBought(int idx)
    {
        var data = _datas[idx] as ItemTreasureData;
        if (data == null) return;
        _lastItemIdx = idx;
        var type = (TreasureType)data.treasureType;
        switch (type)
        {
            case TreasureType.IAP_Items:
                {
                    // The config was stored on the entry by RefreshIAPItems. Without network
                    // access only a notice dialog opens, and nothing is bought.
                    var iap = data.objectData as IAPConfig;
                    DebugLog.Assert(iap != null);
                    if (Store.Instance.IsNetworkUseable())
                    {
                        TryToBuyIap(iap);
                    }
                    else
                    {
                        //提示需要连接到网络
                        MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("PLEASE_CHECK_NET_STATE_TITLE"),
                            Localization.instance.Get("PLEASE_CHECK_NET_STATE"),
                            Localization.instance.Get("REMINDER_OK"),
                            string.Empty,
                            null);
                    }
                }
                break;
            case TreasureType.Gold_10:
            case TreasureType.Gold_half:
            case TreasureType.Gold_full:
                {
                    // Each resource purchase writes the static costCrystalsContex as normal/none
                    // immediately before CrystalCost, which receives the matching DelOnBought*
                    // method as its completion callback.
                    ResourceManager.costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
                    ResourceManager.costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
                    Level.Instance.PlayerRole.ResourceManager.CrystalCost(data.cost, DelOnBoughtGold);
                }
                break;

            case TreasureType.Energy_10:
            case TreasureType.Energy_half:
            case TreasureType.Energy_full:
                {
                    ResourceManager.costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
                    ResourceManager.costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
                    Level.Instance.PlayerRole.ResourceManager.CrystalCost(data.cost, DelOnBoughtEnergy);
                }
                break;

            case TreasureType.Soul_10:
            case TreasureType.Soul_half:
            case TreasureType.Soul_full:
                {
                    ResourceManager.costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
                    ResourceManager.costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
                    Level.Instance.PlayerRole.ResourceManager.CrystalCost(data.cost, DelOnBoughtSoul);
                }
                break;

            default:
                throw new ArgumentOutOfRangeException("treasureType " + type);
        }
    }

    /// <summary>
    /// Completion callback for a gold purchase. The index is cleared before the null check, so a
    /// repeated callback returns at the first guard. It queues CgBuyResource with code 1, the
    /// amount and the crystal cost, credits the gold locally, rebuilds the list, logs the purchase
    /// with the main building level, and then calls Flush to send what was queued.
    /// </summary>
    private void DelOnBoughtGold()
    {
        if (_lastItemIdx < 0) { return; }
        var data = _datas[_lastItemIdx] as ItemTreasureData;
        _lastItemIdx = -1;
        if (data == null) { return; }
        // type is read before RefreshItems because the refresh rewrites the reused entries,
        // possibly including this one, and the log below needs the bought type.
        var type = (TreasureType)data.treasureType;
        var cgBuyResource = new Message.CgBuyResource(MapDataCollection.PlayerId, (byte)1,
            data.treasure, data.cost);
        NetMessageCenter.Instance.AddMessage(cgBuyResource);
        // Crediting must come before RefreshItems, since GetTreasureNum reads the updated gold
        // when resizing the packs.
        Level.Instance.PlayerRole.ResourceManager.AddGold(data.treasure);
        RefreshItems(true);
        var logParamDict = new Dictionary<string, string>();
        logParamDict["Type"] = type.ToString();
        logParamDict["BaseLv"] = Level.Instance.PlayerRole.BuildingMain.BuildingLevel.ToString();
        NativeBridges.LogEventWithParam(UserLogEventDefine.STORE_RESOURCE, logParamDict);
        // AddMessage only queued the request above; this Flush comes last so the message is sent
        // after the local state and the log are updated.
        NetMessageCenter.Instance.Flush();
    }

    /// <summary>
    /// Same flow as DelOnBoughtGold for energy: it sends code 2 and credits mana before refreshing.
    /// </summary>
    private void DelOnBoughtEnergy()
    {
        if (_lastItemIdx < 0) { return; }
        var data = _datas[_lastItemIdx] as ItemTreasureData;
        _lastItemIdx = -1;
        if (data == null) { return; }
        var type = (TreasureType)data.treasureType;
        var cgBuyResource = new Message.CgBuyResource(MapDataCollection.PlayerId, (byte)2,
            data.treasure, data.cost);
        NetMessageCenter.Instance.AddMessage(cgBuyResource);
        Level.Instance.PlayerRole.ResourceManager.AddMana(data.treasure);
        RefreshItems(true);
        var logParamDict = new Dictionary<string, string>();
        logParamDict["Type"] = type.ToString();
        logParamDict["BaseLv"] = Level.Instance.PlayerRole.BuildingMain.BuildingLevel.ToString();
        NativeBridges.LogEventWithParam(UserLogEventDefine.STORE_RESOURCE, logParamDict);
        NetMessageCenter.Instance.Flush();
    }

    /// <summary>
    /// Same flow as DelOnBoughtGold for soul: it sends code 4 and credits soul before refreshing.
    /// </summary>
    private void DelOnBoughtSoul()
    {
        if (_lastItemIdx < 0) { return; }
        var data = _datas[_lastItemIdx] as ItemTreasureData;
        _lastItemIdx = -1;
        if (data == null) { return; }
        var type = (TreasureType)data.treasureType;
        var cgBuyResource = new Message.CgBuyResource(MapDataCollection.PlayerId, (byte)4,
            data.treasure, data.cost);
        NetMessageCenter.Instance.AddMessage(cgBuyResource);
        Level.Instance.PlayerRole.ResourceManager.AddSoul(data.treasure);
        RefreshItems(true);
        var logParamDict = new Dictionary<string, string>();
        logParamDict["Type"] = type.ToString();
        logParamDict["BaseLv"] = Level.Instance.PlayerRole.BuildingMain.BuildingLevel.ToString();
        NativeBridges.LogEventWithParam(UserLogEventDefine.STORE_RESOURCE, logParamDict);
        NetMessageCenter.Instance.Flush();
    }

    /// <summary>
    /// Launches an IAP purchase for the given config. The loading animation started here is stopped
    /// by whichever callback or network result ends the flow. The store is chosen first by the
    /// running device (Application.platform) and then by PlatformManager.CurrentPlatform, and an
    /// unhandled platform throws.
    /// </summary>
    private void TryToBuyIap(IAPConfig iap)
    {
        _lastIAP = iap;
        LoadManager.Instance.PlayLoadingAnim();
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            switch (PlatformManager.CurrentPlatform)
            {
                case PlatformManager.PlatformTypeDefine.Apple:
                case PlatformManager.PlatformTypeDefine.LaohuIOS:
                    {
                        StartBuyFromAppleAppStore(iap);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.LaoHuJailbreak:
                    {
                        long time = TimerManager.GetMillisecondFromNow();
                        // Records of this kind get a receipt of PlayerId + "_" + milliseconds; for
                        // example, player 42 at time 1000 gives "42_1000". The platform callback
                        // later sends this receipt or the time for checking.
                        _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, MapDataCollection.PlayerId + "_" + time, time, (byte)PlatformManager.PlatformTypeDefine.LaoHuJailbreak);
                        PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromLaohu);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.PP:
                    {
                        // These platforms get an empty receipt and no time argument.
                        _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, string.Empty, (byte) PlatformManager.PlatformTypeDefine.PP);
                        PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromPP);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.NineOne:
                    {
                        _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, string.Empty, (byte)PlatformManager.PlatformTypeDefine.NineOne);
                        PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromNineOne);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.TBT:
                    {
                        _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, string.Empty, (byte)PlatformManager.PlatformTypeDefine.TBT);
                        PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromTBT);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.KuaiYong:
                    {
                        _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, string.Empty, (byte)PlatformManager.PlatformTypeDefine.KuaiYong);
                        PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromKuaiYong);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            switch (PlatformManager.CurrentPlatform)
            {
                case PlatformManager.PlatformTypeDefine.Apple:                      // 海外谷歌
                case PlatformManager.PlatformTypeDefine.LaohuIOS:
                case PlatformManager.PlatformTypeDefine.QQAndroid:
                    {
                        StartBuyFromAppleAppStore(iap);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.NineOneAndroid:
                    {
                        // NineOneAndroid is recorded under the NineOne type byte and shares the
                        // NineOne callback.
                        _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, string.Empty, (byte)PlatformManager.PlatformTypeDefine.NineOne);
                        PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromNineOne);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.LaoHu:
                case PlatformManager.PlatformTypeDefine.LaoHuFSK:
                    {
                        long time = TimerManager.GetMillisecondFromNow();
                        // LaoHu and LaoHuFSK both record the LaoHu type byte and share
                        // CallbackTryToBuyFromLaohu.
                        _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, MapDataCollection.PlayerId + "_" + time, time, (byte)PlatformManager.PlatformTypeDefine.LaoHu);
                        PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromLaohu);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.Qihu360:
                    {
                        long time = TimerManager.GetMillisecondFromNow();
                        // Qihu360 keeps the time but uses an empty receipt, and its callback sends
                        // the time.
                        _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, string.Empty, time, (byte)PlatformManager.PlatformTypeDefine.Qihu360);
                        PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromQihu360);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.XiaoMi:
                    {
                        _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, string.Empty, (byte)PlatformManager.PlatformTypeDefine.XiaoMi);
                        PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromXiaoMi);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.Oppo:
                    {
                        // Only this branch stops the loading animation before handing off to the
                        // platform.
                        LoadManager.Instance.StopLoadingAnim();
                        long time = TimerManager.GetMillisecondFromNow();
                        _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, MapDataCollection.PlayerId + "_" + time, time, (byte)PlatformManager.PlatformTypeDefine.Oppo);
                        PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromOppo);
                    }
                    break;
                case PlatformManager.PlatformTypeDefine.MM:
                    long curTime = TimerManager.GetMillisecondFromNow();
                    _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, MapDataCollection.PlayerId + "_" + curTime, curTime, (byte)PlatformManager.PlatformTypeDefine.MM);
                    PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromMM);
                    break;
                case PlatformManager.PlatformTypeDefine.GGMMAndroid:
                    long googleTime = TimerManager.GetMillisecondFromNow();
                    _lastIAPRecord = IAPRecord.CreateRecord(iap.product_id, MapDataCollection.PlayerId + "_" + googleTime, googleTime, (byte)PlatformManager.PlatformTypeDefine.GGMMAndroid);
                    PlatformManager.Instance.TryToBuyItem(_lastIAPRecord, CallbackTryToBuyFromGoogle);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            // Any runtime other than iPhone and Android uses the store-kit path, whatever
            // CurrentPlatform is.
            StartBuyFromAppleAppStore(iap);
        }
    }

    /// <summary>
    /// With ConfigManager.UseFakeStore, the server is asked directly to check the pack's type_id
    /// and answers with GC_CHECK_IAP_RESULT. Otherwise Store.Buy is called, and
    /// CallbackFromAppleStore handles its result. The network listener is added before sending in
    /// both cases.
    /// </summary>
    private void StartBuyFromAppleAppStore(IAPConfig iap)
    {
        //离线游戏方式，直接通过服务器返回检测
        if (ConfigManager.UseFakeStore)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgFakeCheckIap(MapDataCollection.PlayerId, iap.type_id);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }
        else
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            Store.Instance.Buy(iap.product_id, CallbackFromAppleStore);
        }
    }

    /// <summary>
    /// Removes both handlers added during refresh and purchase, so a disabled panel receives no
    /// further UI or network messages.
    /// </summary>
    private void OnDisable()
    {
        MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
        MsgCenter.GUICenter.RemoveListener(OnGUIMessage, MsgInternalDefine.UI);
    }

    /// <summary>
    /// Dispatches server replies by message type. The fake-store result credits _lastIAP's gems on
    /// success, clears _lastIAP and removes this listener. A platform result with ErrorCode Success
    /// hands _lastIAPRecord to IAPChecker with OnServerCheckResult as completion, and that
    /// completion stops the loading animation; on any other code the animation stops here. Message
    /// types not listed are ignored.
    /// </summary>
    private void OnNetworkMessage(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }

        var result = msg.msgBody as Message.AbstractNetMessage;
        // Each branch casts the body to the result type matching this Type before reading its
        // fields.
        if (result.Type == Message.MessageType.GC_CHECK_IAP_RESULT)
        {
            var bResult = msg.msgBody as Message.GcCheckIapResult;
            if (_lastIAP != null)
            {
                // Crystals are added only when the server confirms; a failed check still clears
                // _lastIAP and removes the listener.
                if (bResult.Result)
                {
                    Level.Instance.PlayerRole.ResourceManager.AddCrystal(_lastIAP.gem);
                }
                _lastIAP = null;

                MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
            }
            // The animation stops on this reply even when no purchase was pending.
            LoadManager.Instance.StopLoadingAnim();
        }
        else if (result.Type == Message.MessageType.GC_P_P_CHECK_IAP_RESULT)
        {
            Message.GcPPCheckIapResult pPResult = msg.msgBody as Message.GcPPCheckIapResult;
            if (pPResult.ErrorCode == (int)IAPChecker.ECheckCode.Success)
            {
                IAPChecker.Instance.CheckIAPWithServer(_lastIAPRecord, OnServerCheckResult);
            }
            else
            {
                LoadManager.Instance.StopLoadingAnim();
            }
        }
        else if (result.Type == Message.MessageType.GC_NINE_ONE_CHECK_IAP_RESULT)
        {
            Message.GcNineOneCheckIapResult gcNineOneResult = msg.msgBody as Message.GcNineOneCheckIapResult;
            if (gcNineOneResult.ErrorCode == (int)IAPChecker.ECheckCode.Success)
            {
                IAPChecker.Instance.CheckIAPWithServer(_lastIAPRecord, OnServerCheckResult);
            }
            else
            {
                LoadManager.Instance.StopLoadingAnim();
            }
        }
        else if (result.Type == Message.MessageType.GC_TBT_CHECK_IAP_RESULT)
        {
            var gcTBTResult = msg.msgBody as Message.GcTbtCheckIapResult;
            if (gcTBTResult.ErrorCode == (int)(IAPChecker.ECheckCode.Success))
            {
                IAPChecker.Instance.CheckIAPWithServer(_lastIAPRecord, OnServerCheckResult);
            }
            else
            {
                LoadManager.Instance.StopLoadingAnim();
            }
        }
        else if (result.Type == Message.MessageType.GC_LAOHU_CHECK_IAP_RESULT)
        {
            // Unlike the other platforms, this branch stops the animation here even after handing
            // the record to IAPChecker.
            var gcLaohuResult = msg.msgBody as Message.GcLaohuCheckIapResult;
            if (gcLaohuResult.ErrorCode == (int)(IAPChecker.ECheckCode.Success))
            {
                IAPChecker.Instance.CheckIAPWithServer(_lastIAPRecord, OnServerCheckResult);
            }
            LoadManager.Instance.StopLoadingAnim();
        }
        else if (result.Type == Message.MessageType.GC_QIHOO_CHECK_IAP_RESULT)
        {
            var gcQihuResult = msg.msgBody as Message.GcQihooCheckIapResult;
            if (gcQihuResult.ErrorCode == (int)(IAPChecker.ECheckCode.Success))
            {
                // The callback URL from the reply is stored on PlatformQihu360 before the server
                // check starts.
                PlatformQihu360.RechargeCallbackURL = gcQihuResult.IapCallbackUrl;
                IAPChecker.Instance.CheckIAPWithServer(_lastIAPRecord, OnServerCheckResult);
            }
            else
            {
                LoadManager.Instance.StopLoadingAnim();
            }
        }
        else if (result.Type == Message.MessageType.GC_XIAOMI_CHECK_IAP_RESULT)
        {
            var gcXiaomiResult = msg.msgBody as Message.GcXiaomiCheckIapResult;
            if (gcXiaomiResult.ErrorCode == (int)(IAPChecker.ECheckCode.Success))
            {
                IAPChecker.Instance.CheckIAPWithServer(_lastIAPRecord, OnServerCheckResult);
            }
            else
            {
                LoadManager.Instance.StopLoadingAnim();
            }
        }
        else if (result.Type == Message.MessageType.GC_NEAR_ME_CHECK_IAP_RESULT)
        {
            var gcNearMeResult = msg.msgBody as Message.GcNearMeCheckIapResult;
            if (gcNearMeResult.ErrorCode == (int)(IAPChecker.ECheckCode.Success))
            {
                // The callback URL from the reply is stored on PlatformOppo before the server
                // check starts.
                PlatformOppo.RechargeCallbackURL = gcNearMeResult.IapCallbackUrl;
                IAPChecker.Instance.CheckIAPWithServer(_lastIAPRecord, OnServerCheckResult);
            }
            else
            {
                LoadManager.Instance.StopLoadingAnim();
            }
        }
        else if (result.Type == Message.MessageType.GC_MM_CHECK_IAP_RESULT)
        {
            var gcMMResult = msg.msgBody as Message.GcMmCheckIapResult;
            if (gcMMResult.ErrorCode == (int)(IAPChecker.ECheckCode.Success))
            {
                IAPChecker.Instance.CheckIAPWithServer(_lastIAPRecord, OnServerCheckResult);
            }
            else
            { 
                LoadManager.Instance.StopLoadingAnim(); 
            }
        }
        else if (result.Type == Message.MessageType.GC_GOOGLE_IAP_RESULT)
        {
            var gcGoogleResult = msg.msgBody as Message.GcGoogleIapResult;
            if (gcGoogleResult.ErrorCode == (int)(IAPChecker.ECheckCode.Success))
            {
                IAPChecker.Instance.CheckIAPWithServer(_lastIAPRecord, OnServerCheckResult);
            }
            else
            {
                LoadManager.Instance.StopLoadingAnim();
            }
        }
        else if (result.Type == Message.MessageType.GC_KUAIYONG_CHECK_IAP_RESULT)
        {
            var kyRet = msg.msgBody as Message.GcKuaiyongCheckIapResult;
            if (kyRet.ErrorCode == (int)(IAPChecker.ECheckCode.Success))
            {
                IAPChecker.Instance.CheckIAPWithServer(_lastIAPRecord, OnServerCheckResult);
            }
            else
            {
                LoadManager.Instance.StopLoadingAnim();
            }
        }
    }
    /// <summary>
    /// Platform result for PP. Success registers for the network reply and sends CgPPCheckIap with
    /// the pack's type_id and the record time; failure only stops the loading animation.
    /// </summary>
    private void CallbackTryToBuyFromPP(bool result)
    {
        if (this == null)
        {
            return;
        }
        if (result)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgPPCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id.ToString(), _lastIAPRecord.time);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromPP send:" + msg);
        }
        else
        {
            LoadManager.Instance.StopLoadingAnim();
            Debug.Log("CallbackTryToBuyFromPP result:" + result);
        }
    }
    /// <summary>
    /// NineOne result. Success sends a check carrying the record time as a string; failure sends
    /// CgNineOneCancelIap with the same time and then stops the animation.
    /// </summary>
    private void CallbackTryToBuyFromNineOne(bool result)
    {
        if (this == null)
        {
            return;
        }
        if (result)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgNineOneCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id.ToString(), _lastIAPRecord.time.ToString());
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromNineOne send:" + msg);
        }
        else
        {
            var msg = new Message.CgNineOneCancelIap(MapDataCollection.PlayerId, _lastIAPRecord.time.ToString());
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("Cancel CallbackTryToBuyFromNineOne send:" + msg);
            LoadManager.Instance.StopLoadingAnim();
        }
    }

    /// <summary>
    /// TBT result. Only the success case is handled: it registers for the reply and sends
    /// CgTbtCheckIap with type_id and the record time.
    /// </summary>
    private void CallbackTryToBuyFromTBT(bool result)
    {
        if (this == null)
        {
            return;
        }
        if (result)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgTbtCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id.ToString(), _lastIAPRecord.time.ToString());
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromTBT send:" + msg);
        }
    }


    /// <summary>
    /// Laohu result, shared by the iOS jailbreak and Android Laohu flows. Check and cancel both
    /// carry the record's receipt, which has the PlayerId_time form built in TryToBuyIap.
    /// </summary>
    public void CallbackTryToBuyFromLaohu(bool result)
    {
        if (this == null)
        {
            return;
        }
        if (result)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgLaohuCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id, _lastIAPRecord.receipt);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CgLaohuCheckIap send:" + msg);
        }
        else
        {
            var msg = new Message.CgLaohuCancelIap(MapDataCollection.PlayerId, _lastIAPRecord.receipt);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CgLaohuCancelIap send:" + msg);
            LoadManager.Instance.StopLoadingAnim();
        }
    }

    /// <summary>
    /// Qihu360 result. Check and cancel both carry the record time as a string, which is read once
    /// before branching.
    /// </summary>
    public void CallbackTryToBuyFromQihu360(bool result)
    {
        if (this == null)
        {
            return;
        }

        string time = _lastIAPRecord.time.ToString();
        if (result)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgQihooCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id, time);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CgQihooCheckIap send:" + msg);
        }
        else
        {
            var msg = new Message.CgQihooCancelIap(MapDataCollection.PlayerId, time);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CgQihooCancelIap send:" + msg);
            LoadManager.Instance.StopLoadingAnim();
        }
    }

    /// <summary>
    /// XiaoMi result. It follows the Qihu360 pattern, with the record time sent for both check and
    /// cancel.
    /// </summary>
    private void CallbackTryToBuyFromXiaoMi(bool result)
    {
        if (this == null)
        {
            return;
        }

        string time = _lastIAPRecord.time.ToString();
        if (result)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgXiaomiCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id, time);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CgXiaomiCheckIap send:" + msg);
        }
        else
        {
            var msg = new Message.CgXiaomiCancelIap(MapDataCollection.PlayerId, time);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CgXiaomiCancelIap send:" + msg);
            LoadManager.Instance.StopLoadingAnim();
        }
    }

    /// <summary>
    /// Oppo result. Check and cancel both carry the PlayerId_time receipt, and the reply arrives as
    /// GC_NEAR_ME_CHECK_IAP_RESULT.
    /// </summary>
    private void CallbackTryToBuyFromOppo(bool result)
    {
        if (this == null)
        {
            return;
        }

        string receipt = _lastIAPRecord.receipt;
        if (result)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgNearMeCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id, receipt);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromOppo send:" + msg);
        }
        else
        {
            var msg = new Message.CgNearMeCancelIap(MapDataCollection.PlayerId, receipt);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromOppo send:" + msg);
            LoadManager.Instance.StopLoadingAnim();
        }
    }

    /// <summary>
    /// MM result. Check and cancel both carry the PlayerId_time receipt.
    /// </summary>
    private void CallbackTryToBuyFromMM(bool result)
    {
        if (this == null)
        {
            return;
        }

        string receipt = _lastIAPRecord.receipt;
        if (result)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgMmCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id, receipt);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromMM send:" + msg);
        }
        else
        {
            var msg = new Message.CgMmCancelIap(MapDataCollection.PlayerId, receipt);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromMM send:" + msg);
            LoadManager.Instance.StopLoadingAnim();
        }
    }

    /// <summary>
    /// KuaiYong result. Both branches send CgKuaiyongCheckIap with type_id and the record time; the
    /// false branch also stops the loading animation.
    /// </summary>
    private void CallbackTryToBuyFromKuaiYong(bool result)
    {
        if (this == null)
        {
            return;
        }
        if (result)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgKuaiyongCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id, _lastIAPRecord.time.ToString());
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromKuaiYong send:" + msg);
        }
        else
        {
            var msg = new Message.CgKuaiyongCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id, _lastIAPRecord.time.ToString());
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromKuaiYong send:" + msg);
            LoadManager.Instance.StopLoadingAnim();
        }
    }

    /// <summary>
    /// Google result. Check and cancel both carry the PlayerId_time receipt.
    /// </summary>
    private void CallbackTryToBuyFromGoogle(bool result)
    {
        if (this == null)
        {
            return;
        }

        string receipt = _lastIAPRecord.receipt;
        if (result)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
            var msg = new Message.CgGoogleIapCheckIap(MapDataCollection.PlayerId, _lastIAP.type_id, receipt);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromGoogle send:" + msg);
        }
        else
        {
            var msg = new Message.CgGoogleIapCancelIap(MapDataCollection.PlayerId, receipt);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
            Debug.Log("CallbackTryToBuyFromGoogle send:" + msg);
            LoadManager.Instance.StopLoadingAnim();
        }
    }

    /// <summary>
    /// Result of Store.Buy. On success the purchase is first saved as a record in
    /// IAPChecker.StoreData, the waiting flag is cleared and the net state is updated. If the level
    /// reloads after a pause timeout or the player is in an inactive net state, the server check is
    /// skipped and only the animation stops. Otherwise the new record, not _lastIAPRecord, is
    /// checked.
    /// </summary>
    private void CallbackFromAppleStore(Store.PaymentResult result)
    {
        if (this == null)
        {
            return;
        }
        if (result.successed)
        {
            Debug.Log("buy success, start check:" + result);
            IAPRecord record = IAPChecker.Instance.StoreData.AddNewRecord(result.pid, result.receipt,
                (byte)PlatformManager.CurrentPlatform, result.time);
            Store.IsWaitingBuyResultFromApple = false;//从苹果服务端返回的回调
            PlayerNetStateManager.getInstance().Update();
            var isReloaded = Level.Instance.CheckAndReloadFromPauseTimeOut(true);
            bool isInactiveState = PlayerNetStateManager.IsInactiveState();
            if (isReloaded || isInactiveState)
            {
                Debug.Log("Player Need Relogin, Don't check it with server now.");
                LoadManager.Instance.StopLoadingAnim();
                return;
            }

            IAPChecker.Instance.CheckIAPWithServer(record, OnServerCheckResult);

        }
        else
        {
            LoadManager.Instance.StopLoadingAnim();
            Store.IsWaitingBuyResultFromApple = false;//失败的回调
        }
    }

    /// <summary>
    /// Completion of IAPChecker.CheckIAPWithServer for every flow. It maps the result to a label,
    /// logs the enum value, and then stops the loading animation. A value outside the four known
    /// cases throws before the animation stops.
    /// </summary>
    private void OnServerCheckResult(IAPChecker.CheckResult result)
    {
        string resultStr = string.Empty;
        switch (result)
        {
            case IAPChecker.CheckResult.Success:
                resultStr = "SUCCESS";
                break;
            case IAPChecker.CheckResult.Duplicated:
                resultStr = "DUPLICATED";
                break;
            case IAPChecker.CheckResult.Invalid:
                resultStr = "INVALID";
                break;
            case IAPChecker.CheckResult.NetworkError:
                resultStr = "NETWORKERROR";
                break;
            default:
                throw new ArgumentOutOfRangeException("result");
        }

        Debug.Log("OnServerCheckResult:" + result);
        LoadManager.Instance.StopLoadingAnim();
    }

}
