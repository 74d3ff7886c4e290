/*
 * Acts as the soldier-like combat unit behind a trap building. It loads damage, range, radius,
 * area limit, delay and target type from the property table that matches its trap type and level.
 * The owning building parents it and places it at its footprint with AssignBuilding.
 * ControllerTrap is created after the stats are loaded. SeekSurroundEnemyTrap reads the attacking
 * role's dropped hero, pet and soldiers, and returns the nearest ones within the trap radius,
 * capped at the area limit. HP and DPS buffs do nothing for this unit.
 */
using System;
using System.Collections.Generic;
using AutoGenerate;
using UnityEngine;

class BuildingTrapUnit : Soldier
{
    private int _TrapType;
    /// <summary>
    /// Source of the position used for target distances, and of the destroyed state.
    /// </summary>
    public BuildingBase _trapBuilding;
    private ControllerTrap _controllerTrap;
    private float _delayTime = 0;
    private float _aiPauseTime = 0;

    public BuildingTrapUnit(Role role, Vector3 pos, int row, int col, int soldierType, int level, BuildingBase trapBuilding)
        : base(role, pos, row, col, soldierType, level, Unit.UnitType.Trap)
    {
        this._TrapType = soldierType;
        this._level = level;
        this._trapBuilding = trapBuilding;
    }

    public void AssignBuilding(Transform root, Tile blockTile)
    {
        float cellSize = SceneMapConfig.cellSize;
        _unitObj.transform.parent = root.transform;        
        // The sprite spans 2.5 cells per footprint row and column. For example, a 2×2 footprint
        // gives 5 cells on each axis.
        this.animatedSprite.scale = new Vector3(cellSize * row*2.5f, cellSize * col*2.5f);
        // The unit sits at the bottom-right corner of the block's nav poly, and its first child
        // (effects) is re-centred on it.
        this._unitObj.transform.position = blockTile.GetPoly().BottomRight;
        if (_unitObj.transform.childCount > 0)
        {
            Transform effs = _unitObj.transform.GetChild(0);
            effs.localPosition = Vector3.zero;
        }
    }

    protected override void CreateController()
    {
        // Stats must be loaded before ControllerTrap is created.
        InitSoldierProperty();
        _controller = _controllerTrap = new ControllerTrap(_unitObj);
    }

    protected override string UnitResourceName
    {
        get
        {
            return CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((AutoGenerate.Type.BuildingType)_TrapType).AnimationBaseName;
        }
    }

    public AutoGenerate.Type.BuildingType GetTrapType
    {
        get { return (AutoGenerate.Type.BuildingType)_TrapType; }
    }

    protected override void InitSoldierProperty()
    {
        // A level of 0 reads the level-1 row.
        if (this._level == 0) this._level = 1;
        switch (_TrapType)
        {
            // Each trap type reads its own property table. Only FrostTrap sets a pause time, and
            // an unlisted type keeps the stats it already had.
            case (int)AutoGenerate.Type.BuildingType.Trap:
                {
                    _damagePerAttack = CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this._level).Damage;
                   _attackRange = CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this._level).Range;
                   _Radius = CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this._level).Radius;
                   _AoeLimit = CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this._level).AoeLimit;
                   _DamageType = CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this._level).DamageType;
                   _TargetType = CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this._level).TargetType;
                   _delayTime = CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this._level).Delay;
                }
                break;
            case (int)AutoGenerate.Type.BuildingType.HeavyTrap:
                {
                    _damagePerAttack = CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(this._level).Damage;
                   _attackRange = CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(this._level).Range;
                   _Radius = CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(this._level).Radius;
                   _AoeLimit = CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(this._level).AoeLimit;
                   _DamageType = CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(this._level).DamageType;
                   _TargetType = CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(this._level).TargetType;
                    _delayTime = CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(this._level).Delay;
                }
                break;
            case (int)AutoGenerate.Type.BuildingType.FogTrap:
                {
                    _damagePerAttack = CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(this._level).Damage;
                   _attackRange = CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(this._level).Range;
                   _Radius = CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(this._level).Radius;
                   _AoeLimit = CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(this._level).AoeLimit;
                   _DamageType = CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(this._level).DamageType;
                   _TargetType = CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(this._level).TargetType;
                   _delayTime = CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(this._level).Delay;
                }
                break;
            case (int)AutoGenerate.Type.BuildingType.FrostTrap:
                {
                    _damagePerAttack = CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(this._level).Damage;
                   _attackRange = CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(this._level).Range;
                   _Radius = CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(this._level).Radius;
                   _AoeLimit = CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(this._level).AoeLimit;
                   _DamageType = CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(this._level).DamageType;
                   _TargetType = CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(this._level).TargetType;
                   _delayTime = CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(this._level).Delay;
                   _aiPauseTime = CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(this._level).PauseTime;
                }
                break;
        }

        // DamagePerAttack truncates to an integer, so for example 12.7 becomes 12.
        // _attackRangeBase keeps the unbuffed range, and ApplyBuff runs after both are set.
        _damagePerAttack = DamagePerAttack;
        _attackRangeBase = _attackRange;
        this.ApplyBuff();
    }

    protected override int HpMax
    {
        get
        {
            // Only Trap and HeavyTrap have hitpoints in their tables; every other trap type
            // reports 0.
            switch (_TrapType)
            {
                case (int)AutoGenerate.Type.BuildingType.Trap:
                    {
                        return CharacterDefineData.Instance.Manager.TrapPropertyData.GetPropertyByKeyName(this._level).Hitpoints;
                    }
                case (int)AutoGenerate.Type.BuildingType.HeavyTrap:
                    {
                        return
                            CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(this._level).Hitpoints;
                    }
                default:
                    return 0;
            }
        }
    }

    protected override float DamagePerAttack
    {
        get
        {
            return (int)_damagePerAttack;
        }
    }

    public AutoGenerate.Type.DamageType GetDamageType
    {
        get { return this._DamageType; }
    }

    public AutoGenerate.Type.TargetType GetTargetType
    {
        get { return this._TargetType; }
    }

    public float GetDelayTime
    {
        get { return this._delayTime; }
    }

    public float GetAIPauseTime
    {
        get { return this._aiPauseTime; }
    }

    public List<Unit> SeekSurroundEnemyTrap()
    {
        List<Unit> touchUnits = new List<Unit>();

        // An empty list comes back when there is no attacking role or no troops.
        if (Level.Instance.AttackRole==null || Level.Instance.AttackRole.Troops == null)
            return touchUnits;

        // Distances are compared squared against the radius, measured from the building's position
        // and not the unit's.
        float radSqr = _Radius;
        radSqr *= radSqr;

        HeroBase hero = Level.Instance.AttackRole.Troops.dropedHero;
        List<Soldier> soliders = Level.Instance.AttackRole.Troops.dropedSoldiers;

        Vector3 myPos = _trapBuilding.Position;
        // The hero and its pet are tested by distance and state only; the target-type filter
        // applies just to soldiers.
        if (hero != null && !hero.IsDead() && hero.GetIsActive())
        {
            Vector3 diff = hero.Position - myPos;
            if (diff.sqrMagnitude <= radSqr)
                touchUnits.Add(hero);

            if (hero.pet != null && !hero.pet.IsDead() && hero.pet.GetIsActive())
            {
                diff = hero.pet.Position - myPos;
                if (diff.sqrMagnitude <= radSqr)
                    touchUnits.Add(hero.pet);
            }
        }

        foreach (Soldier soldier in soliders)
        {
            // With a TargetType of Both every soldier passes; Ground keeps only non-flyers, and
            // Air keeps only flyers.
            bool isValidSoldier = this.TargetType == AutoGenerate.Type.TargetType.Both
                || (this.TargetType == AutoGenerate.Type.TargetType.Ground && !soldier.CanFly())
                || (this.TargetType == AutoGenerate.Type.TargetType.Air && soldier.CanFly());
            if (!isValidSoldier)
                continue;

            if (soldier != null && !soldier.IsDead() && soldier.GetIsActive())
            {
                Vector3 diff = soldier.Position - myPos;
                if (diff.sqrMagnitude <= radSqr)
                    touchUnits.Add(soldier);
            }
        }

        // Swap sort into ascending squared distance, so the nearest units come first.
        for (int i = 0; i < touchUnits.Count; ++i)
        {
            for (int j = i + 1; j < touchUnits.Count; ++j)
            {
                Vector3 diff1 = touchUnits[i].Position - myPos;
                Vector3 diff2 = touchUnits[j].Position - myPos;
                if (diff1.sqrMagnitude > diff2.sqrMagnitude)
                {
                    Unit t = touchUnits[i];
                    touchUnits[i] = touchUnits[j];
                    touchUnits[j] = t;
                }
            }
        }

        // The list is cut to the nearest _AoeLimit units. For example, 5 units in range with a
        // limit of 3 leave the closest 3.
        if (touchUnits.Count > _AoeLimit)
        {
            touchUnits.RemoveRange(_AoeLimit, touchUnits.Count - _AoeLimit);
        }

        return touchUnits;
    }

    public bool IsDeadTower()
    {
        return _trapBuilding.IsDestroyed();
    }

    public BuildingBase GetBuildingTrap
    {
        get
        {
            return _trapBuilding;
        }
    }

    /// <summary>
    /// Buff steps from the base class are switched off for traps.
    /// </summary>
    protected override void ApplyHpBuff()
    {
    }

    protected override void ApplyDpsBuff()
    {
    }

}
