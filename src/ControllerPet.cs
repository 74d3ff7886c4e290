/*
 * Drives a pet through a small state machine that keeps it near its owner and attacking buildings.
 * Commands, Update and DoNextBehavior all go through GotoState, which configures one behaviour,
 * ends the previous one, begins the new one and stores the state. In live play, Update rechecks
 * about once a second, or whenever nothing ran, and either sends a far pet back to its owner or
 * has a non-attacking pet take over the owner's target. Otherwise a finished behaviour queues the
 * pet on ControllerManager. During a replay there is no recheck, and a finished behaviour falls
 * back to Idle.
 */
using System;
using MelnoRel.Replays;
using UnityEngine;

public class ControllerPet : ControllerBase
{
    /// <summary>
    /// Sent as an int to Command; ControllerManager.ReplayOp_AttackBuilding sets
    /// commandContext.targetBuilding and then sends Attack.
    /// </summary>
    public enum CommandType
    {
        Idle = 1,
        FollowHero = 2,
        Attack = 3,
        Death = 4,
    }

    /// <summary>
    /// AutoAttack has no command of its own; it is entered when Attack has no usable target, or
    /// from DoNextBehavior after an Attack ends.
    /// </summary>
    private enum StateType
    {
        Idle = 1,
        FollowHero = 2,
        Attack = 3,
        AutoAttack = 4,
        Death = 5,
    }

    /// <summary>
    /// Seconds between forced rechecks in Update; GotoState resets _reCheckTimer to this whenever
    /// it starts a behaviour.
    /// </summary>
    private const float ReCheckInterval = 1.0f;
    private readonly PetBase _pet;
    private float _reCheckTimer;


    /// <summary>
    /// Carries the target for the Attack command; Command copies targetBuilding into
    /// _targetBuilding, so callers fill it first.
    /// </summary>
    public class CommandContext
    {
        public BuildingBase targetBuilding;
    }

    public readonly CommandContext commandContext = new CommandContext();
    /// <summary>
    /// Behaviour started by startSubBehavior; while it runs, Update runs it instead of
    /// _runBehavior.
    /// </summary>
    protected BehaviorBase SubBehavior;

    /// <summary>
    /// Registers every behaviour the states use, passes the soldier unit type to the range attack
    /// behaviour and sets the move speed from the pet.
    /// </summary>
    public ControllerPet(UnitObj unitObj)
        : base(unitObj)
    {
        _pet = (PetBase)oe.unit;
        AddBehavior(new BehaviorIdle(oe));
        AddBehavior(new BehaviorMove(oe));
        AddBehavior(new BehaviorJump(oe));
        AddBehavior(new BehaviorAttack(oe));
        AddBehavior(new BehaviorPlayAnimationOnce(oe));
        AddBehavior(new BehaviorRangeAttack(oe));
        AddBehavior(new BehaviorDeath(oe));
        ((BehaviorRangeAttack)GetBehavior(typeof(BehaviorRangeAttack))).SetRangeAttakUnitType((int)Unit.UnitType.Soldier);

        // In attack mode, a pet that cannot jump may still jump if it does not belong to the
        // player's role; in any other mode, or for pets that can jump, jumping is on.
        if (!_pet.CanJump() && Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
            ((BehaviorMove)GetBehavior(typeof(BehaviorMove))).bCanJump = (oe.unit.Role != Level.Instance.PlayerRole);
        else
            ((BehaviorMove)GetBehavior(typeof(BehaviorMove))).bCanJump = true;

        var moveBehavior = GetBehavior(typeof(BehaviorMove)) as BehaviorMove;
        if (moveBehavior != null)
        {
            moveBehavior.setMoveSpeed(_pet.Speed);
        }
    }

    /// <summary>
    /// Begins the behaviour at once and makes it the sub behaviour. GetBehavior's result is used
    /// without a null check, so t must be a type registered in the constructor.
    /// </summary>
    public BehaviorBase startSubBehavior(Type t)
    {
        BehaviorBase b = GetBehavior(t);
        b.ExecuteBegin();
        SubBehavior = b;
        return b;
    }
    public BehaviorBase getSubBehavior(Type t)
    {
        BehaviorBase b = GetBehavior(t);
        return b;
    }
    /// <summary>
    /// True only while a running attack behaviour targets this very building, that building is not
    /// destroyed, and the state is Attack or AutoAttack.
    /// </summary>
    public bool IsAttackingTarget(BuildingBase building)
    {
        if (_runBehavior != null && _runBehavior.IsRun() && _runBehavior is BehaviorAttack)
        {
            BuildingBase target = (_runBehavior as BehaviorAttack).GetBuildingTarget();
            if (target != null && !target.IsDestroyed())
            {
                return ((_state == StateType.Attack || _state == StateType.AutoAttack) && target == building);
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the attack behaviour's target without checking that the behaviour is still running.
    /// </summary>
    public BuildingBase GetCurAttackingTarget()
    {
        if (_runBehavior != null && _runBehavior is BehaviorAttack)
        {
            return (_runBehavior as BehaviorAttack).GetBuildingTarget();
        }
        return null;
    }

    /// <summary>
    /// Commands are ignored once the pet is dead; an unknown value is logged and then throws.
    /// </summary>
    public override void Command(int type)
    {
        if (_state == StateType.Death)
        {
            return;
        }

        var cmdType = (CommandType) type;
        switch (cmdType)
        {
            case CommandType.Idle:
                GotoState(StateType.Idle);
                break;
            case CommandType.FollowHero:
                GotoState(StateType.FollowHero);
                break;
            case CommandType.Attack:
                _targetBuilding = commandContext.targetBuilding;
                GotoState(StateType.Attack);
                break;
            case CommandType.Death:
                GotoState(StateType.Death);
                break;
            default:
                DebugLog.Log(type);
                throw new ArgumentOutOfRangeException(cmdType.ToString());
        }
    }

    public override void Update(float dt)
    {
        base.Update(dt);

        // Knock-back takes over the whole frame; no behaviour or recheck runs until BeatBacking
        // clears _isBeatBack.
        if (_isBeatBack) { BeatBacking(dt); return; }
        if (_isPause)
        {
            return;
        }

        if (_reCheckTimer > 0.0f)
        {
            _reCheckTimer -= dt;
        }

        bool continueReCheck = true;

        // A running sub behaviour has priority and the main behaviour waits; if either one ran,
        // the immediate recheck is suppressed.
        if (SubBehavior != null && SubBehavior.IsRun())
        {
            continueReCheck = false;
            SubBehavior.Run(dt);
        }
        else if (_runBehavior != null && _runBehavior.IsRun())
        {
            continueReCheck = false;
            _runBehavior.Run(dt);
        }

        // A recheck happens when the timer is spent or when nothing ran this frame, but never
        // after death. For example, with 0.4 s left and an attack running there is no recheck, but
        // in the first frame after the attack stops there is one.
        bool reCheck = (_reCheckTimer <= 0.0f || continueReCheck) && _state != StateType.Death;
        if (reCheck && !Level.Instance.IsReplay())
        {
            // Distance from the owner wins over fighting. A pet that is not attacking takes the
            // owner's building and linked target, and GotoState(Attack) falls back to AutoAttack
            // when that building is null or out of reach.
            if (_pet.IsFarAwayFromOwner())
            {
                GotoState(StateType.FollowHero);
            }
            else if (!_pet.IsAttacking())
            {
                _targetBuilding = _pet.GetOwnerAttackBuildingTarget();
                _pet.CopyOwnerLinkedTarget();
                GotoState(StateType.Attack);
            }
        }
        else if(Level.Instance.IsReplay())
        {
            if (_runBehavior != null && !_runBehavior.IsRun())
            {
                GotoState(StateType.Idle);
            }
        }
        else
        {
            // Reached when a behaviour ran before the timer expired, or when the pet is dead. A
            // missing or ended main behaviour then queues the pet, and ControllerManager later
            // calls DoNextBehavior.
            if (_runBehavior != null)
            {
                if (!_runBehavior.IsRun())
                {
                    Level.Instance.controllerManager.RequestDoNextBehavior(this);
                }
            }
            else
            {
                Level.Instance.controllerManager.RequestDoNextBehavior(this);
            }
        }
    }

    /// <summary>
    /// A finished Idle restarts Idle with a new timer, a finished FollowHero becomes Idle, and a
    /// finished Attack hands over to AutoAttack to pick a building. AutoAttack and Death do nothing
    /// here, so an AutoAttack pet waits for the next recheck.
    /// </summary>
    public override void DoNextBehavior()
    {
        switch (_state)
        {
            case StateType.Idle:
                GotoState(StateType.Idle);
                break;
            case StateType.FollowHero:
                GotoState(StateType.Idle);
                break;
            case StateType.Attack:
                GotoState(StateType.AutoAttack);
                break;
            case StateType.Death:
                break;
        }
    }

    /// <summary>
    /// Records moves only in live play and only when a replay recorder exists. The id puts 0xffff
    /// in the high half, which ReplayOp_MoveTo reads as no building, and keeps the low 16 bits of
    /// the pet id, so pet id 0x12345 is stored as 0xFFFF2345.
    /// </summary>
    private void AddMoveOp(Vector3 targetPos)
    {
        if (_pet != null && !Level.Instance.IsReplay() && Level.Instance.gameScene.replay != null)
        {
            var id = unchecked((int)0xffff0000) | (_pet.id & 0xffff);
            Level.Instance.gameScene.replay.AddOp(new ReplayOp
                            (OpType.MoveTo, targetPos, Level.Instance.levelTime, id, 0));
        }
    }

    /// <summary>
    /// Cases may redirect by calling GotoState again and then return early. Every early return
    /// skips the code after the switch, so _state, the timer and the running behaviour stay as they
    /// were.
    /// </summary>
    private void GotoState(StateType st)
    {
        var lastBehavior = _runBehavior;

        switch (st)
        {
            case StateType.Idle:
                // Idle turns the pet to face its owner and waits a random 1 to 2.5 seconds.
                _pet.SetFaceDir(_pet.Owner.Position - _pet.Position);
                var behaviorIdle = GetBehavior(typeof(BehaviorIdle)) as BehaviorIdle;
                if (behaviorIdle != null)
                {
                    behaviorIdle.SetTimer(MelnoRel.Replays.Random.Range(1.0f, 2.5f));
                }
                _runBehavior = behaviorIdle;
                break;
            case StateType.FollowHero:
                var behaviorMove = GetBehavior(typeof(BehaviorMove)) as BehaviorMove;
                if (behaviorMove != null)
                {
                    // Ground and building pass flags are OR-ed, so either kind of cell counts when
                    // the navmesh looks for a spot at CloseRange from the owner along the pet's
                    // facing.
                    var allPass = Level.Instance.gameScene.GetFlagByName("ground") |
                                    Level.Instance.gameScene.GetFlagByName("building");

                    Vector3 posTarget;
                    Level.Instance.gameScene.GetNavMesh().FindValidFieldInRangeForFixDistance(
                    _pet.Owner.Position, _pet.CloseRange, allPass, _pet.FaceDir, out posTarget);

                    behaviorMove.SetTarget(posTarget, false);
                    _runBehavior = behaviorMove;
                    // Only follow moves are recorded here; a replay applies them through
                    // ReplayOp_MoveTo.
                    AddMoveOp(posTarget);
                }
                break;
            case StateType.Attack:
                // In live play, a missing target or one that cannot be attacked within AttackRange
                // falls back to AutoAttack, and an attack already running on the same building is
                // left alone.
                if (!Level.Instance.IsReplay())
                {
                    if (_targetBuilding == null)
                    {
                        GotoState(StateType.AutoAttack);
                        return;
                    }
                    // lastBehavior is null when no earlier state has set _runBehavior yet.
                    if (lastBehavior != null && lastBehavior.IsRun() && lastBehavior is BehaviorAttack)
                    {
                        var behaviorAttack = lastBehavior as BehaviorAttack;
                        if (behaviorAttack.IsAttackingBuilding(_targetBuilding))
                        {
                            return;
                        }
                    }
                    if (!_pet.CanAttack(_targetBuilding, _pet.AttackRange))
                    {
                        GotoState(StateType.AutoAttack);
                        return;
                    }
                }
                else
                {
                    // In a replay the target comes from a recorded op; if it is missing or cannot
                    // be attacked, nothing changes instead of auto-attacking.
                    if (_targetBuilding == null || 
                        !_pet.CanAttack(_targetBuilding, _pet.AttackRange))
                    {
                        return;
                    }
                }
                {
                    BehaviorAttack behaviorAttack;
                    // The range behaviour is held as BehaviorAttack, so both paths share one
                    // SetBuildingTarget call; Attack passes false as the last argument, while
                    // AutoAttack passes true.
                    if (_pet.RangeAttack())
                    {
                        behaviorAttack = GetBehavior(typeof (BehaviorRangeAttack)) as BehaviorRangeAttack;
                    }
                    else
                    {
                        behaviorAttack = GetBehavior(typeof (BehaviorAttack)) as BehaviorAttack;
                    }
                    if (behaviorAttack != null)
                    {
                        behaviorAttack.SetBuildingTarget(_targetBuilding, _pet.AttackRange,
                            _pet.GetBufferedAttackPerSecond(), _pet.GetBufferedDamagePerAtack(), false);
                        _runBehavior = behaviorAttack;
                    }
                }
                break;
            case StateType.AutoAttack:
                // A running attack is kept, so AutoAttack never retargets in the middle of an
                // attack.
                if (lastBehavior != null && lastBehavior.IsRun() && lastBehavior is BehaviorAttack)
                {
                    return;
                }
                var enemyRole = Level.Instance.GetTargetRole(_pet.Role);
                // With no enemy building within 30 units of the owner the pet goes idle, or stays
                // as it is when already Idle, without storing AutoAttack.
                if (!enemyRole.HasBuildingInArea(_pet.Owner.Position, 30.0f))
                {
                    if (_state != StateType.Idle)
                    {
                        GotoState(StateType.Idle);
                    }
                    return;
                }
                BuildingBase target;
                // Selection uses the attack range, the favourite building type and whether the pet
                // attacks at range; failure sends the pet to Idle.
                if (_pet.SelBuildingTarget(_pet.AttackRange, (int)_pet.FavoriteBuildingType,
                    _pet.RangeAttack(), out target))
                {
                    _targetBuilding = target;
                    BehaviorAttack behaviorAttack;
                    if (_pet.RangeAttack())
                    {
                        behaviorAttack = GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
                    }
                    else
                    {
                        behaviorAttack = GetBehavior(typeof(BehaviorAttack)) as BehaviorAttack;
                    }
                    if (behaviorAttack != null)
                    {
                        behaviorAttack.SetBuildingTarget(_targetBuilding, _pet.AttackRange,
                            _pet.GetBufferedAttackPerSecond(), _pet.GetBufferedDamagePerAtack(), true);
                        _runBehavior = behaviorAttack;
                    }
                }
                else
                {
                    GotoState(StateType.Idle);
                    return;
                }
                break;
            case StateType.Death:
                var death = GetBehavior(typeof(BehaviorDeath)) as BehaviorDeath;
                _runBehavior = death;
                break;
            default:
                throw new ArgumentOutOfRangeException("st " + st);
        }

        // FollowHero and Death store their state even when no behaviour was found, which leaves
        // the previous behaviour running.
        _state = st;

        // The old behaviour is ended only when it differs from the new one; re-entering the same
        // behaviour skips ExecuteEnd but still calls ExecuteBegin, so new targets take effect.
        if (_runBehavior != null)
        {
            _reCheckTimer = ReCheckInterval;
            if (_runBehavior != lastBehavior && lastBehavior != null)
            {
                lastBehavior.ExecuteEnd();
            }
            _runBehavior.ExecuteBegin();
        }
    }

    /// <summary>
    /// If the attack target is now farther than 1.2 times the attack range plus half the building's
    /// block size in 2D, the attack is ended, retargeted on the same building and begun again. For
    /// AttackRange 2 and BlockSize 3, the limit is 2.4 + 1.5 = 3.9.
    /// </summary>
    private void OnEndofStopAi()
    {
        if (_runBehavior != null)
        {
            if (_state == StateType.Attack || _state == StateType.AutoAttack)
            {
                if (_runBehavior is BehaviorAttack)
                {
                    var building = (_runBehavior as BehaviorAttack).GetBuildingTarget();
                    if (building != null &&
                        !SolroVel.LeMath.NearEnoughWith2D(building.Position, _pet.Position, _pet.AttackRange * 1.2f + building.BlockSize * 0.5f))
                    {
                        _runBehavior.ExecuteEnd();
                        (_runBehavior as BehaviorAttack).SetBuildingTarget(building, true);
                        _runBehavior.ExecuteBegin();
                    } 
                }
            }
        }
    }

    private StateType _state;
    private StateType _nextState;

    /// <summary>
    /// Building used by Attack and AutoAttack; it is set by Command(Attack), by the Update recheck
    /// from the owner, or by automatic selection.
    /// </summary>
    private BuildingBase _targetBuilding;

    /// <summary>
    /// Each frame moves _beatDir * _BeatBackVelocity * dt. Knock-back ends once the squared
    /// distance from _NowSelfPos reaches _BeatBackRemove, though the step is still applied that
    /// frame. Until then, a running attack behaviour's _deltaTime keeps accumulating.
    /// </summary>
    private void BeatBacking(float dt)
    {
        Vector3 tempV = _beatDir * _BeatBackVelocity * dt;
        Vector3 tempP = oe.Position + tempV;
        if ((_NowSelfPos - tempP).sqrMagnitude >= _BeatBackRemove)
        { _isBeatBack = false; }
        else if (_runBehavior != null && _runBehavior is BehaviorAttack)
		{
			(_runBehavior as BehaviorAttack)._deltaTime += dt;
		 }

        oe.Position = tempP;
    }
}
