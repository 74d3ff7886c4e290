/*
 * Produces gold over time at a per-level rate and stores it in the building up to a capacity.
 * Stored gold goes to the owner's resource manager when collected, or drops as loot when the
 * building is damaged in PvP. UpgradeLevel loads the rate and capacity, after which StartWork and
 * every SubUpdate call CheckTime to add gold for the whole seconds elapsed since _lastCheckTime.
 * In building mode, changes for the player's own role are mirrored into the current map data's
 * resource-producing records, and ReadFuncRecord restores the amount and time from such a record.
 * The rate and stored amount are held as byte arrays through BufferBite and decoded on every read.
 */
using System;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class BuildingGoldMine : BuildingResourceBase
{
    //每秒产出资产
    private byte[] _resourcePerSecByte; 
    
    private float _resourcePerSec
    {
        get
        {
            // A missing buffer is created on first read, so the getter never decodes a null array.
            if( _resourcePerSecByte == null )
            {
                _resourcePerSecByte = BufferBite.Bite( 0L );
            }
            return BufferBite.DebiteFloat( _resourcePerSecByte );
        }
        set { _resourcePerSecByte = BufferBite.Bite(value); }
    }
    /// <summary>
    /// Gold produced but not yet collected, stored in the same byte form as the rate.
    /// </summary>
    protected byte[] _accumulationGoldBytes; //携带着的金矿
    //当前金矿矿的资产 应该是_accumulationGold，但是主UI显示需要用Resource，因此这里考虑waring先命名成Resource
    protected float _accumulationGold
    {
        get
        {
            if(_accumulationGoldBytes == null)
            {
                _accumulationGoldBytes = BufferBite.Bite(0L);
            }
            return BufferBite.DebiteFloat(_accumulationGoldBytes);
        }
        set { _accumulationGoldBytes = BufferBite.Bite(value); }
    }

    /// <summary>
    /// Loaded in UpgradeLevel; until then it is 0, so CheckTime clamps any produced gold back to 0
    /// and IsFull reports full.
    /// </summary>
    private int _maximumCapacity; //最大携带资源上限

    public BuildingGoldMine(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
        // Writing the property here creates the byte buffer at construction.
        _accumulationGold = 0;
    }

    #region 属性

    public override int UpgradeRequireMainLevel
    {
        get
        {
            return CharacterDefineData.Instance.Manager.GoldMinePropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv;
        }
    }

    //建筑物的最大等级
    override public int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.GoldMinePropertyData.GoldMinePropertyList.Count; }
    }

    //获得hp最大值
    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.GoldMinePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }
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
        get { return CharacterDefineData.Instance.Manager.GoldMinePropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostMana; }
    }

    public override int UpgradingTime
    {
        get
        {
            //基于当前建筑等级，升级到下一个等级，实际上就是下一个建筑等级的配置数据
            return CharacterDefineData.Instance.Manager.GoldMinePropertyData.GetPropertyByKeyName(BuildingLevel + 1)
                .UpgradingTime;
        }
    }

    /// <summary>
    /// 升级成功经验的获得
    /// </summary>
    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.GoldMinePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }

    public GoldMineProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.GoldMinePropertyData.GetPropertyByKeyName(level);
    }

    public GoldMineSizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.GoldMineSizePropertyData.GetPropertyByKeyName(level);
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

    #endregion
    
    public override GameBuff GetBuff()
    {
        return GameBuffManager.Instance.GetBuff(BufType.GoldProduceEnhance);
    }
    
    public override string GetBuffSpeedDescription()
    {
        return Localization.instance.Get("PRODUCE_SPEED");
    }

    #region 资源收获相关

    public int Resource
    {
        get { return (int) _accumulationGold; }
    }

    protected override void ShowCollect()
    {
        base.ShowCollect();
        _btnCollect.background.spriteName = "Gold";
    }

    protected override bool CanShowCollect()
    {
        // The collect button appears once stored gold exceeds 5% of capacity, e.g. more than 50
        // with a capacity of 1000.
        return _accumulationGold > _maximumCapacity * 0.05f;
    }

    protected override bool CanCollectAll()
    {
        // True only when the owner's free gold storage exceeds the stored amount: 300 free with
        // 250 stored gives true, with 300 stored gives false.
        return _role.ResourceManager.FreeGoldStorage() - _accumulationGold > 0;
    }

    protected override bool IsFull()
    {
        return _accumulationGold >= _maximumCapacity;
    }

    protected override void SyncResource2MapData()
    {
        // Records are written only in building mode and only for the local player's own buildings,
        // so other modes and other roles leave the saved map data untouched.
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building || _role != Level.Instance.PlayerRole)
            return;
        bool isBuildingFound = false;
        // Linear search by building id; the first match is updated, and a record is appended only
        // when none matches, so this method never adds a second record for an id it finds.
        for (int i = 0; i < RecordManager.Instance().CurrentMapData.resourceProducingRecords.Count; i++)
        {
            if (RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Uid == id)
            {
                isBuildingFound = true;
                RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Gold = _accumulationGold;
                RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].LastCheckedTime = _lastCheckTime;
                break;
            }
        }

        if (!isBuildingFound)
            RecordManager.Instance().CurrentMapData.resourceProducingRecords.Add(new Message.RecordResourceProducingMacro(id, _lastCheckTime, _accumulationGold, 0));
    }

    /// <summary>
    /// Color of the floating collected-amount text.
    /// </summary>
    private static readonly Color collectionColor = new Color(1, 218 / 255f, 54 / 255f);
    protected override int CollectResource()
    {
        //采集金矿
        _accumulationGold = Mathf.FloorToInt(_accumulationGold);
        // rest is the stored amount minus the value AddGold returns, and it is treated as the
        // amount collected: only rest is removed from storage, so any remainder stays in the mine.
        float rest = _accumulationGold - _role.ResourceManager.AddGold(_accumulationGold);
        //只清除已经被领取的部分的金矿
        _accumulationGold -= rest;
        int collectGold = Mathf.FloorToInt(rest);
        //使用实际采集到的金矿进行播动画
        if (rest > 0)
        {
            //粒子爆炸的数量
            rest = rest / 100 * 4;
            if (rest < 4) rest = 4;
            if (rest > 100) rest = 100;
            PlayFx(BuildingFxState.Collect_gold, rest);
            AudioManager.Instance.PlayClip("sfx_collect_gold",AudioManager.AudioType.sfx);
            
            LeTextAnimatorManager.ThrowEffect("ui/TextEffect/TextEffectResCollection", collectGold.ToString(), _topHintManager.TopPosition, collectionColor);
            MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.CollectGold, collectGold));
        }

        // The flag is cleared before the rating alert is sent, so one set flag gives one alert;
        // this runs whether or not any gold was collected.
        if (Level.SettingData.NeedPopup == true)
        {
            Level.SettingData.NeedPopup = false;
            NativeBridges.SendRateAlert(0, Level.SettingData.OnNeverShowPopupRateCallBack);
        }

        // Returns the floor of rest, the whole gold credited by this collection.
        return collectGold;
    }
    
    public void AddGold(int gold)
    {
        // Capped at capacity, so excess is dropped: 950 stored plus 100 with a capacity of 1000
        // leaves 1000.
        _accumulationGold += gold;
        if (_accumulationGold > _maximumCapacity)
            _accumulationGold = _maximumCapacity;
        SyncResource2MapData();
    }

    public float Gold
    {
        get { return _accumulationGold; }
    }

    public override void InitLoot(int baseDiffLv)
    {
        // The loot ceiling comes from the whole-gold stored amount and baseDiffLv, all of it
        // starts as available, and _accumulateDamage restarts at 0.
        this._avaiableLootGoldCeiling = GameFuncTools.GetLootResource((BuildingType)this.BuildingType,
            (int)this._accumulationGold, baseDiffLv);
        this._avaiableLootGold = this._avaiableLootGoldCeiling;
		
        this._accumulateDamage = 0;
        DebugLog.LogWarning(BuildingName + ", gold " + (int)_accumulationGold + ", "
                            + "diff base " + (BuildingLevel - baseDiffLv) + ", "
                            + "LootGoldCeiling " + this._avaiableLootGoldCeiling);
        base.InitLoot(baseDiffLv);
    }

    public override float TakeDamage(float damage, Unit source, bool bIsSkillDamage = false)
    {
        damage = base.TakeDamage(damage, source, bIsSkillDamage);
        // Loot drops only in PvP, only for damage returned positive by the base call, and only
        // while some loot is left.
        if (damage > 0f
            && this._avaiableLootGoldCeiling > 0
            && this._avaiableLootGold > 0f
            && LevelStageConfig.Pvp)
        {
            int hpMax = Mathf.FloorToInt(BuffedHpMax);
            // Accumulated damage becomes a fraction of the floored buffed max HP; gold drops in
            // steps of at least 1% of HP, or all at once when the building is destroyed.
            float deltaRatio = this._accumulateDamage / hpMax;
            if(deltaRatio >= 0.01f
               || this.Hp <= 0)
            {
                // Worked case: hpMax 1000, ceiling 500 and accumulated damage 25 give a ratio of
                // 0.025 and a drop of 12, truncated from 12.5.
                float curCanDrop = (int)(deltaRatio * this._avaiableLootGoldCeiling);
                // On destruction the whole remaining loot is dropped, rounded up; the next check
                // caps any drop at the truncated available loot.
                if (this.Hp <= 0)
                    curCanDrop = Mathf.CeilToInt(this._avaiableLootGold);
                if (curCanDrop > this._avaiableLootGold)
                    curCanDrop = (int)this._avaiableLootGold;

                this._accumulationGold -= curCanDrop;
                this._avaiableLootGold -= curCanDrop;
                this._role.ResourceManager.AddLootGold(curCanDrop);
                if(curCanDrop > 0)
                    this.PlayLootEffect(LootEffect.gold);

                // Only the damage worth the dropped gold is removed, so leftovers carry over: in
                // the case above 12 / 500 * 1000 = 24 is removed and 1 remains toward the next
                // drop.
                this._accumulateDamage -= curCanDrop / this._avaiableLootGoldCeiling * hpMax;
            }
        }
        return damage;
    }
    #endregion

    public float ResourcePerSec
    {
        get { return _resourcePerSec; }
    }

    //恢复记录数据，这由于server只记录升级开始和升级后的两份数据，自升级后至今的累积资源只能根据计算反推得到
    public override void ReadFuncRecord(Message.AbstractMacro record)
    {
        base.ReadFuncRecord(record);
        Message.RecordResourceProducingMacro resourceRecord = record as Message.RecordResourceProducingMacro;
        if (resourceRecord == null)
        {
            return;
        }
        // Restoring _lastCheckTime makes the next CheckTime count production from the saved time.
        _accumulationGold = resourceRecord.Gold;
        _lastCheckTime = resourceRecord.LastCheckedTime; 
    }

    public override void StartWork()
    {
        base.StartWork();
        // Catches up production since _lastCheckTime as soon as the building starts working.
        CheckTime();
    }

    protected override void UpgradeLevel(int nextLevel)
    {
        base.UpgradeLevel(nextLevel);
		
        // Registers the mine as a gold source with the owner's resource manager on each level
        // change.
        _role.ResourceManager.AddGoldSource(this);
        GoldMineProperty propertyData = GetPropertyData(BuildingLevel);
        // The table gives gold per hour; dividing by 3600 gives the per-second rate, e.g. 7200 per
        // hour becomes 2 per second.
        _resourcePerSec = propertyData.ResourcePerHour;
        _resourcePerSec /= 3600;

        _maximumCapacity = propertyData.GoldCapacity;
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
        // The map record is refreshed only while IsWorking() holds.
        if (IsWorking()) SyncResource2MapData();
    }

    protected override void SubUpdate()
    {
        base.SubUpdate();
        CheckTime();
    }

    private void CheckTime()
    {
        //升级中的建筑禁止收集收集
        long now = TimerManager.GetMillisecondFromNow();
        // While upgrading, or if the clock has not moved past the last check, the check time is
        // only reset to now, so time spent upgrading produces no gold.
        if (IsUpgrading() || now <= _lastCheckTime)
        {
            _lastCheckTime = now;
            return;
        }

        long timeInterval = now - _lastCheckTime;
        if (timeInterval > 0)
        {
            GameBuff goldProduceEnhanceBuff = GetBuff();
            if (goldProduceEnhanceBuff != null)
            {
                // With a production buff, GetTimeEffectResult from _lastCheckTime supplies the
                // effective milliseconds in place of the raw interval; either way the result is
                // floored to whole seconds.
                timeInterval = Convert.ToInt64(Math.Floor(goldProduceEnhanceBuff.GetTimeEffectResult(1, _lastCheckTime) / 1000.0));
            }
            else
            {
                timeInterval = Convert.ToInt64(Math.Floor(timeInterval / 1000.0));
            }
            
            // Below one whole second nothing is credited and _lastCheckTime stays, so elapsed time
            // keeps growing until a second passes. Example: a rate of 0.5 per second and 4300 ms
            // elapsed give 4 seconds and add 2 gold, clamped to 0..capacity.
            if (timeInterval > 0)
            {
                _accumulationGold += _resourcePerSec * timeInterval;
                _accumulationGold = Mathf.Clamp(_accumulationGold, 0f, _maximumCapacity);
                _lastCheckTime = now;
                SyncResource2MapData();
            }
        }
    }

    protected override void OnPauseProcess(long endTime)
    {
        base.OnPauseProcess(endTime);
        _lastCheckTime = endTime; // 如果不更新开始时间则 _accumulationGold 不能再生长了
    }
}
