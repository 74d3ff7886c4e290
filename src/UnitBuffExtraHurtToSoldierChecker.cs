/// <summary>
/// Adds the summed percentage of the base damage to hits on soldiers.
/// </summary>
public class UnitBuffExtraHurtToSoldierChecker : UnitBuffChecker
{
    public UnitBuffExtraHurtToSoldierChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.ExtraHurtToSoldier; }
    }
}
