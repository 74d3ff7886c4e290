/// <summary>
/// Rune parameters: chance, seconds the hit target stays frozen.
/// </summary>
public class UnitBuffFrozenChecker : UnitBuffChecker
{
    public UnitBuffFrozenChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.Frozen; }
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
