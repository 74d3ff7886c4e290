/// <summary>
/// Shortens a silence by the summed percentage.
/// </summary>
public class UnitBuffResistSilenceChecker : UnitBuffChecker
{
    public UnitBuffResistSilenceChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.ResistSilence; }
    }
}
