/*
 * Packs a single player id into message type 140, named CG_CANCEL_RESEACH. WriteImpl writes the id
 * into a RudpBuffer and ReadImpl reads it back. Its layout matches the type 226 message.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgCancelReseach : AbstractNetMessage
	{
		public CgCancelReseach(){}
		public CgCancelReseach(long PlayerId)
		{
			this.PlayerId = PlayerId;
		}
					public long PlayerId { get; set; }
					public override short Type
			{
				get{return 140;}
			}

			public override string TypeName
			{
				get{ return "CG_CANCEL_RESEACH";}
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
			}
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgCancelReseach)){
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
			/// With PlayerId 42, this yields "CgCancelReseach [PlayerId = 42]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgCancelReseach [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
