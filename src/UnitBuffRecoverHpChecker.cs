/// <summary>
/// Rune parameters: share of the base hp healed, seconds between heals.
/// </summary>
public class UnitBuffRecoverHpChecker : UnitBuffChecker
{
    public UnitBuffRecoverHpChecker(UnitBuffManager buffManager)
        : base(buffManager)
    {
    }

    public override UnitBuff.BuffType BuffType
    {
        get { return UnitBuff.BuffType.RecoverHp; }
    }

    public float recoverHpPercentage
    {
        get { return Parameter(0, 0f); }
    }

    public float intervalTime
    {
        get { return Parameter(1, 1f); }
    }
}
