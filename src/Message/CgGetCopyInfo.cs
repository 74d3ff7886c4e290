/*
 * Requests copy information for one player as message type 227. PlayerId is the only field:
 * WriteImpl writes it into the buffer and ReadImpl reads it back.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetCopyInfo : AbstractNetMessage
	{
		/** 玩家PlayerId */
		public long PlayerId{ get; set; }
		
		public CgGetCopyInfo(long PlayerId)
		{
			this.PlayerId = PlayerId;
		}
		
		/// <summary>
		/// Leaves PlayerId at 0 so a receiver can create the message first and fill it with
		/// ReadImpl.
		/// </summary>
		public CgGetCopyInfo()
		{
		}

		public override short Type {
			get {
				return 227;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_COPY_INFO";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException for whatever type is passed, so this message yields no
		/// local AbstractMacro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, PlayerId);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			PlayerId = MessageUtil.ReadInt64(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGetCopyInfo o = obj as CgGetCopyInfo;
			if (o == null)
			{
				return false;
			}
			bool equals = new EqualsBuilder()
					.IsEquals;
			return equals;
		}

		public override int GetHashCode()
		{
			return new HashCodeBuilder()
					.HashCode;
		}
		
		/// <summary>
		/// With PlayerId 3 this yields "CgGetCopyInfo [PlayerId = 3]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetCopyInfo [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
