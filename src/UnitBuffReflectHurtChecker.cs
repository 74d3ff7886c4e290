/// <summary>
/// Sends the summed percentage of every hit taken back to the attacker.
/// </summary>
public class UnitBuffReflectHurtChecker : UnitBuffChecker
{
    public UnitBuffReflectHurtChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.ReflectHurt; }
    }
}
