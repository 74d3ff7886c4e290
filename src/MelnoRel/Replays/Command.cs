namespace MelnoRel.Replays
{
    /// <summary>
    /// The hero orders a replay gives through ControllerBase.Command; the values are
    /// ControllerHero.CommandType's.
    /// </summary>
    public enum Command
    {
        Stand = ControllerHero.CommandType.Idle,
        MoveTo = ControllerHero.CommandType.MoveTo,
        FetchBuilding = ControllerHero.CommandType.AttackTarget,
    }
}
