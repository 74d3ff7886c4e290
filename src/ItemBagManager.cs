/*
 * Keeps the client copy of the player's item bag and of the pending (untreated) item list,
 * rebuilding both from network messages and sending sell, use, put-in-bag and expand requests to
 * the server. After RegisterListener, OnNetworkMessage routes each known server message type to a
 * handler. That handler replaces or patches ownedItems or untreatedItems, recomputes bagSlotTaken
 * where owned items change, and notifies the GUI. Capacity comes from the expand table read in the
 * constructor and from slot counts sent by the server. Space checks count ceil(count /
 * OverlayLimit) slots per stack, and outgoing requests start the loading animation and wait for a
 * response.
 */
using Message;
using System;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;
using System.Linq;

public class ItemBagManager
{
    /// <summary>
    /// Operations on an untreated item; the value is cast to a byte and sent as the operation code
    /// of CgDealWithNewItem.
    /// </summary>
    public enum PendingItemOperation
    {
        Sell = 1,
        PutToBag = 2
    }

    /// <summary>
    /// Operations on an item already in the bag, sent as the byte operation code of CgDealWithItem.
    /// </summary>
    public enum InBagItemOperation
    {
        Sell = 1,
        Use = 2
    }

    /// <summary>
    /// Where an untreated item came from; stored as an int in UntreatedItemListMacro and matched by
    /// GetPendingItemByType.
    /// </summary>
    public enum ItemSourceType
    {
        None = 0,
        Attack = 1,
        Defence = 2,
        BuyFromStore = 3,
    }

    /// <summary>
    /// Member names must match the first '#'-separated token of an AddResource item's Parameters,
    /// because GetResourceItemAtrribute converts that token with Enum.Parse, which is
    /// case-sensitive in this overload.
    /// </summary>
    public enum ResourceType
    {
        gold = 0,
        mana,
        soul,
    }

    /// <summary>
    /// Flat value per unit sold, granted as both gold and mana: selling 3 items yields 300 of each.
    /// </summary>
    public const int ItemPrice = 100;

    private int currentSlotCount;//信使背包的当前格子数

    /// <summary>
    /// These bounds are static, so every instance shares them, and each constructor call rereads
    /// them from the expand table.
    /// </summary>
    private static int minSlotCount;
    private static int maxSlotCount;

    // The inventory rule: each cell can hold only one kind of item
    protected int bagSlotTaken = 0;

    /// <summary>
    /// Pending items the player has not yet sold or put in the bag. Server list messages replace
    /// this list wholesale, and AddShopBuyRuneItemsByMarco appends to it. The UntreatedItems
    /// property hands out this same list.
    /// </summary>
    private List<UntreatedItemListMacro> untreatedItems =
        new List<UntreatedItemListMacro>();

    /// <summary>
    /// Bag contents, one entry per item id in the handlers shown. The list is re-sorted by the Sort
    /// column of the item property table after a full reload or after a new id is added.
    /// </summary>
    private List<ItemMacro> ownedItems = new List<ItemMacro>();

    /// <summary>
    /// Reused output buffer filled by RuneManager.GetCanUsedRunes; every call to
    /// GetCanUsedRuneItems returns this same instance.
    /// </summary>
    private readonly List<RuneInfo> _canUsedRuneItems = new List<RuneInfo>();
    /// <summary>
    /// Takes the first and last rows of the expand table as the minimum and maximum slot counts, so
    /// the table must be non-empty and ordered by Slots ascending. The bag starts at the minimum
    /// until the server reports its real size.
    /// </summary>
    public ItemBagManager()
    {
        var expandTable = CharacterDefineData.Instance.Manager.ItemBagExpandData.ItemBagExpandList;
        minSlotCount = expandTable[0].Slots;
        maxSlotCount = expandTable[expandTable.Count - 1].Slots;
        currentSlotCount = minSlotCount;
    }

    /// <summary>
    /// Must be called before server item messages can update this manager; pair it with
    /// UnRegisterListener to stop receiving them.
    /// </summary>
    public void RegisterListener()
    {
        MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
    }
    private void OnNetworkMessage(MsgBase msg)
    {
        if(null == this)
        {
            MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
            return;
        }

        // Messages whose body is not an AbstractNetMessage are ignored, as are message types the
        // switch does not list.
        AbstractNetMessage serverReq = msg.msgBody as AbstractNetMessage;

        if(null == serverReq)
        {
            return;
        }
        switch(serverReq.Type)
        {
            case MessageType.GC_ITEM_LIST:
                OnUpdateAllItemByMsg(serverReq as GcItemList);
                break;
            case MessageType.GC_UNTREATED_ITEM_LIST:
                OnUpdateUntreatedItemList(serverReq as GcUntreatedItemList);
                break;
            case MessageType.GC_ITEM_INFO:
                OnUpdateItemInfo(serverReq as GcItemInfo);
                break;
            case MessageType.GC_ITEM_BAG_SLOT_COUNT:
                OnExpandItemBag(serverReq as GcItemBagSlotCount);
                break;
        }
    }

    public void UnRegisterListener()
    {
        MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    /// <summary>
    /// Applies one item's new absolute count from the server. A positive count for an unknown id
    /// adds the item and re-sorts, a count higher than the one held marks it in
    /// ViewItemBag.NewItemData, and a count of zero or below removes the item and its flag.
    /// Example: holding 2, a message with 5 flags the item and sets 5, while a message with 1 just
    /// sets 1.
    /// </summary>
    public void OnUpdateItemInfo(GcItemInfo msg)
    {
        var item = GetOwnedItemById(msg.Item.ItemId);
        if (msg.Item.Count > 0)
        {
            if (item == null)
            {
                // The message's own ItemMacro instance goes into the list directly.
                item = msg.Item;
                ownedItems.Add(item);
                ownedItems.Sort(SortItemFunc);
                if (ViewItemBag.NewItemData.ContainsKey(item.ItemId))
                {
                    ViewItemBag.NewItemData[item.ItemId] = true;
                }
                else
                {
                    ViewItemBag.NewItemData.Add(item.ItemId, true);
                }
            }
            else
            {
                if (item.Count < msg.Item.Count)
                {
                    if (ViewItemBag.NewItemData.ContainsKey(item.ItemId))
                    {
                        ViewItemBag.NewItemData[item.ItemId] = true;
                    }
                    else
                    {
                        ViewItemBag.NewItemData.Add(item.ItemId, true);
                    }
                }
                item.Count = msg.Item.Count;
            }
        }
        else
        {
            RemoveItemById(msg.Item.ItemId);
        }
        // Recomputed after every change so that FreeBagSlotCount and the space checks see the new
        // totals.
        CalculateBagSlotTaken();
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onUpdateItems));
    }

    private void RemoveItemById(int itemId)
    {
        ViewItemBag.NewItemData.Remove(itemId);
        ownedItems.RemoveAll(tmp => tmp.ItemId == itemId);
    }

    /// <summary>
    /// Replaces only the slot count; bagSlotTaken stays as it is because the contents do not
    /// change.
    /// </summary>
    private void OnExpandItemBag(GcItemBagSlotCount msg)
    {
        currentSlotCount = msg.ItemBagSlotCount;
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onUpdateItemBagSlotCount));
    }

    /// <summary>
    /// Replaces the whole pending list with the server's copy, then pushes it to the battle drop
    /// manager and tells the GUI; a null or empty list leaves it empty.
    /// </summary>
    private void OnUpdateUntreatedItemList(GcUntreatedItemList msg)
    {
        untreatedItems.Clear();
        if (msg.UntreateditemList != null &&
            msg.UntreateditemList.Length > 0)
        {
            foreach (var itemMacro in msg.UntreateditemList)
            {
                untreatedItems.Add(itemMacro);
            }
        }
        else
            Debug.Log("msg.UntreateditemList is null or empty.");
        BattleLogManager.Instance.battleDropedManager.RefreshDropedItems(untreatedItems);
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onDealWithUntreatedItemSuccess));
    }

    /// <summary>
    /// Appends shop-bought entries to the pending list without clearing it, then refreshes the drop
    /// manager and the GUI as a server update does; null or empty input still triggers the refresh.
    /// </summary>
    public void AddShopBuyRuneItemsByMarco(UntreatedItemListMacro[] items)
    {
        if (items != null && items.Length > 0)
        {
            foreach (var itemMacro in items)
            {
                untreatedItems.Add(itemMacro);
            }
        }
        BattleLogManager.Instance.battleDropedManager.RefreshDropedItems(untreatedItems);
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onDealWithUntreatedItemSuccess));
    }

    /// <summary>
    /// Returns the live list, so changes made by a caller alter this manager's state.
    /// </summary>
    public List<UntreatedItemListMacro> UntreatedItems
    {
        get { return untreatedItems; }
    }

    /// <summary>
    /// Full resync that replaces owned items, the slot count and the pending items from one
    /// message. Unlike the other handlers it sends no GUI message, and msg.ItemList.ItemList must
    /// be non-null whenever msg.ItemList is.
    /// </summary>
    public void OnUpdateAllItemByMsg(GcItemList msg)
    {
        ownedItems.Clear();

        currentSlotCount = msg.ItemBagSlotCount;
        Debug.LogWarning(currentSlotCount);

        if (msg.ItemList != null)
        {
            foreach (var itemMacro in msg.ItemList.ItemList)
            {
                ownedItems.Add(itemMacro);
            }
            ownedItems.Sort(SortItemFunc);
        }

        CalculateBagSlotTaken();

        untreatedItems.Clear();
        if (msg.UntreateditemList != null &&
            msg.UntreateditemList.Length > 0)
        {
            foreach (var itemMacro in msg.UntreateditemList)
            {
                untreatedItems.Add(itemMacro);
            }
        }
        BattleLogManager.Instance.battleDropedManager.RefreshDropedItems(untreatedItems);

        Debug.Log("item:" + (msg.ItemList != null ? msg.ItemList.ItemList.Length : 0));
    }
    /// <summary>
    /// Orders items by the ascending Sort value of their property rows and returns 0 for equal
    /// values; List.Sort is not stable, so items with equal Sort may swap places. Both ids must
    /// have a property row.
    /// </summary>
    public static int SortItemFunc(ItemMacro left, ItemMacro right)
    {
        AutoGenerate.Data.ItemProperty lp = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(left.ItemId);
        AutoGenerate.Data.ItemProperty rp = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(right.ItemId);
        if (lp.Sort == rp.Sort)
        {
            return 0;
        }
        else if (lp.Sort > rp.Sort)
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// Handles one untreated item. It raises a GainItem quest message, saves the level and builds a
    /// single-entry CgDealWithNewItem. For a sale it credits one item's gold and mana locally
    /// before the request is sent, not on the response.
    /// </summary>
    private void SendOperationToPendingItem(int itemId, ItemSourceType source, PendingItemOperation operation)
    {
        QuestTrigger_GainItem.GainItemData data = new QuestTrigger_GainItem.GainItemData(QuestTrigger_GainItem.QuestItemType.Item, itemId);
        MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.GainItem, data));

        Level.Instance.LevelSave2Server();
        CgDealWithNewItem reqMsg = new CgDealWithNewItem(
            MapDataCollection.PlayerId,
            new[] {new UntreatedItemListMacro((int) source, itemId)},
            (byte) operation);

        if (operation == PendingItemOperation.Sell)
            AddResourceForSellItem(1);

        LoadManager.Instance.PlayLoadingAnim();
        MsgTools.Instance.SendMsgAndWaitResponse(reqMsg);
    }
    /// <summary>
    /// 处理待处理的物品
    /// </summary>
    /// <param name="itemListMacros"></param>
    /// <param name="operation"></param>
    public void SendOperationToPendingItems(UntreatedItemListMacro[] itemListMacros, PendingItemOperation operation)
    {
        // Raises one GainItem quest message per entry; unlike the single-item path, this batch
        // path credits no local sale resources. A null array skips the quest messages but is still
        // passed into the request.
        if (itemListMacros != null)
        {
            foreach (UntreatedItemListMacro item in itemListMacros)
            {
                QuestTrigger_GainItem.GainItemData data = new QuestTrigger_GainItem.GainItemData(QuestTrigger_GainItem.QuestItemType.Item, item.ItemId);
                MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.GainItem, data));
            }
        }
    
        Level.Instance.LevelSave2Server();
        CgDealWithNewItem reqMsg = new CgDealWithNewItem(
            MapDataCollection.PlayerId,
            itemListMacros,
            (byte)operation);

        LoadManager.Instance.PlayLoadingAnim();
        MsgTools.Instance.SendMsgAndWaitResponse(reqMsg);
    }
    /// <summary>
    /// Sends the same request as SendAddItemBagSlotToServer; RequestExpandBag reaches it.
    /// </summary>
    private void SendExpandBagSlot()
    {
        CgExpandBag reqMsg = new CgExpandBag(MapDataCollection.PlayerId);
        LoadManager.Instance.PlayLoadingAnim();
        MsgTools.Instance.SendMsgAndWaitResponse(reqMsg);
    }

    /// <summary>
    /// Credits ItemPrice per item to both the gold and the mana of the current player role, and
    /// does nothing if PlayerRole is not a Role. Example: count 4 adds 400 gold and 400 mana.
    /// </summary>
    public void AddResourceForSellItem(int count)
    {
        var player = Level.Instance.PlayerRole as Role;
        if (null == player)
        {
            return;
        }
        player.ResourceManager.AddGold(ItemPrice * count);
        player.ResourceManager.AddMana(ItemPrice * count);
    }

    /// <summary>
    /// Saves the level, then sends the bag operation; a sale credits item.Count times ItemPrice
    /// locally before the request goes out.
    /// </summary>
    private void SendOperationToItemInBag(ItemMacro item, InBagItemOperation operation)
    {
        Level.Instance.LevelSave2Server();
        CgDealWithItem reqMsg = new CgDealWithItem(
            MapDataCollection.PlayerId,
            item,
            (byte)operation);

        if (operation == InBagItemOperation.Sell)
            AddResourceForSellItem(item.Count);

        LoadManager.Instance.PlayLoadingAnim();
        MsgTools.Instance.SendMsgAndWaitResponse(reqMsg);
    }

    public void SendAddItemBagSlotToServer()
    {
        CgExpandBag reqMsg = new CgExpandBag(MapDataCollection.PlayerId);
        LoadManager.Instance.PlayLoadingAnim();
        MsgTools.Instance.SendMsgAndWaitResponse(reqMsg);
    }

    /// <summary>
    /// Returns the crystal price of the next expansion step. It returns -1 when the bag is already
    /// at the maximum slot count or when the current count matches no row of the table.
    /// </summary>
    public int GetExpandCostCrystal()
    {
        if (CanExpand())
        {
            return CaculateExpandCostCrystal(currentSlotCount);
        }
        return -1;
    }
    /// <summary>
    /// Finds the row whose Slots equals the current count and returns the price of the row after
    /// it. Example: with rows of 20, 30 and 40 slots, curSlot 30 returns the 40-slot row's price,
    /// while 40 or 25 returns -1.
    /// </summary>
    private static int CaculateExpandCostCrystal(int curSlot)
    {

        var expandTable = CharacterDefineData.Instance.Manager.ItemBagExpandData.ItemBagExpandList;
        for (int i = 0; i < expandTable.Count; ++i)
        {
            if(expandTable[i].Slots == curSlot && i + 1 < expandTable.Count)
            {
                return expandTable[i+1].Price; 
            }
        }
        return -1;
    }

    private bool CanExpand()
    {
        return currentSlotCount < maxSlotCount;
    }

    /// <summary>
    /// The setter clamps only values above maxSlotCount; values below the minimum are stored as
    /// given.
    /// </summary>
    public int CurrentSlot
    {
        get { return currentSlotCount; }
        set
        {
            currentSlotCount = value;
            if (currentSlotCount > maxSlotCount)
                currentSlotCount = maxSlotCount;
        }
    }
    /// <summary>
    /// Current capacity minus the slots in use, taken as an absolute value.
    /// </summary>
    public int FreeBagSlotCount
    {
        get { return Mathf.Abs(currentSlotCount - bagSlotTaken); }
    }

    public List<ItemMacro> OwnedItems
    {
        get { return ownedItems; }
    }

    public bool IsBagCouldExpand()
    {
        return CurrentSlot < maxSlotCount;
    }

    /// <summary>
    /// Checks room for one more unit of itemId. A new id needs one free slot; for an id already
    /// held, the stack's slot use is recomputed with one extra unit. Example: with OverlayLimit 10,
    /// holding 10 uses 1 slot and 11 would use 2, so one more free slot is needed, while holding 9
    /// needs none.
    /// </summary>
    public bool IsBagCouldPutInOneItem(int itemId)
    {
        ItemMacro itemMacro = GetOwnedItemById(itemId);
        if (itemMacro == null)
            return CurrentSlot >= bagSlotTaken + 1;

        var itemProp = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemId);

        int oldSlotTaken = Mathf.CeilToInt((float)itemMacro.Count / itemProp.OverlayLimit);
        int newSlotTaken = Mathf.CeilToInt(((float)itemMacro.Count + 1) / itemProp.OverlayLimit);
        return CurrentSlot >= bagSlotTaken - oldSlotTaken + newSlotTaken;
    }

    /// <summary>
    /// Simulates the addition on copies of the owned stacks, merging entries by id, then compares
    /// the total slot count with capacity. Entries with an id of 0 or below or a count of 0 are
    /// skipped, and OwnedItems itself is left unchanged.
    /// </summary>
    public bool IsBagCouldPutInItemList(List<ItemMacro> items)
    {
        List<ItemMacro> newList = new List<ItemMacro>();
        for (int i = 0; i < OwnedItems.Count; ++i)
        {
            newList.Add(new ItemMacro(OwnedItems[i].ItemId, OwnedItems[i].Count));
        }
        foreach (var item in items)
        {
            if (item.ItemId <= 0 || item.Count == 0)
                continue;
            var itemMacro = newList.Find(it => it.ItemId == item.ItemId);
            if (itemMacro != null)
            {
                itemMacro.Count += item.Count;
            }
            else
            {
                newList.Add(new ItemMacro( item.ItemId,  item.Count));
            }
        }
        var currentTaken = CalculateBagSlotTaken(newList);
        return currentTaken <= CurrentSlot;
    }

    /// <summary>
    /// Refreshes the cached bagSlotTaken from ownedItems.
    /// </summary>
    protected void CalculateBagSlotTaken()
    {
        bagSlotTaken = 0;
        bagSlotTaken = CalculateBagSlotTaken(OwnedItems);
    }

    /// <summary>
    /// Sums ceil(count / OverlayLimit) over the entries, so each stack fills whole slots. Example:
    /// counts of 25 and 3 with limit 10 take 3 + 1 = 4 slots. Every id needs a property row with a
    /// positive OverlayLimit.
    /// </summary>
    protected static int CalculateBagSlotTaken(List<ItemMacro> itemList)
    {
        int slotCount = 0;
        foreach (var item in itemList)
        {
            var itemProp = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(item.ItemId);

            int perSlot = Mathf.CeilToInt((float) item.Count / itemProp.OverlayLimit);
            slotCount += perSlot;
        }
        return slotCount;
    }

    /// <summary>
    /// Builds a fresh ItemMacro holding only the id and count and sends it as a Use operation; this
    /// method itself does not change ownedItems.
    /// </summary>
    public void UseItem(int itemId,int count = 1)
    {
        ItemMacro item = new ItemMacro();
        item.ItemId = itemId;
        item.Count = count;

        SendOperationToItemInBag(item,InBagItemOperation.Use);
    }

    public void SellItem(int itemId, int Count)
    {
        ItemMacro item = new ItemMacro();
        item.ItemId = itemId;
        item.Count = Count;
        SendOperationToItemInBag(item, InBagItemOperation.Sell);
    }

    public void SellUntreatedItem(int itemId, ItemSourceType source)
    {
        SendOperationToPendingItem(itemId, source, PendingItemOperation.Sell);
    }

    public void PutUntreatedItemInBag(int itemId, ItemSourceType source)
    {
        SendOperationToPendingItem(itemId, source, PendingItemOperation.PutToBag);
    }

    /// <summary>
    /// 出售背包物品得到的收益
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="count"></param>
    /// <param name="goldPrice"></param>
    /// <param name="manaPrice"></param>
    public static void GetSellItemPrice(int itemId, int count, out int goldPrice, out int manaPrice)
    {
        // Pure calculation that matches AddResourceForSellItem: a count of 0 or below yields 0 for
        // both prices, and any other count yields count times ItemPrice for each. itemId is not
        // used.
        if (count <= 0)
        {
            goldPrice = 0;
            manaPrice = 0;
        }
        else
        {
            goldPrice = count * ItemPrice;
            manaPrice = count * ItemPrice;
        }
    }

    /// <summary>
    /// Linear search that returns the stored instance, so changes made to the result affect the bag
    /// directly.
    /// </summary>
    public ItemMacro GetOwnedItemById(int itemId)
    {
        foreach (var item in ownedItems)
        {
            if (item.ItemId == itemId)
                return item;
        }
        return null;
    }

    public int GetItemCountById(int itemId)
    {
        var item = GetOwnedItemById(itemId);
        return null != item ? item.Count : 0;
    }

    /// <summary>
    /// If the stack holds at least count, it deducts locally, plays the use sound, removes the
    /// entry when it reaches zero and notifies the GUI. Otherwise it returns false and changes
    /// nothing.
    /// </summary>
    public bool CostItem(int itemId, int count)
    {
        int index = OwnedItems.FindIndex(tmp => tmp.ItemId == itemId);

        if(index >= 0 && OwnedItems[index].Count >= count)
        {
            AudioManager.Instance.PlayClip("sfx_item_use", AudioManager.AudioType.sfx, false, false);

            OwnedItems[index].Count -= count;
            if(OwnedItems[index].Count <= 0)
            {
                OwnedItems.RemoveAt(index);
            }
            MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onUpdateItems));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the id of the first pending item from the given source, or -1 if there is none.
    /// </summary>
    public int GetPendingItemByType(ItemSourceType type)
    {
        foreach(var item in UntreatedItems)
        {
            if (item.ItemGetType == (int)type)
                return item.ItemId;
        }
        return -1;
    }

    public void RequestExpandBag()
    {
        SendExpandBagSlot();
    }

    /// <summary>
    /// Maps each ResourceType to its localization key; any value outside the enum throws.
    /// </summary>
    public static string GetResourceName(ResourceType resType)
    {
        
        switch(resType)
        {
            case ResourceType.gold:
                return Localization.instance.Get("RESOURCE_GOLD");
            case ResourceType.mana:
                return Localization.instance.Get("RESOURCE_MANA");
            case ResourceType.soul:
                return Localization.instance.Get("COMBAT_SOUL");
            default:
                throw new Exception("the type is not validate" + resType);
        }
    }

    /// <summary>
    /// 获取资源类物品的信息，注意调用和传入参数的类型
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="resType"></param>
    /// <param name="count"></param>
    public static void GetResourceItemAtrribute(int itemId, out ResourceType resType, out int count)
    {
        // Looks up the property row, then passes it to the overload below.
        ItemProperty itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemId);

        GetResourceItemAtrribute(itemProperty, out resType, out count);
    }

    /// <summary>
    /// Expects an AddResource item's Parameters in the form 'name#count'; for example, 'gold#50'
    /// gives gold and 50. Without a '#' the indexing of strs throws, and a non-numeric count makes
    /// int.Parse throw.
    /// </summary>
    public static void GetResourceItemAtrribute(ItemProperty itemProperty, out ResourceType resType, out int count)
    {
        DebugLog.Assert(itemProperty != null && itemProperty.RelevanceType == ItemRelevaceType.AddResource);
        string[] strs = itemProperty.Parameters.Split('#');
        resType = (ResourceType)Enum.Parse(typeof(ResourceType), strs[0]);
        count = int.Parse(strs[1]);
    }

    /// <summary>
    /// Refills and returns the shared _canUsedRuneItems buffer, so the list from an earlier call
    /// changes on the next one.
    /// </summary>
    public List<RuneInfo> GetCanUsedRuneItems(object owner)
    {
        RuneManager.GetCanUsedRunes(owner, ownedItems, _canUsedRuneItems);
        return _canUsedRuneItems;
    }

}
