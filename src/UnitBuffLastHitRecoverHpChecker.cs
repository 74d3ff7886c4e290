/// <summary>
/// Heals the summed percentage of maximum hp on a killing hit.
/// </summary>
public class UnitBuffLastHitRecoverHpChecker : UnitBuffChecker
{
    public UnitBuffLastHitRecoverHpChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.LastHitRecoverHp; }
    }
}
