/// <summary>
/// Rune parameters: chance, seconds the hit target stays silenced.
/// </summary>
public class UnitBuffSilenceChecker : UnitBuffChecker
{
    public UnitBuffSilenceChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.Silence; }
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
