using UnityEngine;

/// <summary>
/// A villager walking between the village's buildings; its ControllerVillager picks the stops
/// through VillagerManager.
/// </summary>
public class Villager : Soldier
{
    private ControllerVillager _controllerVillager;
    private ActorBase _selTarget;

    public Villager(Role role, Vector3 pos, int row, int col, int soldierType, int level = 0)
        : base(role, pos, row, col, soldierType, level, Unit.UnitType.Villager)
    {
    }

    protected override void CreateController()
    {
        _controller = _controllerVillager = new ControllerVillager(_unitObj);
    }

    internal ControllerVillager controllerVillager
    {
        get { return _controllerVillager; }
    }

    protected override string UnitResourceName
    {
        get { return "Villager"; }
    }

    /// <summary>
    /// The actor this villager is walking to; null when it goes home.
    /// </summary>
    public ActorBase SelTarget
    {
        get { return _selTarget; }
    }

    public void SetSelTarget(ActorBase target)
    {
        _selTarget = target;
    }
}
