namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the item_property table, looked up by Id.
	/// </summary>
	public class item_property : db_base
	{
		public int Id;
		public string ItemName;
		public AutoGenerate.Type.ItemType Type;
		public string Icon;
		public int OverlayLimit;
		public AutoGenerate.Type.ItemRelevaceType RelevanceType;
		public int RelevanceId;
		public string Parameters;
		public int Weight;
		public int Rare;
		public string Description;
		public int Sort;
        
        public item_property()
        {
        }
	} 
}
