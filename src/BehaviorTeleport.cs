using UnityEngine;

/// <summary>
/// A unit appearing where the priest's teleport put it: it stands at destPoint for a moment,
/// then its controller picks what to attack there.
/// </summary>
public class BehaviorTeleport : BehaviorBase
{
    private const float k_appearTime = 0.5f;

    public Vector3 destPoint;
    private float _timer;

    public BehaviorTeleport(UnitObj unit)
        : base(unit)
    {
    }

    public override void ExecuteBegin()
    {
        base.ExecuteBegin();
        _timer = 0f;
        _unit.unit.PlayClip(Unit.UnitAnimationState.Ready, _unit.unit.GetOrientation(), 2);
    }

    public override void Run(float dt)
    {
        base.Run(dt);
        // The skill sets destPoint right after the command that starts this behaviour.
        if (_timer == 0f && destPoint != Vector3.zero && _unit.Position != destPoint)
        {
            _unit.unit.SetPositionImmediate(destPoint);
        }
        _timer += dt;
        if (_timer >= k_appearTime)
        {
            ExecuteEnd();
        }
    }
}
