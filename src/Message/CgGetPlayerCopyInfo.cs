/*
 * Requests another player's copy information as message type 240. It carries the requester's
 * PlayerId and a TargetId. WriteImpl writes the two in that order and ReadImpl reads them in the
 * same order. Both fields are longs, so a swapped order on one side would not fail; it would
 * silently swap requester and target.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetPlayerCopyInfo : AbstractNetMessage
	{
		/** 玩家ID */
		public long PlayerId{ get; set; }
		/** 目标ID */
		public long TargetId{ get; set; }
		
		/// <summary>
		/// Assigns both IDs unchanged. Whether they may be equal is not checked here.
		/// </summary>
		public CgGetPlayerCopyInfo(long PlayerId, long TargetId)
		{
			this.PlayerId = PlayerId;
			this.TargetId = TargetId;
		}
		
		public CgGetPlayerCopyInfo()
		{
		}

		public override short Type {
			get {
				return 240;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_PLAYER_COPY_INFO";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException for any type, so this message has no local
		/// AbstractMacro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, PlayerId);
			MessageUtil.WriteInt64(buffer, TargetId);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			PlayerId = MessageUtil.ReadInt64(buffer);
			TargetId = MessageUtil.ReadInt64(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGetPlayerCopyInfo o = obj as CgGetPlayerCopyInfo;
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
		/// With PlayerId 1 and TargetId 2 this yields "CgGetPlayerCopyInfo [PlayerId = 1, TargetId
		/// = 2]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetPlayerCopyInfo [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append(", ");
			builder.Append("TargetId = ");
			builder.Append(TargetId);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
