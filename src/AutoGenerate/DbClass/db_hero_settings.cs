/*
 * Per-hero settings row, keyed by HeroName in db_hero_settings_manager: skills, hire cost, range,
 * targeting, bullet, scale, beat-back and size values.
 */
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_hero_settings : db_base
    {
	    /// <summary>
	    /// This is the key matched by the manager's GeDbByKey.
	    /// </summary>
	    public HeroName HeroName;
	    public string[] HeroSkills;
	    public CostType HireCostType;
	    public int HireCost;
	    public float Range;
	    public int ShrineLevelRequired;
	    public TargetType TargetType;
	    public DamageType DamageType;
	    public Favorite Favorite;
	    public BulletName BulletName;
	    public int TargetValue;
	    public TargetType HeroSelfType;
	    public string TextID;
	    public UnitScale HeroUnitScale;
	    public float BeatBackRemove;
	    public float BeatBackPauseTime;
	    public float FavoriteAdvantage;
	    public float SizeAdjust;
    }
}
