/// <summary>
/// Looks up buff effects that come from adorning. Every property asks GameBuffManager.Instance for
/// the buff of one BufType and returns its effect for AffectReason.adorning, or null when no such
/// buff exists. Nothing is cached, so each read queries the manager again and reflects the current
/// buff state. The seven properties differ only in the BufType they request: support-time
/// reduction, luck enhancement, and five XpEnhance variants.
/// </summary>
public class AdorningBuff
{
	public GameBuffEffect ReduceSupportTimeBuff
	{
	    get
	    {
		    GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.ReduceSupportTime);
		    // A missing buff yields null rather than an exception, so callers must null-check the
		    // result before using it.
		    if (buff == null)
		    {
			    return null;
		    }
		    // Only the effect registered under the adorning reason is requested.
		    return buff.GetEffect(AffectReason.adorning);
	    }
	}
	
	public GameBuffEffect LuckyEnhanceBuff
	{
	    get
	    {
		    GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.LuckyEnhance);
		    if (buff == null)
		    {
			    return null;
		    }
		    return buff.GetEffect(AffectReason.adorning);
	    }
	}
	
	public GameBuffEffect XpEnhanceSwordmanBuff
	{
	    get
	    {
		    GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.XpEnhanceSwordman);
		    if (buff == null)
		    {
			    return null;
		    }
		    return buff.GetEffect(AffectReason.adorning);
	    }
	}
	
	public GameBuffEffect XpEnhancePriestBuff
	{
	    get
	    {
		    GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.XpEnhancePriest);
		    if (buff == null)
		    {
			    return null;
		    }
		    return buff.GetEffect(AffectReason.adorning);
	    }
	}
	
	public GameBuffEffect XpEnhanceMageBuff
	{
	    get
	    {
		    GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.XpEnhanceMage);
		    if (buff == null)
		    {
			    return null;
		    }
		    return buff.GetEffect(AffectReason.adorning);
	    }
	}
	
	public GameBuffEffect XpEnhanceNinjaBuff
	{
	    get
	    {
		    GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.XpEnhanceNinja);
		    if (buff == null)
		    {
			    return null;
		    }
		    return buff.GetEffect(AffectReason.adorning);
	    }
	}

	public GameBuffEffect XpEnhanceHunterBuff
	{
	    get
	    {
		    GameBuff buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.XpEnhanceHunter);
		    if (buff == null)
		    {
			    return null;
		    }
		    return buff.GetEffect(AffectReason.adorning);
	    }
	}
}
