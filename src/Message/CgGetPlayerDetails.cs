/*
 * Requests a target player's details as message type 214. Uid comes first and PlayerId second,
 * both as longs. Because the two fields share a type, the order written in WriteImpl and read in
 * ReadImpl is the only thing that keeps them apart; reversing it on one side would swap them with
 * no error.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetPlayerDetails : AbstractNetMessage
	{
		/** 发起请求的玩家相关唯一标识 */
		public long Uid{ get; set; }
		/** 要获取详细信息的目标玩家ID */
		public long PlayerId{ get; set; }
		
		/// <summary>
		/// Note the argument order: Uid first, then PlayerId. It matches the order on the wire.
		/// </summary>
		public CgGetPlayerDetails(long Uid, long PlayerId)
		{
			this.Uid = Uid;
			this.PlayerId = PlayerId;
		}
		
		public CgGetPlayerDetails()
		{
		}

		public override short Type {
			get {
				return 214;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_PLAYER_DETAILS";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException naming the type. No local AbstractMacro is created for
		/// this message.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, Uid);
			MessageUtil.WriteInt64(buffer, PlayerId);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt64(buffer);
			PlayerId = MessageUtil.ReadInt64(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGetPlayerDetails o = obj as CgGetPlayerDetails;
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
		/// With Uid 4 and PlayerId 6 this yields "CgGetPlayerDetails [Uid = 4, PlayerId = 6]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetPlayerDetails [");
			builder.Append("Uid = ");
			builder.Append(Uid);
			builder.Append(", ");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
