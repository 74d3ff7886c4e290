/*
 * Requests the list of invited players for one player as message type 329. PlayerId is the only
 * field, and WriteImpl and ReadImpl move it to and from an Rudp buffer.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetInvitedPlayerList : AbstractNetMessage
	{
		/** 玩家ID */
		public long PlayerId{ get; set; }
		
		public CgGetInvitedPlayerList(long PlayerId)
		{
			this.PlayerId = PlayerId;
		}
		
		/// <summary>
		/// Leaves PlayerId at 0 until ReadImpl sets it.
		/// </summary>
		public CgGetInvitedPlayerList()
		{
		}

		public override short Type {
			get {
				return 329;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_INVITED_PLAYER_LIST";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException containing the type number, so no local AbstractMacro is
		/// returned.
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
			CgGetInvitedPlayerList o = obj as CgGetInvitedPlayerList;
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
		/// With PlayerId 11 this yields "CgGetInvitedPlayerList [PlayerId = 11]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetInvitedPlayerList [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
