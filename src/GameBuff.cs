using System.Collections.Generic;
using AutoGenerate.Type;

/// <summary>
/// A boost of one kind (production, training, skill recharge, luck, loot...) for the player, made
/// of the effects its sources grant.
/// </summary>
public class GameBuff
{
    public readonly BufType buffType;
    public readonly List<GameBuffEffect> effects = new List<GameBuffEffect>();

    public GameBuff(BufType buffType)
    {
        this.buffType = buffType;
    }

    public bool HasValidEffect()
    {
        for (int i = 0; i < effects.Count; i++)
        {
            if (effects[i].IsValid())
            {
                return true;
            }
        }
        return false;
    }

    public GameBuffEffect GetEffect(AffectReason reason)
    {
        for (int i = 0; i < effects.Count; i++)
        {
            if (effects[i].reason == reason && effects[i].IsValid())
            {
                return effects[i];
            }
        }
        return null;
    }

    /// <summary>
    /// What all effects now on add to value, e.g. +50% and +10 on 100 give 60.
    /// </summary>
    public float GetTotalEffectValue(float value)
    {
        float total = 0f;
        for (int i = 0; i < effects.Count; i++)
        {
            total += effects[i].GetTotalEffectValue(value);
        }
        return total;
    }

    /// <summary>
    /// The summed rate of the effects now on, times value.
    /// </summary>
    public float GetTotalEffectRate(float value = 1f)
    {
        float rate = 0f;
        for (int i = 0; i < effects.Count; i++)
        {
            if (effects[i].IsValid())
            {
                rate += effects[i].rateValue;
            }
        }
        return rate * value;
    }

    /// <summary>
    /// Seconds the longest timed effect (of the reason, when given) still lasts.
    /// </summary>
    public long GetAffectLeftTime()
    {
        return LeftTime(false, AffectReason.adorning);
    }

    public long GetAffectLeftTime(AffectReason reason)
    {
        return LeftTime(true, reason);
    }

    private long LeftTime(bool byReason, AffectReason reason)
    {
        long left = 0;
        for (int i = 0; i < effects.Count; i++)
        {
            GameTimeLimitBuffEffect effect = effects[i] as GameTimeLimitBuffEffect;
            if (effect == null || (byReason && effect.reason != reason))
            {
                continue;
            }
            if (effect.leftSecondTime > left)
            {
                left = effect.leftSecondTime;
            }
        }
        return left;
    }

    /// <summary>
    /// The progress, in milliseconds, made from startTime to endTime (0 for now) at baseRate,
    /// with each timed effect adding its rate while it was on: an hour at 1 with a +100% effect on
    /// for half of it gives an hour and a half.
    /// </summary>
    public float GetTimeEffectResult(float baseRate, long startTime, long endTime = 0)
    {
        if (endTime <= 0)
        {
            endTime = TimerManager.GetMillisecondFromNow();
        }
        if (endTime <= startTime)
        {
            return 0f;
        }

        double result = (double)baseRate * (endTime - startTime);
        for (int i = 0; i < effects.Count; i++)
        {
            GameTimeLimitBuffEffect effect = effects[i] as GameTimeLimitBuffEffect;
            if (effect != null)
            {
                result += (double)effect.rateValue * effect.GetOverlapTime(startTime, endTime);
            }
            else if (effects[i].IsValid())
            {
                result += (double)effects[i].rateValue * (endTime - startTime);
            }
        }
        return (float)result;
    }

    /// <summary>
    /// The real milliseconds from startTime it takes to make progressTime of progress at rate 1
    /// with the effects on, the inverse of GetTimeEffectResult.
    /// </summary>
    public long GetRealUsedTime(long progressTime, long startTime)
    {
        long low = 0;
        long high = progressTime;
        while (low < high)
        {
            long mid = low + (high - low) / 2;
            if (GetTimeEffectResult(1f, startTime, startTime + mid) >= progressTime)
            {
                high = mid;
            }
            else
            {
                low = mid + 1;
            }
        }
        return low;
    }
}
