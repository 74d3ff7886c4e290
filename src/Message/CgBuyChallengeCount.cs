/*
 * Sends a player id and a purchase count as message type 236. WriteImpl writes the long id and
 * then the int count into a RudpBuffer, and ReadImpl reads them back in that order. The
 * parameterless constructor leaves both at zero until they are set or read.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBuyChallengeCount : AbstractNetMessage
	{
		public CgBuyChallengeCount(){}
		public CgBuyChallengeCount(long PlayerId,int BuyCount)
		{
			this.PlayerId = PlayerId;
			this.BuyCount = BuyCount;
		}
					public long PlayerId { get; set; }
			public int BuyCount { get; set; }
					public override short Type
			{
				get{return 236;}
			}

			public override string TypeName
			{
				get{ return "CG_BUY_CHALLENGE_COUNT";}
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
				MessageUtil.WriteInt32(buffer,BuyCount);
			}
			/// <summary>
			/// The long must be read before the int to match WriteImpl; reversing them would split
			/// the id's bytes across both properties.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				BuyCount = MessageUtil.ReadInt32(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgBuyChallengeCount)){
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
			/// With PlayerId 7 and BuyCount 3, this yields "CgBuyChallengeCount [PlayerId = 7,
			/// BuyCount = 3]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBuyChallengeCount [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("BuyCount = ");
				builder.Append(BuyCount);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
