/// <summary>
/// Adds the summed percentage of the base damage to hits on heroes.
/// </summary>
public class UnitBuffExtraHurtToHeroChecker : UnitBuffChecker
{
    public UnitBuffExtraHurtToHeroChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.ExtraHurtToHero; }
    }
}
