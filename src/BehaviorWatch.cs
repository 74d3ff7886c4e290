using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A trap waiting: each frame it asks for the enemies it may hit and ends as soon as one stands
/// within its range of the trap building.
/// </summary>
public class BehaviorWatch : BehaviorBase
{
    public delegate List<Unit> UpdataAllTaget();

    private float _range;
    private BuildingBase _watchBuilding;
    private UpdataAllTaget _updataAllTarget;

    public BehaviorWatch(UnitObj unit)
        : base(unit)
    {
    }

    public void SetTargetListRange(float range, BuildingBase watchBuilding, UpdataAllTaget updataAllTarget)
    {
        _range = range;
        _watchBuilding = watchBuilding;
        _updataAllTarget = updataAllTarget;
    }

    public override void ExecuteEnd()
    {
        _run = false;
    }

    public override void Run(float dt)
    {
        base.Run(dt);
        if (!_run || _updataAllTarget == null)
        {
            return;
        }

        Vector3 center = _watchBuilding != null ? _watchBuilding.Position : _unit.Position;
        List<Unit> targets = _updataAllTarget();
        for (int i = 0; i < targets.Count; i++)
        {
            if (SolroVel.LeMath.NearEnoughWith2D(center, targets[i].Position, _range))
            {
                ExecuteEnd();
                return;
            }
        }
    }
}
