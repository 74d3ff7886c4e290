/*
 * One row of challenge fame settings, looked up by ID.
 */
namespace AutoGenerate.DbClass
{
    public class db_challenge_fame : db_base
    {
	    public int ID;
	    public float DestoryTarget;
	    public int FameChangeMin;
	    public float DestoryUpperLimit;
    }
}
