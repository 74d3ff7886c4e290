namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the item_rarity_interval table, looked up by MainLv.
	/// </summary>
	public class item_rarity_interval : db_base
	{
		public int MainLv;
		public int MinValue;
		public int MaxValue;
        
        public item_rarity_interval()
        {
        }
	} 
}
