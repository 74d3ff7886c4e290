/// <summary>
/// Cuts ranged hits taken by the summed percentage.
/// </summary>
public class UnitBuffDecreaseRangeHurtChecker : UnitBuffChecker
{
    public UnitBuffDecreaseRangeHurtChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.DecreaseRangeHurt; }
    }
}
