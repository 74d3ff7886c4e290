/// <summary>
/// Rune parameters: chance, extra damage as a share of the base damage.
/// </summary>
public class UnitBuffCriticalHitChecker : UnitBuffChecker
{
    public UnitBuffCriticalHitChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.CriticalHit; }
    }

    protected override bool Roll()
    {
        return RollChance(0);
    }

    public override float AddedValue
    {
        get { return Parameter(1, 0f); }
    }
}
