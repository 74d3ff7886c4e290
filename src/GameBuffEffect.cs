/// <summary>
/// One source's share of a game buff: a rate (0.5 is +50%) and a fixed amount.
/// </summary>
public class GameBuffEffect
{
    public AffectReason reason;
    public float rateValue;
    public float fixedValue;

    public GameBuffEffect(AffectReason reason, float rateValue, float fixedValue)
    {
        this.reason = reason;
        this.rateValue = rateValue;
        this.fixedValue = fixedValue;
    }

    public virtual bool IsValid()
    {
        return true;
    }

    /// <summary>
    /// What the effect adds to value: value times the rate plus the fixed amount.
    /// </summary>
    public virtual float GetTotalEffectValue(float value, bool ignoreValid = false)
    {
        if (!ignoreValid && !IsValid())
        {
            return 0f;
        }
        return value * rateValue + fixedValue;
    }
}
