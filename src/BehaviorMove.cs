using UnityEngine;

/// <summary>
/// Walks the unit along a navmesh path to a point; fliers go straight. The path is searched when
/// the move begins; a point it cannot reach sets bNotFindPath and ends the move at once. A unit
/// that may jump crosses walls, taking BehaviorJump over each wall stretch.
/// </summary>
public class BehaviorMove : BehaviorBase
{
    public bool bCanJump;
    public bool bNotFindPath;

    private float _moveSpeed;
    private Vector3 _targetPos;
    private BuildingBase _attackBuildingTarget;
    private readonly SolroVel.Agent.NavAgent.Point _point = new SolroVel.Agent.NavAgent.Point();

    public BehaviorMove(UnitObj unit)
        : base(unit)
    {
    }

    public void setMoveSpeed(float speed)
    {
        _moveSpeed = speed;
    }

    /// <summary>
    /// The point to walk to; toExecSkill marks a hero walking in range of a skill, which its
    /// controller handles once the move ends.
    /// </summary>
    public void SetTarget(Vector3 pos, bool toExecSkill)
    {
        _targetPos = pos;
        _attackBuildingTarget = null;
    }

    public Vector3 GetTargetPos()
    {
        return _targetPos;
    }

    /// <summary>
    /// The building the unit walks up to, which it faces when it arrives.
    /// </summary>
    public void SetAttackBuildingTarget(BuildingBase building)
    {
        _attackBuildingTarget = building;
    }

    private int MoveFlag
    {
        get
        {
            return bCanJump ? Level.Instance.gameScene.JumpingFlag : Level.Instance.gameScene.WalkingFlag;
        }
    }

    public override void ExecuteBegin()
    {
        base.ExecuteBegin();

        bNotFindPath = false;
        bool found = false;
        _unit.unit.NavAgent.FindPathSafely(delegate(bool r) { found = r; }, _unit.Position, _targetPos, MoveFlag, 0, _unit.unit.CanFly());
        _unit.unit.NavAgent.ProcessFindPathRequest();
        if (!found)
        {
            bNotFindPath = true;
            ExecuteEnd();
            return;
        }

        Vector3 dir = _targetPos - _unit.Position;
        dir.y = 0;
        _unit.unit.PlayClip(Unit.UnitAnimationState.Walk, dir.normalized);
    }

    public override void ExecuteEnd()
    {
        if (_subBehavior != null && _subBehavior.IsRun())
        {
            _subBehavior.ExecuteEnd();
        }
        _subBehavior = null;

        if (_run && _attackBuildingTarget != null && !_attackBuildingTarget.IsDestroyed())
        {
            _unit.unit.SetFaceDir(_attackBuildingTarget.Position - _unit.Position);
        }
        base.ExecuteEnd();
    }

    public override void Run(float dt)
    {
        base.Run(dt);
        if (!_run)
        {
            return;
        }

        if (_subBehavior != null)
        {
            _subBehavior.Run(dt);
            if (_subBehavior.IsRun())
            {
                return;
            }
            _subBehavior = null;
        }

        Vector3 pos = _unit.Position;
        if (!_unit.unit.NavAgent.NextPoint(pos, _moveSpeed, dt, _point))
        {
            ExecuteEnd();
            return;
        }

        int wallFlag = Level.Instance.gameScene.GetFlagByName("wall");
        if (bCanJump && !_unit.unit.CanFly() && (_point.flag & wallFlag) != 0)
        {
            BehaviorJump jump = _unit.unit.controller.GetBehavior(typeof(BehaviorJump)) as BehaviorJump;
            if (jump != null)
            {
                SolroVel.Agent.NavAgent.Point landing = new SolroVel.Agent.NavAgent.Point();
                while (_unit.unit.NavAgent.CurPathPoint(landing) && (landing.flag & wallFlag) != 0
                    && _unit.unit.NavAgent.NextPathPoint(landing.pos, landing))
                {
                }
                if (!_unit.unit.NavAgent.CurPathPoint(landing))
                {
                    landing.pos = _targetPos;
                }
                jump.SetTarget(landing.pos, _moveSpeed);
                _subBehavior = jump;
                jump.ExecuteBegin();
                return;
            }
        }

        Vector3 step = _point.pos - pos;
        step.y = 0;
        if (step.sqrMagnitude > 0f)
        {
            _unit.unit.PlayClip(Unit.UnitAnimationState.Walk, step.normalized);
        }
        Vector3 next = _point.pos;
        next.y = pos.y;
        _unit.Position = next;
    }
}
