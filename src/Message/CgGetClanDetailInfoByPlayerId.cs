/*
 * Carries one player ID as a network message of type 326. WriteImpl puts PlayerId into an Rudp
 * buffer and ReadImpl reads it back. The field is the same as in the clan-ID request above, and
 * only Type and TypeName tell the two apart when they are sent.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetClanDetailInfoByPlayerId : AbstractNetMessage
	{
		/** 玩家ID */
		public long PlayerId{ get; set; }
		
		public CgGetClanDetailInfoByPlayerId(long PlayerId)
		{
			this.PlayerId = PlayerId;
		}
		
		/// <summary>
		/// Leaves PlayerId at 0 until ReadImpl sets it, which lets a receiver create the object
		/// before decoding.
		/// </summary>
		public CgGetClanDetailInfoByPlayerId()
		{
		}

		public override short Type {
			get {
				return 326;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_CLAN_DETAIL_INFO_BY_PLAYER_ID";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException naming the requested type. No local AbstractMacro is
		/// ever produced here.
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
			CgGetClanDetailInfoByPlayerId o = obj as CgGetClanDetailInfoByPlayerId;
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
		/// With PlayerId 9 this yields "CgGetClanDetailInfoByPlayerId [PlayerId = 9]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetClanDetailInfoByPlayerId [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
