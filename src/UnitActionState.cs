/// <summary>
/// Commands a skill gives a soldier through ControllerBase.Command; the values are
/// ControllerSoldier.CommandType's.
/// </summary>
public enum UnitActionState
{
    Attack = ControllerSoldier.CommandType.AttackTarget,
}
