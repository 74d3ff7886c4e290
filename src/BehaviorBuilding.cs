/*
 * Plays a unit's construction animation facing a target actor and ends once that actor stops
 * worker-processing. SetBuildingTarget must be called before ExecuteBegin, since both ExecuteBegin
 * and Run read the target without a null check.
 */
using UnityEngine;

class BehaviorBuilding : BehaviorBase
{
    protected float _buildRanger;
    protected ActorBase _buildingTarget;
    protected Vector3 _targetPos;

    public BehaviorBuilding(UnitObj unit)
        : base(unit)
    {
    }

    public override void ExecuteBegin()
    {
        base.ExecuteBegin();
        GotoState();
    }

    public void SetBuildingTarget(ActorBase target)
    {
        _buildingTarget = target;
    }

    public override void Run(float dt)
    {
        base.Run(dt);

        // Any sub-behavior is stepped before the end check.
        if (_subBehavior != null && _subBehavior.IsRun())
        {
            _subBehavior.Run(dt);
        }

        if (!_buildingTarget.IsWorkerProcessing())
        {
            ExecuteEnd();
        }
    }

    protected virtual void GotoState()
    {
        Vector3 dir = _buildingTarget.Position - _unit.Position;

        _unit.unit.PlayClip(Unit.UnitAnimationState.Construct, dir.normalized);
    }

    public ActorBase GetBuildingTarget
    {
        get { return _buildingTarget; }
    }
}
