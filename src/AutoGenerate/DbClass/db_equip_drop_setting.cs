/*
 * One equipment drop setting row of integer values, looked up by ID in its manager.
 */
namespace AutoGenerate.DbClass
{
    public class db_equip_drop_setting : db_base
    {
	    public int ID;
	    public int RateLuckMax;
	    public int LevelRange;
	    public int RangeBUpMax;
	    public int RangeBDownMin;
	    public int RangeCAdjust;
	    public int LevelLimitMax;
    }
}
