/*
 * Builds a combat unit from a troop type and level and runs its attack. The level-table getters
 * HpMax, DamagePerAttack and AttackPerSecond always return unbuffed values. The underscore fields
 * hold the buffed values, which the Apply*Buff methods recompute from those getters plus BuffSum,
 * so the table values stay the base. Commands pass to the ControllerSoldier as CommandType codes.
 * On the attack event frame, OnAttackTarget either fires the reused bullet or hits at once through
 * TakeDamageBuildingTarget, which applies the favourite, critical and area rules.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Data;
using AutoGenerate.Type;

/// <summary>
/// A troop unit: its stats come from its troop table at its level and its settings row, its
/// ControllerSoldier picks buildings to attack, and it strikes on its attack clip's event frame,
/// directly or through a bullet. Towers, traps and workers are soldiers too and read their own
/// tables.
/// </summary>
public class Soldier : Unit
{
    /// <summary>
    /// A TroopName value kept as an int; every table lookup casts it back.
    /// </summary>
    private readonly int _soldierType;
    /// <summary>
    /// May be 0, the factory's default; soldierLevel reads 0 or less as level 1 for table lookups.
    /// </summary>
    protected int _level;

    protected ControllerSoldier _controllerSoldier;
    public Bullet bullet;
    /// <summary>
    /// A bullet name cast to int; above 0 makes RangeAttack true and picks the bullet
    /// Role.CreateBullet makes.
    /// </summary>
    protected int _bulletName;

    /// <summary>
    /// Computed once in InitSoldierProperty from the unbuffed values and truncated, e.g. 12.5
    /// damage at 1.5 attacks a second gives 18; the buff methods leave it as it is, so BuffedDps is
    /// the live figure.
    /// </summary>
    protected EncryptedData<int> _DPS;
    protected float _damagePerAttack;
    protected float _attackPerSecond;
    protected float _attackRange;
    /// <summary>
    /// The settings-row range kept aside so that ApplyRangeBuff always scales from it and repeated
    /// buffs do not compound.
    /// </summary>
    protected float _attackRangeBase;
    /// <summary>
    /// Area radius for TakeDamageBuildingTarget; while it is 0, even an Aoe troop hits only its one
    /// target.
    /// </summary>
    protected float _Radius;
    protected int _AoeLimit;
    protected DamageType _DamageType = DamageType.Single;
    protected TargetType _TargetType = AutoGenerate.Type.TargetType.Ground;

    /// <summary>
    /// Buffed maximum hp; HpMax stays the table value, and ApplyHpBuff rescales _hp against this
    /// field.
    /// </summary>
    private float _hpMax;

    public BuildingCamp HousingCamp;

    public Soldier(Role role, Vector3 pos, int row, int col, int soldierType, int level, Unit.UnitType unitType)
        : base(role, pos, row, col, unitType)
    {
        _soldierType = soldierType;
        _level = level;
    }

    public int soldierType
    {
        get { return _soldierType; }
    }

    public int soldierLevel
    {
        get { return _level > 0 ? _level : 1; }
    }

    public ControllerSoldier soldierController
    {
        get { return _controllerSoldier; }
    }

    /// <summary>
    /// Troops and workers have a troop settings row; towers and traps read their building tables.
    /// </summary>
    protected bool IsTroop
    {
        get { return GetUnitType == UnitType.Soldier || GetUnitType == UnitType.Worker; }
    }

    /// <summary>
    /// The troop's settings row; only troops have one.
    /// </summary>
    protected AllTroopSettingsProperty TroopSettings
    {
        // The row is looked up again on each read, with _soldierType cast to TroopName as its key.
        get { return CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)_soldierType); }
    }

    public override void Init(int type)
    {
        base.Init(type);
        // With hp full at the table maximum, a later ApplyHpBuff keeps the unit full: 100/100 with
        // a new maximum of 120 becomes 120/120.
        _hpMax = HpMax;
        _hp = _hpMax;
        ApplyBuff();
    }

    protected override void CreateController()
    {
        // Stats are read before the controller exists; _behaviorAttack is set only afterwards, and
        // ApplyDpsBuff skips it while it is null.
        InitSoldierProperty();
        // Both fields point at one controller; the typed field lets the command methods send
        // ControllerSoldier codes.
        _controller = _controllerSoldier = new ControllerSoldier(_unitObj);
        _behaviorAttack = _controller.GetBehaviorAttack();
    }

    /// <summary>
    /// Reads the troop's range, bullet, damage type and targets from its settings row.
    /// </summary>
    protected virtual void InitSoldierProperty()
    {
        AllTroopSettingsProperty settings = TroopSettings;
        _attackRange = settings.Range;
        _attackRangeBase = _attackRange;
        _bulletName = (int)settings.BulletName;
        _DamageType = settings.DamageType;
        _TargetType = settings.TargetType;
        TroopUnitScale = settings.TroopUnitScale;
        BeatBackRemove = settings.BeatBackRemove;
        BeatBackPauseTime = settings.BeatBackPauseTime;
        // The buffed fields start at the table values; the buff methods later overwrite them from
        // the getters, not from these fields.
        _damagePerAttack = DamagePerAttack;
        _attackPerSecond = AttackPerSecond;
        _DPS = (int)(_damagePerAttack * _attackPerSecond);
    }

    /// <summary>
    /// Loads the sprite asset named after the troop; the low quality setting reads the low-detail
    /// folder. The loaded object is not kept here.
    /// </summary>
    public static void PreLoadFromFile(int soldierType)
    {
        string name = ((TroopName)soldierType).ToString();
        if (ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.Low)
        {
            Resources.Load("Building/tkDataLow/Sprite/" + name);
        }
        else
        {
            Resources.Load("Building/tkData/Sprite/" + name);
        }
    }

    protected override string UnitResourceName
    {
        get { return ((TroopName)_soldierType).ToString(); }
    }

    #region 属性
    /// <summary>
    /// Only the six troops listed have values here; any other troop type gets 0 unless a subclass
    /// overrides these getters.
    /// </summary>
    protected virtual int HpMax
    {
        get
        {
            switch ((TroopName)_soldierType)
            {
                case TroopName.Footman:
                    return CharacterDefineData.Instance.Manager.TroopFootmanPropertyData.GetPropertyByKeyName(soldierLevel).Life;
                case TroopName.Greed:
                    return CharacterDefineData.Instance.Manager.TroopGreedPropertyData.GetPropertyByKeyName(soldierLevel).Life;
                case TroopName.Golem:
                    return CharacterDefineData.Instance.Manager.TroopGolemPropertyData.GetPropertyByKeyName(soldierLevel).Life;
                case TroopName.Bomb:
                    return CharacterDefineData.Instance.Manager.TroopBombPropertyData.GetPropertyByKeyName(soldierLevel).Life;
                case TroopName.AirCraft:
                    return CharacterDefineData.Instance.Manager.TroopAircraftPropertyData.GetPropertyByKeyName(soldierLevel).Life;
                case TroopName.Dragon:
                    return CharacterDefineData.Instance.Manager.TroopDragonPropertyData.GetPropertyByKeyName(soldierLevel).Life;
                default:
                    return 0;
            }
        }
    }

    protected virtual float DamagePerAttack
    {
        get
        {
            switch ((TroopName)_soldierType)
            {
                case TroopName.Footman:
                    return CharacterDefineData.Instance.Manager.TroopFootmanPropertyData.GetPropertyByKeyName(soldierLevel).DamagePerAttack;
                case TroopName.Greed:
                    return CharacterDefineData.Instance.Manager.TroopGreedPropertyData.GetPropertyByKeyName(soldierLevel).DamagePerAttack;
                case TroopName.Golem:
                    return CharacterDefineData.Instance.Manager.TroopGolemPropertyData.GetPropertyByKeyName(soldierLevel).DamagePerAttack;
                case TroopName.Bomb:
                    return CharacterDefineData.Instance.Manager.TroopBombPropertyData.GetPropertyByKeyName(soldierLevel).DamagePerAttack;
                case TroopName.AirCraft:
                    return CharacterDefineData.Instance.Manager.TroopAircraftPropertyData.GetPropertyByKeyName(soldierLevel).DamagePerAttack;
                case TroopName.Dragon:
                    return CharacterDefineData.Instance.Manager.TroopDragonPropertyData.GetPropertyByKeyName(soldierLevel).DamagePerAttack;
                default:
                    return 0f;
            }
        }
    }

    protected virtual float AttackPerSecond
    {
        get
        {
            switch ((TroopName)_soldierType)
            {
                case TroopName.Footman:
                    return CharacterDefineData.Instance.Manager.TroopFootmanPropertyData.GetPropertyByKeyName(soldierLevel).AttackPerSecond;
                case TroopName.Greed:
                    return CharacterDefineData.Instance.Manager.TroopGreedPropertyData.GetPropertyByKeyName(soldierLevel).AttackPerSecond;
                case TroopName.Golem:
                    return CharacterDefineData.Instance.Manager.TroopGolemPropertyData.GetPropertyByKeyName(soldierLevel).AttackPerSecond;
                case TroopName.Bomb:
                    return CharacterDefineData.Instance.Manager.TroopBombPropertyData.GetPropertyByKeyName(soldierLevel).AttackPerSecond;
                case TroopName.AirCraft:
                    return CharacterDefineData.Instance.Manager.TroopAircraftPropertyData.GetPropertyByKeyName(soldierLevel).AttackPerSecond;
                case TroopName.Dragon:
                    return CharacterDefineData.Instance.Manager.TroopDragonPropertyData.GetPropertyByKeyName(soldierLevel).AttackPerSecond;
                default:
                    return 0f;
            }
        }
    }

    /// <summary>
    /// The buffed values the attack uses.
    /// </summary>
    public float damagePerAttack
    {
        get { return _damagePerAttack; }
    }

    public float attackPerSecond
    {
        get { return _attackPerSecond; }
    }

    /// <summary>
    /// Live damage per second from the buffed values, unlike _DPS.
    /// </summary>
    public float BuffedDps
    {
        get { return _damagePerAttack * _attackPerSecond; }
    }

    public float Range
    {
        get { return _attackRange; }
    }

    public float Radius
    {
        get { return _Radius; }
    }

    /// <summary>
    /// What the unit can hit: ground, air or both.
    /// </summary>
    public TargetType TargetType
    {
        get { return _TargetType; }
    }

    /// <summary>
    /// Whether the troop itself is a ground or an air unit.
    /// </summary>
    public TargetType TroopSelfType
    {
        // Towers, traps and any other non-troop unit count as ground.
        get { return IsTroop ? TroopSettings.TroopSelfType : AutoGenerate.Type.TargetType.Ground; }
    }

    /// <summary>
    /// How much towers prefer this troop over others.
    /// </summary>
    public int TargetValue
    {
        get { return IsTroop ? TroopSettings.TargetValue : 0; }
    }

    public int soldierSpeed
    {
        get { return TroopSettings.Speed; }
    }

    public override AutoGenerate.Type.Favorite FavoriteBuildingType
    {
        get { return IsTroop ? TroopSettings.Favorite : base.FavoriteBuildingType; }
    }

    public override float FavoriteAdvantage
    {
        get { return IsTroop ? TroopSettings.FavoriteAdvantage : base.FavoriteAdvantage; }
    }

    public override float SizeAdjust
    {
        get
        {
            float adjust = IsTroop ? TroopSettings.SizeAdjust : 0f;
            // A zero or negative adjust, and every non-troop unit, gets 1, so callers can multiply
            // by it without zeroing a size.
            return adjust > 0f ? adjust : 1f;
        }
    }
    #endregion

    public override bool CanFly()
    {
        return TroopSelfType == AutoGenerate.Type.TargetType.Air;
    }

    public override bool RangeAttack()
    {
        return _bulletName > 0;
    }

    public override int RecoverHpByBasePercntage(float percntage)
    {
        if (IsDead())
        {
            return 0;
        }
        // Heals a share of the unbuffed table maximum, capped at the missing hp, both floored.
        // HpMax 200 at 25% gives 50; with _hpMax 240 and _hp 215.5 the cap is floor(24.5) = 24, so
        // 24 is healed and returned.
        int recover = Mathf.Min(Mathf.FloorToInt(HpMax * percntage), Mathf.FloorToInt(_hpMax - _hp));
        if (recover > 0)
        {
            RecoverHp(recover);
        }
        return recover;
    }

    public override float TakeDamage(float damage)
    {
        float taken = base.TakeDamage(damage);
        // The bar is redrawn only when damage landed and the unit lives; rounding up makes a
        // sliver of hp show as 1.
        if (taken > 0f && !IsDead())
        {
            ShowHp(Mathf.CeilToInt(_hp), Mathf.CeilToInt(_hpMax));
        }
        return taken;
    }

    #region 指令
    /// <summary>
    /// Sends the soldier after the nearest building it prefers.
    /// </summary>
    public virtual void AttackTarget()
    {
        _controllerSoldier.Command((int)ControllerSoldier.CommandType.AutoAttackTarget);
    }

    public void Move2Camp()
    {
        _controllerSoldier.Command((int)ControllerSoldier.CommandType.Move2Camp);
    }

    public void PatrolCamp()
    {
        _controllerSoldier.Command((int)ControllerSoldier.CommandType.PatrolCamp);
    }

    public bool SelBuildingTarget(out BuildingBase targetBuilding)
    {
        // Uses the buffed range, the favourite building type and whether the unit shoots.
        return SelBuildingTarget(_attackRange, (int)FavoriteBuildingType, RangeAttack(), out targetBuilding);
    }

    public bool IsAttackingTarget(BuildingBase building)
    {
        return _behaviorAttack != null && _behaviorAttack.IsRun() && _behaviorAttack.IsAttackingBuilding(building);
    }
    #endregion

    #region 攻击
    public override void OnStartAttack()
    {
        base.OnStartAttack();
        PlayStartAttackEffect();
    }

    protected virtual void PlayStartAttackEffect()
    {
        // The clip name is built from the lower-cased unit name: a unit named X plays
        // sfx_x_attack.
        AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack", AudioManager.AudioType.sfx, false, false);
    }

    /// <summary>
    /// The attack clip's event frame: a shooter fires its bullet, which hits on landing; a melee
    /// troop hits at once.
    /// </summary>
    public override void OnAttackTarget()
    {
        BuildingBase target = _behaviorAttack.GetBuildingTarget();
        // A target destroyed between the start of the swing and its event frame gets no hit and no
        // bullet.
        if (target == null || target.IsDestroyed())
        {
            return;
        }

        if (RangeAttack())
        {
            // One bullet object is made on the first shot and reused afterwards; each shot resets
            // its ends and firer, so it follows the current target.
            if (bullet == null)
            {
                bullet = Role.CreateBullet(GetTrigerrPos(), target.RootPostion, _bulletName);
            }
            bullet.SetStartEndPos(GetTrigerrPos(), target.RootPostion);
            bullet.FirerUnit = this;
            // Damage waits for BulletHitBuildingCallback when the bullet lands.
            bullet.FireTarget(BulletHitBuildingCallback, target);
        }
        else
        {
            OnAttackHit(target, target.RootPostion);
            TakeDamageBuildingTarget(target, target.RootPostion);
        }
    }

    /// <summary>
    /// Favourite buildings take the troop's advantage; a critical hit adds its share of the base
    /// damage; an area troop also hits the buildings within its radius.
    /// </summary>
    protected override void TakeDamageBuildingTarget(BuildingBase target, Vector3 pos)
    {
        if (target == null)
        {
            // A null target falls back to the attack behaviour's current one; with neither,
            // nothing is hit.
            target = _behaviorAttack.GetBuildingTarget();
            if (target == null)
            {
                return;
            }
        }

        // The critical bonus is the unbuffed table damage scaled by the crit value, added after
        // any favourite advantage. E.g. buffed 30, table 20, crit 0.5, advantage 2: a normal hit
        // is 30 + 10 = 40 and a favourite hit 60 + 10 = 70.
        float damage = _damagePerAttack + DamagePerAttack * unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.CriticalHit);
        float favoriteDamage = _damagePerAttack * FavoriteAdvantage + DamagePerAttack * unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.CriticalHit);
        unitBuffManager.CheckOver(UnitBuff.BuffType.CriticalHit);

        if (_DamageType == DamageType.Aoe && _Radius > 0f)
        {
            List<BuildingBase> buildings;
            // Each building whose centre lies within _Radius of pos takes damage, favourite ones
            // at the favourite figure; the main target is damaged only if it is among them.
            Level.Instance.GetTargetRole(_role).GetBuildingsCenterInArea(pos, _Radius, out buildings);
            if (buildings != null && buildings.Count > 0)
            {
                for (int i = 0; i < buildings.Count; i++)
                {
                    BuildingBase b = buildings[i];
                    b.TakeDamage(b.IsMatchFavorite((int)FavoriteBuildingType) ? favoriteDamage : damage, this);
                }
                // The hit effect plays once, on the main target, however many buildings were hit.
                target.PlayAttackEffect(this);
                return;
            }
        }

        // A single-target hit; an Aoe troop also ends up here when no building centre lies within
        // its radius.
        target.TakeDamage(target.IsMatchFavorite((int)FavoriteBuildingType) ? favoriteDamage : damage, this);
        target.PlayAttackEffect(this);
    }
    #endregion

    #region 增益
    /// <summary>
    /// A buff sum: the side's buffs meant for this troop type (troops only) and the unit's own.
    /// </summary>
    private float BuffSum(UnitBuff.BuffType buffType, bool percentage)
    {
        // Only UnitType.Soldier adds the side's buffs for its troop type, so workers, though
        // IsTroop, get only their own.
        float sum = percentage
            ? unitBuffManager.GetBuffValueP(buffType, UnitBuffAffectSource.BuffTarget.All)
            : unitBuffManager.GetBuffValue(buffType, UnitBuffAffectSource.BuffTarget.All);
        if (GetUnitType == UnitType.Soldier)
        {
            UnitBuffManager sideBuffs = Level.Instance.unitManager.unitBuffManager;
            sum += percentage
                ? sideBuffs.GetBuffValueP(buffType, UnitBuffAffectSource.BuffTarget.Troops, _soldierType)
                : sideBuffs.GetBuffValue(buffType, UnitBuffAffectSource.BuffTarget.Troops, _soldierType);
        }
        return sum;
    }

    /// <summary>
    /// Keeps the share of hp across a change of the maximum, e.g. 50/100 with a new maximum of 150
    /// becomes 75/150.
    /// </summary>
    protected override void ApplyHpBuff()
    {
        // Flat and percentage sums are read separately: the percentage scales the table value and
        // the flat part is added after it.
        float add = BuffSum(UnitBuff.BuffType.AddHp, false);
        float addP = BuffSum(UnitBuff.BuffType.AddHp, true);

        // E.g. HpMax 100, +20% and +10 flat: 100 * 1.2 + 10 = 130.
        float newMax = HpMax * (1f + addP) + add;
        // The hp share is kept only for a living unit with both maxima above 0. A dead unit keeps
        // its hp, and a new maximum of 0 or less is still stored, with hp then clamped down to it.
        if (_hpMax > 0f && newMax > 0f && !IsDead())
        {
            _hp = _hp * newMax / _hpMax;
        }
        _hpMax = newMax;
        if (_hp > _hpMax)
        {
            _hp = _hpMax;
        }
    }

    protected override void ApplyDpsBuff()
    {
        float add = BuffSum(UnitBuff.BuffType.AddDamage, false);
        float addP = BuffSum(UnitBuff.BuffType.AddDamage, true);
        // Each stat is rebuilt from its table getter, so applying buffs again does not stack: 20
        // table damage with +50% and +5 gives 35 every time.
        _damagePerAttack = DamagePerAttack * (1f + addP) + add;

        add = BuffSum(UnitBuff.BuffType.AddAttackSpeed, false);
        addP = BuffSum(UnitBuff.BuffType.AddAttackSpeed, true);
        _attackPerSecond = AttackPerSecond * (1f + addP) + add;

        // The attack behaviour keeps its own copies, so they are pushed to it; before
        // CreateController sets it, only the fields change.
        if (_behaviorAttack != null)
        {
            _behaviorAttack.DamagePerAttack = _damagePerAttack;
            _behaviorAttack.AttackPerSecond = _attackPerSecond;
        }
        if (AttackPerSecond > 0f)
        {
            // The animation speed is the ratio of buffed to table attack rate: 1.0 in the table
            // and 1.5 buffed plays at 1.5x. With a table rate of 0, the scale is left as it was.
            _animSpeedScale = _attackPerSecond / AttackPerSecond;
        }
    }

    protected override void ApplyRangeBuff()
    {
        float add = BuffSum(UnitBuff.BuffType.AddAttackRange, false);
        float addP = BuffSum(UnitBuff.BuffType.AddAttackRange, true);
        // Range scales from the settings base, never from the current range: base 3 with +10% and
        // +0.5 gives 3.8.
        _attackRange = _attackRangeBase * (1f + addP) + add;
    }
    #endregion
}
