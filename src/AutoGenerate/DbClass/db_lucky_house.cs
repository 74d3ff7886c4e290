/*
 * One lucky house level row: hit points, upgrade cost and time, and experience.
 */
namespace AutoGenerate.DbClass
{
    public class db_lucky_house : db_base
    {
	    public int Level;
	    public int Hitpoints;
	    public int UpgradingCostMana;
	    public int UpgradingTime;
	    public int MainBuildingLv;
	    public int Exp;
    }
}
