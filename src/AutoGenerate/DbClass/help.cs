namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the help table, looked up by id.
	/// </summary>
	public class help : db_base
	{
		public int id;
		public string title;
		public string description;
        
        public help()
        {
        }
	} 
}
