/*
 * Sends a player id, a soul amount and a crystal cost as message type 1216. WriteImpl writes them
 * into a RudpBuffer as long, int, int, and ReadImpl reads them back with the same widths in the
 * same order. A message must go through both methods unchanged for the values to arrive in the
 * right properties.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBuyBattleSoul : AbstractNetMessage
	{
		public CgBuyBattleSoul(){}
		public CgBuyBattleSoul(long PlayerId,int Soul,int CostCrystal)
		{
			this.PlayerId = PlayerId;
			this.Soul = Soul;
			this.CostCrystal = CostCrystal;
		}
					public long PlayerId { get; set; }
			public int Soul { get; set; }
			public int CostCrystal { get; set; }
					public override short Type
			{
				get{return 1216;}
			}

			public override string TypeName
			{
				get{ return "CG_BUY_BATTLE_SOUL";}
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
				MessageUtil.WriteInt32(buffer,Soul);
				MessageUtil.WriteInt32(buffer,CostCrystal);
			}
			/// <summary>
			/// Soul and CostCrystal are both ints, so swapping these two reads would still parse
			/// but would exchange their values silently.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				Soul = MessageUtil.ReadInt32(buffer);
				CostCrystal = MessageUtil.ReadInt32(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgBuyBattleSoul)){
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
			/// With PlayerId 7, Soul 10 and CostCrystal 5, this yields "CgBuyBattleSoul [PlayerId =
			/// 7, Soul = 10, CostCrystal = 5]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBuyBattleSoul [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("Soul = ");
				builder.Append(Soul);
					builder.Append(", ");
					builder.Append("CostCrystal = ");
				builder.Append(CostCrystal);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
