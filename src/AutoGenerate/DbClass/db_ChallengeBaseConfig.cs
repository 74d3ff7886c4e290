/*
 * Holds one challenge configuration row as a db_base record, identified by its int ID.
 */
namespace AutoGenerate.DbClass
{
	public class db_ChallengeBaseConfig : db_base
	{
		public int ID;
		public int MaxCount;
		public int RecoverMinute;
		public int CrystalCost;
		public int AttackTime;
        
        public db_ChallengeBaseConfig()
        {
        }
	} 
}
