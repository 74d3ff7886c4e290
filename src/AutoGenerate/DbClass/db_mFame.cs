/*
 * Row of an ID and two float values, looked up by ID.
 */
namespace AutoGenerate.DbClass
{
    public class db_mFame : db_base
    {
	    public int ID;
	    public float PlayerFameFormFame;
	    public float mFame;
    }
}
