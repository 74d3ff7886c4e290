/// <summary>
/// Cuts melee hits taken by the summed percentage.
/// </summary>
public class UnitBuffDecreaseMeleeHurtChecker : UnitBuffChecker
{
    public UnitBuffDecreaseMeleeHurtChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.DecreaseMeleeHurt; }
    }
}
