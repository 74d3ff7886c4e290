/*
 * One gold mine level row with hit points, upgrade cost, production rate and capacity.
 */
namespace AutoGenerate.DbClass
{
    public class db_gold_mine : db_base
    {
	    public int Level;
	    public int Hitpoints;
	    public int UpgradingCostMana;
	    public int UpgradingTime;
	    public int ResourcePerHour;
	    public int GoldCapacity;
	    public int MainBuildingLv;
	    public int Exp;
    }
}
