/*
 * Holds one row of float fame values, identified by an int ID.
 */
namespace AutoGenerate.DbClass
{
	public class db_ChallengePlayers : db_base
	{
		public int ID;
		public float FameAttacker;
		public float FameFloor;
		public float FameCeiling;
        
        public db_ChallengePlayers()
        {
        }
	} 
}
