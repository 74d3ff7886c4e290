/*
 * One gold storage level row: hit points, upgrade cost and time, capacity and experience.
 */
namespace AutoGenerate.DbClass
{
    public class db_gold_storage : db_base
    {
	    public int Level;
	    public int Hitpoints;
	    public int UpgradingCostMana;
	    public int UpgradingTime;
	    public int GoldCapacity;
	    public int MainBuildingLv;
	    public int Exp;
    }
}
