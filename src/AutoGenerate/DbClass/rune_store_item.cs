namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the rune_store_item table, looked up by RuneStoreType.
	/// </summary>
	public class rune_store_item : db_base
	{
		public int RuneStoreType;
		public int RuneLevel;
		public int RuneCount;
		public int GemCost;
        
        public rune_store_item()
        {
        }
	} 
}
