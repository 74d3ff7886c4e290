using UnityEngine;

/// <summary>
/// A leap over a wall stretch: the unit goes straight to the landing point, at twice its walking
/// speed, while BehaviorMove waits for it.
/// </summary>
public class BehaviorJump : BehaviorBase
{
    private Vector3 _landing;
    private float _speed;

    public BehaviorJump(UnitObj unit)
        : base(unit)
    {
    }

    public void SetTarget(Vector3 landing, float moveSpeed)
    {
        _landing = landing;
        _speed = moveSpeed * 2f;
    }

    public override void ExecuteBegin()
    {
        base.ExecuteBegin();
        Vector3 dir = _landing - _unit.Position;
        dir.y = 0;
        _unit.unit.PlayClip(Unit.UnitAnimationState.Walk, dir.normalized);
    }

    public override void ExecuteEnd()
    {
        _run = false;
    }

    public override void Run(float dt)
    {
        Vector3 pos = _unit.Position;
        Vector3 left = _landing - pos;
        left.y = 0;
        float step = _speed * dt;
        if (_speed <= 0f || left.magnitude <= step)
        {
            _landing.y = pos.y;
            _unit.Position = _landing;
            ExecuteEnd();
            return;
        }
        _unit.Position = pos + left.normalized * step;
    }
}
