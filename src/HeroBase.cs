/*
 * Runs a hero unit: level and experience, buffed combat stats, skill charges and cooldowns,
 * healing over time, skill targeting and casting, and attack resolution, with subclasses supplying
 * per-level tables and the skill mapping through abstract members. A cast flows UseSkill →
 * CanUseSkill → ExecuteSkill, which only marks the slot pending; DoSkill later spends the charge
 * when the cast animation clip changes or DropedSkill is called. Charges refill in
 * updateSkillCollDown from a per-slot start timestamp in milliseconds, while a separate per-battle
 * cooldown array counts down in Update. Crystal purchases go through ResourceManager.CrystalCost
 * with private callbacks that then send server messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate.Data;
using SolroVel.Agent;
using MelnoRel.Replays;
using SolroVel;
using Message;

/// <summary>
/// The constructor registers the hero, but Init(type) must run before skills, stats or hints are
/// used: it loads the table properties, creates both SkillInfo slots and instantiates the hint
/// objects.
/// </summary>
public abstract class HeroBase : Unit
{
    #region debug
    private BuildingShrine _myShrine;
    #endregion

    /// <summary>
    /// Static scratch list shared by every hero; Move2Camp, checkCanBeSelectedBuildings and
    /// hideCanBeSelectedBuildingsMark pass it to role queries to be filled and then iterate it at
    /// once, so its contents only hold within a single call.
    /// </summary>
    protected static List<BuildingBase> buildingList = new List<BuildingBase>();

    //控制器
    protected ControllerHero _controllerHero;
    /// <summary>
    /// Bullet id read from the hero table in InitProperty; a value above zero selects ranged attack
    /// mode, and zero or less selects melee.
    /// </summary>
    protected int _bulletName; // 弓箭类型
    /// <summary>
    /// One bullet object is reused for every ranged shot: OnAttackTarget creates it on first use
    /// and afterwards only resets its start and end points.
    /// </summary>
    public Bullet bullet;//自己只有一把弓箭
    public PetBase pet;
	
	/// <summary>
	/// Created in the constructor; its item list feeds the skill charge bonuses, the cast distance
	/// bonuses and the plate indicators in Update, and its buffs are removed on Dismantle and Dead.
	/// </summary>
	public HeroEquipmentPackage EquipmentPackage { get; set; }//装备包裹，武器，防具	

    #region 攻击属性，移动属性
    //攻击属性
    protected float _damagePerAttack; //每次攻击伤害
    /// <summary>
    /// Buffed attacks per second written by ApplyDpsBuff; the unbuffed rate comes from
    /// AttackPerSecond, and the ratio between the two sets _animSpeedScale.
    /// </summary>
    protected float _attackPerSecond;  //每秒登场攻击次数
    /// <summary>
    /// Cached descriptor, refilled by RefreshHeroInfo on every Info access and after each level-up.
    /// </summary>
    private HeroInfo _info;

    /// <summary>
    /// Table range loaded in InitProperty; ApplyRangeBuff derives _attackRange from it as base × (1
    /// + percent) + flat.
    /// </summary>
    protected float _attackRangeBase;  //攻击半径-基础
    protected float _attackRange;  //攻击半径-修正后
    /// <summary>
    /// Favorite building type from the hero table; TakeDamageBuildingTarget multiplies damage by
    /// _favoriteAdvantage when the target matches it.
    /// </summary>
    private Favorite _attackFavorite; //优先目标 Defense，Comsume, Creator
    protected float _favoriteAdvantage; // 攻击优先目标的攻击力加成
    /// <summary>
    /// Loaded from the hero table in InitProperty and exposed read-only through TargetValue.
    /// </summary>
    private int _targetValue; // 人口度

    /// <summary>
    /// Level and experience are kept as BufferBite byte buffers and read back through DebiteInt
    /// rather than held as plain ints; the HeroLevel and _currentExp accessors are the only code
    /// that touches them.
    /// </summary>
    private byte[] _heroLevelBytes;
    private byte[] _heroExpBytes;

	//防弹衣血量
    private byte[] _currentMaxHPBytes;

    /// <summary>
    /// Both hint objects are instantiated in Init, attached to the game UI, and shown or hidden
    /// through _topHintManager rather than directly.
    /// </summary>
    private ItemImage _skillSelHint;
    private GameObject _heroSilenceHint;
    #endregion

    #region 攻击方式
    /// <summary>
    /// Starts at 0, which is neither enum member, so the first SetAttackMode call from InitProperty
    /// always counts as a change.
    /// </summary>
    public AttackMode _attackMode;
    #endregion

    #region 技能相关
    //技能最大可用次数,生命周期结束的时候会赋值给_resum
    //每次消耗智能修改这个属性
    private readonly SkillInfo[] _skillInfoList = new SkillInfo[2];
    //一次战役是否开放
    public float[] skillBattleCollDownRestTimer;
    //战斗中，技能计时器是否暂停
    public bool PauseSkillRecharge = false;

    /// <summary>
    /// These two carry the arguments of a crystal-paid cooldown refresh across the CrystalCost call
    /// to its callback.
    /// </summary>
    int _willSkillIdx = 0;
    int _willRefreshDt = 0;
    /// <summary>
    /// Set by ExecuteSkill to the slot being cast; protected so subclasses can read it.
    /// </summary>
    protected int _willDoSkillTypeIdx;

    /// <summary>
    /// Target point for point-input skills, set through setSkillDestPoint; UseSkill, IsInSkillRange
    /// and IsCurrentPosInSkillRange measure against it.
    /// </summary>
    protected Vector3 skillDestPoint;  // 使用技能的目的地
    //目标设施参考
    protected BuildingBase skillDestBuilding;
    #endregion

    #region 英雄战斗经验与治疗相关

    // 战斗经验，因为一次性获得过多的经验会造成英雄的等级快速提高，所以游戏中需要一次只能获取一定的经验
    // 为了实想战斗的动态实践，不改动现在的做法，保存英雄的角色只存状态的经验，以后需要改成存浮点，以提高精度
    private float _inTroopExp = 0;

    //使用到生命周期的自动回血
    private float _autoRecoverHpTimer = 0;
    //状态计时，外面每10，20秒做处理
    private float _stateTimer = 0;
    #endregion

    #region 选择相关
    #endregion

    #region UI支持
	
    protected List<Vector3> currentDestPos = new List<Vector3>();//当前位置目标

    /// <summary>
    /// Ticked in Update; also answers GetSkillRestTime, the selection state for the skill hint, and
    /// the Command skill lookup in CommandHero.
    /// </summary>
    public SkillUpdateManager skillUpdateManager = new SkillUpdateManager();
    /// <summary>
    /// Initialised with this hero in the constructor; InitSlotStatus unlocks its slots, and
    /// Dismantle and Dead disassemble it.
    /// </summary>
    public RuneManager runeManager = new RuneManager();

    //为了记录治疗的时间
    public long StartCureTime = -1;

	//用于战斗中描绘技能的范围，该方法不对，应在技能的时候绘制范围
	private RangeViewer rangeViewer2nd;
	//魔法攻击范围
	private RangeViewer rangeMagic;
	/// <summary>
	/// Range indicators created on first request by getRangeBlizzard and getRangeWarp.
	/// </summary>
	private RangeViewer rangeBlizzard;
	private RangeViewer rangeWarp;
	/// <summary>
	/// Set by the debug message handler; while true, TakeDamage returns 0 without changing hp.
	/// Nothing in this class clears it.
	/// </summary>
	private bool cheatNoDamage;
	/// <summary>
	/// Pairs a building with its squared distance from the hero, so CheckSelfExplosive can sort the
	/// candidates nearest-first.
	/// </summary>
	protected class BuildingTarget
	{
		public BuildingBase building;
		public float dist;
		
		public BuildingTarget(BuildingBase building, float dist)
		{
			this.building = building;
			this.dist = dist;
		}
	}
	
    /// <summary>
    /// Values 1 and 2 leave 0 free, which is the field default for _attackMode.
    /// </summary>
    public enum AttackMode
    {
        Melee = 1,
        Range = 2,
    }
    #endregion

    //以下为派生类要实现的方法
    public abstract int GetLife(int level);
    /// <summary>
    /// Per-level tables supplied by each subclass; the parameterless properties below (Life, Exp,
    /// DamagePerAttack, AttackPerSecond, HeroTitle) evaluate them at the current HeroLevel.
    /// </summary>
    public abstract int GetHeroTitle(int level);
    public abstract float GetDamagePerAttack(int level);
    public abstract float GetAttackPerSecond(int level);
	public abstract int GetExp(int level);
    public abstract int Speed { get; }
    public abstract int MaxLevel { get; }
    /// <summary>
    /// Number of skill slots that the refill and cooldown loops walk, while _skillInfoList holds
    /// two entries and the name-to-slot helpers only ever pick 0 or 1.
    /// </summary>
    public abstract int TotalSkillTypeCount { get; }
    /// <summary>
    /// Fraction of CurrentMaxHP restored per second; see subUpdate_Cure and GetRestCureTime.
    /// </summary>
    public abstract float CuringSpeed { get; }
    public abstract HeroName HeroName { get; }
    /// <summary>
    /// Maps slot index 0 or 1 to a skill type id; used to match equipment bonuses and to turn a
    /// skill name back into a slot.
    /// </summary>
    public abstract int SkillIndexToType(int index);
    /// <summary>
    /// Battle cooldown length for a slot. RecordLastBattleSkillTime stores it directly into the
    /// countdown that Update decrements by dt, and GetBattleSkillCollDownTotalTime returns it times
    /// 1000.
    /// </summary>
    protected abstract long SkillBattleCollDownTotalTime(int index);

    /// <summary>
    /// The equipment package and rune manager must exist before InitSlotStatus reads the slot list;
    /// no level has been assigned yet, so the slots are checked against the level that the
    /// HeroLevel getter seeds.
    /// </summary>
    public HeroBase(Role role, Vector3 pos) : base(role, pos, 2, 2, UnitType.Hero)
    {
        _role = role;
        _navAgent = getNavGent();
        HeroManager.registInupdateManager(this);
        MsgCenter.GUICenter.SendMsg(new MsgUnit(MsgUnitDefine.onCreate));
        EquipmentPackage = new HeroEquipmentPackage(this);
        runeManager.Init(this);
        InitSlotStatus();
        MsgCenter.DebugCenter.AddListener(OnDebugCheat, MsgInternalDefine.Debug);
    }

    public Vector3 screenPos
    {
        get { return Position; }
    }

    public Vector3 LogicPos
    {
        get
        {
            Vector3 pos = _unitObj.transform.position;
            return pos;
        }
    }

    /// <summary>
    /// LogicPos reads the transform while screenPos returns the unit Position; this writes the unit
    /// object's Position, its transform, this Position and the inner unit's Position together so
    /// all four agree.
    /// </summary>
    public void setLogicPos(Vector3 pos)
    {
        _unitObj.Position = pos;
        _unitObj.transform.position = pos;
        Position = pos;
        _unitObj.unit.Position = pos;
    }

    /// <summary>
    /// The getter floors the float _hp for display and checks; the setter can only store whole
    /// values.
    /// </summary>
    public int HP
    {
        get { return Mathf.FloorToInt(_hp); }
        set { _hp = value; }
    }

    /// <summary>
    /// Writes the float directly, keeping fractional health that the HP setter cannot express.
    /// </summary>
    public void SetHpFixed(float v)
    {
        _hp = v;
    }

    /// <summary>
    /// Adds a share of base Life, not of buffed CurrentMaxHP, then clamps to CurrentMaxHP; the
    /// returned and displayed amount is the truncated real gain. Example: Life 1000, max 1200, hp
    /// 1150, 10% → 1250 is clamped to 1200, so 50 is returned.
    /// </summary>
    public override int RecoverHpByBasePercntage(float percntage)
    {
        float tmpHp = _hp;
        _hp += Life * percntage;
        if (_hp > CurrentMaxHP) _hp = CurrentMaxHP;
        int add = (int)(_hp - tmpHp);
        LeTextAnimatorManager.ThrowEffect("ui/TextEffect/TextEffect", "HP+" + add,
            _topHintManager.TopPosition, Color.green, false, false);
        if (_hpProgressBar)
        {
            _hpProgressBar.FillData(string.Empty, null, CurrentMaxHP, _hp, ItemProgressBar.ProgressType.HP,
                ItemProgressBar.TextSuffixFormat.Empty);
        }
        return add;
    }

    public int HeroLevel
    {
        get
        {
            // A new hero has no buffer yet, so the getter seeds one with Bite(1) and reads that
            // back.
            if (_heroLevelBytes == null)
            {
                _heroLevelBytes = BufferBite.Bite(1);
            }
            return BufferBite.DebiteInt(_heroLevelBytes);
        }
        set
        {
            // Zero is ignored and the current level kept; any other value rewrites the buffer and
            // then calls ApplyBuff.
            if (value == 0) return;
            _heroLevelBytes = BufferBite.Bite(value);
            ApplyBuff();
        }
    }

    /// <summary>
    /// Raw experience toward the next level. Unlike CurrentExp, its setter never triggers
    /// level-ups, which GainInTroopExp and LevelUp rely on.
    /// </summary>
    int _currentExp
    {
        get
        {
            return _heroExpBytes == null ? 0 : BufferBite.DebiteInt(_heroExpBytes);
        }
        set
        {
            _heroExpBytes = BufferBite.Bite(value);
        }
    }

    public int CurrentExp
    {
        get { return _currentExp; }
        // Assigning experience levels up as many times as it covers, because LevelUp subtracts Exp
        // at the old level and Exp is then re-read at the new one. Example with Exp 100 at level 1
        // and 200 at level 2: setting 350 gives level 2 with 250, then level 3 with 50. Reaching
        // MaxLevel ends the loop with the surplus left in place.
        set
        {
            _currentExp = value;
            while (_currentExp >= Exp && HeroLevel < MaxLevel)
            {
                LevelUp();
            }
        }
    }

    //计算Hero Dps(伤害及攻击次数换算出来的因子)
    public float Dps
    {
        // Uses the unbuffed level values; BuffedDps below uses the fields written by ApplyDpsBuff.
        get { return DamagePerAttack * AttackPerSecond; }
    }
    public float BuffedDps
    {
        get { return GetBufferedDamagePerAtack() * GetBufferedAttackPerSecond(); }
    }

    /// <summary>
    /// Evaluates the tables for an arbitrary level without touching HeroLevel.
    /// </summary>
    public float GetDps(int level)
    {
        return GetDamagePerAttack(level) * GetAttackPerSecond(level);
    }

    public float DamagePerAttack
    {
        get
        {
            return GetDamagePerAttack(HeroLevel);
        }
    }
    public float AttackPerSecond
    {
        get
        {
            return GetAttackPerSecond(HeroLevel);
		}
	}
	
	public int Exp
	{
	    get
	    {
	        return GetExp(HeroLevel);
	    }
	}
    public int Life
    {
        get { return GetLife(HeroLevel); }
    }

    public int HeroTitle
    {
        get { return GetHeroTitle(HeroLevel); }
    }

    /// <summary>
    /// These three read from the SkillInfo in the slot, so InitProperty must already have created
    /// it; the first two vary with HeroLevel.
    /// </summary>
    public int GetSkillRechargeTime(int typeIndex)
    {
        return _skillInfoList[typeIndex].GetSkillRechargeTime(HeroLevel);
    }

    public int GetSkillMaxvAilableCount(int typeIndex)
    {
        return _skillInfoList[typeIndex].GetSkillMaxvAilableCount(HeroLevel);
    }

    public int GetSkillUnlockLevel(int typeIndex)
    {
        return _skillInfoList[typeIndex].GetSkillUnlockLevel();
    }

	//new method,the way of storing building
    public virtual void OnChangeTargetBuilding(BuildingBase building) { }
    public BuildingBase CurrentTargetBuilding
    {
        get
        {
            // Asks the controller rather than the attack behaviour; compare
            // GetAttackBuildingTarget, which returns null unless an attack is running.
            return _controllerHero.GetCurAttackingTarget();
        }
    }

    #region 护甲装备战斗buf
	
	//0 代表未宣告，其他数值由装备计算自动修正，在Hero::Init中初始化
    public float CurrentMaxHP
    {
        get
        {
            // Stored through BufferBite like the level. A missing buffer reads as 0, which
            // ApplyHpBuff replaces with Life before using it as a divisor.
            if (_currentMaxHPBytes == null)
            {
                return 0f;
            }
            return BufferBite.DebiteFloat(_currentMaxHPBytes);
        }
        set
        {
            _currentMaxHPBytes = BufferBite.Bite(value);
        }
    }
    // 应用BUF
    public void ApplyEquipmentBuf()
    {
        // The three steps are independent: each derives its result from the level values, not from
        // another step's output.
        ApplyHpBuff();
		ApplyDpsBuff();
		ApplyRangeBuff();
    }

    protected override void ApplyHpBuff()
    {
		//Effect buff,the way of using it.
        //warrors'battle passive skill[Only affect their self]
        float buffHpAdd = Level.Instance.unitManager.unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.Hero);
        //Stone Dictator,overlord,performing banner,rune etc.[Affect other units]
        buffHpAdd += unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.All);
        // Percent bonuses are gathered the same way as the flat ones, from the level-wide manager
        // for heroes and this unit's own manager for all targets, and combine as Life × (1 +
        // percent) + flat.
        float buffHpAddP = Level.Instance.unitManager.unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.Hero);
        buffHpAddP += unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.All);
        float pp = 1 + buffHpAddP;
        // A zero maximum means unset; seeding it with Life keeps the ratio below finite.
        if (CurrentMaxHP.Equals(0f))
        {
            CurrentMaxHP = Life;
        }
        // Health keeps its fraction of the maximum across the change. Example: Life 1000, hp 500
        // of 1000, +20% and +100 flat → max 1300, hp 650.
        float rate = _hp / CurrentMaxHP;
        CurrentMaxHP = Life * pp + buffHpAdd;
        _hp = CurrentMaxHP * rate;
		if (_hp > CurrentMaxHP)
		{
			_hp = CurrentMaxHP;        
		}
    }

    protected override void ApplyDpsBuff()
    {
        // Damage and attack speed are each buffed from their level values as base × (1 + percent)
        // + flat, with sources gathered as in ApplyHpBuff.
        float buff = Level.Instance.unitManager.unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.Hero);
        buff += unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.All);
        float buffP = Level.Instance.unitManager.unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.Hero);
        buffP += unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.All);
        _damagePerAttack = DamagePerAttack * (1 + buffP) + buff;

        buff = Level.Instance.unitManager.unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddAttackSpeed, UnitBuffAffectSource.BuffTarget.Hero);
        buff += unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddAttackSpeed, UnitBuffAffectSource.BuffTarget.All);
        buffP = Level.Instance.unitManager.unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddAttackSpeed, UnitBuffAffectSource.BuffTarget.Hero);
        buffP += unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddAttackSpeed, UnitBuffAffectSource.BuffTarget.All);
        _attackPerSecond = AttackPerSecond * (1 + buffP) + buff;

        buff = Level.Instance.unitManager.unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddDps, UnitBuffAffectSource.BuffTarget.Hero);
        buff += unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddDps, UnitBuffAffectSource.BuffTarget.All);
        buffP = Level.Instance.unitManager.unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddDps, UnitBuffAffectSource.BuffTarget.Hero);
        buffP += unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddDps, UnitBuffAffectSource.BuffTarget.All);
        // A DPS bonus applies to base damage × base speed and is then turned into extra damage per
        // attack at the unbuffed rate. Example: damage 10, speed 2, only +50% DPS → dpsResult 30,
        // and 30 / 2 − 10 = 5, so damage becomes 15 while speed stays 2.
        float dpsResult = DamagePerAttack * AttackPerSecond * (1 + buffP) + buff;
        _damagePerAttack += dpsResult / AttackPerSecond - DamagePerAttack;
        // Pushes the results into the current attack behaviour so a running attack uses them
        // without restarting.
        if (_behaviorAttack != null)
        {
            _behaviorAttack.DamagePerAttack = _damagePerAttack;
            _behaviorAttack.AttackPerSecond = _attackPerSecond;
        }
        // Animation speed scales with the speed buff: 2.5 buffed over 2 base gives 1.25.
        _animSpeedScale = _attackPerSecond / AttackPerSecond;
    }

    protected override void ApplyRangeBuff()
    {
        float buff = Level.Instance.unitManager.unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddAttackRange, UnitBuffAffectSource.BuffTarget.Hero);
        buff += unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddAttackRange, UnitBuffAffectSource.BuffTarget.All);
        float buffP = Level.Instance.unitManager.unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddAttackRange, UnitBuffAffectSource.BuffTarget.Hero);
        buffP += unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddAttackRange, UnitBuffAffectSource.BuffTarget.All);
        // Example: base 5, +10% and +1 flat → 5 × 1.1 + 1 = 6.5.
        _attackRange = _attackRangeBase * (1 + buffP) + buff;
    }
    #endregion

    public float GetBufferedDamagePerAtack()
    {
        return _damagePerAttack;
    }

    public float GetBufferedAttackPerSecond()
    {
        return _attackPerSecond;
    }

    public float HpWithoutBuff
    {
        // Maps current health onto the unbuffed scale. Example: hp 650 of 1300 with Life 1000
        // gives 500.
        get { return (_hp * Life) / CurrentMaxHP; }
    }

    public int GetBufferedSkillMaxvAilableCount(int index)
    {
        // Per equipment item, adds the Number of the first SkillPlus entry aimed at this slot's
        // skill type; items without a SkillPlusList add nothing. Two items each giving +1 to the
        // skill raise a base of 2 to 4.
        int v = GetSkillMaxvAilableCount(index);
        for (int i = 0; i < EquipmentPackage.GetInfoList().Count; i++)
        {
            EquipmentInfo info = EquipmentPackage.GetInfoList()[i];
            if (info.SkillPlusList == null) continue;
            foreach (EquipSkillPlus skillPlus in info.SkillPlusList)
            {
                if (SkillIndexToType(index) == (int)skillPlus.EquipAffectHeroSkill)
                {
                    v += skillPlus.Number;
                    break;
                }
            }
        }

        return v;
    }

    public float GetSkillRestTime(HeroSkill heroSkillName)
    {
        // Returns 0 when the skill manager has no instance for the name.
        var skill = skillUpdateManager.GetSkill(heroSkillName);
        if(skill!=null)
        {
            return skill.GetSkillRestTime();
        }
        return 0;
    }

    public float GetSkillLastTime(int heroSkillName)
    {
        // Takes a skill type id, not a slot index; an unknown type gives 0.
        SkillInfo skillInfo = GetSkillInfoBySkillType(heroSkillName);
        if (skillInfo!=null)
        {
            return skillInfo.GetSkillLastTime(HeroLevel);
        }
        return 0;
    }

    public bool isDeadInTroop
    {
        get
        {
            // Uses the floored HP, so a hero with 0.5 health counts as dead here.
            return HP <= 0;
        }
    }
	
	public override bool IsDead()
	{
		// Each time the check finds the hero dead, it also hides all top hints.
		bool flag = base.IsDead();
		if (flag)
		{
		    _topHintManager.HideAll();
		}
		return flag;
	}

    // 属性描述界面需要的接口
    public HeroInfo Info
    {
        get
        {
            RefreshHeroInfo();
            return _info;
        }
    }
    private void RefreshHeroInfo()
    {
        if (_info == null)
        {
            _info = new HeroInfo();
        }
        _info.Fill(this);
    }

    // 攻击半径
    public virtual float AttackRangeBase { get { return _attackRangeBase; } }
    public virtual float AttackRange { get { return _attackRange; } }

    // 优先攻击目标，0 是防御 1 是作用 2是兵营
    public override Favorite FavoriteBuildingType { get { return _attackFavorite; } }
    public override float FavoriteAdvantage { get { return _favoriteAdvantage; } }

    public override float SizeAdjust
    {
        get
        {
            // Looked up from the hero table on every access rather than cached.
            return CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName).SizeAdjust;
        }
    }
    public int TargetValue { get { return _targetValue; } }
    void InitProperty()
    {
        // Every property below is a fresh lookup of the same hero row by HeroName.
        _attackRange = _attackRangeBase =
            CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName).Range;
        _attackFavorite =
            CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName).Favorite;
        _targetValue =
            CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName).TargetValue;
        _bulletName =
            (int)CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName).BulletName;
        TroopUnitScale = CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName).HeroUnitScale;
        BeatBackRemove = CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName).BeatBackRemove;
        BeatBackPauseTime = CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName).BeatBackPauseTime;
        _favoriteAdvantage =
            CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName).FavoriteAdvantage;

        // Both skill slots are built from hero name, slot index and current level; later code
        // indexes them by slot and expects both to exist.
        for (int i = 0; i < _skillInfoList.Length; i++)
        {
            _skillInfoList[i] = SkillInfo.CreateSkillInfo((int)HeroName, i, HeroLevel);
        }

        // 英雄的攻击方式，只与英雄名
        if (_bulletName > 0) SetAttackMode(AttackMode.Range);
        else SetAttackMode(AttackMode.Melee);
    }

    public virtual void OnBuildingMsg(MsgBase note) { }

    public override void Dismantle()
    {
        // Strips equipment buffs and rune assemblies after the base teardown; Dead repeats the
        // same two steps.
        base.Dismantle();
        EquipmentPackage.RemoveAllBuff();
        runeManager.DeAssembleAll();
    }

    void InitSlotStatus()
    {
        // A locked rune slot is unlocked only when its table row exists, its unlock level is at
        // most HeroLevel and it costs no souls; slots with a soul cost stay locked here. Runs at
        // construction and after every level-up and never relocks a slot.
        List<RuneSlot> v_slotList = runeManager.GetSlotList();
        for (int i = 0; i < v_slotList.Count; i++)
        {
            if (v_slotList[i].Islock() == true)
            {
                var v_slotData = CharacterDefineData.Instance.Manager.RuneHeroSlotUnlockData.GetPropertyByKeyName(i);
                if (v_slotData != null)
                {
                    if (v_slotData.UnlockLevel <= HeroLevel)
                    {
                        if (v_slotData.UnlockCoseSoul <= 0)
                        {
                            v_slotList[i].SetLock(false);
                        }
                    }
                }
            }
        }
    }
    //初始化
    public override void Init(int type)
    {
        // Base Init must run first so _unitObj exists to be named; InitProperty then loads table
        // data and sets the attack mode.
        base.Init(type);
        _unitObj.name = HeroName.ToString();
        InitProperty();

        // Starts at full unbuffed health and opens a cure window now, so subUpdate_Cure measures
        // elapsed time from here.
        CurrentMaxHP = Life;
        _hp = Life;
        Cure();
        ShowHideShadow(true);

        // Each hint prefab is loaded, instantiated, hidden, attached to the game UI and registered
        // with the top hint manager; Sort runs once after both are added.
        GameObject prefObj = (GameObject)Resources.Load("ui/HeroSkillSelect");
        prefObj = (GameObject)GameObject.Instantiate(prefObj);
        prefObj.name = "heroSkillSelect";
        _skillSelHint = prefObj.GetComponent<ItemImage>();
        _skillSelHint.gameObject.SetActiveRecursively(false);
        Level.Instance.AttachGameUI(_skillSelHint.transform);
        _topHintManager.Add(prefObj, TopHintType.SkillSel, 3);

        prefObj = (GameObject)Resources.Load("ui/HeroSilence");
        prefObj = (GameObject)GameObject.Instantiate(prefObj);
        prefObj.name = "heroSilence";
        _heroSilenceHint = prefObj;
        _heroSilenceHint.gameObject.SetActiveRecursively(false);
        Level.Instance.AttachGameUI(_heroSilenceHint.transform);
        _topHintManager.Add(prefObj, TopHintType.SilenceSataus, 3);
        _topHintManager.Sort();
    }

    protected void ShowSkillSelHint(HeroSkill skillType)
    {
        // The icon is refilled on every call so switching skills updates it, but Show is only
        // called while the hint is hidden.
        _skillSelHint.FillData(string.Empty, skillType + "Icon");
        if (_skillSelHint.gameObject.activeSelf)
            return;
        _topHintManager.Show(TopHintType.SkillSel);
    }
    protected void HideSkillSelHint()
    {
        if (!_skillSelHint.gameObject.activeSelf)
            return;
        _topHintManager.Hide(TopHintType.SkillSel);
    }
    protected void ShowSilence(bool bShow)
    {
        // Shown only while silenced, alive and visible, hidden otherwise; both branches skip the
        // hint manager call when the state already matches.
        if (bShow && !IsDead() && isVisiable)
        {
            if (_heroSilenceHint.gameObject.activeSelf)
                return;
            _topHintManager.Show(TopHintType.SilenceSataus);
        }
        else
        {
            if (!_heroSilenceHint.gameObject.activeSelf)
                return;
            _topHintManager.Hide(TopHintType.SilenceSataus);
        }
    }
    // 修改AI攻击方式
    public virtual void SetAttackMode(AttackMode attackMode)
    {
        if (ConfigManager.bDebugAI)
            Debug.LogWarning("SetAttackMode from " + _attackMode + " to " + attackMode);
        // Only a real change clears the target and swaps behaviours; ShowHeroAIInfo at the end
        // runs either way.
        if (_attackMode != attackMode)
        {
            _attackMode = attackMode;
            // 攻击模式变化要清除目标
            ClearTarget();
            // A running attack is ended. If CanAttack still accepts its building at _attackRange,
            // an AttackTarget command is reissued for it so the hero resumes on the same building;
            // the behaviour swap below happens after that command.
            if (IsAttacking())
            {
                BuildingBase info = _behaviorAttack.GetBuildingTarget();
                _behaviorAttack.ExecuteEnd();
                if (info != null && CanAttack(info, _attackRange))
                {
                    this._controllerHero.getCurrentCommandParam().destBuilding = info;
                    this._controllerHero.getCurrentCommandParam().destPoint = Vector3.zero;
                    this._controllerHero.Command((int)ControllerHero.CommandType.AttackTarget);
                }
            }

            // Picks the ranged or melee behaviour from the controller; while _controller is null
            // the swap is skipped.
            if (_controller != null)
            {
                if (RangeAttack())
                    _behaviorAttack = _controller.GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
                else
                    _behaviorAttack = _controller.GetBehavior(typeof(BehaviorAttack)) as BehaviorAttack;
            }
        }
        _controllerHero.ShowHeroAIInfo();
    }

    public override bool RangeAttack()
    {
        return _attackMode == AttackMode.Range;
    }

    /// <summary>
    /// 获取子弹类型，是弓箭还是魔法
    /// </summary>
    public int BulletName { get { return _bulletName; } }

    //默认驱动器
    protected override void CreateController()
    {
        // The same object is stored as both the generic controller and the typed hero controller,
        // then linked back to the unit object.
        _controller = _controllerHero = new ControllerHero(_unitObj);
        _unitObj.controller = _controller;
    }

    public static HeroBase GetHeroByName(int heroName)
    {
        // Linear scan of HeroManager's list; returns the first hero whose enum value equals the
        // id, or null.
        var heroList = HeroManager.getHeroList();

        foreach (HeroBase hero in heroList)
        {
            if ((int)hero.HeroName == heroName)
                return hero;
        }

        return null;
    }

    public bool CanSetEquipment(EquipmentInfo info)
    {
        return Info.CanSetEquipment(info);
    }

    //用于记录治疗开始的时间
    public void Cure()
    {
        // Marks the start of healing; subUpdate_Cure restores health from this timestamp and moves
        // it forward each time it heals.
        StartCureTime = TimerManager.GetMillisecondFromNow();
    }

    public bool CanSpeedUpCured()
    {
        // Compares fractional health with the floored maximum, so with a maximum of 1000.7 the
        // hero counts as full at 1000.
        return _hp < Mathf.FloorToInt(CurrentMaxHP);
    }

    public float GetRestCureTime()
    {
        // Seconds left to full health. Example: max 1000, HP 750, CuringSpeed 0.01 → 10 per
        // second, and 250 / 10 = 25.
        float restHp = CurrentMaxHP - HP;
        float cureSpeed = CuringSpeed * CurrentMaxHP; //秒回100%
        return restHp / cureSpeed;
    }

    public void SpeedUpCure(int costCrystals)
    {
        // Sets the shared cost context before spending; DelSpeedUpCure is the callback handed to
        // CrystalCost.
        ResourceManager.costCrystalsContex.costEventType = RecordMessageEncoder.CostCrystalsEventType.normal;
        ResourceManager.costCrystalsContex.normalCostType = RecordMessageEncoder.CostCrystalsType.none;
        _role.ResourceManager.CrystalCost(costCrystals, DelSpeedUpCure);
    }
    void DelSpeedUpCure()
    {
        //如果从神殿中来，1、先向服务器发送替换装备消息
        if (EquipmentPackage.EquipmentIndex >= 0)
        {
            CgSwitchHeroEquip p1 = MessageFactory.NewMessage(MessageType.CG_SWITCH_HERO_EQUIP) as CgSwitchHeroEquip;
            p1.PlayerId = MapDataCollection.PlayerId;
            p1.HeroName = (int)HeroName;
            p1.EquipmentIndex = EquipmentPackage.EquipmentIndex;
            NetMessageCenter.Instance.AddMessage(p1);
        }
        //2、向服务器发送恢复HP的消息
        CgBuyHeroHp p = MessageFactory.NewMessage(MessageType.CG_BUY_HERO_HP) as CgBuyHeroHp;
        p.PlayerId = MapDataCollection.PlayerId;
        p.HeroName = (int)HeroName;
        p.CurrentHp = (int)_hp;
        // The cost is priced from the remaining cure time before health is set to full, which
        // would make that time 0.
        p.CostCrystal = ResourceManager.NeedCostCrystal2Speed(GetRestCureTime());
        NetMessageCenter.Instance.SendMessageImmediately(p);
        _hp = CurrentMaxHP;
		MsgCenter.GUICenter.SendMsg(new MsgUnit(MsgUnitDefine.onFinishCure));
    }

    public void GainExp(int exp)
    {
        // Goes through CurrentExp, so gained experience can trigger several level-ups at once.
        CurrentExp += exp;
    }

    public void SetSkillAvalableCount(int typeIndex, int count, bool resetTime = false)
    {
        // Emptying a slot with resetTime starts its recharge clock now; otherwise the existing
        // start time is kept.
        if (resetTime && count == 0)
        {
            _skillInfoList[typeIndex].skillCollDownStartTimer = TimerManager.GetMillisecondFromNow();
        }
        _skillInfoList[typeIndex].skillAvailableCount = count;
    }

    public int GetSkillAvailableCount(int typeIndex)
    {
        return _skillInfoList[typeIndex].skillAvailableCount;
    }

    public int GetSkillExecuteInBattleCount(int typeIndex)
    {
        return _skillInfoList[typeIndex].skillExecuteCount;
    }

    public long GetSkillCollDownStartTimer(int typeIndex)
    {
        // Returns -1 for an index at or beyond TotalSkillTypeCount.
        return typeIndex < TotalSkillTypeCount ? _skillInfoList[typeIndex].skillCollDownStartTimer : -1;
    }
    public long GetSkillCollDownLeftTimes(int typeIndex)
    {
        // The result is in seconds: recharge time minus elapsed milliseconds divided by 1000 with
        // integer division. Example: recharge 60, started 15,500 ms ago → 60 − 15 = 45. A full
        // slot returns 0, and an index above TotalSkillTypeCount returns -1.
        if (typeIndex > TotalSkillTypeCount)
        return -1;

        if (GetSkillAvailableCount(typeIndex) >= GetBufferedSkillMaxvAilableCount(typeIndex))
        {
            return 0;
        }

        long passedMilliseconds = TimerManager.GetMillisecondFromNow() - _skillInfoList[typeIndex].skillCollDownStartTimer;

        // With a skill speed buff, elapsed time comes from the buff's time effect measured from
        // the slot's start time instead of the plain clock difference.
        GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.SkillSpeedEnhance);
        if (buff != null)
        {
            passedMilliseconds = Mathf.FloorToInt(buff.GetTimeEffectResult(1, _skillInfoList[typeIndex].skillCollDownStartTimer, 0));
        }
        return GetSkillRechargeTime(typeIndex) - passedMilliseconds / 1000;
    }
    public long GetSkillCollDownTotalLeftTimes(int typeIndex)
    {
        if (typeIndex > TotalSkillTypeCount)
            return -1;

        if (GetSkillAvailableCount(typeIndex) >= GetBufferedSkillMaxvAilableCount(typeIndex))
        {
            return 0;
        }
        
        // Adds one full recharge for each missing charge after the one in progress. Example: max
        // 3, 1 available, 45 s left, recharge 60 → 45 + 60 = 105.
        return GetSkillCollDownLeftTimes(typeIndex) + (GetBufferedSkillMaxvAilableCount(typeIndex) - GetSkillAvailableCount(typeIndex) - 1) * GetSkillRechargeTime(typeIndex);
    }
    //是否满技能一次给服务器
    public void RefeshSkillCollDownTimer()
    {
        // Tops every slot up to its buffered maximum without touching start timers or sending
        // anything.
        for (int i = 0; i < TotalSkillTypeCount; i++)
        {
            int willRecoverCount = GetBufferedSkillMaxvAilableCount(i) - GetSkillAvailableCount(i);
            if (willRecoverCount > 0)
            {
                SetSkillAvalableCount(i, GetBufferedSkillMaxvAilableCount(i));
            }
        }
    }

    public void RefeshSkillCollDownTimer(int skillIdx, int dt, int count, int costCrystals)
    {
        // Stores the slot and the time to skip, in the unit of GetSkillRechargeTime, then pays;
        // the refresh itself happens in DelOnRefeshSkillCollDownTimer, the CrystalCost callback.
        _willSkillIdx = skillIdx;
        _willRefreshDt = dt;
        ResourceManager.costCrystalsContex.costEventType = RecordMessageEncoder.CostCrystalsEventType.normal;
        ResourceManager.costCrystalsContex.normalCostType = RecordMessageEncoder.CostCrystalsType.none;
        _role.ResourceManager.CrystalCost(costCrystals, DelOnRefeshSkillCollDownTimer);
    }

    public GameBuff GetSkillRechargeSpeedBuf()
    {
        GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.SkillSpeedEnhance);

        return buff;
    }

    //为了支持英雄技能的冷却时间..HeroName引向不同的技能质量检测
    public bool CheckBattleSkillCollDownOkToUse(HeroSkill skillName)
    {
        // Any skill name that does not match slot 0 maps to slot 1.
        int index = SkillIndexToType(0) == (int)skillName ? 0 : 1;
       return CheckBattleSkillCollDownOkToUse(index);
    }

    public long GetBattleSkillCollDownTotalTime(HeroSkill skillName)
    {
        int index = SkillIndexToType(0) == (int)skillName ? 0 : 1;
        // Table value times 1000.
        return SkillBattleCollDownTotalTime(index) * 1000;
    }

    //返回单位sec
    public float GetBattleSkillCollDownRestTime(HeroSkill skillName)
    {
        // Lazily creates the countdown array, then returns the stored remaining value multiplied
        // by 1000.
        CheckattleCollDownInited();
        int index = SkillIndexToType(0) == (int)skillName ? 0 : 1;
        float time = skillBattleCollDownRestTimer[index] * 1000;
        return time;
    }

    void CheckattleCollDownInited()
    {
        if (skillBattleCollDownRestTimer == null)
        {
            // One countdown per skill slot, all starting at 0, which
            // CheckBattleSkillCollDownOkToUse treats as ready.
            skillBattleCollDownRestTimer = new float[TotalSkillTypeCount];
            for (int i = 0; i < skillBattleCollDownRestTimer.Length; i++)
            {
                skillBattleCollDownRestTimer[i] = 0;
            }
        }
    }

    public void RecordLastBattleSkillTime(int index)
    {
        CheckattleCollDownInited();
        // Called from DoSkill when a cast lands; Update counts the value down by dt and clamps it
        // at 0.
        skillBattleCollDownRestTimer[index] = SkillBattleCollDownTotalTime(index);
    }

    bool CheckBattleSkillCollDownOkToUse(int index)
    {
        CheckattleCollDownInited();
        // Ready once the countdown has reached 0 or below.
        return skillBattleCollDownRestTimer[index] <= 0;
    }

    private void DelOnRefeshSkillCollDownTimer()
    {
        // The crystal amount is priced from the full requested time before the loop below consumes
        // _willRefreshDt.
        int usedCrystal = ResourceManager.NeedCostCrystal2Speed(_willRefreshDt);
        // Clears PauseSkillRecharge so updateSkillCollDown resumes refilling.
        PauseSkillRecharge = false;
        for (int i = 0; i < TotalSkillTypeCount; i++)
        {
            // Only the stored slot is handled, and only while it is below its buffered maximum;
            // otherwise nothing is changed or sent.
            if (i == _willSkillIdx && GetSkillAvailableCount(i) < GetBufferedSkillMaxvAilableCount(i))
            {
                int availableCount = GetSkillAvailableCount(i);
                // Paid time becomes whole charges, plus one more if the remainder covers what is
                // left on the running charge. Example: recharge 60, paid 130, 0 of 3 available, 20
                // left → two charges with 10 remaining; 10 < 20, so the count stays 2.
                while (_willRefreshDt >= GetSkillRechargeTime(i) && availableCount < GetBufferedSkillMaxvAilableCount(i))
                {
                    availableCount += 1;
                    _willRefreshDt -= GetSkillRechargeTime(i);
                }
                if (availableCount < GetBufferedSkillMaxvAilableCount(i) && _willRefreshDt >= GetSkillCollDownLeftTimes(i))
                {
                    availableCount += 1;
                }

                // A result of 0 leaves the count as it was.
                if (availableCount > 0)
                {
                    SetSkillAvalableCount(i, availableCount);
                }

                // The recharge clock restarts from now, dropping any unused remainder.
                _skillInfoList[i].skillCollDownStartTimer = TimerManager.GetMillisecondFromNow();
                // When no event is running, pending skill-count changes are collected, any entry
                // for this same skill is dropped, and one replacement carrying the crystals spent,
                // the new count and the start time in seconds is sent immediately.
                if (!EventManage.Instance.GetEventRun)
                {
                    MapChangesetCollection.Instance().CollectChangeSkillCountEvents();
                    List<RecoverHeroSkillMacro> skillsModified = MapChangesetCollection.Instance().GetRecoverHeroSkills();
                    List<RecoverHeroSkillMacro> toBeSend = new List<RecoverHeroSkillMacro>();
                    //find same skill to be deleted
                    for (int k = 0; k < skillsModified.Count; k++)
                    {
                        if (skillsModified[k].HeroSkillInfo.SkillTypeId == (int)SkillInfo.GetHeroSkill(HeroName, _willSkillIdx))
                        {
                            continue;
                        }
                        toBeSend.Add(skillsModified[k]);
                    }

                    toBeSend.Add(new RecoverHeroSkillMacro((int)HeroName, true, usedCrystal,
                                      new HeroSkillInfoMacro((int)SkillInfo.GetHeroSkill(HeroName, _willSkillIdx),
                                                   _skillInfoList[i].skillAvailableCount,
                                                   _skillInfoList[i].skillCollDownStartTimer/1000)));
                    CgRecoverHeroSkill msg = new CgRecoverHeroSkill(MapDataCollection.PlayerId, toBeSend.ToArray());
                    NetMessageCenter.Instance.SendMessageImmediately(msg);
                }
                break;
            }
        }
    }

    private void DelOnRefeshAllSkillCollDownTimer()
    {
        // Moves the slot's start time back by the stored amount, which adds that much elapsed time
        // to the running charge.
        _skillInfoList[_willSkillIdx].skillCollDownStartTimer -= Mathf.CeilToInt(_willRefreshDt);
    }

    public long GetTotalSkillRestCoolDownTime()
    {
        // Summed over all slots; a full slot adds nothing.
        long time = 0;
        for (int i = 0; i < TotalSkillTypeCount; i++)
        {
            if (GetSkillAvailableCount(i) < GetBufferedSkillMaxvAilableCount(i))
            {
                // Full periods for the missing charges beyond the current one, plus the seconds
                // still remaining on the running timer.
                time += GetSkillRechargeTime(i) * (GetBufferedSkillMaxvAilableCount(i) - 1 - GetSkillAvailableCount(i));
                time += GetSkillCollDownLeftTimes(i);
            }
        }
        return time;
    }

    public virtual bool OnSelectSkill(SkillInfo info, out string hintText)
    {
        // The base rejects every selection and gives no hint text.
        hintText = null;
        return false;
    }

    public virtual void OnSelectHero()
    {
    }
    public SkillInfo GetSkillInfo(int typeIndex)
    {
        // Refills the stored SkillInfo for the current level and returns that same instance, so
        // edits such as the range bonuses in IsInSkillRange and UseSkill land on it.
        _skillInfoList[typeIndex].Fill(HeroLevel);
        return _skillInfoList[typeIndex];
    }
    public SkillInfo GetSkillInfoBySkillType(int skillType)
    {
        // Returns the first slot whose type matches, or null.
        foreach (SkillInfo info in _skillInfoList)
        {
            if (info.heroSkillType == skillType)
            {
                return info;
            }
        }
        return null;
    }

    //调用时，如果是使用者c# Interface,那么属性也会组装成一个新的对象，
    //并影响到新的对象的值和新的对象的引用，但不会影响掉原始对象的引用，也不会影响掉原始对象的值.
    //例如：var = myObject.new_array();(这里只会影响到var对象，而不会影响myobject里的数组)
    //第二种用法，就跟普通的赋值一样，参考dll原理
    //学会C#或脚本对象里数组的属性设置吧，在C#里我们没办法按脚本的方式进行操作
    //相关代码 SkillInfo.setInfo()
    public SkillInfo[] skillInfoList
    {
        get
        {
            // The getter hands out the backing array itself; the setter copies into it from index
            // 0, keeping the same array instance, and a source longer than two makes CopyTo throw.
            return _skillInfoList;
        }
        set
        {
            value.CopyTo(skillInfoList, 0);
        }
    }
    /// <summary>
    /// 获取修正的skillDestPos，派生类根据自己的编码重载
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    protected virtual Vector3 fixSkillDestPos(Vector3 pos, int typeIndex)
    {
        // The base returns the position unchanged.
        return pos;
    }
    /// <summary>
    /// 移动到释放技能位置
    /// </summary>
    protected virtual void onMoveToUseSkill(Vector3 pos, int typeIndex)
    {

    }
    /// <summary>
    /// 取消移动到释放技能位置
    /// </summary>
    protected virtual void onCancelMoveToUseSkill(int typeIndex = -1)
    {

    }
    public void Move2Camp(bool fromShirne)
    {
        // Makes the hero visible if needed. When fromShirne is set and the role owns a shrine, the
        // hero is first placed at the first shrine's door, then given the Move2Camp command.
        if (!isVisiable)
        {
            SetVisiable(true);
        }
        this.Role.GetAllBuildingByType((int)BuildingType.Shrine, buildingList);
        if (buildingList.Count > 0 && fromShirne)
        {
            Position = buildingList[0].DoorPosition;
            _unitObj.transform.position = Position;
        }
        _controllerHero.Command((int)ControllerHero.CommandType.Move2Camp);
    }

    public void Move2Shrine()
    {
        // Issues the controller's Move2ShrineThenVisable command; movement and visibility are left
        // to ControllerHero.
        _controllerHero.Command((int)ControllerHero.CommandType.Move2ShrineThenVisable);
    }

    /// <summary>
    /// 英雄正在攻击
    /// </summary>
    /// <returns></returns>
    public bool IsAttacking()
    {
        return _behaviorAttack != null && _behaviorAttack.IsRun();
    }
    public BehaviorAttack GetBehaviorAttack()
    {
        return _behaviorAttack;
    }
    public bool IsAttackingTarget(BuildingBase target)
    {
        if (target == null)
            return false;

        // True only while the attack behaviour runs and its building is not destroyed and is the
        // same reference as target.
        if (_behaviorAttack != null && _behaviorAttack.IsRun())
        {
            BuildingBase info = _behaviorAttack.GetBuildingTarget();
            if (info != null && !info.IsDestroyed())
            {
                return info == target;
            }
        }
        return false;
    }
    public BuildingBase GetAttackBuildingTarget()
    {
        if (IsAttacking())
            return _behaviorAttack.GetBuildingTarget();
        else
            return null;
    }
    /// <summary>
    /// 判断信息  可否使用技能
    /// </summary>
    /// <param name="sillName"></param>
    /// <returns></returns>
    public bool CanUseSkillByName(int skillName)
    {
        // Falls back to slot 0 when no slot matches, and the later slot wins if both match; false
        // when that slot has no charges or the floored HP is 0 or below.
        int index = 0;
        for (int i = 0; i < 2; i++)
        {
            if (SkillIndexToType(i) == skillName)
            {
                index = i;
            }
        }
        if (GetSkillAvailableCount(index) <= 0 || isDeadInTroop)
            return false;
        return true;
    }
    /// <summary>
    /// 判断点击位置  可否使用技能
    /// </summary>
    /// <param name="sillName"></param>
    /// <returns></returns>
    public bool IsInSkillRange(int typeIndex)
    {
        // The range is extended by the CastDistance of the first equipped item that affects this
        // skill.
        SkillInfo info = GetSkillInfo(typeIndex);
        //技能加成
        for (int i = 0; i < EquipmentPackage.GetInfoList().Count; i++)
        {
            if (EquipmentPackage.GetInfoList()[i].EquipAffectHeroSkill == SkillIndexToType(typeIndex))
            {
                info.range += EquipmentPackage.GetInfoList()[i].CastDistance;
                break;
            }
        }
        // A negative range means no limit. Point skills measure on the ground plane to
        // skillDestPoint, building skills to skillDestBuilding's position, and any other input
        // type passes.
        bool inRange = info.range < 0;
        if (!inRange)
        {
            if (info.inputType == SkillInfo.WantedInputType.destPoint ||
              info.inputType == SkillInfo.WantedInputType.destGroundPoint ||
              info.inputType == SkillInfo.WantedInputType.destPointWithCallBack)
            {
                inRange = LeMath.NearEnoughWith2D(screenPos, skillDestPoint, info.range);
            }
            else if (info.inputType == SkillInfo.WantedInputType.destBuilding || info.inputType == SkillInfo.WantedInputType.DestDefenseBuilding)
            {
                inRange = LeMath.NearEnoughWith2D(screenPos, skillDestBuilding.Position, info.range);
            }
            else
            {
                inRange = true;
            }
        }
        return inRange;
    }
    /// <summary>
    /// 判断当前所在位置是否在当前技能释放的范围内
    /// </summary>
    /// <param name="typeIndex"></param>
    /// <returns></returns>
    public bool IsCurrentPosInSkillRange(int typeIndex, float mistake = 2.88f)
    {
        // Same checks as IsInSkillRange but measured from Position, with mistake added to the
        // range as slack: a range of 5 accepts up to 7.88 with the default.
        bool wrangInRange = false;
        SkillInfo info = GetSkillInfo(typeIndex);
        //技能加成
        for (int i = 0; i < EquipmentPackage.GetInfoList().Count; i++)
        {
            if (EquipmentPackage.GetInfoList()[i].EquipAffectHeroSkill == SkillIndexToType(typeIndex))
            {
                info.range += EquipmentPackage.GetInfoList()[i].CastDistance;
                break;
            }
        }
        if (info.inputType == SkillInfo.WantedInputType.destPoint ||
            info.inputType == SkillInfo.WantedInputType.destGroundPoint ||
            info.inputType == SkillInfo.WantedInputType.destPointWithCallBack)
        {
            wrangInRange = LeMath.NearEnoughWith2D(Position, skillDestPoint, info.range + mistake);
        }
        else if (info.inputType == SkillInfo.WantedInputType.destBuilding || info.inputType == SkillInfo.WantedInputType.DestDefenseBuilding)
        {
            wrangInRange = LeMath.NearEnoughWith2D(Position, skillDestBuilding.Position, info.range + mistake);
        }
        else
        {
            wrangInRange = true;
        }
        return wrangInRange;
    }

    public bool CanUseSkill(int typeIndex)
    {
        // During a replay every check is skipped and true is returned.
        if (!Level.Instance.IsReplay())
        {
            // Checks run in order: no other slot pending, not silenced, charges left, alive and
            // not paused, battle cooldown over, then the subclass's OnCheckSelSkill. Silence,
            // cooldown and subclass failures flash a screen message; the others fail silently.
            if (!CanExecuteSkill(typeIndex))
            {
                return false;
            }

            //静音
            if (controller.IsSilence)
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                    Localization.instance.Get("HINT_HERO_SILENCE"), LeTextAnimatorManager.Red, true, 0.105f);
                return false;
            }
            // 地图英雄是否有足够的能量释放该技能
            if (GetSkillAvailableCount(typeIndex) <= 0 || isDeadInTroop || controllerHero.IsPause)
                return false;

            // 英雄技能是否冷却（战斗时冷却才有作用）

            if (!CheckBattleSkillCollDownOkToUse(typeIndex))
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                    Localization.instance.Get("HINT_SKILL_IS_NOT_COLL_DOWN_IN_BATTLE"), LeTextAnimatorManager.Red, true,
                    0.105f);
                return false;
            }

            // 技能选择是否符合技能要求
            SkillInfo info = GetSkillInfo(typeIndex);
            string errorText;
            if (info != null && !OnCheckSelSkill(info.heroSkillType, out errorText))
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", errorText, LeTextAnimatorManager.Red,
                    true, 0.105f);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="typeIndex"></param>
    /// <returns></returns>
    public bool UseSkill(int typeIndex)
    {
        //选择失败不移动
        if (!CanUseSkill(typeIndex)) return false;

        // Recreates the slot if it was cleared, then refreshes it for the current level.
        if (_skillInfoList[typeIndex] == null)
        {
            _skillInfoList[typeIndex] = SkillInfo.CreateSkillInfo((int)HeroName, typeIndex, HeroLevel);
        }
        SkillInfo info = GetSkillInfo(typeIndex);
        // The cast is recorded with its target point and level time only when live play is being
        // recorded.
        if (!Level.Instance.IsReplay() && Level.Instance.gameScene.replay != null)
        {
            Level.Instance.gameScene.replay.AddOp(new ReplayOp(OpType.DropSkill, skillDestPoint, Level.Instance.levelTime,
                                                info.heroSkillType, 0));
        }

        //技能加成
        for (int i = 0; i < EquipmentPackage.GetInfoList().Count; i++)
        {
            if (EquipmentPackage.GetInfoList()[i].EquipAffectHeroSkill == SkillIndexToType(typeIndex))
            {
                info.range += EquipmentPackage.GetInfoList()[i].CastDistance;
                break;
            }
        }

        // 计算是否在攻击范围内
        bool bInRange = info.range < 0;
        Vector3 attackRangePos = Vector3.zero;
        if (!bInRange)
        {
            //以直线的距离走
            if (info.inputType == SkillInfo.WantedInputType.destPoint ||
                info.inputType == SkillInfo.WantedInputType.destGroundPoint ||
                info.inputType == SkillInfo.WantedInputType.destPointWithCallBack)
            {
                attackRangePos = skillDestPoint;
                bInRange = LeMath.NearEnoughWith2D(screenPos, skillDestPoint, info.range);
            }
            else if (info.inputType == SkillInfo.WantedInputType.destBuilding || info.inputType == SkillInfo.WantedInputType.DestDefenseBuilding)
            {
                attackRangePos = skillDestBuilding.GetBlockPoly().GetNearestPoint(skillDestBuilding.Position);
                bInRange = LeMath.NearEnoughWith2D(screenPos, skillDestBuilding.Position, info.range);
            }
            else
            {
                bInRange = true;
            }
            attackRangePos = fixSkillDestPos(attackRangePos, typeIndex);
            onMoveToUseSkill(skillDestPoint, typeIndex);
		}

		// In range, the slot is marked pending and the building target cleared at once. Otherwise
		// GetAttackPosByTarget turns the target into a destination, the controller remembers the
		// slot in nextToExecuteSkillId and walks there with MoveToExecSkill.
		if (bInRange)
		{
            ExecuteSkill(typeIndex);
            ExecuteSkillEnd();
        }
        else
        {
            //这里需要修正destPoint的值，解决bug：英雄距离建筑的位置一步之遥，但这个范围却不包括建筑。怪异行为：那么英雄将一直走到下去。
            //用逆向思维，英雄应走到一个能碰当建筑的位置。详细看看。
            attackRangePos = BehaviorAttack.GetAttackPosByTarget(info.range, this, attackRangePos, true);
            _controllerHero.nextToExecuteSkillId = typeIndex;
            _controllerHero.CurrentCommandParm.destPoint = attackRangePos;
            _controllerHero.Command((int)ControllerHero.CommandType.MoveToExecSkill);
		}
		// True means the cast started or the hero is walking into range, not that the skill has
		// landed.
		return true;
	}
	public void CancelUseSkill(int typeIndex)
	{
		onCancelMoveToUseSkill(typeIndex);
	}
	
	public void CommandHero()
	{
		// Only acts while the Command skill is running.
		SkillCommand skillCommand = skillUpdateManager.GetSkill(HeroSkill.Command) as SkillCommand;
	    if (skillCommand != null && skillCommand.IsRun())
	    {
	        skillCommand.ForceHeroAttack();
	    }
	}
	
	public bool SkillWaitDroped
	{
	    get
	    {
	        // True while any slot has been executed but not yet applied by DoSkill.
	        foreach (SkillInfo info in _skillInfoList)
	        {
	            if (info.SkillWaitDroped == true)
	                return true;
	        }
	        return false;
	    }
	}
	
	public bool IsWaitSkillDroped(int skillType)
	{
	    foreach (SkillInfo info in _skillInfoList)
	    {
	        if (info.heroSkillType == skillType)
	            return info.SkillWaitDroped;
	    }
	    return false;
	}
	
	public void DropedSkill(int skillType)
	{
	    // Applies the pending cast of the slot with the given type; a matching slot that is not
	    // pending is left alone.
	    for (int i = 0; i < _skillInfoList.Length; i++)
	    {
	        SkillInfo info = _skillInfoList[i];
	        if (info.heroSkillType == skillType)
	        {
	            // 播放技能
	            if (info.SkillWaitDroped)
	                DoSkill(i);
	            break;
	        }
	    }
	}
	
	protected override void OnChangePlayAnimClip(string preClipName, string curClipname)
	{
		// A pending cast lands when its cast clip is left: if the previous clip was the skill 1 or
		// skill 2 cast, that slot fires. Otherwise, if the new clip is a cast clip nothing fires
		// yet, and if neither clip is a cast clip every pending slot fires.
		int skillIdx = IsAnimationStateClip(UnitAnimationState.skill1Cast, preClipName) ? 0 : -1;
		if (skillIdx < 0)
		    skillIdx = IsAnimationStateClip(UnitAnimationState.skill2Cast, preClipName) ? 1 : -1;
		
		if (skillIdx < 0)
		{
		    skillIdx = IsAnimationStateClip(UnitAnimationState.skill1Cast, curClipname) ? 0 : -1;
		    if (skillIdx < 0)
		        skillIdx = IsAnimationStateClip(UnitAnimationState.skill2Cast, curClipname) ? 1 : -1;
		    
		    if (skillIdx < 0)
				for (int i = 0; i < _skillInfoList.Length; i++)
				{
				    if (_skillInfoList[i].SkillWaitDroped)
						DoSkill(i);
				}
		    
		    return;
		}
		
		if (_skillInfoList[skillIdx].SkillWaitDroped)
		    DoSkill(skillIdx);
	}
	
	public virtual bool CanExecuteSkill(int typeIndex)
	{
	    // Blocks a new cast while any slot is still pending, so only one cast is in flight at a
	    // time.
	    bool flag = SkillWaitDroped;
	    if (flag)
	        return false;
	    
	    return true;
	}
	
	public virtual SkillBase ExecuteSkill(int typeIndex)
	{
		// Only marks the slot pending; charges and cooldowns change later in DoSkill.
		_willDoSkillTypeIdx = typeIndex;
		if (_skillInfoList[typeIndex] == null)
		{
		    _skillInfoList[typeIndex] = SkillInfo.CreateSkillInfo((int)HeroName, typeIndex, HeroLevel);
		}
		_skillInfoList[typeIndex].SkillWaitDroped = true;
		SkillInfo info = GetSkillInfo(typeIndex);
		
		// Clears the target hint on the chosen building, so skillDestBuilding must be set for
		// building-input skills.
		if (info.inputType == SkillInfo.WantedInputType.destBuilding || info.inputType == SkillInfo.WantedInputType.DestDefenseBuilding)
		{
		    this.skillDestBuilding.ShowAttackTargetHint(false);
		}

		// Analytics and the quest message are sent only for the player's own hero in attack mode
		// outside replays.
		if (!Level.Instance.IsReplay() && Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack && _role == Level.Instance.PlayerRole)
		{
		    NativeBridges.LogEventWithParam(UserLogEventDefine.PVP_SKILL_USE, "Type", SkillInfo.GetHeroSkill(HeroName, typeIndex).ToString());
		    MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.SkillUsed, SkillInfo.GetHeroSkill(HeroName, typeIndex)));
		}
		DebugLog.Log("on execute skill");
		DisableAimObj();
	    // The base returns null.
	    return null;
	}
	
	protected virtual void DoSkill(int typeIndex)
	{
		DebugLog.Log("on do skill");
		// The pending flag is cleared even if the hero has died, but charges and cooldowns only
		// change while alive.
		_skillInfoList[typeIndex].SkillWaitDroped = false;
		if (!IsDead())
		{
		    RecordLastBattleSkillTime(typeIndex);
		    int skillCount = GetSkillAvailableCount(typeIndex);
		    // A full slot had no charge running, so its recharge clock starts at this cast;
		    // otherwise the running charge keeps its start time.
		    if (skillCount == GetBufferedSkillMaxvAilableCount(typeIndex))
			{
				_skillInfoList[typeIndex].skillCollDownStartTimer = TimerManager.GetMillisecondFromNow();
			}
			SetSkillAvalableCount(typeIndex, skillCount - 1);
		    _skillInfoList[typeIndex].skillExecuteCount++;
		    MsgCenter.GUICenter.SendMsg(new MsgUnit(MsgUnitDefine.onExecuteSkill));
		}
	}
	
	/// <summary>
	/// 其他技能发动完成后，攻击技能回复攻击延时
	/// </summary>
	public virtual void ExecuteSkillEnd()
	{
		//重置技能目标建筑
		skillDestBuilding = null;
	}

	public virtual void SetSkillAnimCompleteNextDo(bool isAttacking, BuildingBase attackToBuild, BehaviorPlayAnimationOnce behavior)
	{
		//攻击节点比较麻烦
		if (isAttacking && attackToBuild != null && !attackToBuild.IsDestroyedOrLevel0())
		{
		    // Queues an AttackTarget for the building that was under attack, provided it is not
		    // destroyed or at level 0.
		    behavior.SetNextCommand(this.controllerHero, ControllerHero.CommandType.AttackTarget, attackToBuild, Vector3.zero);
		}
	}
	
	/// <summary>
	/// 整理技术类型以及HeroType,主要用作UI显示
	/// </summary>
	/// <param name="hero"></param>
	/// <param name="skill"></param>
	/// <returns></returns>
	public static int CombinHeroAndSkillType(int hero, int skill)
	{
		// Hero id goes in the high 16 bits and skill in the low 16. Example: hero 3, skill 1 →
		// 0x00030001 = 196609; DebinHeroAndSkillType splits it back into 3 and 1.
		return (int)(((short)hero << 16) & 0xffff0000) | (skill & 0x0000ffff);
	}
	public static void DebinHeroAndSkillType(int t, out int hero, out int skill)
	{
		hero = (t >> 16) & 0xffff;
		skill = t & 0x0000ffff;
	}
	
	/// <summary>
	///  更新技能Buff
	/// </summary>
	public virtual void updateSkillCollDown()
	{
		if (PauseSkillRecharge) // 英雄英雄是否需要技能冷却的判断丢到消息内
			return;
		
		// One timestamp serves the whole pass, so every slot is measured against the same moment.
		long currentTime = TimerManager.GetMillisecondFromNow();
		
		for (int index = 0; index < TotalSkillTypeCount; index++)
		{
			// For a slot below its maximum, whole recharge periods since its start time are
			// counted; recharge times are in seconds and are scaled to milliseconds here.
			if (GetSkillAvailableCount(index) < GetBufferedSkillMaxvAilableCount(index))
			{
				long passedMilliseconds = currentTime - _skillInfoList[index].skillCollDownStartTimer;
				
				GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.SkillSpeedEnhance);
				if (buff != null)
				{
				    passedMilliseconds = (long)buff.GetTimeEffectResult(1.0f, _skillInfoList[index].skillCollDownStartTimer, 0);
				}
				int skillCount = GetSkillAvailableCount(index);
				int size = GetSkillAvailableCount(index);
				long skillRechargeTime = GetSkillRechargeTime(index) * 1000;
				// Each granted charge moves the start time forward by one period, or the buff's
				// real-time equivalent, so leftover time carries into the next charge. Example:
				// recharge 60 s, started 130 s ago, 0 of 3 → two charges, start moved 120 s later,
				// 10 s already counted toward the third. Every step is also recorded in the map
				// changeset under the combined hero and skill key.
				while (passedMilliseconds >= skillRechargeTime && skillCount < GetBufferedSkillMaxvAilableCount(index))
				{
                    skillCount = skillCount + 1;
					//计算下一次恢复的时间
					long dt = skillRechargeTime;//服务器存储是根据秒(datatime带毫秒没用)，不然会有遗留精度问题
					if (buff != null)
					{
					    dt = buff.GetRealUsedTime(dt, _skillInfoList[index].skillCollDownStartTimer);
					}
					_skillInfoList[index].skillCollDownStartTimer += dt;
					passedMilliseconds -= skillRechargeTime;
					if (passedMilliseconds < 0)
					{
					    _skillInfoList[index].skillCollDownStartTimer = currentTime;
					    passedMilliseconds = 0;
					}

					MapChangesetCollection.Instance().SetChangeValueInt(MapChangesetCollection.ChangestValueType.skillCount,
						CombinHeroAndSkillType((int)HeroName, index), skillCount);
				}
				// The count is written only if it changed.
				if (skillCount != size)
				{
					SetSkillAvalableCount(index, skillCount);
				}
				
				// Once full, the clock is parked at now, so the next charge is timed from the cast
				// that spends it.
				if (GetSkillAvailableCount(index) == GetBufferedSkillMaxvAilableCount(index))
				{
					_skillInfoList[index].skillCollDownStartTimer = currentTime;
				}
			}
			else
			{
				// Full or over: the clock stays at now, and an excess count, for example after the
				// buffered maximum falls, is cut back to the maximum.
				_skillInfoList[index].skillCollDownStartTimer = currentTime;
				if (GetSkillAvailableCount(index) > GetBufferedSkillMaxvAilableCount(index))
				{
					SetSkillAvalableCount(index, GetBufferedSkillMaxvAilableCount(index));
				}
			}
		}
	}    
    #region 资源后台获取支持
    protected override string UnitResourceName
    {
        get { return HeroName.ToString(); }
    }

    public static void PreLoadFromFile(int heroName)
    {
        // Loads the hero's sprite resource from the low-quality or normal folder according to the
        // quality setting; the loaded object is not kept here.
        if (ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.Low)
        {
            Resources.Load("Building/tkDataLow/Sprite/" + (HeroName)heroName);
        }
        else
        {
            Resources.Load("Building/tkData/Sprite/" + (HeroName)heroName);
        }
    }
    #endregion

    public float InTroopExp
    {
        get { return _inTroopExp; }
    }

    public void AddInTroopExp(float e)
    {
        // Ignored when the stage allows no experience; the floating text only appears in Loot
        // mode, but the experience is added in every allowed mode.
        if (!LevelStageConfig.bCanGetExp)
            return;

            if (LevelStageConfig.pvpMode == LevelStageConfig.PvpMode.Loot)
            { 
                LeTextAnimatorManager.ThrowEffect("ui/TextEffect/TextEffectExp", string.Format("+Exp {0:0.#}", e),
                         _topHintManager.TopPosition, Color.yellow, false, false);
            }
            _inTroopExp += e;
    }

    public void GainInTroopExp(int bonusExp)
    {
        // Writes _currentExp directly, so no level-up happens here even if the total now passes
        // Exp, and the in-troop fraction is floored away. At MaxLevel experience resets to 0 and
        // the bonus is discarded. The healing clock restarts afterwards.
        if (HeroLevel < MaxLevel)
        {
            _currentExp += Mathf.FloorToInt(_inTroopExp) + bonusExp;
        }
        else
        {
            _currentExp = 0;
        }

        _inTroopExp = 0;
        Cure();
    }

    public bool CanLevelUpByInTroopExp()
    {
        // Counts unbanked in-troop experience too, so it can report true before GainInTroopExp has
        // run.
        return (HeroLevel < MaxLevel && CurrentExp + _inTroopExp >= Exp);
    }

	public override void OnDestoryBuilding(BuildingBase build)
	{
		if (Role.Troops != null && Role.Troops.dropedHero != null)
		{
		    // Experience goes to Role.Troops.dropedHero rather than to this hero directly:
		    // building EXP times the hero yield ratio from role property row 1.
		    float baseExp = build.EXP;
		    Role.Troops.dropedHero.AddInTroopExp(baseExp * CharacterDefineData.Instance.Manager.RolePropertyData.GetPropertyByKeyName(1).ExpRatioHeroYield);
		    PlayPreLoadFx(FxPool.PreLoadFxName.LastHit, 4, null);
		}
	}

    public virtual void LevelUp(bool bNotify = true)
    {
        if (HeroLevel < MaxLevel)
        {
			// Buffered maxima and counts of both slots are captured before the level changes.
			int reSize = GetBufferedSkillMaxvAilableCount(0);
        	int hiSize = GetBufferedSkillMaxvAilableCount(1);
			int reCount = GetSkillAvailableCount(0);
        	int hiCount = GetSkillAvailableCount(1);
			
            _currentExp -= Exp;
            DebugLog.Assert(CurrentExp >= 0, _unitObj.name + "try to level up with exp " + (CurrentExp + _inTroopExp).ToString()
                + " ,from level:" + HeroLevel + " but exp not enough");
            // The HeroLevel setter calls ApplyBuff for the new level.
            HeroLevel = HeroLevel + 1;
			
			// A slot whose maximum was 0 gains its whole new maximum, so a skill that becomes
			// available at this level starts full. Example: maximum 0 → 2 gives count 0 → 2. Slots
			// that already had a maximum keep their count.
			if (reSize == 0)
			{
				reCount += GetBufferedSkillMaxvAilableCount(0) - reSize;
			}
			if (hiSize == 0)
			{
				hiCount += GetBufferedSkillMaxvAilableCount(1) - hiSize;
			}
			SetSkillAvalableCount(0, reCount);
			SetSkillAvalableCount(1, hiCount);

            // Opens rune slots that the new level now allows.
            InitSlotStatus();
            if (bNotify && _role == Level.Instance.PlayerRole && Level.Instance.IsInited())
            {//防止先激活了英雄，然后level1发出消息给了服务器(服务器先创建了Hero，此时客户端无此Hero直接返回null)
				//由于replay的速度会导致没有内容的messageBox出现，需要关掉提示
			    NotifyLevelUp(-1);
            }

            AchievementManager.Instance.TriggerAchievement(AutoGenerate.Type.TriggerType.LevelUpHero, HeroLevel, "Any");
            if (_role == Level.Instance.PlayerRole)
            {
                Dictionary<string, string> parm = new Dictionary<string, string>();
                parm["Type"] = HeroName.ToString();
                parm["HeroLv"] = HeroLevel.ToString();
                NativeBridges.LogEventWithParam(UserLogEventDefine.HERO_LEVELUP, parm);
            }
            //信息界面如果不更新的话。则表明这个信息就是不靠谱
            RefreshHeroInfo();
        }
    }

    public void NotifyLevelUp(int lastLevel, ItemButton.OnButtonIdxPressedDelegate onClose = null)
    {
        // lastLevel and onClose are passed straight to the level-up message box.
        MessageBoxManager.Instance.OpenMessageBoxHeroLevelUpNew(this, lastLevel, onClose);
    }

    public override float TakeDamage(float damage)
    {
    	// With the debug no-damage flag set, or when already dead, nothing is applied and 0 is
    	// returned; otherwise the health bar is redrawn when damage landed and the hero survived.
    	if (cheatNoDamage)
        {
            return 0f;
        }
        if (IsDead()) return 0;
        damage = base.TakeDamage(damage);
        if (damage>0 && !IsDead())
        {
            ShowHp(Convert.ToInt32(_hp), Convert.ToInt32(CurrentMaxHP));
        }
        return damage;
    }

    // 死亡触发技能
    protected void CheckSelfExplosive()
    {
		// The explosion only happens while the self-explosive buff is checked; CheckOver runs
		// either way.
		unitBuffManager.CheckBuff(UnitBuff.BuffType.HeroSelfExplosive);
		if (unitBuffManager.IsChecked(UnitBuff.BuffType.HeroSelfExplosive))
		{
			var checker = unitBuffManager.GetBuffChecker(UnitBuff.BuffType.HeroSelfExplosive) as UnitBuffHeroSelfExplosiveChecker;
			if (checker != null)
			{
				List<BuildingTarget> targetList = new List<BuildingTarget>();
			    List<BuildingBase> targetBuildingList = Level.Instance.GetTargetRole(this._role).BuildingList;
			    // Squared distances avoid a square root; only buildings of the opposing role
			    // within checker.Range qualify.
			    float maxSqrRange = checker.Range * checker.Range;
			    for (int i = 0; i < targetBuildingList.Count; ++i)
			    {
			        Vector3 v = targetBuildingList[i].Position - Position;
			        if (maxSqrRange >= v.sqrMagnitude)
			        {
			            targetList.Add(new BuildingTarget(targetBuildingList[i], v.sqrMagnitude));
			        }
			    }
			    int maxTargetCount = (int)checker.Count;
			    // With more candidates than checker.Count, the list is sorted nearest-first and
			    // cut to that many.
			    if (targetList.Count > maxTargetCount)
			    {
			        targetList.Sort(CompareDist);
			        targetList.RemoveRange(maxTargetCount, (targetList.Count - maxTargetCount));
			    }
				// Each target takes the unbuffed level damage times checker.Dps.
				float damage = DamagePerAttack * checker.Dps;
			    foreach (var target in targetList)
			        target.building.TakeDamage(damage, this);
				AudioManager.Instance.PlayClip("sfx_rune_self_explode", AudioManager.AudioType.sfx, false, true);
				PlayPreLoadFx(FxPool.PreLoadFxName.Rune_selfexplode, Position);
			}
		}
		unitBuffManager.CheckOver(UnitBuff.BuffType.HeroSelfExplosive);
    }
	
    protected int CompareDist(BuildingTarget x, BuildingTarget y)
    {
        // Ascending order, so the nearest building comes first.
        return x.dist.CompareTo(y.dist);
    }

	protected override void Dead()
	{
		// The death sound plays for hero-type units.
		base.Dead();
		if (GetUnitType == UnitType.Hero)
		{
		    AudioManager.Instance.PlayClip("vfx_" + UnitName.ToLower() + "_death", AudioManager.AudioType.vfx, false, true);
		}
		// At or below 0 HP the hero is reset for recovery: buffs removed, controller set idle, HP
		// pinned to 0, healing clock started, and range and target markers hidden.
		if (HP <= 0)
		{
		    EquipmentPackage.RemoveAllBuff();
		    MsgCenter.GUICenter.SendMsg(new MsgUnit(MsgUnitDefine.onHeroDead));
		    controllerHero.Command((int)ControllerHero.CommandType.Idle);
		    HP = 0;
		    Cure();
		    if (rangeViewer2nd)
		        rangeViewer2nd.Hide();
		    HideSkillRange();
		    hideCanBeSelectedBuildingsMark();
		    DisableAimObj();
		}
		// Always runs: cancel any walk to a cast, try the self-explosion, then strip equipment
		// buffs and runes.
		onCancelMoveToUseSkill();
		CheckSelfExplosive();
		EquipmentPackage.RemoveAllBuff();
		runeManager.DeAssembleAll();
	}

    protected void AutoRecoverHpInBattle(float dt)
    {
		unitBuffManager.CheckBuff(UnitBuff.BuffType.RecoverHp);
		if (unitBuffManager.IsChecked(UnitBuff.BuffType.RecoverHp))
		{
			var checker = unitBuffManager.GetBuffChecker(UnitBuff.BuffType.RecoverHp) as UnitBuffRecoverHpChecker;
			if (checker != null)
			{
				// Frame time accumulates while the recover buff is active, and each time
				// intervalTime is reached a percentage of base Life is healed; the timer resets to
				// 0, dropping any overshoot. Example: interval 3 with 1.1 s frames → heals on the
				// third frame at 3.3 s.
				_autoRecoverHpTimer += dt;
		        if (_autoRecoverHpTimer >= checker.intervalTime)
		        {
					RecoverHpByBasePercntage(checker.recoverHpPercentage);
					_autoRecoverHpTimer = 0;
				}
			}
		}
		unitBuffManager.CheckOver(UnitBuff.BuffType.RecoverHp);
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        EquipmentPackage.Update(dt);
        _stateTimer += dt;
        // Healing runs every frame in every mode; the buff-based auto recovery only runs in attack
        // mode.
        subUpdate_Cure(dt);
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
        {
            AutoRecoverHpInBattle(dt);
        }
        
        skillUpdateManager.Update(dt);
        // Battle cooldowns count down by dt and are clamped at 0.
        if (skillBattleCollDownRestTimer != null)
        {
            for (int i = 0; i < skillBattleCollDownRestTimer.Length; i++)
            {
                if (skillBattleCollDownRestTimer[i] > 0)
                {
                    skillBattleCollDownRestTimer[i] -= dt;
                }
                else
                {
                    skillBattleCollDownRestTimer[i] = 0;
                }
            }
        }
        
		if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building || Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
		{
		    // Plate indicators update only once the accumulated state time passes 0.4 in building
		    // or attack mode, and each shows while the equipment gives its matching buff and the
		    // hero is visible.
		    if (_stateTimer > 0.4f)
		    {
				bool show = EquipmentPackage.AddDpsBuff > 0f && isVisiable;
		        ShowHideDpsPlat(show);
				show = EquipmentPackage.AddLifeBuff > 0f && isVisiable;
		        ShowHideHpPlat(show);
		    }
		}
        
        // Slot 0's hint wins when both skills are selected; the hint is hidden when silenced,
        // dead, invisible or nothing is selected.
        if (!controller.IsSilence && !IsDead() && skillUpdateManager.IsSelectOn(UnitManager.SelType.HeroSkill, SkillIndexToType(0)) && isVisiable)
        {
            ShowHideHeroSkillTopHint(true, SkillIndexToType(0));
        }
        else if (!controller.IsSilence && !IsDead() && skillUpdateManager.IsSelectOn(UnitManager.SelType.HeroSkill, SkillIndexToType(1)) && isVisiable)
        {
            ShowHideHeroSkillTopHint(true, SkillIndexToType(1));
        }
        else
        {
            ShowHideHeroSkillTopHint(false, -1);
        }
        
        ShowSilence(controller.IsSilence);
        // Below a quarter health the bar's foreground pulses between white and grey; HideHp undoes
        // this.
        if (_hpProgressBar != null && _hpProgressBar.gameObject.activeSelf && _hpProgressBar.processBar.sliderValue < 0.25)
        {
            UISprite fg = _hpProgressBar.processBar.foreground.GetComponent<UISprite>();
            var tween = fg.GetComponent<TweenColor>();
            if (tween == null)
            {
                tween = UITweener.Begin<TweenColor>(fg.gameObject, 0.5f);
                tween.style = UITweener.Style.PingPong;
                tween.from = Color.white;
                tween.to = Color.gray;
            }
			tween.enabled = true;
            fg.spriteName = "HpColor";
        }
    }

    protected override void HideHp()
    {
        if (_hpProgressBar != null)
        {
            // Stops the low-health pulse and restores white before the base hides the bar.
            var tween = _hpProgressBar.processBar.foreground.GetComponent<TweenColor>();
            if (tween != null)
            {
                tween.color = Color.white;
                tween.enabled = false;
            }
            UISprite fg = _hpProgressBar.processBar.foreground.GetComponent<UISprite>();
            fg.spriteName = "HpColor";
        }
        base.HideHp();
    }

    public virtual void ShowHideHeroSkillTopHint(bool isShow, int skillName)
    {
        if (isShow)
        {
            ShowSkillSelHint((HeroSkill)skillName);
        }
        else
        {
            HideSkillSelHint();
        }
    }

    #region 反射HeroBase的变成类属性，以让派生类访问

    public ControllerHero controllerHero
    {
        get { return _controllerHero; }
    }

    #endregion

    #region 治疗
    protected virtual void subUpdate_Cure(float dt)
    {
        // Skipped while another role is defending, and when health is already full.
        if (Level.Instance.DefendRole != null && Level.Instance.DefendRole != this.Role)
            return;

        if (_hp >= CurrentMaxHP)
            return;

        // CuringSpeed is a fraction of the maximum per second. Example: 0.01 of 1000 is 10 per
        // second, so 2500 ms adds 25. The clock then moves to now so no time is counted twice.
        float cureSpeed = CuringSpeed * CurrentMaxHP;
        long passedMilliseconds = TimerManager.GetMillisecondFromNow() - StartCureTime;
        if (passedMilliseconds > 0)
        {
            _hp += cureSpeed * passedMilliseconds / 1000f;
            StartCureTime = TimerManager.GetMillisecondFromNow();
        }
        // Clamps to the maximum and notifies the GUI once healing completes.
        if (_hp >= CurrentMaxHP)
        {
            _hp = CurrentMaxHP;
            MsgCenter.GUICenter.SendMsg(new MsgUnit(MsgUnitDefine.onFinishCure));
        }
    }
    #endregion
    #region 按最优路径走
    
    public bool reached(Vector3 pre, Vector3 dest, Vector3 movedPos)
    {
        return LeMath.CheckReached(pre, dest, movedPos);
    }

    public Vector3 OrientationToVector()
    {
        // Rotates the unit vector toward (-1, 0, 1) by 45° per orientation step around the
        // vertical axis; step 0 returns that vector, step 2 turns it 90°.
        Vector3 v = new Vector3(-1, 0, 1).normalized;
        AnimDirection dir = GetOrientation();
        return Quaternion.Euler(0, (int)dir * 45, 0) * v;
    }
    #endregion

    //set and get skill destpoint
    public void setSkillDestPoint(Vector3 destPos)
    {
        skillDestPoint = destPos;
    }

    //set and get skill destBuilding
    public void setSkillDestBuilding(BuildingBase destBuilding)
    {
        this.skillDestBuilding = destBuilding;
    }
	
    public BuildingBase getSkillDestBuilding()
    {
        return this.skillDestBuilding;
    }
	
    //mark the buildings that can be selected
	static BuildingBase dummyBuildingBase = null;
	
	public bool markCanBeSelectedBuildings(int inputType)
	{
		// Marks only; the static dummy building and the local bool absorb the unused output
		// parameters.
		bool dummyBool = false;
		return this.checkCanBeSelectedBuildings(inputType, ref dummyBuildingBase, ref dummyBool, Vector3.zero, false, true);
	}
	
    public bool getBeSelectedBuildings(int inputType, ref BuildingBase selectedBuilding, ref bool isPointOK, Vector3 pos)
    {
        // Finds the selectable building under pos without marking; selectedBuilding and isPointOK
        // are written only on a hit, so callers set them first.
        return this.checkCanBeSelectedBuildings(inputType, ref selectedBuilding,ref isPointOK,pos,true,false);
	}
	
	private bool checkCanBeSelectedBuildings (int inputType, ref BuildingBase selectedBuilding, ref bool isPointOK, Vector3 pos, bool needOutBuilding, bool needMarkIcon)
	{
		// Reads all buildings of the defending role into the shared scratch list.
		Level.Instance.DefendRole.GetAllBuilding(buildingList);
		
        // The first pass counts surviving defense and resource buildings to decide which class is
        // selectable.
        int defenceCount = 0;//城防数量
        int produceCount = 0;//资源数量
        int normalCount = 0;//正常可选建筑数量
        foreach(BuildingBase build in buildingList)
        {
            if (build.IsDestroyedOrLevel0())//遍历统计时，判断建筑是否被摧毁
            {
                continue;
            }
            BuildingDefines def = CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((BuildingType)build.BuildingType);
            if (def.Target == Favorite.Defense)
                defenceCount++;
            if (def.Target == Favorite.Resource)
                produceCount++;
        }
        
        foreach(BuildingBase build in buildingList)
        {
            if (build.IsDestroyedOrLevel0())//遍历统计时，判断建筑是否被摧毁
            {
                continue;
            }
            if (build is BuildingTrap)//陷阱不能被选中
                continue;
            BuildingDefines def = CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((BuildingType)build.BuildingType);
            bool bCanBeSelected = false;
			// Any surviving defense building limits the choice to defenses, whatever the input
			// type. Otherwise only destPointWithCallBack skills may pick, preferring resources and
			// falling back to anything but walls; other input types select nothing. Traps and
			// destroyed buildings are never selectable.
			if (defenceCount > 0)
            {
				bCanBeSelected = def.Target == Favorite.Defense;
			}
			else if (inputType == (int)SkillInfo.WantedInputType.destPointWithCallBack)
			{
				if (produceCount > 0)
				{
					bCanBeSelected = def.Target == Favorite.Resource;
				}
				else if (def.Target != Favorite.Wall)
				{
					bCanBeSelected = true;
					normalCount++;
				}
			}
            
            if (bCanBeSelected)
            {
                // hint target
				if (needMarkIcon)
                	build.ShowAttackTargetHint(true);
				// The point is tested against the building's block polygon; with overlaps, the
				// last match in list order wins.
				if (needOutBuilding && build.GetBlockPoly().IsInPoly(pos))
				{
					selectedBuilding = build;
					isPointOK = true;
				}
            }
        }
        // True when any defense, resource or other candidate exists, even if nothing was found
        // under pos.
        return defenceCount > 0 || produceCount > 0 || normalCount > 0;
	}
	
    public void hideCanBeSelectedBuildingsMark()
    {
        // Clears the hint on every defending building, not only the marked ones.
        Level.Instance.DefendRole.GetAllBuilding(buildingList);
        foreach (BuildingBase build in buildingList)
        {
            build.ShowAttackTargetHint(false);
        }
    }
	
	public void ShowSkillRange(SkillInfo info, float plus = 0f)
	{
	    // A negative range shows nothing; otherwise the shared viewer is centred on this unit with
	    // outer radius range + plus and inner radius 0.
	    if (info.range < 0f)
	        return;
	    Level.Instance.rangeViewer.Show(_unitObj.transform);
	    Level.Instance.rangeViewer.SetFarRange(info.range + plus);
	    Level.Instance.rangeViewer.SetNearRange(0f);
	}

    public void HideSkillRange()
    {
        Level.Instance.rangeViewer.Hide();
    }

    protected NavAgent getNavGent()
    {
        return _navAgent;
    }
	
    public RangeViewer getRangeViewer2nd()
    {
        // Created on first request, parented to the sprite at local origin, then moved 25 units
        // along the camera's forward direction.
        if (rangeViewer2nd == null)
        {
            GameObject rangeViewObj = (GameObject)Resources.Load("plat/tkData/Sprite/RangerViewer");
            rangeViewObj = (GameObject)GameObject.Instantiate(rangeViewObj);
            rangeViewObj.name = "skill attack range";
            rangeViewer2nd = rangeViewObj.GetComponent<RangeViewer>();
            rangeViewer2nd.Hide();
            rangeViewer2nd.transform.parent = animatedSprite.transform;
            rangeViewer2nd.transform.localPosition = new Vector3(0, 0, 0);
            Vector3 pos = rangeViewer2nd.transform.position;
            rangeViewer2nd.transform.position = pos + Camera.mainCamera.transform.forward * 25;
        }
        return rangeViewer2nd;
    }

	public RangeViewer getRangeWarp()
	{
		// Created once from the magic target effect; on later calls its particle system is cleared
		// before being returned.
		if (rangeWarp == null)
		{
		    GameObject rangeViewObj = (GameObject)Resources.Load("plat/Fx/HeroMagicTarget");
		    rangeViewObj = (GameObject)GameObject.Instantiate(rangeViewObj);
		    rangeViewObj.name = "HeroMagicTarget";
		    rangeWarp = rangeViewObj.AddComponent<RangeViewer>();
		    rangeWarp.inside = rangeViewObj;
		    rangeWarp.Hide();
		}
		else
		{
		    ParticleSystem rangeParticleSystem = rangeWarp.GetComponent<ParticleSystem>();
		    if (rangeParticleSystem != null)
		        rangeParticleSystem.Clear();
		}
		return rangeWarp;
	}

	public RangeViewer getRangeBlizzard()
	{
		// Created once; unlike the warp and magic viewers, later calls do not clear its particles.
		if (rangeBlizzard == null)
		{
		    GameObject rangeViewObj = (GameObject)Resources.Load("plat/Fx/BlizzardTarget");
		    rangeViewObj = (GameObject)GameObject.Instantiate(rangeViewObj);
		    rangeViewObj.name = "rangeBlizzard";
		    rangeBlizzard = rangeViewObj.AddComponent<RangeViewer>();
		    rangeBlizzard.inside = rangeViewObj;
		    rangeBlizzard.Hide();
		}
		
		return rangeBlizzard;
	}

    public bool hasRangeBlizzard()
    {
        if (rangeBlizzard != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
	
    public RangeViewer getRangeMagic()
    {
        // Same prefab as the warp viewer but a separate instance, with the same particle clearing
        // on reuse.
        if (rangeMagic == null)
        {
            GameObject rangeViewObj = (GameObject)Resources.Load("plat/Fx/HeroMagicTarget");
            rangeViewObj = (GameObject)GameObject.Instantiate(rangeViewObj);
            rangeViewObj.name = "HeroMagicTarget";
            rangeMagic = rangeViewObj.AddComponent<RangeViewer>();
            rangeMagic.inside = rangeViewObj;
            rangeMagic.Hide();
        }
        else
        {
			ParticleSystem rangeParticleSystem = rangeMagic.GetComponent<ParticleSystem>();
			if (rangeParticleSystem!=null)
			    rangeParticleSystem.Clear();
		}
        return rangeMagic;
    }

	private void OnDebugCheat(MsgBase msg)
	{
		if (this == null)
		{
		    return;
		}
		// Only the spinach debug message has an effect, switching this hero to no-damage mode.
		MsgDebug ct = msg as MsgDebug;
		if (ct != null)
		{
		    MsgDebugDefine _msgType = ct.msgType;
		    if (_msgType == MsgDebugDefine.spinach)
		    {
		        cheatNoDamage = true;
		    }
		}
	}

    public virtual bool OnCheckSelSkill(int skillName, out string errorText)
    {
		// The base accepts every skill with no error text.
		errorText = null;
        return true;
    }  

    #region HeroAI...新添加计时器熟悉一下
    /// <summary>
    /// AI实现上，当英雄开始新的指令，需要handle
    /// </summary>
    /// <param name="commandType">指令类型</param>
    public virtual void OnNewCommand(ControllerHero.CommandType commandType)
    {
    }
    #endregion
    public override void OnStartAttack()
    {
        base.OnStartAttack();
        PlayStartAttackEffect();
    }

    protected virtual void PlayStartAttackEffect()
    {
        // Ranged heroes only: the first attack sound plays when the random value is above 0.2, the
        // second otherwise.
        if (RangeAttack())
        {
            if (UnityEngine.Random.value > .2)
            {
                AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack1",
                                               AudioManager.AudioType.sfx, false, false);
            }
            else
            {
                AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack2",
                                               AudioManager.AudioType.sfx, false, false);
            }
        }
    }
    
	public override void OnAttackTarget()
	{
	    if (IsDead())
	        return;
	    BuildingBase target = _behaviorAttack.GetBuildingTarget();
	    // Create a bullet

	    if (RangeAttack())
	    {
	        // The bullet aims at a jittered point near the target root, with x offset 0..2, y 0..1
	        // and z −1..1, pulled 10 units toward the camera, and fires with
	        // BulletHitBuildingCallback. Melee heroes hit at once.
	        float _y = UnityEngine.Random.value;
	        float _r = UnityEngine.Random.value * 2 - 1;
	        float _x = _r + 1;
	        UnityEngine.Vector3 _dummyPos = target.RootPostion + new Vector3(_x, _y, _r) -
	                          Camera.mainCamera.transform.forward * 10;
	        if (bullet == null)
	        {
	            bullet = Role.CreateBullet(GetTrigerrPos() - Camera.mainCamera.transform.forward * 10,
	                                       _dummyPos, BulletName);
	        }
	        bullet.SetStartEndPos(GetTrigerrPos() - Camera.mainCamera.transform.forward * 10, _dummyPos);
	        bullet.FireTarget(BulletHitBuildingCallback, target);
	    }
	    else
	    {
	        OnAttackHit(target, target.RootPostion);
	    }
	}
    
    public override void OnAttackHit(BuildingBase target, Vector3 pos)
	{
	    // Ranged hits only play one of two sounds at even odds; melee hits apply damage through
	    // TakeDamageBuildingTarget and then play a sound.
	    if (RangeAttack())
	    {
	        if (UnityEngine.Random.value > .5)
	        {
	            AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack_hit1",
	                                           AudioManager.AudioType.sfx, false, false);
	        }
	        else
	        {
	            AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack_hit2",
	                                           AudioManager.AudioType.sfx, false, false);
	        }
	    }
	    else
	    {
	        TakeDamageBuildingTarget(target, pos);
	        if (UnityEngine.Random.value > .2)
	        {
	            AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack1",
	                                           AudioManager.AudioType.sfx, false, true);
	        }
	        else
	        {
	            AudioManager.Instance.PlayClip("vfx_" + UnitName.ToLower() + "_attack2",
	                                           AudioManager.AudioType.vfx, false, true);
	        }
	    }
	}
	
	protected override void TakeDamageBuildingTarget(BuildingBase target, Vector3 pos)
	{
	    // A null target falls back to the attack behaviour's current building.
	    if (target == null)
		{
		    target = _behaviorAttack.GetBuildingTarget();
		}
	    // Favorite targets take buffed damage times FavoriteAdvantage, others plain buffed damage;
	    // both add base DamagePerAttack times the critical hit value. Example: buffed 15, base 10,
	    // advantage 2, crit 0.5 → 30 + 5 = 35.
	    if (target.IsMatchFavorite((int)FavoriteBuildingType))
	    {
	        target.TakeDamage(GetBufferedDamagePerAtack() * FavoriteAdvantage + DamagePerAttack * unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.CriticalHit), this);
	    }
	    else
	    {
	        target.TakeDamage(GetBufferedDamagePerAtack() + DamagePerAttack * unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.CriticalHit), this);
	    }
	    // A checked critical hit plays its sound and effect, then CheckOver ends that check.
	    if (unitBuffManager.IsChecked(UnitBuff.BuffType.CriticalHit))
	    {
	        AudioManager.Instance.PlayClip("sfx_herocriticalhit", AudioManager.AudioType.sfx, false, true);
	        PlayPreLoadFx(FxPool.PreLoadFxName.HeroCriticalHit, pos);
	        unitBuffManager.CheckOver(UnitBuff.BuffType.CriticalHit);
	    }
	    target.PlayAttackEffect(this);
	}
	
	public void DrawDebug()
	{
	    // Forwards gizmo drawing to the skill manager.
	    skillUpdateManager.OnDrawGizmos();
	}
}
