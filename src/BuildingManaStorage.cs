/*
 * Models a storage building that holds an amount of mana, shows how full it is through its
 * animation state, and gives up mana as loot when damaged in PvP. The amount is kept encoded in a
 * byte array and is read and written only through the _mana property. AddMana and CostMana each
 * replay the Idle clip, which SetAnimationState turns into a fill-level state, and then write the
 * amount into the current map's resource record. Capacity comes from the property table in
 * UpgradeLevel. TakeDamage loots only while the ceiling and remaining loot set by InitLoot are
 * positive.
 */
using System;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate.Data;

public class BuildingManaStorage : BuildingBase
{
    //to keep the number in ram for safty.
    byte[] _manabytes;

    /// <summary>
    /// Decodes on every read and re-encodes on every write, so a compound update such as _mana += x
    /// decodes, adds and stores a fresh array. Before the first write the getter returns 0.
    /// </summary>
    float _mana{
        get{ return _manabytes == null ? 0 : BufferBite.DebiteFloat( _manabytes); }
        set{ _manabytes = BufferBite.Bite(value); }
    }

    /// <summary>
    /// Set only in UpgradeLevel from the property row of the new level. It stays 0 until then,
    /// which SetAnimationState treats as an empty storage.
    /// </summary>
    int _manaCapacity;

    /// <summary>
    /// Pooled full-marker sprite. It is created on the first ShowFull call and kept afterwards,
    /// because HideFull only hides it.
    /// </summary>
    protected ItemSprite _fullStatus;
    private bool _showStatus = false;

    public BuildingManaStorage(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
		: base(role, tilemap, pos, buildingType, buildSize, blockSize)
	{
	}

    /// <summary>
    /// Upgrade values read the table row for BuildingLevel + 1, the level being upgraded to. HP,
    /// EXP and layout read the row for BuildingLevelNoneZero.
    /// </summary>
    public override int UpgradeRequireMainLevel
    {
        get { return CharacterDefineData.Instance.Manager.ManaStoragePropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv; }
    }

    public override int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.ManaStoragePropertyData.ManaStoragePropertyList.Count; }
    }

    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.ManaStoragePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }
    }

    public override int UpgradingCostGold
    {
        get { return CharacterDefineData.Instance.Manager.ManaStoragePropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostGold; }
    }

    public override int UpgradingCostMana
    {
        // Storage upgrades carry no mana cost; only the gold cost comes from the table.
        get { return 0; }
    }

    public override int UpgradingTime
    {
        get { return CharacterDefineData.Instance.Manager.ManaStoragePropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; }
    }

    public ManaStorageProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.ManaStoragePropertyData.GetPropertyByKeyName(level);
    }


    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.ManaStoragePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }


    /// <summary>
    /// Size-table row that supplies scale, shadow and position for a level. Every layout override
    /// below reads it at BuildingLevelNoneZero.
    /// </summary>
    public ManaStorageSizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.ManaStorageSizePropertyData.GetPropertyByKeyName(level);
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

    public int ManaCapacity
    {
        get { return _manaCapacity; }
    }

	public float Mana
	{
        get { return _mana; }
	}

    /// <summary>
    /// Writes the current amount into the resource-producing record whose Uid matches this
    /// building's id, stopping at the first match. When no such record exists, it appends a new one
    /// built as (id, 0, 0, mana).
    /// </summary>
    void SyncEnergy2MapData()
    {
        bool bFind = false;
        for (int i = 0; i < RecordManager.Instance().CurrentMapData.resourceProducingRecords.Count; i++)
        {
            if (RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Uid == id)
            {
                bFind = true;
                RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Energy = _mana;
                break;
            }
        }

        if (!bFind)
        {
            RecordManager.Instance().CurrentMapData.resourceProducingRecords.Add(new Message.RecordResourceProducingMacro(id, 0, 0, _mana));
        }

    }

    /// <summary>
    /// The sum is stored as given, with no clamp against ManaCapacity. Replaying Idle refreshes the
    /// fill-level animation before the record is synced.
    /// </summary>
    public void AddMana(float mana)
	{
		_mana += mana;
        PlayClip(BuidingAnimationState.Idle);
        SyncEnergy2MapData();
	}

	public void CostMana(float mana)
	{
        _mana -= mana;
        // Clamps at zero: holding 50 and costing 80 leaves 0, not -30.
        _mana = Math.Max(0, _mana);

        PlayClip(BuidingAnimationState.Idle);
        SyncEnergy2MapData();
	}
    /// <summary>
    /// Restores the amount only from a RecordResourceProducingMacro; other record types stop after
    /// the base read. Nothing is synced back, since the value came from the record itself.
    /// </summary>
    public override void ReadFuncRecord(Message.AbstractMacro record)
    {
        base.ReadFuncRecord(record);
        Message.RecordResourceProducingMacro m = record as Message.RecordResourceProducingMacro;
        if (m == null) return;

        _mana = m.Energy;
        PlayClip(BuidingAnimationState.Idle);
    }

    /// <summary>
    /// The loot ceiling is computed from the truncated stored amount and the difficulty level.
    /// Remaining loot starts equal to the ceiling and accumulated damage restarts at zero, all
    /// before the base setup runs.
    /// </summary>
    public override void InitLoot(int baseDiffLv)
    {
        _avaiableLootManaCeiling = GameFuncTools.GetLootResource((BuildingType)BuildingType,(int)_mana,baseDiffLv);
        _avaiableLootMana = _avaiableLootManaCeiling;
        _accumulateDamage = 0;

        DebugLog.LogWarning(BuildingName + ", mana " + (int)_mana + ", diff base " + baseDiffLv + ", LootManaCeiling " + _avaiableLootManaCeiling);
        
        base.InitLoot(baseDiffLv);
    }

    /// <summary>
    /// Only an Idle request is remapped by the fill ratio Mana / ManaCapacity; any other state
    /// passes through unchanged. With capacity 1000 and 500 mana the ratio is 0.5, which gives
    /// Half. Ratios of 0.2 and 0.45 both give Quarter, 0.7 and 0.9 give ThreeQuarter, and any ratio
    /// above 0.9, including overfill, gives Full.
    /// </summary>
    public override void SetAnimationState(BuildingBase.BuidingAnimationState state)
    {
        if (BuidingAnimationState.Idle == state)
        {
            float capacity = 0;
            // A zero capacity, as before the first UpgradeLevel, leaves the ratio at 0 and so
            // keeps the Idle state.
            if (ManaCapacity != 0)
            {
                capacity = Mana / ManaCapacity;
            }

            // 0% - 20%
            if (capacity < 0.2)
            {
                _animationState = BuildingBase.BuidingAnimationState.Idle;
            }
            // 20% - 45%
            else if (capacity >= 0.2 && capacity <= 0.45)
            {
                _animationState = BuildingBase.BuidingAnimationState.Quarter;
            }
            // 45% - 70%
            else if (capacity > 0.45 && capacity < 0.7)
            {
                _animationState = BuildingBase.BuidingAnimationState.Half;
            }
            // 70% - 90%
            else if (capacity >= 0.7 && capacity <= 0.9)
            {
                _animationState = BuildingBase.BuidingAnimationState.ThreeQuarter;
            }
            // 90% - 100%
            else
            {
                _animationState = BuildingBase.BuidingAnimationState.Full;
            }

        }
        else
        {
            _animationState = state;
        }
    }


    public override float TakeDamage(float damage, Unit source, bool bIsSkillDamage = false)
    {
        damage = base.TakeDamage(damage, source, bIsSkillDamage);
        // Looting runs only in PvP, only for damage actually dealt, and only while both the
        // ceiling and the remaining loot are positive.
        if (damage > 0 && _avaiableLootManaCeiling > 0 && _avaiableLootMana>0 && LevelStageConfig.Pvp)
        {
            int startBuffedHpMax = Mathf.FloorToInt(BuffedHpMax);
            // Fraction of max HP taken since the last loot step. Loot is paid out in steps of at
            // least 1%, or all at once on the killing blow.
            float damagePercent = _accumulateDamage / startBuffedHpMax;

            if ( damagePercent >= 0.01f || Hp<=0)
            {
                // Example: ceiling 300, max HP 1000 and 12 accumulated damage give 0.012 × 300 =
                // 3.6, truncated to 3. Afterwards 3 / 300 × 1000 = 10 is removed from the
                // accumulator, so the 2 left over count toward the next step.
                float LootMana = (int)(damagePercent * _avaiableLootManaCeiling);
                // last attack
                if (Hp <= 0)
                {
                    // The killing blow takes everything left, rounded up, so no loot is stranded
                    // by earlier truncation.
                    LootMana = Mathf.CeilToInt(_avaiableLootMana);
                }

                if (LootMana > _avaiableLootMana)
                {
                    LootMana = (int)_avaiableLootMana;
                }

                // The looted amount leaves both the stored mana and the remaining loot, then is
                // passed to the role's ResourceManager.
                _mana -= LootMana;
                _avaiableLootMana -= LootMana;

                _role.ResourceManager.AddLootMana(LootMana);

                if (LootMana>0)
                {
                    PlayLootEffect(LootEffect.mana);
                }

                //minus double-type to keep the error in 0.01f
                _accumulateDamage -= (LootMana / _avaiableLootManaCeiling) * startBuffedHpMax;
            }
        }

        return damage;
    }

    /// <summary>
    /// The base call comes first so that BuildingLevel already holds the new level when the
    /// capacity row is read. The role's ResourceManager is told about this storage, and the record
    /// is synced only while the building is working.
    /// </summary>
    protected override void UpgradeLevel(int nextLevel)
    {
        base.UpgradeLevel(nextLevel);

        _role.ResourceManager.AddManaStorage(this);

        ManaStorageProperty property = GetPropertyData(BuildingLevel);
        _manaCapacity = property.ManaCapacity;

        if (IsWorking())
        {
            SyncEnergy2MapData();
        }
    }

    protected override void SubUpdate()
    {
        base.SubUpdate();
        // The marker follows the role's overall mana state from IsManaFull, not this storage's own
        // fill. It is hidden while the building is selected.
        if (!_isSelected && _role.ResourceManager.IsManaFull())
        {
            ShowFull();
        }
        else
        {
            HideFull();
        }
    }

    /// <summary>
    /// Needs a top hint manager. The first call takes a FullStatus object from the pool, attaches
    /// it to the game UI and registers it as the building-status hint. Later calls only show it
    /// again when it is hidden.
    /// </summary>
    void ShowFull()
    {
        if (_topHintManager == null)
        {
            return;
        }

        if (_fullStatus == null)
        {
            var go = ObjectPoolManager.Instance.CreateObject("ui/FullStatus");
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
            if (_fullStatus && !_fullStatus.gameObject.activeSelf)
            {
                _topHintManager.Show(TopHintType.BuildingStatus);
                _topHintManager.RePosition();
            }
        }
    }

    /// <summary>
    /// Hides the marker without returning it to the pool, so ShowFull can reuse it.
    /// </summary>
    void HideFull()
    {
        if (_fullStatus && _fullStatus.gameObject.activeSelf)
        {
            _topHintManager.Hide(TopHintType.BuildingStatus);
        }
    }
}
