/// <summary>
/// An effect that lasts from its start to its end time, in milliseconds of server time.
/// </summary>
public class GameTimeLimitBuffEffect : GameBuffEffect
{
    public long startTime;
    public long endTime;

    public GameTimeLimitBuffEffect(AffectReason reason, float rateValue, float fixedValue, long startTime, long endTime)
        : base(reason, rateValue, fixedValue)
    {
        this.startTime = startTime;
        this.endTime = endTime;
    }

    public override bool IsValid()
    {
        long now = TimerManager.GetMillisecondFromNow();
        return now >= startTime && now < endTime;
    }

    /// <summary>
    /// Whole seconds left, 0 once it has ended.
    /// </summary>
    public int leftSecondTime
    {
        get
        {
            long left = endTime - TimerManager.GetMillisecondFromNow();
            return left > 0 ? (int)(left / 1000) : 0;
        }
    }

    /// <summary>
    /// Milliseconds of the span from..to during which the effect was on.
    /// </summary>
    public long GetOverlapTime(long from, long to)
    {
        long start = startTime > from ? startTime : from;
        long end = endTime < to ? endTime : to;
        return end > start ? end - start : 0;
    }
}
