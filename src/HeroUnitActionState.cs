/// <summary>
/// Commands a skill gives its hero through ControllerHero.Command; the values are
/// ControllerHero.CommandType's.
/// </summary>
public enum HeroUnitActionState
{
    Attack = ControllerHero.CommandType.AttackTarget,
}
