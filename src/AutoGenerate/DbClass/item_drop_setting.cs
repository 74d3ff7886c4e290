namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the item_drop_setting table, looked up by Id.
	/// </summary>
	public class item_drop_setting : db_base
	{
		public int Id;
		public float RangeALuckMax;
		public float RangeCLuckMax;
		public float RangeCAdjust;
		public float ExpMax;
		public float ExpLow;
		public float RAdj;
		public float RareU;
		public float RareD;
		public float RareE;
		public float WallAdj;
		public float LvDrop;
		public float LvE;
		public float LuckDrop;
		public float LuckE;
        
        public item_drop_setting()
        {
        }
	} 
}
