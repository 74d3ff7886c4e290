/// <summary>
/// An effect that lasts a number of uses (battles), or without limit.
/// </summary>
public class GameCountLimitBuffEffect : GameBuffEffect
{
    public bool hasCountLimit;
    public int remainCount;

    public GameCountLimitBuffEffect(AffectReason reason, float rateValue, float fixedValue, bool hasCountLimit, int remainCount)
        : base(reason, rateValue, fixedValue)
    {
        this.hasCountLimit = hasCountLimit;
        this.remainCount = remainCount;
    }

    public override bool IsValid()
    {
        return !hasCountLimit || remainCount > 0;
    }
}
