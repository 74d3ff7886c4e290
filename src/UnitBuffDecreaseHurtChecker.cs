/// <summary>
/// Cuts every hit taken by the summed percentage.
/// </summary>
public class UnitBuffDecreaseHurtChecker : UnitBuffChecker
{
    public UnitBuffDecreaseHurtChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.DecreaseHurt; }
    }
}
