/*
 * Carries a client heartbeat as message type 132. The only payload is PlayerId, which WriteImpl
 * puts into an Rudp buffer and ReadImpl takes back out.
 */
namespace Message
{
	using System;
	using System.Text;
	
	/** * 客户端心跳 **/
	public class CgHeartbeat : AbstractNetMessage
	{
		/** 玩家ID */
		public long PlayerId{ get; set; }
		
		public CgHeartbeat(long PlayerId)
		{
			this.PlayerId = PlayerId;
		}
		
		/// <summary>
		/// Leaves PlayerId at 0 until ReadImpl sets it from a received buffer.
		/// </summary>
		public CgHeartbeat()
		{
		}

		public override short Type {
			get {
				return 132;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_HEARTBEAT";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException containing the type, so a heartbeat never yields a local
		/// AbstractMacro.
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
			CgHeartbeat o = obj as CgHeartbeat;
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
		/// With PlayerId 77 this yields "CgHeartbeat [PlayerId = 77]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgHeartbeat [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
