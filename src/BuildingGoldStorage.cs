/*
 * Holds gold for its owner up to a per-level capacity, taking deposits and withdrawals from
 * outside callers and showing its fill level through the idle animation.
 * BuildingGoldStorageFreeComparison orders storages so a sort puts the one with the most free
 * space first. UpgradeLevel registers the storage with the owner's resource manager and loads its
 * capacity, and every change to the amount is mirrored into the map data's resource records. In
 * PvP, damage drops part of the stored gold as loot in the same stepwise way as the gold mine.
 * SubUpdate shows a full marker above the building while the owner's gold is full and it is not
 * selected.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class BuildingGoldStorageFreeComparison : IComparer<BuildingGoldStorage>
{
    /// <summary>
    /// Returns a positive value when y has more free space, so sorting places it first; e.g. x with
    /// 200 free and y with 500 free gives 300. The difference is truncated to int, so storages less
    /// than one gold apart compare equal.
    /// </summary>
    public int Compare(BuildingGoldStorage x, BuildingGoldStorage y)
    {
        float xFree = x.GoldCapacity - x.Gold;
        float yFree = y.GoldCapacity - y.Gold;
        
        return (int)(yFree - xFree);
    }
}


public class BuildingGoldStorage : BuildingBase
{
    //存有多少金矿
    private byte[] _goldbytes;
    private float _gold
    {
        // A missing buffer reads as 0 without being created.
        get { return _goldbytes == null ? 0 : BufferBite.DebiteFloat(_goldbytes); }
        set { _goldbytes = BufferBite.Bite(value); }
    }

    //能存放金币量的上限
    private int _goldCapacity;

    /// <summary>
    /// Full marker created on first need and shown through _topHintManager.
    /// </summary>
    protected ItemSprite _fullStatus;
    private bool _showStatus = false;

    public BuildingGoldStorage(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
    }

    #region 属性

    public override int UpgradeRequireMainLevel
    {
        get
        {
            return CharacterDefineData.Instance.Manager.GoldStoragePropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv;
        }
    }

    //建筑物的最大等级
    override public int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.GoldStoragePropertyData.GoldStoragePropertyList.Count; }
    }

    //获得hp最大值
    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.GoldStoragePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }
    }

    //升级时候需要的花费
    public override int UpgradingCostGold
    {
        get { return 0; }
    }

    /// <summary>
    /// 升级时候需要的魔法花费
    /// </summary>
    public override int UpgradingCostMana
    {
        get { return CharacterDefineData.Instance.Manager.GoldStoragePropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostMana; }
    }

    public override int UpgradingTime
    {
        get
        {
            //基于当前建筑等级，升级到下一个等级，实际上就是下一个建筑等级的配置数据
            return CharacterDefineData.Instance.Manager.GoldStoragePropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime;
        }
    }

    public GoldStorageProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.GoldStoragePropertyData.GetPropertyByKeyName(level);
    }

    /// <summary>
    /// 升级成功经验的获得
    /// </summary>
    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.GoldStoragePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }

    public GoldStorageSizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.GoldStorageSizePropertyData.GetPropertyByKeyName(level);
    }

    public override float ScaleX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleX; }
    }

    public override float ScaleY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleY; }
    }

    public override float ShadowScaleX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX; }
    }

    public override float ShadowScaleY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY; }
    }

    public override float ShadowPosX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX; }
    }

    public override float ShadowPosY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY; }
    }

    public override float ShadowPosZ
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ; }
    }

    public override float PosX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosX; }
    }

    public override float PosY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosY; }
    }

    public override float PosZ
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosZ; }
    }

    public int GoldCapacity
    {
        get { return _goldCapacity; }
    }

    #endregion
    
    public float Gold { get { return _gold; } }

    /// <summary>
    /// This sync runs in every mode and for every role, and a newly added record gets 0 as its time
    /// value.
    /// </summary>
    private void SyncGold2MapData()
    {
        bool isBuildingFound = false;
        for (int i = 0; i < RecordManager.Instance().CurrentMapData.resourceProducingRecords.Count; i++)
        {
            if (RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Uid == id)
            {
                RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Gold = _gold;
                isBuildingFound = true;
                break;
            }
        }

        if (!isBuildingFound)
            RecordManager.Instance().CurrentMapData.resourceProducingRecords.Add(new Message.RecordResourceProducingMacro(id, 0, _gold, 0));
    }

    public void AddGold(float gold)
    {
        // Deposits are not capped at GoldCapacity here; an amount above capacity simply shows as
        // Full.
        _gold += gold;
        // Requests Idle, which SetAnimationState turns into a fill-level state for the new amount.
        PlayClip(BuidingAnimationState.Idle);
        SyncGold2MapData();
    }

    public void CostGold(float gold)
    {
        _gold -= gold;
        // Withdrawals are floored at 0, e.g. 30 stored minus 50 leaves 0.
        _gold = Math.Max(0, _gold);
        PlayClip(BuidingAnimationState.Idle);
        SyncGold2MapData();
    }

    public override void SetAnimationState(BuidingAnimationState state)
    {
        // Idle is replaced by a state chosen from gold over capacity; any other state is stored
        // unchanged.
        if (state == BuidingAnimationState.Idle)
        {
            float goldRatio = 0f;
            // A zero capacity before the first upgrade keeps the ratio at 0 instead of dividing by
            // zero.
            if (GoldCapacity != 0)
            {
                goldRatio = Gold / GoldCapacity;
            }

            // Bands: below 0.2 Idle, 0.2 to 0.45 Quarter, above 0.45 and below 0.7 Half, 0.7 to
            // 0.9 ThreeQuarter, above 0.9 Full; e.g. 600 of 1000 gives 0.6 and Half.
            if (goldRatio < 0.2)
            {
                _animationState = BuidingAnimationState.Idle;
            }
            else if (goldRatio >= 0.2 && goldRatio <= 0.45)
            {
                _animationState = BuidingAnimationState.Quarter;
            }
            else if (goldRatio > 0.45 && goldRatio < 0.7)
            {
                _animationState = BuidingAnimationState.Half;
            }
            else if (goldRatio >= 0.7 && goldRatio <= 0.9)
            {
                _animationState = BuidingAnimationState.ThreeQuarter;
            }
            else
            {
                _animationState = BuidingAnimationState.Full;
            }
        }
        else
        {
            _animationState = state;
        }
    }

    public override void ReadFuncRecord(Message.AbstractMacro record)
    {
        base.ReadFuncRecord(record);
        Message.RecordResourceProducingMacro resourceRecord = record as Message.RecordResourceProducingMacro;
        if (resourceRecord == null)
        {
            return;
        }
        // Only the stored amount is restored; the record's time value is not used here.
        _gold = resourceRecord.Gold;
        PlayClip(BuidingAnimationState.Idle);
    }

    public override void InitLoot(int baseDiffLv)
    {
        // Same loot setup as the gold mine, based on the whole-gold stored amount; the log shows
        // baseDiffLv itself rather than a level difference.
        this._avaiableLootGoldCeiling = GameFuncTools.GetLootResource((BuildingType)this.BuildingType,
            (int)this._gold, baseDiffLv);
        this._avaiableLootGold = this._avaiableLootGoldCeiling;
		
        this._accumulateDamage = 0;
        DebugLog.LogWarning(BuildingName + ", gold " + (int)_gold + ", "
                            + "diff base " + baseDiffLv + ", "
                            + "LootGoldCeiling " + this._avaiableLootGoldCeiling);
        base.InitLoot(baseDiffLv);
    }

    public override float TakeDamage(float damage, Unit source, bool bIsSkillDamage = false)
    {
        damage = base.TakeDamage(damage, source, bIsSkillDamage);
        // Same stepwise drop as the gold mine: each time accumulated damage reaches 1% of floored
        // buffed max HP, that share of the loot ceiling leaves the storage, and destruction drops
        // everything left.
        if (damage > 0f
            && this._avaiableLootGoldCeiling > 0
            && this._avaiableLootGold > 0f
            && LevelStageConfig.Pvp)
        {
            int hpMax = Mathf.FloorToInt(BuffedHpMax);
            float deltaRatio = this._accumulateDamage / hpMax;
            if (deltaRatio >= 0.01f
                || this.Hp <= 0)
            {
                float curCanDrop = (int) (deltaRatio*this._avaiableLootGoldCeiling);
                if (this.Hp <= 0)
                    curCanDrop = Mathf.CeilToInt(this._avaiableLootGold);
                if (curCanDrop > this._avaiableLootGold) curCanDrop = (int) this._avaiableLootGold;

                this._gold -= curCanDrop;
                this._avaiableLootGold -= curCanDrop;
                this._role.ResourceManager.AddLootGold(curCanDrop);
                if (curCanDrop > 0)
                    this.PlayLootEffect(LootEffect.gold);

                // Removes only the damage equivalent of the dropped gold, e.g. 50 gold from a
                // ceiling of 2000 with 800 HP removes 20 damage.
                this._accumulateDamage -= curCanDrop /this._avaiableLootGoldCeiling * hpMax;
            }
        }
        return damage;
    }
    protected override void UpgradeLevel(int nextLevel)
    {
        base.UpgradeLevel(nextLevel);
		
        // Registers this storage with the owner's resource manager on each level change, then
        // loads the capacity for the new level.
        _role.ResourceManager.AddGoldStorage(this);
        GoldStorageProperty property = GetPropertyData(BuildingLevel);
        _goldCapacity = property.GoldCapacity;

        if (IsWorking()) SyncGold2MapData();
    }

    protected override void SubUpdate()
    {
        base.SubUpdate();
        // The marker follows the owner's overall gold state from the resource manager, not this
        // storage's own fill, and stays hidden while the building is selected.
        if (!_isSelected && _role.ResourceManager.IsGoldFull())
        {
            ShowFull();
        }
        else
        {
            HideFull();
        }
    }
    
    private void ShowFull()
    {
        // Without a top hint manager there is nowhere to place the marker, so nothing is shown.
        if(_topHintManager == null)
        {
            return;
        }
        if (_fullStatus == null)
        {
            // The first call builds the marker from the pool, attaches it to the game UI,
            // registers it under BuildingStatus, then sorts, shows and repositions the hints.
            GameObject obj = ObjectPoolManager.Instance.CreateObject("ui/FullStatus");
            Level.Instance.AttachGameUI(obj.transform);
            _fullStatus = obj.GetComponentInChildren<ItemSprite>();
            _fullStatus.FillData("FullMark");
            _topHintManager.Add(obj, TopHintType.BuildingStatus, 4);
            _topHintManager.Sort();
            _topHintManager.Show(TopHintType.BuildingStatus);
            _topHintManager.RePosition();
            _fullStatus.transform.localScale = Vector3.one;
        }
        else
        {
            // Later calls only re-show the hint when the marker is inactive, so an already visible
            // marker is left as it is.
            if (_fullStatus && !_fullStatus.gameObject.activeSelf)
            {
                _topHintManager.Show(TopHintType.BuildingStatus);
                _topHintManager.RePosition();
            }
        }
    }

    private void HideFull()
    {
        // Hides only when the marker exists and is active, so calling this every update does
        // nothing otherwise.
        if (_fullStatus && _fullStatus.gameObject.activeSelf)
        {
            _topHintManager.Hide(TopHintType.BuildingStatus);
        }
    }
}
