/*
 * Controls a soldier through explicit commands and through follow-up steps chosen when its
 * behaviour ends. Command configures a move, attack or teleport behaviour and starts it through
 * GotoState. Update runs the current behaviour and, in live play, queues the soldier on
 * ControllerManager whenever nothing is running. DoNextBehavior first honours a pending Attack in
 * _nextState, then moves between idling and walking to camp points, or reselects a building after
 * an attack or teleport. A damage-reduction buff with a flash effect can also be applied.
 */
using UnityEngine;
using MelnoRel.Replays;

public class ControllerSoldier : ControllerBase
{
    /// <summary>
    /// Sent as an int to Command; ReplayOp_AttackBuilding calls SetAttackBuildingTarget and then
    /// sends AttackTarget.
    /// </summary>
    public enum CommandType
    {
        MoveTo = 1,
        Move2Camp = 2,
        AutoAttackTarget =3,
        PatrolCamp = 4,
        AttackTarget = 5,
        TeleportTo = 6,
    }

    /// <summary>
    /// Empty means no follow-up is pending in _nextState.
    /// </summary>
    private enum StateType
    {
        Empty = 0,
        Idle = 1,
        Move = 2,
        Attack = 3,
        RangeAttack = 4,
        Teleport = 5,
    }

    private readonly Soldier _soldier;

    private Vector3 _targetPos;
    private BuildingBase _buildingTarget;
    private StateType _state;
    /// <summary>
    /// Read first by DoNextBehavior; only a pending Attack changes what it does.
    /// </summary>
    private StateType _nextState;
    /// <summary>
    /// Created on first use by RefeshGuardianTakeDamageTime and reused afterwards.
    /// </summary>
    private BuffFlush _buffFlush;

    public ControllerSoldier(UnitObj unitObj)
        : base(unitObj)
    {
        _soldier = unitObj.unit as Soldier;
        AddBehavior(new BehaviorIdle(oe));
        AddBehavior(new BehaviorMove(oe));
        AddBehavior(new BehaviorJump(oe));
        AddBehavior(new BehaviorAttack(oe));
        AddBehavior(new BehaviorRangeAttack(oe));
        AddBehavior(new BehaviorTeleport(oe));
        ((BehaviorMove)GetBehavior(typeof(BehaviorMove)))
			.setMoveSpeed(((Soldier)oe.unit).soldierSpeed);
        ((BehaviorMove)GetBehavior(typeof(BehaviorMove))).bCanJump = (oe.unit.Role == Level.Instance.DefendRole);
    }

    /// <summary>
    /// Only stores the position; Command(MoveTo) reads it, so call this first.
    /// </summary>
    public void SetMoveTarget(Vector3 pos)
    {
        _targetPos = pos;
    }

    /// <summary>
    /// Read by Command(AttackTarget) and by DoNextBehavior after a teleport, so set it before
    /// either.
    /// </summary>
    public void SetAttackBuildingTarget(BuildingBase building)
    {
        _buildingTarget = building;
    }

    public bool IsAttackingTarget(BuildingBase building)
    {
        return _soldier.IsAttackingTarget(building);
    }

    /// <summary>
    /// Returns the stored building only while in an attack state; in any other state it returns
    /// null, even though _buildingTarget is kept.
    /// </summary>
    public BuildingBase GetCurAttackingTarget()
    {
		return (_state == StateType.Attack || _state == StateType.RangeAttack) ? _buildingTarget : null;
    }

    public override void Command(int type)
    {
        var cmdType = (CommandType) type;
        switch (cmdType)
        {
            case CommandType.MoveTo:
                var behaviorMove = GetBehavior(typeof (BehaviorMove)) as BehaviorMove;
                if (behaviorMove != null)
                {
                    behaviorMove.SetTarget(_targetPos, false);
                    GotoState(StateType.Move);
                }
                break;
            case CommandType.Move2Camp:
                _targetPos = SelPatrolPointInCamp();
                behaviorMove = GetBehavior(typeof (BehaviorMove)) as BehaviorMove;
                if (behaviorMove != null)
                {
                    behaviorMove.SetTarget(_targetPos, false);
                    GotoState(StateType.Move);
                }
                break;
			// The target is picked at once; ProcessSelBuildingTarget also sets _nextState to
			// Attack itself.
			case CommandType.AutoAttackTarget:
				_nextState = StateType.Attack;
				ProcessSelBuildingTarget();
                break;
            case CommandType.AttackTarget:
                // An ordered attack hands the stored building to the melee or range behaviour with
                // false as the last argument, while automatic picks pass true.
                if (!_soldier.RangeAttack())
                {
                    var behaviorAttack = GetBehavior(typeof (BehaviorAttack)) as BehaviorAttack;
                    if (behaviorAttack != null)
                    {
                        behaviorAttack.SetBuildingTarget(_buildingTarget, _soldier.Range,
                            _soldier.attackPerSecond, _soldier.damagePerAttack, false);
                        GotoState(StateType.Attack);
                    }
                }
                else
                {
                    var behaviorRangeAttack = GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
                    if (behaviorRangeAttack != null)
                    {
                        behaviorRangeAttack.SetBuildingTarget(_buildingTarget, _soldier.Range,
                            _soldier.attackPerSecond, _soldier.damagePerAttack, false);
                        GotoState(StateType.RangeAttack);
                    }
                }
                break;
            case CommandType.PatrolCamp:
                // PatrolCamp writes one random walkable camp point to the transform position and
                // then walks toward a second point.
                var patrolPoint = SelPatrolPointInCamp();

                oe.transform.position = patrolPoint;
                _targetPos = SelPatrolPointInCamp();
                behaviorMove = GetBehavior(typeof (BehaviorMove)) as BehaviorMove;
                if (behaviorMove != null)
                {
                    behaviorMove.SetTarget(_targetPos, false);
                    GotoState(StateType.Move);
                }
                break;
            case CommandType.TeleportTo:
                // _nextState is cleared after the teleport starts, so when it ends DoNextBehavior
                // takes the Teleport branch instead of a pending Attack.
                GotoState(StateType.Teleport);
				_nextState = StateType.Empty;
                break;
            default:
                throw new System.ArgumentOutOfRangeException("type");
        }
    }

    /// <summary>
    /// Asks the soldier for a building and sets it on the melee or range behaviour, with the true
    /// flag marking an automatic pick. _nextState is left at Attack even when this idles, so the
    /// next DoNextBehavior call reselects instead of following _state.
    /// </summary>
    private void ProcessSelBuildingTarget()
    {
        _nextState = StateType.Attack;

        var success = _soldier.SelBuildingTarget(out _buildingTarget);
        // Idles on failure, or when no building was picked and the linked poly is missing or
        // destroyed; a null building with an intact linked poly still goes on to attack.
        if(!success || ((_buildingTarget == null) && (_soldier.linkedPoly == null || _soldier.linkedPoly.IsDestroyed())))
        {
            GotoState(StateType.Idle);
            return;
        }

        if (!_soldier.RangeAttack())
        {
            var behaviorAttack = GetBehavior(typeof (BehaviorAttack)) as BehaviorAttack;
            if (behaviorAttack != null)
            {
                behaviorAttack.SetBuildingTarget(_buildingTarget, _soldier.Range,
                    _soldier.attackPerSecond, _soldier.damagePerAttack, true);
                GotoState(StateType.Attack);
            }
            else
            {
                GotoState(StateType.Idle);
            }
        }
        else
        {
            var behaviorRangeAttack = GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
            if (behaviorRangeAttack != null)
            {
                behaviorRangeAttack.SetBuildingTarget(_buildingTarget, _soldier.Range, 
                    _soldier.attackPerSecond, _soldier.damagePerAttack, true);
                GotoState(StateType.RangeAttack);
            }
            else
            {
                GotoState(StateType.Idle);
            }
        }
    }
    /// <summary>
    /// In live play the soldier is queued as soon as its behaviour is not running, including right
    /// after it stops in this frame, or when none was ever set. During a replay nothing is queued,
    /// so the soldier waits for replayed commands.
    /// </summary>
    public override void Update(float dt)
    {
        base.Update(dt);

        // Knock-back replaces the whole update until BeatBacking clears _isBeatBack.
        if (_isBeatBack) { BeatBacking(dt); return; }
        if (_isPause)
        {
            return;
        }

        if (_runBehavior != null)
        {
            if (_runBehavior.IsRun())
            {
                _runBehavior.Run(dt);
            }

            if (!Level.Instance.IsReplay())
            {
                if (!_runBehavior.IsRun())
                {
                    Level.Instance.controllerManager.RequestDoNextBehavior(this);
                }
            }
        }
        else
        {
            if (!Level.Instance.IsReplay())
            {
                Level.Instance.controllerManager.RequestDoNextBehavior(this);
            }
        }
    }

    /// <summary>
    /// HousingCamp must be set before this is called.
    /// </summary>
    protected Vector3 SelPatrolPointInCamp()
    {
        Vector3 pos = _soldier.HousingCamp.GetCanWalkPositonRandom();

        return pos;
    }

	/// <summary>
	/// Does nothing while the soldier is dead or under a direct command. After a finished move it
	/// idles; after an idle it walks to a new camp point, or idles again if there is no camp. After
	/// an attack it reselects. After a teleport it attacks the stored building with the melee
	/// behaviour, or reselects when there is none.
	/// </summary>
	public override void DoNextBehavior()
	{
		if(_soldier.IsDead() || _soldier.IsInCommand) return;
		if(_nextState != StateType.Empty)
		{
			StateType state = _nextState;
			_nextState = StateType.Empty;
			if(state == StateType.Attack)
			{
				ProcessSelBuildingTarget();
				return;
			}
		}

		if (_state == StateType.Move)
		{
			GotoState(StateType.Idle);
		}
		else if (_state == StateType.Idle)
		{
			if (_soldier.HousingCamp == null)
			{
				GotoState(StateType.Idle);
			}
			else
			{
				Vector3 pos = SelPatrolPointInCamp();
				var behaviorMove = GetBehavior(typeof (BehaviorMove)) as BehaviorMove;
				if (behaviorMove != null)
				{
					behaviorMove.SetTarget(pos, false);
					GotoState(StateType.Move);
				}
			}
		}
		else if (_state == StateType.Attack || _state == StateType.RangeAttack)
		{
			ProcessSelBuildingTarget();
		}
		else if (_state == StateType.Teleport)
		{
			if (_buildingTarget != null)
			{
				var behaviorAttack = GetBehavior(typeof (BehaviorAttack)) as BehaviorAttack;
				behaviorAttack.SetBuildingTarget(_buildingTarget, _soldier.Range,
					_soldier.attackPerSecond, _soldier.damagePerAttack, true);
				GotoState(StateType.Attack);
			}
			else
			{
				ProcessSelBuildingTarget();
			}
		}
	}

    /// <summary>
    /// Unlike ControllerPet, the previous behaviour is not ended here; the new one is begun and st
    /// is stored even when the behaviour lookup gives null.
    /// </summary>
    private void GotoState(StateType st)
    {
        switch (st)
        {
            case StateType.Idle:
               var behaviorIdle = GetBehavior(typeof (BehaviorIdle)) as BehaviorIdle;
                if (behaviorIdle != null)
                {
                    // Idle lasts a random 3 to 10 seconds before DoNextBehavior picks the next
                    // step.
                    behaviorIdle.SetTimer(MelnoRel.Replays.Random.Range(3.0f, 10.0f));
                }
                _runBehavior = behaviorIdle;
                break;
            case StateType.Move:
                var behaviorMove = GetBehavior(typeof (BehaviorMove)) as BehaviorMove;
                _runBehavior = behaviorMove;
                break;
            case StateType.Attack:
                var behaviorAttack = GetBehavior(typeof (BehaviorAttack)) as BehaviorAttack;
                _runBehavior = behaviorAttack;
                break;
            case StateType.RangeAttack:
                var behaviorRangeAttack = GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
                _runBehavior = behaviorRangeAttack;
                break;
            case StateType.Teleport:
                var behaviorTeleport = GetBehavior(typeof (BehaviorTeleport)) as BehaviorTeleport;
                _runBehavior = behaviorTeleport;
                break;                
            default:
                throw new System.ArgumentOutOfRangeException("st");
        }

        if (_runBehavior != null)
        {
            _runBehavior.ExecuteBegin();
        }

        _state = st;
    }

    /// <summary>
    /// Registers a DecreaseHurt checker the first time one is needed, then adds the buff with
    /// decreaseDamage for t seconds and shows its effect through the shared BuffFlush.
    /// </summary>
    public void RefeshGuardianTakeDamageTime(float t, float decreaseDamage, UnitBuffAffectSource source)
    {
        if (_unit.unitBuffManager.GetBuffChecker(UnitBuff.BuffType.DecreaseHurt) == null)
        {
            _unit.unitBuffManager.AddBuffChecker(new UnitBuffDecreaseHurtChecker(_unit.unitBuffManager));
        }
        UnitBuff buff = _unit.unitBuffManager.AddBuff(source, UnitBuff.BuffType.DecreaseHurt, 0, decreaseDamage, t);
        if (_buffFlush == null) {
            _buffFlush = new BuffFlush(_unit);
        }
        buff.ShowBuffEffect (_buffFlush);
    }


    /// <summary>
    /// Moves along _beatDir each frame; once the new point is at least _BeatBackRemove from
    /// _NowSelfPos in squared distance, it snaps to _beatTargetPos and knock-back ends.
    /// </summary>
    private void BeatBacking(float dt)
    {
        Vector3 tempV = _beatDir * _BeatBackVelocity * dt;
        Vector3 tempP = oe.Position + tempV;
        if ((_NowSelfPos - tempP).sqrMagnitude >= _BeatBackRemove) 
        { tempP = _beatTargetPos; _isBeatBack = false; }

        oe.Position = tempP;
    }
}
