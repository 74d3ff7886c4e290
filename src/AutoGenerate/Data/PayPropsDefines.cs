/*
 * Describes one purchasable item, loaded from a db_payProps_defines record and round-tripped
 * through a MemoryStream with RecordHelper. The three enum fields travel as ints and the two value
 * fields as floats. Serialize and DeSerialize must keep the same field order and the same read and
 * write calls, because DeSerialize assigns each value purely by its position in the stream.
 */
using AutoGenerate.DbClass;
using System.IO;
using AutoGenerate.Type;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class PayPropsDefines : PropertyBase
	{
		/// <summary>
		/// 道具类型参照枚举表PayPropsType
		/// </summary>
		public PayPropsType PayPropsType;		
		/// <summary>
		/// 道具的价格类型参照枚举表CostType
		/// </summary>
		public CostType CostType;		
		/// <summary>
		/// 道具的花费
		/// </summary>
		public int Cost;		
		/// <summary>
		/// 商店里的货架id
		/// </summary>
		public int StoreOrder;		
		/// <summary>
		/// 参照枚举表BufType
		/// </summary>
		public BufType BuffType;		
		/// <summary>
		/// 为等于时，是直接加数值的带数
		/// </summary>
		public float FixedValue;		
		/// <summary>
		/// 为等于0时，是1+比值
		/// </summary>
		public float RateValue;		
		/// <summary>
		/// 可用时间（单位：秒，0为永久）
		/// </summary>
		public int LimitTime;		
		public PayPropsDefines()
		{
		}
		public void FillByDb(db_base data)
		{
			// A record that is not a db_payProps_defines makes the as cast yield null, and the
			// next line then throws.
			db_payProps_defines dbInfo = data as db_payProps_defines;
			this.PayPropsType = dbInfo.PayPropsType;
			this.CostType = dbInfo.CostType;
			this.Cost = dbInfo.Cost;
			this.StoreOrder = dbInfo.StoreOrder;
			this.BuffType = dbInfo.BuffType;
			this.FixedValue = dbInfo.FixedValue;
			this.RateValue = dbInfo.RateValue;
			this.LimitTime = dbInfo.LimitTime;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,(int)this.PayPropsType);
			RecordHelper.WriteInt(stream,(int)this.CostType);
			RecordHelper.WriteInt(stream,this.Cost);
			RecordHelper.WriteInt(stream,this.StoreOrder);
			RecordHelper.WriteInt(stream,(int)this.BuffType);
			RecordHelper.WriteFloat(stream,this.FixedValue);
			RecordHelper.WriteFloat(stream,this.RateValue);
			RecordHelper.WriteInt(stream,this.LimitTime);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			// The int read back is cast straight to the enum without a range check. A number with
			// no named member still becomes a PayPropsType value, and the same holds for CostType
			// and BufType below.
			this.PayPropsType = (PayPropsType)RecordHelper.ReadInt(stream);
			this.CostType = (CostType)RecordHelper.ReadInt(stream);
			this.Cost = RecordHelper.ReadInt(stream);
			this.StoreOrder = RecordHelper.ReadInt(stream);
			this.BuffType = (BufType)RecordHelper.ReadInt(stream);
			this.FixedValue = RecordHelper.ReadFloat(stream);
			this.RateValue = RecordHelper.ReadFloat(stream);
			this.LimitTime = RecordHelper.ReadInt(stream);
		}
	}
}
