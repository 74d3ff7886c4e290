/*
 * Base for per-unit behaviors. ExecuteBegin marks the behavior running and drops any sub-behavior,
 * and Run is an empty per-frame hook. ExecuteEnd clears the running flag and, for a living
 * soldier, plays the Ready clip in its current facing.
 */
using UnityEngine;

public class BehaviorBase
{
    protected UnitObj _unit;

    protected bool _run;

    protected BehaviorBase _subBehavior;

    public BehaviorBase(UnitObj unit)
    {
        _unit = unit;
    }

    public virtual void ExecuteBegin()
    {
        _run = true;
        _subBehavior = null;
    }

    public virtual void ExecuteEnd()
    {
        _run = false;
        if (_unit.unit.IsDead())
        {
            return;
        }
        if (_unit.unit is Soldier)
        {
            _unit.unit.PlayClip(Unit.UnitAnimationState.Ready, _unit.unit.GetOrientation(), 2);
        }
    }

    public virtual void Clean()
    {
    }

    public virtual void Run(float dt)
    {
    }

    public bool IsRun()
    {
        return _run;
    }
    
}
