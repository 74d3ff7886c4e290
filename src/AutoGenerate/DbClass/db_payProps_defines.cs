/*
 * One purchasable item: price and store slot, plus the buff it gives with fixed and rate values
 * and a time limit.
 */
namespace AutoGenerate.DbClass
{
	using Type = AutoGenerate.Type;
    public class db_payProps_defines : db_base
	{
		public Type.PayPropsType PayPropsType;
		public Type.CostType CostType;
		public int Cost;
		public int StoreOrder;
		public Type.BufType BuffType;
		public float FixedValue;
		public float RateValue;
		public int LimitTime;
	}
}
