/*
 * Holds one action row as a db_base record; db_Action_manager looks it up by ActionID.
 */
namespace AutoGenerate.DbClass
{
	public class db_Action : db_base
	{
		public int ActionID;
		public int ActionType;
		public int StartNextAction;
		public int SaveActionID;
		public string TipTextID;
		public bool IsPause;
        
        public db_Action()
        {
        }
	} 
}
