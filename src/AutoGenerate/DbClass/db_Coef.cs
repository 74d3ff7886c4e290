/*
 * Holds one row of named float coefficients, identified by an int ID.
 */
namespace AutoGenerate.DbClass
{
	public class db_Coef : db_base
	{
		public int ID;
		public float Wwin;
		public float Wdefeat;
		public float a;
		public float Uattack;
		public float Udefense;
		public float C1;
		public float C2;
        
        public db_Coef()
        {
        }
	} 
}
