/*
 * Sends a player id and a shield id as message type 158. WriteImpl writes the long and then the
 * int into a RudpBuffer, and ReadImpl reads them back in that order. Both stay zero after the
 * parameterless constructor until they are set or read.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBuyShield : AbstractNetMessage
	{
		public CgBuyShield(){}
		public CgBuyShield(long PlayerId,int ShieldId)
		{
			this.PlayerId = PlayerId;
			this.ShieldId = ShieldId;
		}
					public long PlayerId { get; set; }
			public int ShieldId { get; set; }
					public override short Type
			{
				get{return 158;}
			}

			public override string TypeName
			{
				get{ return "CG_BUY_SHIELD";}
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
				MessageUtil.WriteInt32(buffer,ShieldId);
			}
			/// <summary>
			/// Widths and order must mirror WriteImpl: the long first, then the int.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				ShieldId = MessageUtil.ReadInt32(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgBuyShield)){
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
			/// With PlayerId 7 and ShieldId 4, this yields "CgBuyShield [PlayerId = 7, ShieldId =
			/// 4]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBuyShield [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("ShieldId = ");
				builder.Append(ShieldId);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
