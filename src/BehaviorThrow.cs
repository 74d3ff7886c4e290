using UnityEngine;

/// <summary>
/// A bullet's flight from its start to its end point at its speed; when it arrives the bullet is
/// spent and its controller explodes it.
/// </summary>
public class BehaviorThrow : BehaviorBase
{
    private Bullet _bullet;

    public BehaviorThrow(UnitObj unit)
        : base(unit)
    {
        _bullet = unit.unit as Bullet;
    }

    public override void ExecuteBegin()
    {
        base.ExecuteBegin();
        _bullet.IsAlive = true;
        _bullet.SetPositionImmediate(_bullet._startPos);
        _bullet.SetVisiable(true);
    }

    public override void ExecuteEnd()
    {
        _run = false;
        _bullet.IsAlive = false;
    }

    public override void Run(float dt)
    {
        base.Run(dt);
        if (!_run)
        {
            return;
        }

        Vector3 pos = _bullet.Position;
        if (_bullet.GetBulletPosition(ref pos, dt))
        {
            _bullet.Position = pos;
            return;
        }

        Vector3 left = _bullet._endPos - pos;
        float step = _bullet.StartSpeed * dt;
        if (_bullet.StartSpeed <= 0f || left.magnitude <= step)
        {
            _bullet.Position = _bullet._endPos;
            ExecuteEnd();
            return;
        }
        _bullet.Position = pos + left.normalized * step;
    }
}
