/// <summary>
/// Rune parameters: blast damage as a share of the hero's base damage, range, most buildings hit.
/// </summary>
public class UnitBuffHeroSelfExplosiveChecker : UnitBuffChecker
{
    public UnitBuffHeroSelfExplosiveChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.HeroSelfExplosive; }
    }

    public float Dps
    {
        get { return Parameter(0, 0f); }
    }

    public float Range
    {
        get { return Parameter(1, 0f); }
    }

    public int Count
    {
        get { return (int)Parameter(2, 0f); }
    }
}
