/*
 * Keeps the troops housed in a camp in step with saved map data. It holds live Soldier objects,
 * two parallel lists of troop type ids and per-type counts, and a capacity total in housing-space
 * units. Soldiers arrive either at once through the AddSoldier overloads or through a queue that
 * Update drains one at a time. Most add and remove paths end in SyncRecord, which rewrites this
 * camp's RecordTroopProducedMacro in RecordManager's current map data. ReadFuncRecord loads counts
 * without creating objects, and StartWork then spawns or dismantles Soldiers until the objects
 * match those counts.
 */
using System.Collections.Generic;
using UnityEngine;
using SolroVel;
using Message;
using AutoGenerate.Type;
using AutoGenerate.Data;

public class BuildingCamp : BuildingBase
{
    /// <summary>
    /// Live Soldier objects housed here; removal by type takes the first Soldier of that type in
    /// this list.
    /// </summary>
    private readonly List<Soldier> _soldierList = new List<Soldier>();
    /// <summary>
    /// _soldierType and _soldierNum are parallel: entry i of one pairs with entry i of the other,
    /// and every add checks Contains first, so each type appears at most once.
    /// </summary>
    private readonly List<int> _soldierType = new List<int>();
    private readonly List<int> _soldierNum = new List<int>();
    private readonly List<NavPoly> _polyList = new List<NavPoly>();
    //正在进入房屋的士兵列表
    private readonly List<int> _producedList = new List<int>();
    /// <summary>
    /// Spawn position for the queued soldier at the same index of _producedList; Update removes
    /// index 0 from both lists together.
    /// </summary>
    private readonly List<Vector3> _producedListPos = new List<Vector3>();
    //士兵进入房屋间隔时间
    private float _deltaProduceTime = 0f;
    //进入房屋音效播放间隔时间
    private float _deltaSoundTime = 0f;
    //部队容量
    public int capacity;

    #region 兵营状态显示

    /// <summary>
    /// Marker sprite created on the first ShowFull and reused afterwards.
    /// </summary>
    protected ItemSprite _fullStatus;
    //是否正在显示状态
    private bool _showStatus = false;

    #endregion

    /// <summary>
    /// Capacity starts at 0 and is filled by later adds or by ReadFuncRecord.
    /// </summary>
    public BuildingCamp(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize,
        int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
        capacity = 0;
    }

    /// <summary>
    /// Adds only if the troop's HousingSpace fits: with a max of 20, capacity 18 and a troop space
    /// of 5, the left capacity of 2 is below 5, so nothing happens; otherwise the soldier spawns at
    /// the barracks door.
    /// </summary>
    public void AddSoldier(int soldierType, BuildingBarracks barrack)
    {
        int housingSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldierType).HousingSpace;
        int leftCapacity = GetLeftCapacity();
        if (leftCapacity < housingSpace)
        {
            return;
        }
        AddSoldierUnsafe(soldierType, barrack);
    }

    /// <summary>
    /// Finds this camp's macro by matching Uid to id; if none matches, a new macro is appended
    /// first, and RefreshTroopProducedMacro then sets its Uid so later calls find it.
    /// </summary>
    private void SyncRecord()
    {
        RecordTroopProducedMacro troopMacro = null;
        foreach (RecordTroopProducedMacro r in RecordManager.Instance().CurrentMapData.troopProducedRecords)
        {
            if (r.Uid == id)
            {
                troopMacro = r;
                break;
            }
        }
        if (troopMacro == null)
        {
            troopMacro = new RecordTroopProducedMacro();
            RecordManager.Instance().CurrentMapData.troopProducedRecords.Add(troopMacro);
        }
        RefreshTroopProducedMacro(troopMacro);
    }

    /// <summary>
    /// No capacity check: adds the troop's HousingSpace, binds the soldier to this camp, shows it,
    /// sends it walking to the camp and raises the ProduceSoldier quest message.
    /// </summary>
    public void AddSoldierUnsafe(Soldier soldier)
    {
        int housingSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldier.soldierType).HousingSpace;
        this.capacity += housingSpace;
        soldier.HousingCamp = this;
        soldier.SetVisiable(true);
        soldier.Move2Camp();
        _soldierList.Add(soldier);
        MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.ProduceSoldier, soldier.soldierType));
        // A listed type increments its count at the same index; a new type is appended with count
        // 1, so both lists keep equal length.
        if (_soldierType.Contains(soldier.soldierType))
        {
            int index = _soldierType.FindIndex(tmp => tmp == soldier.soldierType);
            _soldierNum[index]++;
        }
        else
        {
            _soldierType.Add(soldier.soldierType);
            _soldierNum.Add(1);
        }
        //同步记录
        SyncRecord();
    }

    /// <summary>
    /// Reserves capacity and counts now but only queues the type and position; the Soldier object
    /// is created later by Update, which is why ExistSoldier also counts queued entries.
    /// </summary>
    public void AddSoldierListUnsafe(int soldier, Vector3 pos)
    {
        int housingSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldier).HousingSpace;
        this.capacity += housingSpace;

        _producedList.Add(soldier);
        _producedListPos.Add(pos);

        if (_soldierType.Contains(soldier))
        {
            int index = _soldierType.FindIndex(tmp => tmp == soldier);
            _soldierNum[index]++;
        }
        else
        {
            _soldierType.Add(soldier);
            _soldierNum.Add(1);
        }

        //同步记录
        SyncRecord();
    }
    /// <summary>
    /// 从指定兵营生产一个接收指定类型的士兵
    /// </summary>
    public void AddSoldierUnsafe(int soldierType, BuildingBarracks barrack)
    {
        // The barracks' DoorPosition is the spawn point, so the soldier walks from there to the
        // camp.
        AddSoldierUnsafe(soldierType, barrack.DoorPosition);
    }

    /// <summary>
    /// Creates the Soldier at pos for this camp's role and hands it to the Soldier overload, which
    /// does all the bookkeeping.
    /// </summary>
    public void AddSoldierUnsafe(int soldierType, Vector3 pos)
    {
        Soldier soldier = SoldierFactory.CreateTroop(_role, pos, soldierType);
        AddSoldierUnsafe(soldier);
    }
    /// <summary>
    /// Unlike the Soldier overload, it spawns at RootPostion and calls PatrolCamp instead of
    /// Move2Camp, so the soldier starts at the camp; RefreshSolider uses this path.
    /// </summary>
    public void AddSoldierUnsafe(int soldierType)
    {
        int housingSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldierType).HousingSpace;
        this.capacity += housingSpace;
        Soldier soldier = SoldierFactory.CreateTroop(_role, RootPostion, soldierType);
        soldier.HousingCamp = this;
        soldier.SetVisiable(true);
        soldier.PatrolCamp();
        _soldierList.Add(soldier);
        MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.ProduceSoldier, soldierType));
        if (_soldierType.Contains(soldierType))
        {
            int index = _soldierType.FindIndex(tmp => tmp == soldierType);
            _soldierNum[index]++;
        }
        else
        {
            _soldierType.Add(soldierType);
            _soldierNum.Add(1);
        }
        //同步记录
        SyncRecord();
    }
    /// <summary>
    /// 获取制定类型的士兵数量
    /// </summary>
    public int GetSoldierNum(int soldierType)
    {
        // An unknown type gives 0.
        if (_soldierType.Contains(soldierType))
        {
            int index = _soldierType.FindIndex(tmp => tmp == soldierType);
            return _soldierNum[index];
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 移除一个指定类型的士兵
    /// </summary>
    public void RemoveSoldierUnsafe(int soldierType)
    {
        // Does nothing if the type is unknown or its count is already 0; a type whose count
        // reaches 0 stays in both lists.
        if (_soldierType.Contains(soldierType))
        {
            int index = _soldierType.FindIndex(tmp => tmp == soldierType);
            if (_soldierNum[index] > 0)
            {
                int housingSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldierType).HousingSpace;
                this.capacity -= housingSpace;
                _soldierNum[index]--;
                // If no live Soldier of the type exists, for example because it is still queued,
                // count and capacity still drop but no object is dismantled.
                Soldier s = _soldierList.Find(tmp => tmp.soldierType == soldierType);
                if (s != null)
                {
                    _soldierList.Remove(s);
                    s.Dismantle();
                }
                //同步记录
                SyncRecord();
            }
        }
    }
    /// <summary>
    /// Creates and houses a Soldier without touching the type and count lists or the record;
    /// StartWork uses it to give already-loaded counts their objects.
    /// </summary>
    public void ReAddSoliderUnsafe(int soldierType)
    {
        int housingSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldierType).HousingSpace;
        this.capacity += housingSpace;
        Soldier soldier = SoldierFactory.CreateTroop(_role, RootPostion, soldierType);
        soldier.HousingCamp = this;
        soldier.SetVisiable(true);
        soldier.PatrolCamp();
        _soldierList.Add(soldier);
    }
    /// <summary>
    /// Lowers capacity and dismantles one live Soldier of the type, leaving the counts as they are;
    /// StartWork recomputes capacity after calling it.
    /// </summary>
    public void ReRemoveSoliderUnsafe(int soldierType)
    {
        if (_soldierType.Contains(soldierType))
        {
            int housingSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldierType).HousingSpace;
            this.capacity -= housingSpace;
            Soldier s = _soldierList.Find(tmp => tmp.soldierType == soldierType);
            if (s != null)
            {
                _soldierList.Remove(s);
                s.Dismantle();
            }
            //同步记录
            SyncRecord();
        }
    }

    /// <summary>
    /// 将所有驻扎部队卸下，主要用于训练营撤退
    /// </summary>
    public void RemovAllSolider()
    {
        // Destroys each live Soldier, then empties the type and count lists and sets capacity to
        // 0.
        foreach (Soldier s in _soldierList)
        {
            s.Destroy();
        }
        _soldierList.Clear();
        _soldierType.Clear();
        _soldierNum.Clear();
        capacity = 0;
    }

    /// <summary>
    /// 获取还能容纳的士兵数量
    /// </summary>
    public int GetLeftCapacity()
    {
        // Can go below zero, because the Unsafe adds do not check capacity.
        return GetMaxCapacity() - capacity;
    }

    /// <summary>
    /// 获取容纳士兵数量
    /// </summary>
    public int GetMaxCapacity()
    {
        // A level-0 camp holds nothing; otherwise TroopCapacity comes from the current level's
        // property row.
        if (BuildingLevel == 0)
        {
            return 0;
        }
        else
        {
            return GetPropertyData(BuildingLevel).TroopCapacity;
        }
    }
    /// <summary>
    /// 获取制定等级容纳士兵数量
    /// </summary>
    public int GetMaxCapacity(int level)
    {
        // -1 means the current level, and levels above LevelMax are clamped: with LevelMax 4,
        // asking for level 6 returns level 4's capacity.
        if (level == -1)
        {
            level = BuildingLevel;
        }
        if (level == 0)
        {
            return 0;
        }
        else
        {
            if (level > LevelMax)
            {
                level = LevelMax;
            }
            return GetPropertyData(level).TroopCapacity;
        }
    }

    /// <summary>
    /// Returns the list itself, so changes made by callers alter the camp's state without passing
    /// through SyncRecord.
    /// </summary>
    public List<Soldier> SoldierList
    {
        get { return this._soldierList; }
    }

    public List<int> SoldierType
    {
        get { return _soldierType; }
    }

    public List<int> SoldierNum
    {
        get { return _soldierNum; }
    }

    #region 属性
    /// <summary>
    /// 获取升级到下一级兵营需要主基地等级
    /// </summary>
    public override int UpgradeRequireMainLevel
    {
        // Reads the property row for the next level.
        get
        {
            CampProperty storeProperty =
                CharacterDefineData.Instance.Manager.CampPropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return storeProperty.MainBuildingLv;
        }
    }
    /// <summary>
    /// 获取兵营最大等级
    /// </summary>
    public override int LevelMax
    {
        get
        {
            // The maximum level equals the number of rows in CampPropertyList.
            return CharacterDefineData.Instance.Manager.CampPropertyData.CampPropertyList.Count;
        }
    }
    /// <summary>
    /// 获取兵营最大血量
    /// </summary>
    protected override int GetHpMax
    {
        get
        {
            // Hit points come from the row keyed by BuildingLevelNoneZero, the same key that EXP
            // and every size and position getter below use.
            CampProperty storeProperty =
                CharacterDefineData.Instance.Manager.CampPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero);
            return storeProperty.Hitpoints;
        }
    }
    /// <summary>
    /// 获取兵营升级需要的金币数量
    /// </summary>
    public override int UpgradingCostGold
    {
        get
        {
            // Upgrading costs no gold; the cost is taken from UpgradingCostMana.
            return 0;
        }
    }
    /// <summary>
    /// 获取兵营升级需要的魔法值数量
    /// </summary>
    public override int UpgradingCostMana
    {
        get
        {
            CampProperty storeProperty =
                CharacterDefineData.Instance.Manager.CampPropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return storeProperty.UpgradingCostMana;
        }
    }
    /// <summary>
    /// 获取兵营升级需要的时间
    /// </summary>
    public override int UpgradingTime
    {
        get
        {
            CampProperty storeProperty =
                CharacterDefineData.Instance.Manager.CampPropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return storeProperty.UpgradingTime;
        }
    }

    /// <summary>
    /// Looks up the camp property row keyed by level; the capacity and upgrade getters all read
    /// through rows like this.
    /// </summary>
    public CampProperty GetPropertyData(int level)
    {
        CampProperty campProperty =
            CharacterDefineData.Instance.Manager.CampPropertyData.GetPropertyByKeyName(level);
        return campProperty;
    }

    public override int EXP
    {
        get
        {
            return CharacterDefineData.Instance.Manager.CampPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp;
        }
    }

    /// <summary>
    /// Size and shadow layout come from a separate table keyed by level.
    /// </summary>
    public CampSizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.CampSizePropertyData.GetPropertyByKeyName(level);
    }

    public override float ScaleX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ScaleX;
        }
    }
    public override float ScaleY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ScaleY;
        }
    }
    public override float ShadowScaleX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX;
        }
    }
    public override float ShadowScaleY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY;
        }
    }
    public override float ShadowPosX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX;
        }
    }
    public override float ShadowPosY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY;
        }
    }
    public override float ShadowPosZ
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ;
        }
    }
    public override float PosX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosX;
        }
    }
    public override float PosY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosY;
        }
    }
    public override float PosZ
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosZ;
        }
    }
    #endregion

    /// <summary>
    /// Camps save their building state as a RecordBuildingCamp.
    /// </summary>
    public override BuildingRecord CreateBuildingRecord()
    {
        return new RecordBuildingCamp();
    }

    /// <summary>
    /// Wraps each int in a RecordIntValueMacro inside new arrays, so later changes to the lists do
    /// not reach the macro until the next call; setting Uid lets SyncRecord find it again.
    /// </summary>
    public void RefreshTroopProducedMacro(RecordTroopProducedMacro macro)
    {
        RecordIntValueMacro[] meminfo = new RecordIntValueMacro[_soldierType.Count];
        RecordIntValueMacro[] meminfo2 = new RecordIntValueMacro[_soldierNum.Count];
        for (int i = 0; i < meminfo.Length; i++)
        {
            RecordIntValueMacro temp = new RecordIntValueMacro();
            temp.Value = _soldierType[i];
            meminfo[i] = temp;
        }
        for (int i = 0; i < meminfo2.Length; i++)
        {
            RecordIntValueMacro temp = new RecordIntValueMacro();
            temp.Value = _soldierNum[i];
            meminfo2[i] = temp;
        }
        macro.Uid = id;
        macro.TroopTypeList = meminfo;
        macro.TroopNumList = meminfo2;
    }

    /// <summary>
    /// Same conversion as RefreshTroopProducedMacro, but it builds a new macro that is not added to
    /// RecordManager.
    /// </summary>
    public RecordTroopProducedMacro GetTroopProducedMacro()
    {
        RecordIntValueMacro[] meminfo = new RecordIntValueMacro[_soldierType.Count];
        RecordIntValueMacro[] meminfo2 = new RecordIntValueMacro[_soldierNum.Count];
        for (int i = 0; i < meminfo.Length; i++)
        {
            RecordIntValueMacro temp = new RecordIntValueMacro();
            temp.Value = _soldierType[i];
            meminfo[i] = temp;
        }
        for (int i = 0; i < meminfo2.Length; i++)
        {
            RecordIntValueMacro temp = new RecordIntValueMacro();
            temp.Value = _soldierNum[i];
            meminfo2[i] = temp;
        }

        RecordTroopProducedMacro macro = new RecordTroopProducedMacro(id, meminfo, meminfo2);
        return macro;
    }
    /// <summary>
    /// Ignores records that are not RecordTroopProducedMacro. It replaces both lists and recomputes
    /// capacity, but creates no Soldier objects; StartWork does that.
    /// </summary>
    public override void ReadFuncRecord(AbstractMacro record)
    {
        base.ReadFuncRecord(record);
        RecordTroopProducedMacro campRecord = record as RecordTroopProducedMacro;
        if (campRecord == null)
        {
            return;
        }
        _soldierType.Clear();
        foreach (RecordIntValueMacro meminfo in campRecord.TroopTypeList)
        {
            _soldierType.Add(meminfo.Value);
        }
        _soldierNum.Clear();
        foreach (RecordIntValueMacro meminfo in campRecord.TroopNumList)
        {
            _soldierNum.Add(meminfo.Value);
        }
        //更新部队容量
        capacity = 0;
        // Capacity is HousingSpace times count, summed per type: counts 3 and 2 with spaces 1 and
        // 5 give 3 + 10 = 13.
        for (int i = 0; i < _soldierType.Count; i++)
		{
		    int housingSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)_soldierType[i]).HousingSpace;
            for (int j = 0; j < _soldierNum[i]; j++)
            {
                capacity += housingSpace;
            }
		}
    }

    /*还原UserData中保存的训练营部队信息，设置驻扎的兵*/
    public override void StartWork()
    {
        // For each type, compares the saved count with live plus queued soldiers: a count of 4
        // with 1 live and 1 queued calls ReAddSoliderUnsafe twice.
        base.StartWork();
        //按列表构建部队 
        for (int i = 0; i < _soldierType.Count; i++)
        {
            int exitNum = ExistSoldier(_soldierType[i]);
            int deltaNum = _soldierNum[i] - exitNum;
            if (deltaNum > 0)
            {
                for (int j = 0; j < deltaNum; j++)
                {
                    ReAddSoliderUnsafe(_soldierType[i]);
                }
            }
            else if (deltaNum < 0)
            {
                // Turns the surplus into a positive number of removals.
                deltaNum *= -1;
                for (int j = 0; j < deltaNum; j++)
                {
                    ReRemoveSoliderUnsafe(_soldierType[i]);
                }
            }
        }
        //更新部队容量
        capacity = 0;
        // Recomputes capacity from the counts, replacing the amounts added and removed by the
        // ReAdd and ReRemove calls above.
        for (int i = 0; i < _soldierType.Count; i++)
        {
            int housingSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)_soldierType[i]).HousingSpace;
            for (int j = 0; j < _soldierNum[i]; j++)
            {
                capacity += housingSpace;
            }
        }
    }
    /// <summary>
    /// Counts both live Soldiers and queued entries of the type, matching what AddSoldierListUnsafe
    /// already added to the counts.
    /// </summary>
    private int ExistSoldier(int soldierType)
    {
        int num = 0;
        for (int i = 0; i < _soldierList.Count; i++)
        {
            if (_soldierList[i].soldierType == soldierType)
            {
                num++;
            }
        }
        for (int i = 0; i < _producedList.Count; i++)
        {
            if (_producedList[i] == soldierType)
            {
                num++;
            }
        }
        return num;
    }
    /*由RecordManager的载入士兵调用 */
    public void RefreshSolider(RecordTroopProducedMacro record)
    {
        // Moves the camp toward the record's counts. Each known type is raised or lowered to the
        // record's number, or dropped to 0 if the record lacks it; types that appear only in the
        // record are then added. TroopNumList is read at the same index as TroopTypeList.
        if (record == null || record.TroopTypeList == null || record.TroopNumList == null)
        {
            return;
        }
        for (int j = 0; j < _soldierType.Count; j++)
        {
            bool exist = false;
            for (int i = 0; i < record.TroopTypeList.Length; i++)
            {
                int troopType = record.TroopTypeList[i].Value;
                int troopNum = record.TroopNumList[i].Value;
                if (_soldierType[j] == troopType)
                {
                    exist = true;
                    if (_soldierNum[j] < troopNum)
                    {
                        int deltaNum = troopNum - _soldierNum[j];
                        for (int k = 0; k < deltaNum; k++)
                        {
                            AddSoldierUnsafe(troopType);
                        }
                    }
                    else if (_soldierNum[j] > troopNum)
                    {
                        int deltaNum = _soldierNum[j] - troopNum;
                        for (int k = 0; k < deltaNum; k++)
                        {
                            RemoveSoldierUnsafe(troopType);
                        }
                    }
                }
            }
            if (!exist)
            {
                // A type missing from the record has its whole count removed.
                int deltaNum = _soldierNum[j];
                for (int k = 0; k < deltaNum; k++)
                {
                    RemoveSoldierUnsafe(_soldierType[j]);
                }
            }
        }
        // Adds types found only in the record; after the first add the type is listed, so a later
        // duplicate in the record is skipped.
        for (int i = 0; i < record.TroopTypeList.Length; i++)
        {
            int troopType = record.TroopTypeList[i].Value;
            if (!_soldierType.Contains(troopType))
            {
                int troopNum = record.TroopNumList[i].Value;
                for (int k = 0; k < troopNum; k++)
                {
                    AddSoldierUnsafe(troopType);
                }
            }
        }
    }

    /*士兵更新到兵营*/
    public override void OnPullDown(bool onlyRelease)
    {
        // Saves _lastPos before the base call; live soldiers are sent back to the camp only if the
        // building actually moved.
        Vector3 prePos = _lastPos;
        base.OnPullDown(onlyRelease);
        if (_lastPos.Equals(prePos))
        {
            return;
        }
        foreach (Soldier soldier in _soldierList)
        {
            soldier.Move2Camp();
        }
    }
    protected override void Update()
    {
        base.Update();
        // While the queue has entries, the head spawns once the timer passes 0.2 seconds, about
        // every 12 to 13 frames at 60 fps; the timer then resets and keeps running.
        if (_producedList.Count > 0)
        {
            if (_deltaProduceTime > 0.2)
            {
                Soldier soldier = SoldierFactory.CreateTroop(_role, _producedListPos[0], _producedList[0]);
                soldier.HousingCamp = this;
                soldier.SetVisiable(true);
                soldier.Move2Camp();
                _soldierList.Add(soldier);
                MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.ProduceSoldier, soldier.soldierType));
                _producedList.RemoveAt(0);
                _producedListPos.RemoveAt(0);
                _deltaProduceTime = 0;
            }
            // The sound plays at most once per 5 seconds while soldiers are queued.
            if (_deltaSoundTime > 5f)
            {
                AudioManager.Instance.PlayClip("sfx_work_done", AudioManager.AudioType.sfx, false);
                _deltaSoundTime = 0;
            }
            _deltaProduceTime += Time.deltaTime;
        }
        // The sound timer stops growing once it passes 5, so the next queued soldier plays the
        // sound at once after an idle spell.
        if (_deltaSoundTime < 5f)
        {
            _deltaSoundTime += Time.deltaTime;
        }
    }
    protected override void SubUpdate()
    {
        base.SubUpdate();

        // Free space is read from the role's CampManager rather than this camp's GetLeftCapacity;
        // a selected camp hides the marker.
        if (_isSelected == false && _role.CampManager.GetLeftHouseSpace() == 0)
        {
            ShowFull();
        }
        else
        {
            HideFull();
        }
    }

    /// <summary>
    /// ShowFull and HideFull are called every SubUpdate, so _showStatus makes repeat calls return
    /// early. The flag is set before the _topHintManager null check, so with no manager later calls
    /// do nothing until HideFull clears it.
    /// </summary>
    private void ShowFull()
    {
        //正在显示
        if (_showStatus)
        {
            return;
        }
        _showStatus = true;
        if (_topHintManager == null)
        {
            return;
        }
        //显示为空
        if (_fullStatus == null)
        {
            // On first use the marker comes from the object pool, is attached to the game UI and
            // registered as a BuildingStatus hint, then the hints are sorted, shown and
            // repositioned.
            GameObject go = ObjectPoolManager.Instance.CreateObject("ui/FullStatus");
            Level.Instance.AttachGameUI(go.transform);
            _fullStatus = go.GetComponentInChildren<ItemSprite>();
            _fullStatus.FillData("FullMark");
            _topHintManager.Add(go, TopHintType.BuildingStatus, 4);

            _topHintManager.Sort();
            _topHintManager.Show(TopHintType.BuildingStatus);
            _topHintManager.RePosition();
            _fullStatus.transform.localScale = Vector3.one;
        }
        else
        {
            // Later, the hint is shown again only if the marker object is inactive.
            if (_fullStatus && _fullStatus.gameObject.activeSelf == false)
            {
                _topHintManager.Show(TopHintType.BuildingStatus);
                _topHintManager.RePosition();
            }
        }
    }

    private void HideFull()
    {
        //无需隐藏
        if (_showStatus == false)
        {
            return;
        }
        _showStatus = false;
        // Hides only a marker that exists and is active.
        if (_fullStatus && _fullStatus.gameObject.activeSelf)
        {
            _topHintManager.Hide(TopHintType.BuildingStatus);
        }
    }
}
