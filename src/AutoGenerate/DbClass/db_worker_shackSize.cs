namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the db_worker_shackSize table, looked up by Level.
	/// </summary>
	public class db_worker_shackSize : db_base
	{
		public int Level;
		public float ScaleX;
		public float ScaleY;
		public float ShadowScaleX;
		public float ShadowScaleY;
		public float ShadowPosX;
		public float ShadowPosY;
		public float ShadowPosZ;
		public float PosX;
		public float PosY;
		public float PosZ;
        
        public db_worker_shackSize()
        {
        }
	} 
}
