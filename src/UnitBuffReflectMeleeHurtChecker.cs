/// <summary>
/// Sends the summed percentage of melee hits taken back to the attacker.
/// </summary>
public class UnitBuffReflectMeleeHurtChecker : UnitBuffChecker
{
    public UnitBuffReflectMeleeHurtChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.ReflectMeleeHurt; }
    }
}
