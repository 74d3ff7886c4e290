namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the item_bag_expand table, looked up by Slots.
	/// </summary>
	public class item_bag_expand : db_base
	{
		public int Slots;
		public int Price;
        
        public item_bag_expand()
        {
        }
	} 
}
