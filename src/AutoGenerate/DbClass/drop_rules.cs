namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the drop_rules table, looked up by ID.
	/// </summary>
	public class drop_rules : db_base
	{
		public int ID;
		public AutoGenerate.Type.DropRuleType Type;
		public int Weight;
        
        public drop_rules()
        {
        }
	} 
}
