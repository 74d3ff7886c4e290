/// <summary>
/// Rune parameters: share of the base hp repaired, seconds between repairs, range.
/// </summary>
public class UnitBuffRepairChecker : UnitBuffChecker
{
    public UnitBuffRepairChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.Repair; }
    }

    public float recoverHpPercentage
    {
        get { return Parameter(0, 0f); }
    }

    public float intervalTime
    {
        get { return Parameter(1, 1f); }
    }

    public float recoverRange
    {
        get { return Parameter(2, 0f); }
    }
}
