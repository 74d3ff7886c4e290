/// <summary>
/// Shortens a freeze by the summed percentage.
/// </summary>
public class UnitBuffResistFrozenChecker : UnitBuffChecker
{
    public UnitBuffResistFrozenChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.ResistFrozen; }
    }
}
