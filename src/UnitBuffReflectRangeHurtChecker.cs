/// <summary>
/// Sends the summed percentage of ranged hits taken back to the attacker.
/// </summary>
public class UnitBuffReflectRangeHurtChecker : UnitBuffChecker
{
    public UnitBuffReflectRangeHurtChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.ReflectRangeHurt; }
    }
}
