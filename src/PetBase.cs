/*
 * A hero's pet on the battlefield, built on Unit. Its base life, damage, attack rate and speed
 * come from the water pet table when its name is Water, and from the boar table otherwise, at its
 * level. Range, scale, favourite target and bullet come from its row of the pet settings. Init
 * sets full hp and calls ApplyBuff. ApplyHpBuff and ApplyDpsBuff then recompute the buffed max hp,
 * damage per attack and attack rate from those base values, the pet's own buffs and the side-wide
 * buffs aimed at this pet. An attack fires a reused bullet when the settings name one and hits
 * directly otherwise. Dead leaves the pet on the field, and SummonStart brings it back with a
 * fresh controller.
 */
using UnityEngine;
using AutoGenerate.Data;
using AutoGenerate.Type;

/// <summary>
/// A hero's summoned pet: it keeps near its owner, attacks the building its owner attacks (or
/// picks one near it) and strikes on its attack clip's event frame. Its stats come from its pet
/// table at its level and its row of the pet settings.
/// </summary>
public class PetBase : Unit
{
    /// <summary>
    /// How close to its owner the pet comes back to, and how far it may stray before it does.
    /// </summary>
    private const float k_closeRange = 4f;
    /// <summary>
    /// Distances to the owner are measured in 2D.
    /// </summary>
    private const float k_farAwayRange = 15f;

    private readonly HeroBase _owner;
    private readonly PetName _petName;
    private readonly int _level;

    private ControllerPet _controllerPet;
    /// <summary>
    /// Created on the first ranged attack and reused for every later shot.
    /// </summary>
    private Bullet _bullet;
    /// <summary>
    /// _hpMax, _damagePerAttack and _attackPerSecond are the buffed values that ApplyBuff
    /// recomputes. The Life, DamagePerAttack and AttackPerSecond properties read the unbuffed table
    /// values.
    /// </summary>
    private float _hpMax;
    private float _damagePerAttack;
    private float _attackPerSecond;
    private float _attackRange;

    /// <summary>
    /// A single source holds all three wild buffs, so one RemoveBuff takes them all off together.
    /// </summary>
    private readonly UnitBuffAffectSource _wildSource = new UnitBuffAffectSource();
    private bool _isWild;

    public PetBase(HeroBase owner, PetName petName, int level, Role role, Vector3 pos, int row, int col)
        : base(role, pos, row, col, Unit.UnitType.Pet)
    {
        _owner = owner;
        _petName = petName;
        // A level of 0 or less is read as 1 for every table lookup.
        _level = level > 0 ? level : 1;
    }

    public HeroBase Owner
    {
        get { return _owner; }
    }

    public ControllerPet controllerPet
    {
        get { return _controllerPet; }
    }

    private AllPetProperty Settings
    {
        get { return CharacterDefineData.Instance.Manager.AllPetPropertyData.GetPropertyByKeyName(_petName); }
    }

    public override void Init(int type)
    {
        base.Init(type);
        _attackRange = Settings.Range;
        TroopUnitScale = Settings.PetUnitScale;
        BeatBackRemove = Settings.BeatBackRemove;
        BeatBackPauseTime = Settings.BeatBackPauseTime;
        // _hp starts equal to _hpMax before ApplyBuff, so the buff scales it to full. With Life
        // 200 and +10% hp, the pet starts at 220 of 220.
        _hpMax = Life;
        _hp = _hpMax;
        ApplyBuff();
    }

    protected override void CreateController()
    {
        // The same controller object serves as both _controller and _controllerPet, and the attack
        // behaviour is fetched again from it.
        _controller = _controllerPet = new ControllerPet(_unitObj);
        _behaviorAttack = _controller.GetBehaviorAttack();
    }

    protected override string UnitResourceName
    {
        get { return "Pet" + _petName.ToString(); }
    }

    #region 属性
    private int Life
    {
        get
        {
            // Any name other than Water reads the boar table. The three properties below follow
            // the same rule.
            return _petName == PetName.Water
                ? CharacterDefineData.Instance.Manager.PetWaterPropertyData.GetPropertyByKeyName(_level).Life
                : CharacterDefineData.Instance.Manager.PetBoarPropertyData.GetPropertyByKeyName(_level).Life;
        }
    }

    private float DamagePerAttack
    {
        get
        {
            return _petName == PetName.Water
                ? CharacterDefineData.Instance.Manager.PetWaterPropertyData.GetPropertyByKeyName(_level).DamagePerAttack
                : CharacterDefineData.Instance.Manager.PetBoarPropertyData.GetPropertyByKeyName(_level).DamagePerAttack;
        }
    }

    private float AttackPerSecond
    {
        get
        {
            return _petName == PetName.Water
                ? CharacterDefineData.Instance.Manager.PetWaterPropertyData.GetPropertyByKeyName(_level).AttackPerSecond
                : CharacterDefineData.Instance.Manager.PetBoarPropertyData.GetPropertyByKeyName(_level).AttackPerSecond;
        }
    }

    public int Speed
    {
        get
        {
            return _petName == PetName.Water
                ? CharacterDefineData.Instance.Manager.PetWaterPropertyData.GetPropertyByKeyName(_level).Speed
                : CharacterDefineData.Instance.Manager.PetBoarPropertyData.GetPropertyByKeyName(_level).Speed;
        }
    }

    public float AttackRange
    {
        get { return _attackRange; }
    }

    public float CloseRange
    {
        get { return k_closeRange; }
    }

    public TargetType PetSelfTargetType
    {
        get { return Settings.SelfTargetType; }
    }

    public int TargetValue
    {
        get { return Settings.TargetValue; }
    }

    public override Favorite FavoriteBuildingType
    {
        get { return Settings.Favorite; }
    }

    public override float FavoriteAdvantage
    {
        get { return Settings.FavoriteAdvantage; }
    }

    public override float SizeAdjust
    {
        // A size adjustment of 0 or less counts as 1.
        get { return Settings.SizeAdjust > 0f ? Settings.SizeAdjust : 1f; }
    }

    public float GetBufferedDamagePerAtack()
    {
        return _damagePerAttack;
    }

    public float GetBufferedAttackPerSecond()
    {
        return _attackPerSecond;
    }
    #endregion

    public override bool RangeAttack()
    {
        // A bullet name above 0 makes the pet a ranged attacker.
        return Settings.BulletName > 0;
    }

    public override bool CanFly()
    {
        return PetSelfTargetType == TargetType.Air;
    }

    #region 跟随
    public bool IsFarAwayFromOwner()
    {
        // True once the pet is more than 15 units from its owner.
        return !SolroVel.LeMath.NearEnoughWith2D(Position, _owner.Position, k_farAwayRange);
    }

    public bool IsAttacking()
    {
        return _behaviorAttack != null && _behaviorAttack.IsRun();
    }

    public BuildingBase GetOwnerAttackBuildingTarget()
    {
        return _owner.GetAttackBuildingTarget();
    }

    /// <summary>
    /// Takes the owner's way to its target (the poly and the wall in between) as its own.
    /// </summary>
    public void CopyOwnerLinkedTarget()
    {
        linkedPoly = _owner.linkedPoly;
        linkedWall = _owner.linkedWall;
        linkedWallEdgePt = _owner.linkedWallEdgePt;
    }

    /// <summary>
    /// The pet appears at pos with full hp, beside its owner.
    /// </summary>
    public void SummonStart(Vector3 pos)
    {
        // A pet summoned again after its death gets a new controller, as its old one stays dead.
        if (_bIsDead)
        {
            // The flag is cleared before the controller is rebuilt, and the new controller is
            // handed to the unit object.
            _bIsDead = false;
            CreateController();
            _unitObj.controller = _controller;
        }
        SetPositionImmediate(pos);
        SetVisiable(true);
        // Buffs are applied before hp is reset, so the pet comes back at its buffed maximum.
        ApplyBuff();
        _hp = _hpMax;
        // The pet faces away from its owner, along the line from the owner to pos.
        SetFaceDir(pos - _owner.Position);
        PlayPreLoadFx(FxPool.PreLoadFxName.dropSoldier);
        _controllerPet.Command((int)ControllerPet.CommandType.Idle);
    }
    #endregion

    #region 狂野
    /// <summary>
    /// The hunter's wild skill: more hp, damage and attack speed while it lasts.
    /// </summary>
    public void EnterWild()
    {
        // This guard keeps the wild buffs from being added twice.
        if (_isWild)
        {
            return;
        }
        _isWild = true;
        // The wild values follow the owner's hero level, not the pet's level.
        HunterSkillWildProperty prop = CharacterDefineData.Instance.Manager.HunterSkillWildPropertyData.GetPropertyByKeyName(_owner.HeroLevel);
        unitBuffManager.AddBuff(_wildSource, UnitBuff.BuffType.AddHp, 0f, prop.AddHP);
        unitBuffManager.AddBuff(_wildSource, UnitBuff.BuffType.AddDamage, prop.AddDamagePerAttack, 0f);
        unitBuffManager.AddBuff(_wildSource, UnitBuff.BuffType.AddAttackSpeed, 0f, prop.AddAttackSpeed);
        // ApplyHpBuff scales the current hp with the new maximum, so a wounded pet keeps its share
        // of hp.
        ApplyBuff();
        PlayPreLoadFx(FxPool.PreLoadFxName.Petboar_wild, 0, animatedSprite.transform);
    }

    public void OutWild()
    {
        if (!_isWild)
        {
            return;
        }
        _isWild = false;
        unitBuffManager.RemoveBuff(_wildSource);
        ApplyBuff();
        ClearPreLoadFx(FxPool.PreLoadFxName.Petboar_wild);
    }
    #endregion

    #region 攻击
    public override void OnAttackTarget()
    {
        // The target comes from the attack behaviour. A missing or destroyed target means the
        // strike does nothing.
        BuildingBase target = _behaviorAttack.GetBuildingTarget();
        if (target == null || target.IsDestroyed())
        {
            return;
        }
        if (RangeAttack())
        {
            if (_bullet == null)
            {
                _bullet = Role.CreateBullet(GetTrigerrPos(), target.RootPostion, (int)Settings.BulletName);
            }
            // The single bullet gets fresh start and end points on each shot, because the pet and
            // its target can move.
            _bullet.SetStartEndPos(GetTrigerrPos(), target.RootPostion);
            _bullet.FirerUnit = this;
            _bullet.FireTarget(BulletHitBuildingCallback, target);
        }
        else
        {
            // A melee strike plays the hit effect and then deals its damage at once.
            OnAttackHit(target, target.RootPostion);
            TakeDamageBuildingTarget(target, target.RootPostion);
        }
    }

    public override void OnAttackHit(BuildingBase target, Vector3 pos)
    {
        PlayPreLoadFx(_petName == PetName.Water ? FxPool.PreLoadFxName.petwater_hit : FxPool.PreLoadFxName.petboar_hit, pos);
    }

    protected override void TakeDamageBuildingTarget(BuildingBase target, Vector3 pos)
    {
        if (target == null)
        {
            return;
        }
        // The critical extra is based on the unbuffed DamagePerAttack. CheckOver runs after the
        // extra is read, so this hit still gets it.
        float critical = DamagePerAttack * unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.CriticalHit);
        unitBuffManager.CheckOver(UnitBuff.BuffType.CriticalHit);
        // The favourite advantage multiplies only the buffed damage. With 30 damage, an advantage
        // of 2 and no critical, a favourite target takes 60.
        float damage = target.IsMatchFavorite((int)FavoriteBuildingType) ? _damagePerAttack * FavoriteAdvantage : _damagePerAttack;
        target.TakeDamage(damage + critical, this);
        target.PlayAttackEffect(this);
    }
    #endregion

    #region 生命
    public override int RecoverHpByBasePercntage(float percntage)
    {
        if (IsDead())
        {
            return 0;
        }
        // Healing is capped at the missing hp. With Life 200 and 0.25, it would be 50, but a pet
        // at 180 of 220 gets only 40.
        int recover = Mathf.Min(Mathf.FloorToInt(Life * percntage), Mathf.FloorToInt(_hpMax - _hp));
        if (recover > 0)
        {
            RecoverHp(recover);
        }
        return recover;
    }

    public override float TakeDamage(float damage)
    {
        float taken = base.TakeDamage(damage);
        // The hp bar is shown only for damage that lands on a pet that is still alive.
        if (taken > 0f && !IsDead())
        {
            ShowHp(Mathf.CeilToInt(_hp), Mathf.CeilToInt(_hpMax));
        }
        return taken;
    }

    /// <summary>
    /// A pet stays on the field to play its death and fades out there.
    /// </summary>
    protected override void Dead()
    {
        if (_bIsDead)
        {
            return;
        }
        // The flag is set first, so repeated calls return. OutWild removes the wild buffs and
        // their effect.
        _bIsDead = true;
        _hp = 0;
        OutWild();
        DisableAimObj();
        if (_topHintManager != null)
        {
            _topHintManager.HideAll();
        }
        HideHp();
        // Nothing is removed from the field here; the controller plays the death. SummonStart
        // later replaces this dead controller.
        _controllerPet.Command((int)ControllerPet.CommandType.Death);
    }
    #endregion

    #region 增益
    private float BuffSum(UnitBuff.BuffType buffType, bool percentage)
    {
        // Adds two sources: the pet's own buffs aimed at all units, and the side-wide buffs aimed
        // at pets with this pet's name.
        UnitBuffManager sideBuffs = Level.Instance.unitManager.unitBuffManager;
        if (percentage)
        {
            return unitBuffManager.GetBuffValueP(buffType, UnitBuffAffectSource.BuffTarget.All)
                + sideBuffs.GetBuffValueP(buffType, UnitBuffAffectSource.BuffTarget.Pets, (int)_petName);
        }
        return unitBuffManager.GetBuffValue(buffType, UnitBuffAffectSource.BuffTarget.All)
            + sideBuffs.GetBuffValue(buffType, UnitBuffAffectSource.BuffTarget.Pets, (int)_petName);
    }

    protected override void ApplyHpBuff()
    {
        // With Life 200, +10% and +20 flat, the new maximum is 200 × 1.1 + 20 = 240.
        float newMax = Life * (1f + BuffSum(UnitBuff.BuffType.AddHp, true)) + BuffSum(UnitBuff.BuffType.AddHp, false);
        if (_hpMax > 0f && newMax > 0f && !IsDead())
        {
            // The pet keeps its share of hp: 100 of 200 becomes 120 of 240. A dead pet's hp is not
            // rescaled.
            _hp = _hp * newMax / _hpMax;
        }
        _hpMax = newMax;
        if (_hp > _hpMax)
        {
            _hp = _hpMax;
        }
    }

    /// <summary>
    /// A DPS buff (equipment) is folded into the damage per attack at the base attack rate.
    /// </summary>
    protected override void ApplyDpsBuff()
    {
        _damagePerAttack = DamagePerAttack * (1f + BuffSum(UnitBuff.BuffType.AddDamage, true)) + BuffSum(UnitBuff.BuffType.AddDamage, false);
        _attackPerSecond = AttackPerSecond * (1f + BuffSum(UnitBuff.BuffType.AddAttackSpeed, true)) + BuffSum(UnitBuff.BuffType.AddAttackSpeed, false);
        // This guard skips the division when the base rate is 0, and then no DPS buff is folded
        // in.
        if (AttackPerSecond > 0f)
        {
            float dps = DamagePerAttack * AttackPerSecond * (1f + BuffSum(UnitBuff.BuffType.AddDps, true)) + BuffSum(UnitBuff.BuffType.AddDps, false);
            // With base damage 10, a base rate of 2 and +50% DPS, the DPS is 30. Dividing by 2
            // gives 15, so 5 is added to the damage per attack.
            _damagePerAttack += dps / AttackPerSecond - DamagePerAttack;
            // The animation speed follows the buffed rate; raising the rate from 2 to 3 gives a
            // scale of 1.5.
            _animSpeedScale = _attackPerSecond / AttackPerSecond;
        }
        if (_behaviorAttack != null)
        {
            // The attack behaviour receives the new values if it exists.
            _behaviorAttack.DamagePerAttack = _damagePerAttack;
            _behaviorAttack.AttackPerSecond = _attackPerSecond;
        }
    }
    #endregion
}
