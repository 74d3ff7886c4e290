/*
 * Sends a player id and an int uid as message type 165. WriteImpl writes the long and then the int
 * into a RudpBuffer, and ReadImpl reads them back in that order. The uid here is an int, unlike
 * the long DisarmUid of the cancel battle and cancel challenge messages.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgCancelRemoveRecordSundry : AbstractNetMessage
	{
		public CgCancelRemoveRecordSundry(){}
		public CgCancelRemoveRecordSundry(long PlayerId,int Uid)
		{
			this.PlayerId = PlayerId;
			this.Uid = Uid;
		}
					public long PlayerId { get; set; }
			public int Uid { get; set; }
					public override short Type
			{
				get{return 165;}
			}

			public override string TypeName
			{
				get{ return "CG_CANCEL_REMOVE_RECORD_SUNDRY";}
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
				MessageUtil.WriteInt32(buffer,Uid);
			}
			/// <summary>
			/// Widths and order must mirror WriteImpl: the long first, then the int.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				Uid = MessageUtil.ReadInt32(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgCancelRemoveRecordSundry)){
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
			/// With PlayerId 7 and Uid 12, this yields "CgCancelRemoveRecordSundry [PlayerId = 7,
			/// Uid = 12]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgCancelRemoveRecordSundry [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("Uid = ");
				builder.Append(Uid);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
