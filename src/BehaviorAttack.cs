/*
 * Drives one unit's attack on a building or a unit through a small state machine of Move, Ready
 * and Attack, which Run steps each frame. Setters choose the target and its stats. ExecuteBegin
 * checks range through CheckMove, then either starts a BehaviorMove sub-behavior toward a computed
 * attack position or enters Ready. Ready waits out the cooldown, and Attack calls OnStartAttack on
 * the unit. The cooldown is carried in _deltaTime across runs, using the level time stamped in
 * _lastTime at each attack and at ExecuteEnd.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using SolroVel;
using UnityEngine;
using MelnoRel.Replays;

public class BehaviorAttack : BehaviorBase
{
    /// <summary>
    /// Seconds an auto-attacking ground unit may stay in Move before it gives up. The timer is
    /// refilled each time Move is entered.
    /// </summary>
    private const float k_moveTimer = 6f;
    /// <summary>
    /// NotSet is never passed to GotoState, which would throw on it. It only marks an attack that
    /// is inactive or has just begun.
    /// </summary>
    protected State _state = State.NotSet;
    protected float _attackRanger;
    protected BuildingBase _buildingTarget;
    protected Unit _unitTarget;
    /// <summary>
    /// Optional area targets, set directly or rebuilt from _delUpdataAorTarget by UpdataAorTarget.
    /// </summary>
    protected List<Unit> _AorUnitTarget;
    /// <summary>
    /// The attack spot chosen by CaculateAttackPosition, or the forced spot from
    /// SetForceAttackBuilding. It is the Move destination and the point recorded in replay MoveTo
    /// ops.
    /// </summary>
    protected Vector3 _targetPos;
    protected DamageType _damageType;
    /// <summary>
    /// Time since the last attack started; Ready fires once it reaches _attackTime. Starting at 5
    /// lets the first attack come with no wait whenever the cooldown is 5 seconds or less.
    /// </summary>
    public float _deltaTime;
    /// <summary>
    /// Level time of the last attack or the last ExecuteEnd. ExecuteBegin uses it to credit the
    /// time that passed while the behavior was inactive.
    /// </summary>
    private float _lastTime;

    /// <summary>
    /// Seconds between attacks: 1 / AttackPerSecond, plus any random jitter added by the stat
    /// setters.
    /// </summary>
    private float _attackTime;
    //world variable
    private byte[] _attackPerSecondBytes;
    private byte[] _damagePerAttackBytes;
    /// <summary>
    /// Set by SetForceAttackBuilding and consumed by the next ExecuteBegin.
    /// </summary>
    protected bool _bForceAttackBuilding;
    protected AttackTargetType _attackTargetType;
    public bool canMove = true;
    /// <summary>
    /// Raised by a wall-destroyed message while a unit that is not under command targets a wall.
    /// GotoState then ends the behavior at the next transition made while in Attack.
    /// </summary>
    private bool _willStopAttack;

    /// <summary>
    /// The poly, wall and edge point are copied from the unit by RefreshTargetLinked and steer the
    /// building position search. ExecuteEnd clears the poly and the wall but keeps the edge point.
    /// </summary>
    private NavPoly _targetPoly;
    private BuildingWall _linkedWall;
    private Vector3 _linkedWallEdgePt = Vector3.zero;

    protected float _moveTimer;
    /// <summary>
    /// True while the target was picked automatically. Entering Ready clears it, so the Move
    /// give-up timer applies only before the first arrival.
    /// </summary>
    protected bool _bAutoAttack;
   
  
    public delegate List<Unit> DelUpdataAorTarget(Unit unit);
    protected DelUpdataAorTarget _delUpdataAorTarget;

    public BehaviorAttack(UnitObj unit)
        : base(unit)
    {
        _deltaTime = 5.0f;

        _lastTime = 0f;

        // Only soldiers, heroes and pets subscribe to unit messages, so only they react to wall
        // destruction.
        if ((unit.unit.GetUnitType == Unit.UnitType.Soldier) || (unit.unit.GetUnitType == Unit.UnitType.Hero) || (unit.unit.GetUnitType == Unit.UnitType.Pet))
        {
            MsgCenter.GamePlayCenter.AddListener(OnUnitMsg, MsgInternalDefine.Unit);
        }
    }

    public float AttackPerSecond
    {
        get
        {
            if (_attackPerSecondBytes == null)
                return 0f;
            return BufferBite.DebiteFloat(_attackPerSecondBytes);
        }
        set
        {
            _attackPerSecondBytes = BufferBite.Bite(value);

            // A zero or negative rate leaves _attackTime at 0, so Ready attacks on every Run. A
            // rate of 2 per second gives 0.5 seconds.
            _attackTime = 0f;

            if (value > 0)
            {
                _attackTime = 1f / value;
            }
        }
    }

    public float DamagePerAttack
    {
        get
        {
            if (_damagePerAttackBytes == null)
                return 0f;
            return BufferBite.DebiteFloat(_damagePerAttackBytes);
        }
        set { _damagePerAttackBytes = BufferBite.Bite(value); }
    }
   
    public AttackTargetType GetAttackTargetType
    {
        get { return _attackTargetType; }
    }

    private void OnUnitMsg(MsgBase note)
    {
        if (this == null)
            return;

        if (!IsRun())
            return;

        MsgUnit msg = note as MsgUnit;
        if (msg != null)
        {
            switch (msg.msgType)
            {
                case MsgUnitDefine.onDestroyWall:
                    {
                        // Any destroyed wall trips this, not only the one being attacked, as long
                        // as the current target is a wall and the unit is not under command.
                        if (_attackTargetType == AttackTargetType.Building && _buildingTarget != null)
                        {
                            if (_buildingTarget.BuildingType == (int)BuildingType.Wall && !_unit.unit.IsInCommand)
                            {
                                _willStopAttack = true;
                            }
                        }
                    }
                    break;
            }
        }
    }

    public override void ExecuteEnd()
    {
        base.ExecuteEnd();
        // Stamped so the next ExecuteBegin can count the inactive time toward the cooldown.
        _lastTime = Level.Instance.levelTime;
        _state = State.NotSet;

        _targetPoly = null;
        _linkedWall = null;

        // Releases this unit's aim registration on the building it last targeted.
        if (_unit.unit.lastTargetBuilding != null)
        {
            _unit.unit.lastTargetBuilding.CancelAim(_unit.unit);
        }
    }

    public override void Clean()
    {
        base.Clean();
        // Drops the callbacks so neither the sprite nor the area-target delegate keeps calling
        // into this behavior.
        _unit.unit.animatedSprite.animationEventDelegate = null;
        _delUpdataAorTarget = null;
    }

    public override void ExecuteBegin()
    {
        base.ExecuteBegin();

        _willStopAttack = false;

        _state = State.NotSet;

        // A forced attack skips range checks and movement entirely.
        if (_bForceAttackBuilding)
        {
            ForceStartAttackBuilding();
            return;
        }

        // Against units, the inactive time is added to what was already counted. Against
        // buildings, _deltaTime is replaced by the time since _lastTime. For example, with the
        // last attack at 10, now at 12 and _attackTime 0.5, the building case gives 2 and is ready
        // at once.
        if (_attackTargetType == AttackTargetType.Unit)
        {
            _deltaTime += Level.Instance.levelTime - _lastTime;
        }
        else
        {
            _deltaTime = Level.Instance.levelTime - _lastTime;
        }

        CheckMove();
    }

    public bool IsAttackingBuilding(BuildingBase building)
    {
        return _buildingTarget == building;
    }

    public bool IsInAttackRange(Vector3 targetPos, Vector3 mpos, float range)
    {
        if (LeMath.NearEnoughWith2D(targetPos, mpos, range))
        {
            return true;
        }

        return false;
    }

    public bool IsInAttackRange(float range)
    {
        // The unit's height is zeroed before the distance test.
        Vector3 dstPos = _unit.Position; dstPos.y = 0;

        float r = range;

        // For building targets, a positive range is padded by half the block size, so range 2 on a
        // BlockSize 4 building tests 4. A zero or negative range is used as given.
        if (range > 0)
        {
            switch (_attackTargetType)
            {
                case AttackTargetType.Building:
                    range += (_buildingTarget.BlockSize / 2f);
                    break;
            }

            r = range;
        }
        bool bReady = LeMath.NearEnoughWith2D(dstPos, TargetPosition(), r);
        return bReady;
    }

    /// <summary>
    /// With bHasSelTargetPos, range is measured to the already chosen _targetPos instead of the
    /// live target. Run passes CanFly() for this flag.
    /// </summary>
    protected bool CanAttack(bool bHasSelTargetPos = false)
    {
        bool bReady = bHasSelTargetPos ? IsInAttackRange(_unit.Position, _targetPos, _attackRanger) : IsInAttackRange(_attackRanger);

        // Ranged units, and any attack on a unit target, need only be in range.
        if (_unit.unit.RangeAttack() || _attackTargetType == AttackTargetType.Unit)
        {
            return bReady;
        }
        else
        {
            if (bReady)
            {
                NavPoly validPoly;
                Vector3 interPos;
                NavMesh navMesh = Level.Instance.gameScene.GetNavMesh();

                // A melee attacker on a building is also refused when the nav mesh reports a
                // wall-flagged intersection on the line from the unit to the block center. That
                // unit is then sent to Move instead.
                if (navMesh.IntersectByBlockField(_unit.Position, _buildingTarget.GetBlockPoly().Center, Level.Instance.gameScene.GetFlagByName("wall") , _buildingTarget.GetBlockPoly(), out validPoly, out interPos))
                {
                    return false;
                }
            }

            return bReady;
        }
    }

    protected void CheckMove()
    {
        // bReady is true here when the unit cannot attack yet, meaning it must move.
        bool bReady = !CanAttack();

        if (!canMove && bReady)
        {
            ExecuteEnd();
            return;
        }

        if (bReady)
        {
            // Melee ground units give up when the wall they would reach reports itself
            // unreachable. That wall is the target wall or, failing that, the linked wall.
            if (!_unit.unit.RangeAttack() && !_unit.unit.CanJump() && !_unit.unit.CanFly())
            {
                BuildingBase target = _buildingTarget;
                if (!(_buildingTarget is BuildingWall) && _linkedWall != null)
                {
                    target = _linkedWall;
                }

                if (target is BuildingWall)
                {
                    BuildingWall wall = target as BuildingWall;
                    if (wall.IsUnReachedWall())
                    {
                        ExecuteEnd();
                        return;
                    }
                }
            }

      
            // If no attack position is found, the attack ends rather than moving.
            bool bCaculatePt = CaculateAttackPosition(out _targetPos);
            if (!bCaculatePt)
            {
                ExecuteEnd();
                return;
            }



            // The move is reissued only when the unit is not already moving or the destination
            // differs from BehaviorMove's current target. An unchanged order therefore neither
            // restarts pathing nor records another replay op.
            if(_state != State.Move || _targetPos != (_unit.unit.controller.GetBehavior(typeof(BehaviorMove)) as BehaviorMove).GetTargetPos())
            {
                GotoState(State.Move);
            
                AddMoveOp();
            }
        }
        else
        {
            GotoState(State.Ready);
        }
    }

    /// <summary>
    /// Copies the unit's link data, then clears it on the unit, so each link is used by only one
    /// target assignment.
    /// </summary>
    private void RefreshTargetLinked()
    {
        _targetPoly = _unit.unit.linkedPoly;
        _linkedWall = _unit.unit.linkedWall;
        _linkedWallEdgePt = _unit.unit.linkedWallEdgePt;

        _unit.unit.ClearTargetLink();
    }

    public NavPoly targetPoly 
    {
        get
        {
            return _targetPoly;
        }
    }

    public BuildingWall linkedWall
    {
        get
        {
            return _linkedWall;
        }
    }

    public Vector3 linkedWallEdgePt
    {
        get
        {
            return _linkedWallEdgePt;
        }
    }

    /// <summary>
    /// Moves the unit's aim registration from its previous building to this one, then records the
    /// target and pulls in the link data.
    /// </summary>
    public void SetBuildingTarget(BuildingBase target, bool bAutoAttack = true)
    {
        if (_unit.unit.lastTargetBuilding != null && _unit.unit.lastTargetBuilding != target)
        {
            _unit.unit.lastTargetBuilding.CancelAim(_unit.unit);
        }
        
        _unit.unit.lastTargetBuilding = target;
        _unit.unit.lastTargetBuilding.AddAim(_unit.unit);

        _buildingTarget = target;
        _attackTargetType = AttackTargetType.Building;
        _bAutoAttack = bAutoAttack;

        RefreshTargetLinked();
    }

    public BuildingBase GetBuildingTarget()
    {
        return _buildingTarget;
    }
    
    public void SetBuildingTarget(BuildingBase target, float ranger, float aps, float damage, bool bAutoAttack = true)
    {
        if (_unit.unit.lastTargetBuilding != null && _unit.unit.lastTargetBuilding != target)
        {
            _unit.unit.lastTargetBuilding.CancelAim(_unit.unit);
        }

        _unit.unit.lastTargetBuilding = target;
        _unit.unit.lastTargetBuilding.AddAim(_unit.unit);

        SetBuildingTarget(target, true);
        _attackRanger = ranger;
        // Setting the rate resets _attackTime, so the cooldown jitter below must come after it.
        AttackPerSecond = aps;

        // Non-heroes get randomized stats. A range of 1 or more grows by 0 to 1 for ranged units
        // or shifts by up to ±0.5 for melee units. The cooldown shifts by up to ±0.1 s, so 2
        // attacks per second gives 0.4 to 0.6 s.
        if(_unit.unit.GetUnitType != Unit.UnitType.Hero)
        {
            if(_attackRanger >= 1f)
            {
                if(_unit.unit.RangeAttack())
                {
                    _attackRanger  += UnityEngine.Random.Range(0f, 1f);
                }
                else
                {
                    _attackRanger  += UnityEngine.Random.Range(-0.5f, 0.5f);
                }
            }

            _attackTime += UnityEngine.Random.Range(-0.1f, 0.1f);
        }

        DamagePerAttack = damage;
        _bAutoAttack = bAutoAttack;
    }

    public void SetUnitTarget(Unit target, bool bAutoAttack = false)
    {
        _unitTarget = target;
        _attackTargetType = AttackTargetType.Unit;
        _bAutoAttack = bAutoAttack;
    }

    public Unit GetUnitTarget()
    {
        return _unitTarget;
    }

    public void SetUnitTarget(Unit target, float ranger, float aps, float damage, DamageType damageType, bool bAutoAttack = false)
    {
        // Passes false, then overwrites _bAutoAttack with the caller's value at the end.
        SetUnitTarget(target, false);
        _attackRanger = ranger;
        AttackPerSecond = aps;
        // The jitter comes after the rate setter, which resets _attackTime. Unlike the building
        // setter, this one also applies it to heroes.
        _attackTime += UnityEngine.Random.Range(-0.1f, 0.1f);
        DamagePerAttack = damage;
        _damageType = damageType;
        _bAutoAttack = bAutoAttack;
    }

    public void SetAorAttackUnitTarget(List<Unit> targets)
    {
        _AorUnitTarget = targets;
    }

    public List<Unit> GetAorAttackUnitTarget()
    {
        return _AorUnitTarget;
    }

    public override void Run(float dt)
    {
        base.Run(dt);

        // A dead or destroyed target ends the behavior. In Attack, an animation still playing is
        // allowed to finish first, and the check repeats every frame.
        if (CheckAttackTargetKilled())
        {
            if(_unit.unit.IsPlaying() && _state == State.Attack)
            {
                return;
            }

            ExecuteEnd();
            return;
        }

        // The sub-behavior, which is BehaviorMove while in Move, is stepped from this Run.
        if (_subBehavior != null && _subBehavior.IsRun())
        {
            _subBehavior.Run(dt);
        }

        // A tower that needs rotation turns each frame toward the live target position.
        if (_unit.unit.GetUnitType == Unit.UnitType.Tower)
        {
            BuildingTowerUnit towerUnit = _unit.unit as BuildingTowerUnit;
            if (towerUnit.needRotate)
            {
                towerUnit.SetSwirling(towerUnit.GetTowerTargetOrientation(TargetPosition()));
            }
        }

        // The cooldown counter advances in every state.
        _deltaTime += dt;
        switch (_state)
        {
            case State.Move:
                // The give-up timer applies only to ground auto-attackers that are not under
                // command.
                if (!_unit.unit.IsInCommand && _bAutoAttack && _unit.unit.CanFly() == false && _unit.unit.CanJump() == false)
                {
                    _moveTimer -= dt;
                    if (_moveTimer <= 0)
                    {
                        ExecuteEnd();
                        break;
                    }
                }

                // Without a building target this never switches to Ready; the end of the sub-move
                // decides instead.
                if (CanAttack(_unit.unit.CanFly()) && _buildingTarget != null)
                {
                    GotoState(State.Ready);
                }
                else
                {
                    // Once the move has finished: a failed path search on a building target ends
                    // the attack. Otherwise a building target enters Ready, even if still out of
                    // range, and no building target ends the behavior.
                    if (_subBehavior == null || !_subBehavior.IsRun())
                    {
                        BehaviorMove move = _subBehavior as BehaviorMove;

                        if (_buildingTarget != null && _subBehavior != null && move != null && move.bNotFindPath)
                        {
                            //是否可以被攻击的建筑物包围攻击.
                            ExecuteEnd();
                            break;
                        }

                        if (_buildingTarget != null)
                        {
                            GotoState(State.Ready);
                        }
                        else
                        {
                            ExecuteEnd();
                        }
                    }
                }
                break;
            case State.Attack:
                // Attack lasts until the animation stops or a full cooldown passes; towers leave
                // it on the next frame. Mobile units then re-check range and may move again.
                if (!_unit.unit.IsPlaying() || _deltaTime >= _attackTime || _unit.unit.GetUnitType == Unit.UnitType.Tower)
                {
                    if (canMove)
                    {
                        GotoState(CanAttack() ? State.Ready : State.Move);
                    }
                    else
                    {
                        GotoState(State.Ready);
                    }
                }
                
                
                break;
            case State.Idle:
                break;
            case State.Ready:
                // Resetting _deltaTime here starts the next cooldown at the moment this attack
                // begins.
                if (_deltaTime >= _attackTime)
                {
                    _deltaTime = 0;
                    GotoState(State.Attack);
                    _lastTime = Level.Instance.levelTime;
                }
                break;
        }
    }

    private bool CheckAttackTargetKilled()
    {
        // A null target counts as not killed.
        var result = true;

        switch (_attackTargetType)
        {
            case AttackTargetType.Building:
                result = _buildingTarget != null && _buildingTarget.IsDestroyed();
                break;
            case AttackTargetType.Unit:
                result = _unitTarget != null && _unitTarget.IsDead();
                break;
        }
        return result;
    }

    /// <summary>
    /// Uses Position for range checks and tower facing. GetTargetPos uses a building's RootPostion
    /// for facing animations.
    /// </summary>
    protected Vector3 TargetPosition()
    {
        var result = Vector3.zero;
        switch (_attackTargetType)
        {
            case AttackTargetType.Building:
                result = _buildingTarget.Position;
                break;
            case AttackTargetType.Unit:
                result = _unitTarget.Position;
                break;
        }
        return result;
    }

    protected bool CaculateAttackPosition(out Vector3 pos)
    {
        pos = Vector3.zero;
        switch (_attackTargetType)
        {
            case AttackTargetType.Building:
                {
                    // Only a commanded ranged ground unit with a building target uses
                    // GetAttackPosByTarget. Unit targets use the target's current position and
                    // always succeed.
                    if (_bAutoAttack || !_unit.unit.RangeAttack() || _unit.unit.CanFly() || _unit.unit.CanJump() || _buildingTarget == null)
                    {
                        return CaculateBuildingTargetAttackPosition(_attackRanger, _buildingTarget, out pos);
                    }
                    else
                    {
                        return GetAttackPosByTarget(_attackRanger, _unit.unit, _buildingTarget, out pos);
                    }
                }
                
            case AttackTargetType.Unit:
                pos = _unitTarget.Position;
                break;
        }
        return true;
    }

    /// <summary>
    /// Asks the nav mesh for a ground or building field within range of targetPos, approached from
    /// the unit's side; bRange is passed in inverted. If none is found, or no path leads there, it
    /// picks a random spot near the middle of where a nearby poly meets the range circle.
    /// </summary>
    public static Vector3 GetAttackPosByTarget(float range, Unit unit, Vector3 targetPos, bool bRange)
    {
        Vector3 pos = unit.Position;
        Vector3 dir = pos - targetPos;
        dir.Normalize();
        int flag = Level.Instance.gameScene.GetFlagByName("ground") | Level.Instance.gameScene.GetFlagByName("building");
        NavMesh navMesh = Level.Instance.gameScene.GetNavMesh();

        Vector3 validpt;
        bool ret = navMesh.FindValidFieldInRange(targetPos, range, !bRange, flag , dir, out validpt);

        if (!ret || !unit.NavAgent.FindPath(pos, validpt, flag, -1, 0, false))
        {
            // The fallback poly is searched with 0.707 times the range, so range 10 gives 7.07.
            NavPoly validPoly = unit.GetCanRangeAttackAndValidPoly(targetPos, 0.707f * range, -1);
            Vector3 v1, v2;
            if (validPoly != null && validPoly.GetIntersectCircularField(targetPos, range, out v1, out v2))
            {
                // The random spread is at most 1 per axis: v1.x 2 and v2.x 5 give d = 1 and x
                // between 2.5 and 4.5. If no fallback poly is found, validpt keeps the value
                // FindValidFieldInRange wrote.
                float d = Mathf.Min(1f, (v2.x - v1.x) * 0.5f);
                float e = Mathf.Min(1f, (v1.z - v2.z) * 0.5f);
                Vector3 c = (v1 + v2) * 0.5f;
                validpt.x = MelnoRel.Replays.Random.Range(c.x - d, c.x + d);
                validpt.z = MelnoRel.Replays.Random.Range(c.z - e, c.z + e);
            }
        }

        return validpt;
    }

    /// <summary>
    /// Used for commanded ranged ground units, and always returns true.
    /// </summary>
    private bool GetAttackPosByTarget(float range, Unit unit, BuildingBase target, out Vector3 selPos)
    {
        selPos = Vector3.zero;
        
		// A flying unit takes a random point within 1 of the block center on each axis, capped at
		// half the block's width or depth.
		if (unit.CanFly())
		{
			Vector3 ptLB = target.GetBlockPoly().TopLeft;
            Vector3 ptRT = target.GetBlockPoly().BottomRight;
            float val = Mathf.Min(1f, (ptRT.x - ptLB.x) * 0.5f);
            float val2 = Mathf.Min(1f, (ptLB.z - ptRT.z) * 0.5f);
            Vector3 vec = (ptLB + ptRT) * 0.5f;
            selPos.x = MelnoRel.Replays.Random.Range(vec.x - val, vec.x + val);
            selPos.z = MelnoRel.Replays.Random.Range(vec.z - val2, vec.z + val2);
            return true;
		}
		
        // Link data hands the choice to the shared building position search.
        if (!unit.CanFly() && (!(target is BuildingWall) && _linkedWall != null) || (_targetPoly != null && !_targetPoly.IsDestroyed()))
        {
            return CaculateBuildingTargetAttackPosition(range, target, out selPos);
        }

        Vector3 pos = unit.Position;
        Vector3 tarPos = target.Position;
        Vector3 dir = pos - tarPos;
        dir.Normalize();

        // Range counts from the building center, so half the block size is added.
        range += target.BlockSize/2f;

        int flag = Level.Instance.gameScene.GetFlagByName("ground") | Level.Instance.gameScene.GetFlagByName("building");
        NavMesh navMesh = Level.Instance.gameScene.GetNavMesh();
        bool ret = navMesh.FindValidFieldInRange(tarPos, range, !unit.RangeAttack(), flag, dir, out selPos);

        // Jumping units skip the path check on the first result.
        if (!ret || (!unit.CanJump() && !unit.NavAgent.FindPath(pos, selPos, flag, -1, 0, false)))
        {
            NavPoly validPoly = unit.GetCanRangeAttackAndValidPoly(target.GetBlockPoly().GetNearestPoint(tarPos), 0.707f * range, -1, null);

            Vector3 v1, v2;
            if (validPoly != null && validPoly.GetIntersectCircularField(tarPos, range, out v1, out v2))
            {
                float d = Mathf.Min(1f, (v2.x - v1.x) * 0.5f);
                float e = Mathf.Min(1f, (v1.z - v2.z) * 0.5f);
                Vector3 c = (v1 + v2) * 0.5f;
                selPos.x = MelnoRel.Replays.Random.Range(c.x - d, c.x + d);
                selPos.z = MelnoRel.Replays.Random.Range(c.z - e, c.z + e);
            }

            if (!unit.NavAgent.FindPath(pos, selPos, flag, -1, 0, false))
            {
                // If there is still no path, the point is mirrored through the building center:
                // target (10,0,10) and point (12,0,10) give (8,0,10).
                selPos = tarPos + (tarPos - selPos);
            }
        }

        return true;
    }

    /// <summary>
    /// The main building attack-position search. It returns false only when a linked poly misses
    /// the range circle or a well-connected wall offers no reachable spot. A null target falls back
    /// to _buildingTarget.
    /// </summary>
    public bool CaculateBuildingTargetAttackPosition(float range, BuildingBase target, out Vector3 selPos)
    {
        selPos = Vector3.zero;

        if (target == null)
        {
            target = _buildingTarget;
        }

        NavPoly selTarget = target.GetBlockPoly();
        Vector3 pos = _unit.Position;

        if(_unit.unit.CanFly())
        {
            Vector3 ptLB = target.GetBlockPoly().TopLeft;
            Vector3 ptRT = target.GetBlockPoly().BottomRight;

            float val = Mathf.Min(1f, (ptRT.x - ptLB.x) * 0.5f);
            float val2 = Mathf.Min(1f, (ptLB.z - ptRT.z) * 0.5f);
            Vector3 vec = (ptLB + ptRT) * 0.5f;
            selPos.x = MelnoRel.Replays.Random.Range(vec.x - val, vec.x + val);
            selPos.z = MelnoRel.Replays.Random.Range(vec.z - val2, vec.z + val2);
            return true;
        }

        // A ranged unit already within range, plus half the block size, stays where it is.
        if(_unit.unit.RangeAttack())
        {
            if (IsInAttackRange(target.Position, pos, (range + target.BlockSize / 2f)))
            {
                if (_unit.unit.GetUnitType == Unit.UnitType.Pet)
                {
                    Debug.LogWarning("IsInAttackRange "+ (range + target.BlockSize / 2f));
                }

                selPos = pos;
                return true;
            }
        }

        Vector3 dir = Vector3.zero;
        Vector3 p1;
        NavMesh navMesh = Level.Instance.gameScene.GetNavMesh();
        NavPoly p;
        Vector3 v;
        // Melee ground units with a linked wall aim at the wall's edge point nearest the stored
        // link point. dir is set perpendicular to the outward direction so the unit can spread
        // sideways along the edge.
        if (!_unit.unit.CanFly() && !_unit.unit.CanJump() && !(target is BuildingWall) && _linkedWall != null)
        {
            selPos = _linkedWallEdgePt;
            target = _linkedWall;
            selTarget = target.GetBlockPoly();
            selPos = selTarget.GetEdgePoint(selPos);
            p1 = selPos - selTarget.Center; p1.y = 0; p1.Normalize();
            dir = Quaternion.Euler(new Vector3(0, 90, 0)) * p1;
        }
        else
        {
            // A live linked poly yields a random spot near the middle of its overlap with the
            // padded range circle.
            if (_targetPoly != null && !_targetPoly.IsDestroyed())
            {
                selTarget = _targetPoly;
                Vector3 v1, v2;
                // No spot is found when the poly does not meet the range circle.
                if (selTarget.GetIntersectCircularField(target.Position, range + target.BlockSize * 0.5f, out v1, out v2))
                {
                    float d = Mathf.Min(1f, (v2.x - v1.x) * 0.5f);
                    float e = Mathf.Min(1f, (v1.z - v2.z) * 0.5f);
                    Vector3 c = (v1 + v2) * 0.5f;
                    selPos.x = MelnoRel.Replays.Random.Range(c.x - d, c.x + d);
                    selPos.z = MelnoRel.Replays.Random.Range(c.z - e, c.z + e);
                    return true;
                }
                return false;
            }
            else
            {
                if (_unit.unit.CanFly() && range <= 0)
                {
                    selPos = selTarget.Center;
                }
                else
                {
                    if (target is BuildingWall)
                    {
                        int flag = Level.Instance.gameScene.WalkingFlag;

                        // Melee ground units attacking a wall with fewer than 3 neighbours go to
                        // its nearest point, mirrored through the wall center if unreachable.
                        // Walls with more neighbours try the candidate list in order, take the
                        // first reachable spot, and fail if none is reachable.
                        if (!_unit.unit.RangeAttack() && !_unit.unit.CanJump())
                        {
                            BuildingWall wallTarget = target as BuildingWall;
                            if (wallTarget.NeighbourNum < 3)
                            {
                                selPos = wallTarget.GetBlockPoly().GetNearestPoint(pos);

                                if (_unit.unit.NavAgent.FindPath(pos, selPos, flag, -1, 0, false))
                                {
                                    return true;
                                }

                                selPos = target.Position + (target.Position - selPos);
                                return true;
                            }
                            else
                            {
                                List<Vector3> lstNearestValidPos = wallTarget.GetNearestValidPosList(pos);
                                foreach (Vector3 vNearestValidPos in lstNearestValidPos)
                                {
                                    if (_unit.unit.NavAgent.FindPath(pos, vNearestValidPos, flag, -1, 0, false))
                                    {
                                        selPos = vNearestValidPos;
                                        return true;
                                    }
                                }

                                return false;
                            }
                        }

                        // Ranged or jumping units use the nearest point on the wall, mirrored
                        // through its center when no path exists.
                        selPos = target.GetBlockPoly().GetNearestPoint(pos);

                        if (!_unit.unit.NavAgent.FindPath(pos, selPos, flag, -1, 0, false))
                        {
                            selPos = target.Position + (target.Position - selPos);
                        }
                    }
                    else
                    {
                        // Other buildings use the edge point facing the unit and spread sideways
                        // along that edge.
                        selPos = selTarget.GetEdgePoint(pos);
                        p1 = selPos - selTarget.Center; p1.y = 0; p1.Normalize();
                        dir = Quaternion.Euler(new Vector3(0, 90, 0)) * p1;
                    }
                }
            }
        }
    
        
        // Sideways jitter spans ±half the block size, then is clamped to that radius around the
        // chosen poly's center. BlockSize 4 gives width 2, so a point 2.5 from the center is
        // pulled back to 2. Walls leave dir at zero and skip this step.
        float width = target.BlockSize / 2f;

        if(!dir.Equals(Vector3.zero))
        {
            selPos += dir * MelnoRel.Replays.Random.Range(-width, width);
            Vector3 dis = selPos - selTarget.Center;
            if (dis.sqrMagnitude > (width * width))
            {
                selPos = selTarget.Center + (selPos - selTarget.Center).normalized * width;
            }
        }

        // Melee ground units are pulled back to where the line from the center to the spot hits a
        // wall-flagged field.
        if (!_unit.unit.CanJump() &&
            !_unit.unit.RangeAttack() &&
            navMesh.IntersectByBlockField(selTarget.Center, selPos, Level.Instance.gameScene.GetFlagByName("wall"), target.GetBlockPoly(), out p, out v))
        {
            selPos = v;
        }

        return true;
    }

    /// <summary>
    /// Goes straight to Ready for a unit target, without checking range.
    /// </summary>
    public void ForceStartAttack()
    {
        if (_unitTarget != null)
        {
            GotoState(State.Ready);
        }
    }

    /// <summary>
    /// Records a target and an exact spot; the next ExecuteBegin places the unit there and starts
    /// attacking. The target type is not changed here.
    /// </summary>
    public void SetForceAttackBuilding(BuildingBase target, Vector3 attackPos)
    {
        _buildingTarget = target;
        _targetPos = attackPos;
        _bForceAttackBuilding = true;
    }

    protected void ForceStartAttackBuilding()
    {
        _deltaTime = 0f;
        _bForceAttackBuilding = false;
        if (_subBehavior != null && _subBehavior.IsRun())
        {
            _subBehavior.ExecuteEnd();
        }
        _bAutoAttack = false;
        // The unit is placed instantly, with no movement.
        _unit.unit.SetPositionImmediate(_targetPos);
        if (_buildingTarget != null)
        {
            GotoState(State.Attack);
        }
    }

    /// <summary>
    /// Records a MoveTo op for soldiers, heroes and pets while a replay is being recorded, but not
    /// during playback.
    /// </summary>
    private void AddMoveOp()
    {
        if ((_unit.unit.GetUnitType == Unit.UnitType.Soldier) ||
            (_unit.unit.GetUnitType == Unit.UnitType.Hero) ||
            (_unit.unit.GetUnitType == Unit.UnitType.Pet))
        {
            if (!Level.Instance.IsReplay())
            {
                if (Level.Instance.gameScene.replay != null)
                {
                    int obj = 0;
                    
                    if(_buildingTarget == null)
                    {
                        // obj packs the building id into the high 16 bits and the unit id's low 16
                        // bits below it. Without a building, the high half is all ones. For
                        // building 3 and unit 70000: (3 << 16) | 4464 = 201072.
                        obj = ((int)0xFFFF << 16) | (_unit.unit.id & 0xFFFF);
                    }
                    else
                    {
                        obj = (_buildingTarget.id << 16) | (_unit.unit.id & 0xFFFF);
                    }

                    Level.Instance.gameScene.replay.AddOp(new ReplayOp(OpType.MoveTo, _targetPos, Level.Instance.levelTime, obj));
                }
            }
        }
    }

    protected virtual void GotoState(State st)
    {
        // A pending stop from a wall destruction ends the behavior instead of leaving Attack.
        if (_willStopAttack && _state == State.Attack)
        {
            ExecuteEnd();
            return;
        }

        // The animation event handler is cleared on every transition, even for an invisible unit.
        _unit.unit.animatedSprite.animationEventDelegate = null;

        // An invisible unit keeps its current state, and nothing is played or started.
        if(!_unit.unit.isVisiable)
        {
            return;
        }

        switch (st)
        {
            case State.Move:
                // Entering Move refills the give-up timer and starts the controller's BehaviorMove
                // toward _targetPos as the sub-behavior.
                _moveTimer = k_moveTimer;

                BehaviorMove subbehavior = _unit.unit.controller.GetBehavior(typeof(BehaviorMove)) as BehaviorMove;
                subbehavior.SetTarget(_targetPos, false);
                _subBehavior = subbehavior;
                _subBehavior.ExecuteBegin();
                break;
            case State.Attack:
                _unit.unit.OnStartAttack();
                break;
            case State.Idle:
                Vector3 dir1 = GetTargetPos() - _unit.Position;
                _unit.unit.PlayClip(Unit.UnitAnimationState.Idle, dir1.normalized);
                break;
            case State.Ready:
                // Clearing auto-attack here disables the Move give-up timer for later moves. It
                // also makes later building position searches follow the commanded-unit rules.
                _bAutoAttack = false;
                if(_unit.unit.GetUnitType != Unit.UnitType.Tower)
                {
                    Vector3 dir = GetTargetPos() - _unit.Position;
                    _unit.unit.PlayClip(Unit.UnitAnimationState.Ready, dir.normalized);
                }
                if (_subBehavior != null && _subBehavior.IsRun())
                {
                    _subBehavior.ExecuteEnd();
                }
                break;
            default:
                // NotSet, or any value not listed, throws.
                throw new ArgumentOutOfRangeException("st");
        }
        _state = st;
    }

    /// <summary>
    /// The facing point for animations: a building's RootPostion or the target unit's position.
    /// </summary>
    private Vector3 GetTargetPos()
    {
        Vector3 pos = Vector3.zero;
        switch (_attackTargetType)
        {
                case AttackTargetType.Building:
                pos = _buildingTarget.RootPostion;
                break;
                case AttackTargetType.Unit:
                pos = _unitTarget.Position;
                break;
        }
        return pos;
    }

    /// <summary>
    /// Rebuilds the area-target list from the primary unit target when a delegate is set; otherwise
    /// the list is left unchanged.
    /// </summary>
    public void UpdataAorTarget()
    {
        if (_delUpdataAorTarget != null)
        {
            _AorUnitTarget = _delUpdataAorTarget(_unitTarget);
        }
    }

    public void SetUpdataAorTarget( DelUpdataAorTarget updataAro)
    {
        _delUpdataAorTarget = updataAro;
    }

 

    public enum AttackTargetType
    {
        Building,
        Unit
    }

    public DamageType GetDamageType
    {
        get { return _damageType; }
    }

    protected enum State
    {
        Move,
        Attack,
        Idle,
        Ready,
        NotSet
    }
}
