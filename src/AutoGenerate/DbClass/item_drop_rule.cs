namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the item_drop_rule table, looked up by ID.
	/// </summary>
	public class item_drop_rule : db_base
	{
		public int ID;
		public AutoGenerate.Type.ItemType Type;
		public int Weight;
        
        public item_drop_rule()
        {
        }
	} 
}
