/*
 * Sends a player id and an int props type as message type 1003. WriteImpl writes the long and then
 * the int into a RudpBuffer, and ReadImpl reads them back in that order. Both values stay zero
 * after the parameterless constructor until they are set or read.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBuyProps : AbstractNetMessage
	{
		public CgBuyProps(){}
		public CgBuyProps(long PlayerId,int PropsType)
		{
			this.PlayerId = PlayerId;
			this.PropsType = PropsType;
		}
					public long PlayerId { get; set; }
			public int PropsType { get; set; }
					public override short Type
			{
				get{return 1003;}
			}

			public override string TypeName
			{
				get{ return "CG_BUY_PROPS";}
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
				MessageUtil.WriteInt32(buffer,PropsType);
			}
			/// <summary>
			/// The read order and widths must mirror WriteImpl, or the id's bytes would land in
			/// PropsType.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				PropsType = MessageUtil.ReadInt32(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgBuyProps)){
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
			/// With PlayerId 7 and PropsType 3, this yields "CgBuyProps [PlayerId = 7, PropsType =
			/// 3]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBuyProps [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("PropsType = ");
				builder.Append(PropsType);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
