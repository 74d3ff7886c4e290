/*
 * Packs a single player id into message type 226, which TypeName reports as CG_BACKUP_COPY.
 * WriteImpl writes the id into a RudpBuffer and ReadImpl reads it back, so the two methods must
 * stay in step for a message to round-trip.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBackupCopy : AbstractNetMessage
	{
		public CgBackupCopy(){}
		public CgBackupCopy(long PlayerId)
		{
			this.PlayerId = PlayerId;
		}
					public long PlayerId { get; set; }
					public override short Type
			{
				get{return 226;}
			}

			public override string TypeName
			{
				get{ return "CG_BACKUP_COPY";}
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
				if(!(obj is CgBackupCopy)){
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
			/// Builds a log line; with PlayerId 42 it yields "CgBackupCopy [PlayerId = 42]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBackupCopy [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
