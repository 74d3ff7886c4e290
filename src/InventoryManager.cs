/*
 * Keeps one player's client-side equipment state: a bag list kept in descending id order, and
 * "pending" equipment that has not yet been sold or put in the bag, grouped by where it came from.
 * Server messages arrive through OnNetworkMessage, once RegisterListener has been called, and
 * rebuild or extend these collections. Player actions go the other way: selling or moving an item
 * first sends a request to the server, then changes the local collections and credits resources.
 * Bag capacity starts at a configured minimum and is capped at a configured maximum; both limits
 * are static and read in the constructor.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AutoGenerate.Type;
using Message;

public class InventoryManager
{
    #region Constants

    /// <summary>
    /// Each sale credits this amount twice, once as gold and once as mana, through
    /// AddResourceForSellEquipment.
    /// </summary>
    public const int EquipmentPrice = 1000;
    /// <summary>
    /// Values 2 to 9 are the same int codes that IsInventoryType and the type-filter methods take;
    /// AddBagSlot (9) matches every item and is shown under the "ALL" label in InventoryName.
    /// </summary>
    public enum InventoryType
    {
        Hp = 2,
        Dps = 3,
        HpAndDps = 4,
        HpBuf = 5,
        DpsBuf = 6,
        Special = 7,
        Luck = 8,
        AddBagSlot = 9,
    }
    #endregion

    #region InPvp [source]

    /// <summary>
    /// 物品来源(战斗战力计算用)
    /// </summary>
    public enum InventorySourceType
    {
        /// <summary>
        /// Produced by casting the EquipGetType field of server macros; None is also what
        /// GetEquipmentSourceById returns when no pending list holds the id.
        /// </summary>
        None,
        Attack,     //战斗获得
        Defence,    //防守爆出
        Shop,       //商店背包
    }

    /// <summary>
    /// Cast to byte and sent as the operation code in CgDealWithNewEquipment.
    /// </summary>
    public enum PendingEquipmentOperation
    {
        Sell = 1,
        PutToBag = 2,
    }

    /// <summary>
    /// Cast from the Error field of GcDealWithNewEquipmentResult; any value outside these three
    /// makes OnDealWithNewEquipmentResult throw.
    /// </summary>
    public enum DealWithPendingEquipmentResult
    {
        Success = 0,
        IdNotExist = 1,
        BagFull = 2,
    }

    
    /// <summary>
    /// Cast to byte and sent in CgDealWithEquipmentInBag when a bag item is sold.
    /// </summary>
    public enum InBagEquipmentOperation
    {
        Sell = 1,
    }
    #endregion

    #region Properties
    public int EquipmentCount
    {
        get { return _equipmentInfoList.Count; }
    }

    #endregion

    #region Methods
    /// <summary>
    /// Returns the live bag list itself, so a caller that adds, removes or reorders entries changes
    /// this manager's state and can break the descending-id order.
    /// </summary>
    public List<EquipmentInfo> GetEquipmentInfoList()
    {
        return _equipmentInfoList;
    }

    /// <summary>
    /// The argument is matched against EquipId, not used as a list position; the search is linear
    /// and gives null when no item has that id.
    /// </summary>
    public EquipmentInfo GetEquipmentInfo(int idx)
    {
        int equipIdx = _equipmentInfoList
            .FindIndex(tmp => tmp.EquipId == idx);
        if (equipIdx < 0)
            return null;

        return _equipmentInfoList[equipIdx];
    }

    /// <summary>
    /// Gives null, not an empty array, when the bag is empty; otherwise one record per item, in the
    /// list's current descending-id order.
    /// </summary>
    public RecordEquipmentInfoMacro[] GetRecordEquipmentInfoMacro()
    {
        if (_equipmentInfoList.Count == 0)
            return null;

        RecordEquipmentInfoMacro[] rcdEquipments = new RecordEquipmentInfoMacro[_equipmentInfoList.Count];

        for (int i = 0; i < rcdEquipments.Length; i++)
        {
            rcdEquipments[i] = new RecordEquipmentInfoMacro(_equipmentInfoList[i].EquipId, _equipmentInfoList[i].EquipName,
                                                            _equipmentInfoList[i].GetPropertyByMarcoArray());
        }
        return rcdEquipments;
    }

    /// <summary>
    /// Replaces the whole bag: the list is cleared first, so a null argument leaves the bag empty,
    /// and the rebuilt list is re-sorted.
    /// </summary>
    public void AddRangeUnsafe(RecordEquipmentInfoMacro[] rcdList)

    {
        _equipmentInfoList.Clear();
        if (rcdList == null)
            return;
        foreach (var rcdEquipment in rcdList)
        {
            _equipmentInfoList.Add(new EquipmentInfo(rcdEquipment));
        }
        _equipmentInfoList.Sort(SortEquipment);
    }

    /// <summary>
    /// Does nothing when the id is not in the bag. Otherwise the level is saved to the server, the
    /// item is removed locally, any hero wearing it is unequipped, the sale is sent to the server
    /// and the price is credited.
    /// </summary>
    public void SellEquipmentInBagById(int equipId)
    {
        Debug.Log("SellEquipmentInBagById:" + equipId);
        int equipIdx = _equipmentInfoList.FindIndex(tmp => tmp.EquipId == equipId);
        if (equipIdx == -1)
            return;

        //save
        Level.Instance.LevelSave2Server();

        _equipmentInfoList.RemoveAt(equipIdx);
        // A hero whose equipped index equals the sold id gets equip -1 and has its pending
        // equip-index change cleared, so it no longer points at a removed item.
        foreach (HeroBase hero in HeroManager.getHeroList())
        {
            if (hero.EquipmentPackage.EquipmentIndex == equipId)
            {
                hero.EquipmentPackage.ChangeEquip((int)hero.HeroName, -1, false);
                MapChangesetCollection.Instance().CleanChangeValueInt(MapChangesetCollection.ChangestValueType.equipIdx, (int)hero.HeroName);
            }
        }
        SendOperationToItemInBag(equipId, InBagEquipmentOperation.Sell);

        AddResourceForSellEquipment();
    }

    /// <summary>
    /// Builds a new list each call, using the same type codes as IsInventoryType; code 9 gives
    /// every bag item.
    /// </summary>
    public List<EquipmentInfo> GetEquipmentsByType(int type)
    {
        List<EquipmentInfo> infos = new List<EquipmentInfo>();
        foreach (EquipmentInfo info in _equipmentInfoList)
        {
            if (IsInventoryType(info, type))
            {
                infos.Add(info);
            }
        }

        return infos;
    }

    /// <summary>
    /// Counts with the same filter as GetEquipmentsByType but allocates no list.
    /// </summary>
    public int GetEquipmentsCountByType(int type)
    {
        int retEquipNums = 0;
        foreach (EquipmentInfo info in _equipmentInfoList)
        {
            if (IsInventoryType(info, type))
            {
                retEquipNums++;
            }
        }

        return retEquipNums;
    }

    public int GetEquipmentsCount()
    {
        return _equipmentInfoList.Count;
    }

    /// <summary>
    /// Maps a filter code to a test on EquipType: code 2 matches EquipType 1, code 6 matches 5,
    /// code 8 matches 6, code 7 matches any EquipType above 7, and code 9 matches all. Any other
    /// code matches nothing.
    /// </summary>
    private bool IsInventoryType(EquipmentInfo info, int type)
    {
        switch (type)
        {
            case 9:
                return true;
            case 2:
                return info.EquipType == 1;
            case 3:
                return info.EquipType == 2;
            case 4:
                return info.EquipType == 3;
            case 5:
                return info.EquipType == 4;
            case 6:
                return info.EquipType == 5;
            case 7:
                return info.EquipType > 7;
            case 8:
                return info.EquipType == 6;
        }

        return false;
    }

    //equip type to inventory type

    public static InventoryType ConvertEquipType2InventoryType(EquipType equipType)
    {
        // The five class-only equipment types all fall into Special; any unlisted type throws.
        switch (equipType)
        {
            case (EquipType.AddLifeType):
                return InventoryType.Hp;
            case (EquipType.AddDpsType):
                return InventoryType.Dps;
            case (EquipType.AddLifeDpsBothType):
                return InventoryType.HpAndDps;
            case (EquipType.AddLifeBuffType):
                return InventoryType.HpBuf;
            case (EquipType.AddDpsBuffType):
                return InventoryType.DpsBuf;
            case (EquipType.AddLuckType):
                return InventoryType.Luck;
            case (EquipType.SwordmanOnlyType):
            case (EquipType.PriestOnlyType):
            case (EquipType.MageOnlyType):
            case (EquipType.NinjaOnlyType):
            case (EquipType.HunterOnlyType):
                return InventoryType.Special;
            default:
                throw new Exception("the equipment type can not be recorgnize" + equipType);
        }
    }

    #endregion

    #region Luck
    /// <summary>
    /// Sums AddLuck over bag items only; pending items add nothing.
    /// </summary>
    public float AddationLuck
    {
        get
        {
            float addValue = 0;
            foreach (EquipmentInfo e in _equipmentInfoList)
            {
                addValue += e.AddLuck;
            }

            return addValue;
        }
    }

    /// <summary>
    /// 装备加运气+气血buff加运气
    /// </summary>
    public float TotalAdditionLuck
    {
        // The luck buff is evaluated on the equipment total and its result is added to it. If the
        // bag gives 10 and GetTotalEffectValue(10) returns 5, the result is 15; with no buff it
        // stays 10.
        get
        {
            float total  = AddationLuck;
            var bf = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.LuckyEnhance);

            if (bf != null)
            {
                total += bf.GetTotalEffectValue(total);
            }

            return total;
        }
    }

    #endregion

    /// <summary>
    /// Resets capacity to the configured minimum and empties both bag and pending collections;
    /// network listener registration is left as it is.
    /// </summary>
    public void Clean()
    {
        _currentSlot = _minSlotCount;
       _pendingEquipmentDict.Clear();
        _equipmentInfoList.Clear();
    }

    /// <summary>
    /// Does nothing when there is no player role; otherwise adds EquipmentPrice (1000) gold and
    /// 1000 mana.
    /// </summary>
    public void AddResourceForSellEquipment()
    {
        Role r = Level.Instance.PlayerRole;
        if (r == null)
            return;

		r.ResourceManager.AddGold(EquipmentPrice);
		r.ResourceManager.AddMana(EquipmentPrice);
    }

    public bool HasPendingEquipmentByType(InventorySourceType type)
    {
        // All three checks are needed because a source key may be absent, may map to null, or may
        // map to an empty list.
        return _pendingEquipmentDict.ContainsKey(type) && _pendingEquipmentDict[type] != null &&
            _pendingEquipmentDict[type].Count > 0;
    }

    public bool HasPendingEquipment()
    {
        // True as soon as any source list holds at least one item.
        foreach (var v in _pendingEquipmentDict.Values)
        {
            if (v != null && v.Count > 0)
                return true;
        }

        return false;
    }

    public List<EquipmentInfo> GetPendingEquipmentListByType(InventorySourceType type)
    {
        // Gives null, not an empty list, for a missing, null or empty source; otherwise the stored
        // list itself.
        if (!HasPendingEquipmentByType(type))
            return null;

        return _pendingEquipmentDict[type];
    }

    public EquipmentInfo GetPendingEquipmentByType(InventorySourceType type)
    {
        if (!HasPendingEquipmentByType(type))
            return null;

        // Returns the first entry of that source's list, which is the earliest one added since the
        // list was last cleared.
        return _pendingEquipmentDict[type][0];
    }

    /// <summary>
    /// 是否在换装的状态中
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public bool IsPendingEquipment(EquipmentInfo info)
    {
        // Tests membership in the bag list with List.Contains, not in the pending dictionary.
        return _equipmentInfoList.Contains(info);
    }

    public void AddPendingEquipmentByMarco(UntreatedEquipMacro marco)
    {
        Debug.Log("AddPendingEquipmentByMarco:" + marco);
        

        //防止新旧协议不兼容造成的污染
        InventorySourceType sourceType = (InventorySourceType) marco.EquipGetType;
        // The list for this source must exist before the Add below.
        EnsureTypeIsInited(sourceType);

        //查重
        if (GetEquipmentById(marco.Equip.EquipId) == null)
        {
            _pendingEquipmentDict[sourceType].Add(new EquipmentInfo(marco.Equip));
        }
        else
        {
            Debug.LogError("Try To Add Pending Equipment in same idx:" + marco.Equip.EquipId);
        }
    }

    /// <summary>
    /// The server is told first with all ids in one message, then each id is applied locally.
    /// Passing autoAddRes false skips the gold and mana credit on Sell.
    /// </summary>
    public void OperationToPendingEquipmentByIdx(PendingEquipmentOperation operation, int[] idxs, bool autoAddRes = true)
    {
        //send back server
        SendOperationToPendingItem(idxs, operation);

        //op in local
        for (int i = 0; i < idxs.Length; i++)
        {
            LocalOperationToPendingEquipmentByIdx(operation, idxs[i], autoAddRes);
        }
    }

    /// <summary>
    /// 操作装备
    /// </summary>
    /// <param name="operation"></param>
    /// <param name="idx"></param>
    /// <param name="autoAddRes"></param>
    private void LocalOperationToPendingEquipmentByIdx(PendingEquipmentOperation operation, int idx, bool autoAddRes)
    {
        Debug.Log("OperationToPendingEquipmentByIdx:" + idx + ", " + operation);
        //进行赋值
        EquipmentInfo cloneInfo = GetEquipmentById(idx);

        if (cloneInfo == null)
        {
            Debug.Log("Cant't find item idx:" + idx);
            return;
        }

        switch (operation)
        {
            case PendingEquipmentOperation.Sell:
                if(autoAddRes)
                    AddResourceForSellEquipment();
                break;
            case PendingEquipmentOperation.PutToBag:
                break;
            default:
                throw new ArgumentOutOfRangeException("operation");
        }

        // The source must be read before RemovePendingEquipmentById runs, because afterwards the
        // lookup gives None and the PvP gain message would never fire.
        InventorySourceType sourceType = GetEquipmentSourceById(idx);

        // Every handled item raises the general gain-item quest message; only items whose source
        // is Attack also raise the PvP one.
        QuestTrigger_GainItem.GainItemData gainData = new QuestTrigger_GainItem.GainItemData(QuestTrigger_GainItem.QuestItemType.Equip, cloneInfo.EquipType);
        MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.GainItem, gainData));
        if (sourceType == InventorySourceType.Attack)
        {
            MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.GainItemInPvp, gainData));
        }

        RemovePendingEquipmentById(idx);
    }

    /// <summary>
    /// Searches only pending lists, in dictionary enumeration order, and returns the first item
    /// whose EquipId matches.
    /// </summary>
    private EquipmentInfo GetEquipmentById(int id)
    {
        //去pending里面找
        foreach (var list in _pendingEquipmentDict.Values)
        {
            if (list == null || list.Count == 0)
                continue;

            foreach (var equipment in list)
            {
                if (equipment.EquipId == id)
                {
                    return equipment;
                }
            }
        }
        return null;
    }

    //查找装备的来源
    public InventorySourceType GetEquipmentSourceById(int id)
    {
        foreach(var pair in _pendingEquipmentDict)
        {
            if(pair.Value != null && pair.Value.Count > 0)
            {
                foreach(EquipmentInfo info in pair.Value)
                {
                    if(info.EquipId == id)
                    {
                        return pair.Key;
                    }
                }
            }
        }

        return InventorySourceType.None;
    }

    /// <summary>
    /// 根据pending列表意外的装备id
    /// </summary>
    /// <param name="id"></param>
    /// <returns>true 执行成功</returns>
    private bool RemovePendingEquipmentById(int id)
    {
        foreach (var list in _pendingEquipmentDict.Values)
        {
            if (list == null || list.Count == 0)
                continue;

            if (list.RemoveAll(item => item.EquipId == id) > 0)
            {
                BattleLogManager.Instance.battleDropedManager.TreatedDropedEquipItem(id);
                return true;
            }
        }

        return false;
    }
    private void EnsureTypeIsInited(InventorySourceType type)
    {
        // A missing key and a null value are treated the same way: both get a fresh empty list.
        if (!_pendingEquipmentDict.ContainsKey(type) ||
            _pendingEquipmentDict[type] == null)
        {
            _pendingEquipmentDict[type] = new List<EquipmentInfo>();
        }
    }

    public void RegisterListener()
    {
        Debug.Log("InventoryManager RegisterListener");

        // Until this is called OnNetworkMessage gets no server updates;
        // SendAddEquipmentByNameToServer calls it itself before sending.
        MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    public void UnRegisterListener()
    {
        Debug.Log("InventoryManager UnRegisterListener");

        MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    private void OnNetworkMessage(MsgBase msg)
    {
        if (this == null)
        {
            MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
            return;
        }
        // Messages whose body is not an AbstractNetMessage are ignored, and so are message types
        // not listed below.
        AbstractNetMessage message = msg.msgBody as AbstractNetMessage;

        if (message == null)
            return;

        if (message.Type == MessageType.GC_GET_EQUIPMENT)//init all
        {
            GcGetEquipment sc = message as GcGetEquipment;

            UpdateAllPendingEquipmentByMarco(sc);
        }
        else if (message.Type == MessageType.GC_UPDATE_UNTREATED_EQUIPMENT_BY_TYPE)
        {
            GcUpdateUntreatedEquipmentByType sc = message as GcUpdateUntreatedEquipmentByType;

            UpdatePendingEquipmentByType(sc);
        }
        else if (message.Type == MessageType.GC_DEAL_WITH_NEW_EQUIPMENT_RESULT)
        {
            GcDealWithNewEquipmentResult sc = message as GcDealWithNewEquipmentResult;
            OnDealWithNewEquipmentResult(sc);
        }
        else if (message.Type == MessageType.GC_DELETE_EQUIPMENT_IN_BAG)
        {
            GcDeleteEquipmentInBag sc = message as GcDeleteEquipmentInBag;
            OnDeleteInBagEquipmentResult(sc);
        }
        else if (message.Type == MessageType.GC_UPDATE_EQUIPMENT_IN_BAG)
        {
            GcUpdateEquipmentInBag sc = message as GcUpdateEquipmentInBag;
            UpdateInBagEquipmentByMarco(sc);
        }
    }

    /// <summary>
    /// 刷新全部未处理物品
    /// </summary>
    /// <param name="marco"></param>
    public void UpdateAllPendingEquipmentByMarco(GcGetEquipment marco)
    {
        Debug.Log("UpdateAllPendingEquipmentByMarco:" + marco);

        if (marco.UntreatedEquipment == null)
        {
            _pendingEquipmentDict.Clear();
            return;
        }

        // The drop manager is refreshed with the raw server array before the items are added
        // locally.
        BattleLogManager.Instance.battleDropedManager.RefreshDropedEquipItems(marco.UntreatedEquipment);

        foreach (var item in marco.UntreatedEquipment)
        {
            AddPendingEquipmentByMarco(item);
        }

        if (!object.ReferenceEquals(Level.Instance.PlayerRole.InvetoryManager,this))
        {
            Debug.LogError("Role Not Player Role!!!!!");
        }
    }

    /// <summary>
    /// Opt 的结果
    /// </summary>
    /// <param name="marco"></param>
    private void OnDealWithNewEquipmentResult(GcDealWithNewEquipmentResult marco)
    {
        // Success and the two known errors all send the UI result message, and the errors are also
        // logged. An unknown code throws before the UI is told.
        Debug.Log("OnDealWithNewEquipmentResult:" + marco);

        DealWithPendingEquipmentResult result = (DealWithPendingEquipmentResult) marco.Error;
        switch (result)
        {
            case DealWithPendingEquipmentResult.Success:
                break;
            case DealWithPendingEquipmentResult.IdNotExist:
            case DealWithPendingEquipmentResult.BagFull:
                Debug.LogError("OnDealWithNewEquipmentResult ERROR:" + marco);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onDealWithEquipmentResult, result));
    }

    /// <summary>
    /// 刷新单类型pending equipment
    /// </summary>
    /// <param name="marco"></param>
    public void UpdatePendingEquipmentByType(GcUpdateUntreatedEquipmentByType marco)
    {
        // Only the list for the message's own source is cleared, when the array is null or empty.
        // Otherwise each item is added under its own EquipGetType, which may differ from the
        // message's source.
        Debug.Log("UpdatePendingEquipmentByType:" + marco);

        InventorySourceType sourceType = (InventorySourceType)marco.EquipGetType;
        EnsureTypeIsInited(sourceType);
        bool updated = false;

        if (marco.UntreatedEquipment == null ||
            marco.UntreatedEquipment.Length == 0)
        {
            _pendingEquipmentDict[sourceType].Clear();
        }
        else
        {
            foreach (var item in marco.UntreatedEquipment)
            {
                AddPendingEquipmentByMarco(item);
                updated = true;
            }
        }
        
        // Also runs on the clearing path, so the drop manager can receive a null or empty array.
        BattleLogManager.Instance.battleDropedManager.RefreshDropedEquipItems(marco.UntreatedEquipment);
    }

    public void UpdateInBagEquipmentByMarco(GcUpdateEquipmentInBag marco)
    {
        // Appends to the bag instead of replacing it, then re-sorts; the player-info UI message is
        // sent once for every incoming item with positive luck.
        Debug.Log("UpdateInBagEquipmentByMarco:" + marco);

        if (marco.EquipList != null)
        {
            foreach (var item in marco.EquipList)
            {
                var info = new EquipmentInfo(item);
                _equipmentInfoList.Add(info);

                if(info.AddLuck >0)
                {
                    MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangePlayerInfo));
                }
            }
            _equipmentInfoList.Sort(SortEquipment);
        }
    }

    /// <summary>
    /// Orders by EquipId from high to low. For ids 3 and 7 the comparer returns 1 for (3, 7) and -1
    /// for (7, 3), so 7 comes first.
    /// </summary>
    public static int SortEquipment(EquipmentInfo left, EquipmentInfo right)
    {
        if (left.EquipId == right.EquipId)
            return 0;
        if (left.EquipId < right.EquipId)
            return 1;
        return -1;
    }

    private void OnDeleteInBagEquipmentResult(GcDeleteEquipmentInBag marco)
    {
        Debug.Log("OnDeleteInBagEquipmentResult:" + marco);

        if (!marco.Result)
        {
            Debug.LogError("Wrong with delete equipment in bag!!" + marco);
        }
    }

    private void SendOperationToPendingItem(int[] idxs, PendingEquipmentOperation operation)
    {
        // The operation enum is narrowed to byte; the message is sent immediately and written to
        // the warning log.
        CgDealWithNewEquipment sendMsg = new CgDealWithNewEquipment(MapDataCollection.PlayerId, idxs, (byte)operation);
        NetMessageCenter.Instance.SendMessageImmediately(sendMsg);
        Debug.LogWarning(sendMsg);
    }

    private void SendOperationToItemInBag(int idx, InBagEquipmentOperation operation)
    {
        CgDealWithEquipmentInBag sendMsg = new CgDealWithEquipmentInBag(MapDataCollection.PlayerId, idx, (byte)operation);
        NetMessageCenter.Instance.SendMessageImmediately(sendMsg);
    }

    /// <summary>
    /// Only asks the server for more capacity; CurrentSlot is not changed here.
    /// </summary>
    public static void SendAddEquipmentSlotToServer()
    {
        CgRolemaxEquipmentCount sendMsg = new CgRolemaxEquipmentCount(MapDataCollection.PlayerId);
        NetMessageCenter.Instance.SendMessageImmediately(sendMsg);
    }

    public enum CreateEquipmentByNameReason
    {
        Tutorial = 0,
        PVE,
        Gamble
    }

    /// <summary>
    /// Registers the network listener on every call before sending. syncImmediate true sends at
    /// once, and false queues the message through AddMessage.
    /// </summary>
    public void SendAddEquipmentByNameToServer(int equipmentNameId, CreateEquipmentByNameReason reason,
                                               bool syncImmediate = true)
    {
        RegisterListener();
        Debug.Log("SendAddEquipmentByNameToServer id:" + equipmentNameId + ",reason:" + reason + ",syncImmediate:" + syncImmediate);

        CgCreateEquipByName sendMsg = new CgCreateEquipByName(MapDataCollection.PlayerId, equipmentNameId, (byte)reason);
        if (syncImmediate)
        {
            NetMessageCenter.Instance.SendMessageImmediately(sendMsg);
        }
        else
        {
            NetMessageCenter.Instance.AddMessage(sendMsg);
        }
    }

    #region Expand

    /// <summary>
    /// 获得当前物品栏的大小
    /// </summary>
    public int CurrentSlot { get
    {
        // The setter clamps only from above: a value over _maxSlotCount becomes the maximum, and
        // no lower bound is applied.
        return _currentSlot;
    } set {
        _currentSlot = value;

        if (_currentSlot > _maxSlotCount)
            _currentSlot = _maxSlotCount;
        
    } }

    /// <summary>
    /// 得到扩展这个栏位的价格
    /// </summary>
    /// <returns></returns>
    public int GetExpandCostCrystal()
    {
        // Returns -1 when capacity is already at the maximum. Otherwise it gives the price of the
        // next slot, so with CurrentSlot 20 it looks up slot 21.
        if (CanExpand())
        {
            return CaculateExpandCostCrystal(CurrentSlot + 1);
        }

        return -1;
    }

    /// <summary>
    /// Static, so every instance shares these limits, and each constructor call overwrites them
    /// with the values from row 1 of RolePropertyData.
    /// </summary>
    private static int _minSlotCount;
    private static int _maxSlotCount;

    /// <summary>
    /// The price table is keyed by the slot count being bought, not by the count already owned.
    /// </summary>
    public static int CaculateExpandCostCrystal(int wannaSlot)
    {
        var price = CharacterDefineData.Instance.Manager.TokenExpandInventoryCapacityData.GetPropertyByKeyName(wannaSlot);
        return price.ExpandTokenCost;
    }

    /// <summary>
    /// 是否可以再次扩张
    /// </summary>
    /// <returns></returns>
    public bool CanExpand()
    {
        // Compares the private field, matching the clamp in the CurrentSlot setter.
        return _currentSlot < _maxSlotCount;
    }
    #endregion

    #region IDataAccessable

    public bool IsStoreFull()
    {
        // Full once the item count reaches the slot count; with 20 slots and 20 items this returns
        // true.
        return _currentSlot <= _equipmentInfoList.Count;
    }

    #endregion

    public InventoryManager()
    {
        // Both limits come from RolePropertyData key 1, and capacity starts at the minimum.
        _minSlotCount = CharacterDefineData.Instance.Manager.RolePropertyData.GetPropertyByKeyName(1).InventoryMin;
        _maxSlotCount = CharacterDefineData.Instance.Manager.RolePropertyData.GetPropertyByKeyName(1).InventoryMax;
        _currentSlot = _minSlotCount;
    }

    private int _currentSlot;

    //local
    private readonly List<EquipmentInfo> _equipmentInfoList = new List<EquipmentInfo>();

    /// <summary>
    /// A source may have no key, a null list or an empty list, which is why readers here test all
    /// three.
    /// </summary>
    private readonly Dictionary<InventorySourceType, List<EquipmentInfo>> _pendingEquipmentDict = new Dictionary<InventorySourceType, List<EquipmentInfo>>();

    public static string InventoryName(InventoryType type)
    {
        // Each known type maps to a localization key; any other value falls back to the enum name
        // unlocalized.
        switch (type)
        {
            case (InventoryType.AddBagSlot):
                return Localization.instance.Get("ALL");
            case (InventoryType.Hp):
                return Localization.instance.Get("HP");
            case (InventoryType.Dps):
                return Localization.instance.Get("DPS");
            case (InventoryType.HpAndDps):
                return Localization.instance.Get("HP_AND_DPS");
            case (InventoryType.HpBuf):
                return Localization.instance.Get("HP_BUFF");
            case (InventoryType.DpsBuf):
                return Localization.instance.Get("DPS_BUFF");
            case (InventoryType.Special):
                return Localization.instance.Get("ClASS_SPECIAL");
            case (InventoryType.Luck):
                return Localization.instance.Get("LUCK");
            default:
                return type.ToString();
        }
    }

    public static string InventoryIconName(InventoryType type)
    {
        // Known types give "Item" followed by a suffix; any other value returns only the enum
        // name, without the prefix.
        string temp = "Item";
        switch (type)
        {
            case (InventoryType.AddBagSlot):
                return temp + "Bag";
            case (InventoryType.Hp):
                return temp + "BloodStone";
            case (InventoryType.Dps):
                return temp + "RuneIV";
            case (InventoryType.HpAndDps):
                return temp + "Diadem";
            case (InventoryType.HpBuf):
                return temp + "SnakeRune";
            case (InventoryType.DpsBuf):
                return temp + "AncientHorn";
            case (InventoryType.Special):
                return temp + "HolyRod";
            case (InventoryType.Luck):
                return temp + "SmallLuckJade";
            default:
                return type.ToString();
        }
    }
}
