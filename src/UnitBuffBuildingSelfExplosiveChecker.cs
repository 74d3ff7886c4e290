/// <summary>
/// Rune parameters: blast damage, range, most units hit when the building falls.
/// </summary>
public class UnitBuffBuildingSelfExplosiveChecker : UnitBuffChecker
{
    public UnitBuffBuildingSelfExplosiveChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.BuildingSelfExplosive; }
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
