/*
 * Sends a player id, a rune store type and a crystal cost as message type 1214. WriteImpl writes
 * them into a RudpBuffer as long, int, int, and ReadImpl reads them back in that same order. The
 * two ints share a width, so only their position tells them apart.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBuyRune : AbstractNetMessage
	{
		public CgBuyRune(){}
		public CgBuyRune(long PlayerId,int RuneStoreType,int CostCrystal)
		{
			this.PlayerId = PlayerId;
			this.RuneStoreType = RuneStoreType;
			this.CostCrystal = CostCrystal;
		}
					public long PlayerId { get; set; }
			public int RuneStoreType { get; set; }
			public int CostCrystal { get; set; }
					public override short Type
			{
				get{return 1214;}
			}

			public override string TypeName
			{
				get{ return "CG_BUY_RUNE";}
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
				MessageUtil.WriteInt32(buffer,RuneStoreType);
				MessageUtil.WriteInt32(buffer,CostCrystal);
			}
			/// <summary>
			/// Swapping the two int reads would still parse but would exchange RuneStoreType and
			/// CostCrystal without any error.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				RuneStoreType = MessageUtil.ReadInt32(buffer);
				CostCrystal = MessageUtil.ReadInt32(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgBuyRune)){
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
			/// With PlayerId 7, RuneStoreType 2 and CostCrystal 50, this yields "CgBuyRune
			/// [PlayerId = 7, RuneStoreType = 2, CostCrystal = 50]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBuyRune [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("RuneStoreType = ");
				builder.Append(RuneStoreType);
					builder.Append(", ");
					builder.Append("CostCrystal = ");
				builder.Append(CostCrystal);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
