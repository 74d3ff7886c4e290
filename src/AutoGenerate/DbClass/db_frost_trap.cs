/*
 * One frost trap level row with the same fields as a fog trap row plus PauseTime, keyed by Level
 * in db_frost_trap_manager.
 */
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_frost_trap : db_base
    {
	    public int Level;
	    public int Hitpoints;
	    public int UpgradingCostGold;
	    public int UpgradingTime;
	    public int MainBuildingLv;
	    public TargetType TargetType;
	    public DamageType DamageType;
	    public int Damage;
	    public int Range;
	    public float Radius;
	    public float Delay;
	    public int AoeLimit;
	    public int Exp;
	    public int AutoFillCountMax;
	    public int FillOneCost;
	    public float PauseTime;
    }
}
