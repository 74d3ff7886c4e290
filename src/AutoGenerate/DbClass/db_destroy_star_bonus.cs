/*
 * One row pairing a StartNum with a BounsPercent value.
 */
namespace AutoGenerate.DbClass
{
    public class db_destroy_star_bonus : db_base
    {
	    public int StartNum;
	    public float BounsPercent;
    }
}
