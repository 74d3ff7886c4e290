/*
 * Sends a player id, a disarm uid and a battle id as message type 221. WriteImpl writes them into
 * a RudpBuffer as long, long, short, and ReadImpl reads them back in that order. Its layout
 * matches the type 203 message, and only Type and TypeName separate the two.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgCancelBattle : AbstractNetMessage
	{
		public CgCancelBattle(){}
		public CgCancelBattle(long PlayerId,long DisarmUid,short BattleId)
		{
			this.PlayerId = PlayerId;
			this.DisarmUid = DisarmUid;
			this.BattleId = BattleId;
		}
					public long PlayerId { get; set; }
			public long DisarmUid { get; set; }
			/// <summary>
			/// Stored as a short, so battle ids range from -32768 to 32767.
			/// </summary>
			public short BattleId { get; set; }
					public override short Type
			{
				get{return 221;}
			}

			public override string TypeName
			{
				get{ return "CG_CANCEL_BATTLE";}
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
				MessageUtil.WriteInt64(buffer,DisarmUid);
				MessageUtil.WriteInt16(buffer,BattleId);
			}
			/// <summary>
			/// The two longs are interchangeable on the wire, so swapping their reads would
			/// exchange PlayerId and DisarmUid silently.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				DisarmUid = MessageUtil.ReadInt64(buffer);
				BattleId = MessageUtil.ReadInt16(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgCancelBattle)){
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
			/// With values 7, 9, 3 in constructor order, this yields "CgCancelBattle [PlayerId = 7,
			/// DisarmUid = 9, BattleId = 3]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgCancelBattle [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("DisarmUid = ");
				builder.Append(DisarmUid);
					builder.Append(", ");
					builder.Append("BattleId = ");
				builder.Append(BattleId);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
