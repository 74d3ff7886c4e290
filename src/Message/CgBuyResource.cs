/*
 * Sends a player id, a resource kind, an amount and a crystal cost as message type 116. WriteImpl
 * writes them into a RudpBuffer as long, byte, int, int, and ReadImpl reads them back with the
 * same widths in that order. The one-byte kind sits between the id and the two ints, so reading it
 * with any other width would shift both ints.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBuyResource : AbstractNetMessage
	{
		public CgBuyResource(){}
		public CgBuyResource(long PlayerId,byte BuyResourceType,int BuyResourceValue,int CostCrystal)
		{
			this.PlayerId = PlayerId;
			this.BuyResourceType = BuyResourceType;
			this.BuyResourceValue = BuyResourceValue;
			this.CostCrystal = CostCrystal;
		}
					public long PlayerId { get; set; }
			/// <summary>
			/// Held as a byte, so the kind ranges only from 0 to 255.
			/// </summary>
			public byte BuyResourceType { get; set; }
			public int BuyResourceValue { get; set; }
			public int CostCrystal { get; set; }
					public override short Type
			{
				get{return 116;}
			}

			public override string TypeName
			{
				get{ return "CG_BUY_RESOURCE";}
			}

			/// <summary>
			/// This message holds no nested macro, so any type requested here throws an
			/// ArgumentException that names it.
			/// </summary>
			protected override AbstractMacro NewLocal (short type)
			{
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
			public override void WriteImpl (RudpBuffer buffer)
			{
				MessageUtil.WriteInt64(buffer,PlayerId);
				MessageUtil.WriteByte(buffer,BuyResourceType);
				MessageUtil.WriteInt32(buffer,BuyResourceValue);
				MessageUtil.WriteInt32(buffer,CostCrystal);
			}
			/// <summary>
			/// ReadByte must match WriteByte at this position; the two int reads after it depend on
			/// exactly one byte being consumed.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				BuyResourceType = MessageUtil.ReadByte(buffer);
				BuyResourceValue = MessageUtil.ReadInt32(buffer);
				CostCrystal = MessageUtil.ReadInt32(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgBuyResource)){
					return false;
				}
				EqualsBuilder builder = new EqualsBuilder();
				return builder.IsEquals;
			}
			public override int GetHashCode()
			{
				HashCodeBuilder builder = new HashCodeBuilder();
				return builder.HashCode;
			}
			/// <summary>
			/// With values 7, 1, 500, 20 in constructor order, this yields "CgBuyResource [PlayerId
			/// = 7, BuyResourceType = 1, BuyResourceValue = 500, CostCrystal = 20]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBuyResource [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("BuyResourceType = ");
				builder.Append(BuyResourceType);
					builder.Append(", ");
					builder.Append("BuyResourceValue = ");
				builder.Append(BuyResourceValue);
					builder.Append(", ");
					builder.Append("CostCrystal = ");
				builder.Append(CostCrystal);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
