/*
 * One shield offer keyed by ID, with its length, cooldown and cost.
 */
namespace AutoGenerate.DbClass
{
	public class db_shop_shield : db_base
	{
		public int ID;
		public float Length;
		public float CoolDown;
		public int Cost;
	}
}
