/*
 * Carries one clan ID as a network message of type 327. WriteImpl puts ClanId into an Rudp buffer
 * and ReadImpl takes it back out. The two methods mirror each other, so the single field has to
 * stay in step on both sides.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetClanDetailInfoByClanId : AbstractNetMessage
	{
		/** 公会ID */
		public long ClanId{ get; set; }
		
		/// <summary>
		/// Sets ClanId directly. The parameterless constructor below leaves it at 0 until ReadImpl
		/// fills it from a buffer.
		/// </summary>
		public CgGetClanDetailInfoByClanId(long ClanId)
		{
			this.ClanId = ClanId;
		}
		
		public CgGetClanDetailInfoByClanId()
		{
		}

		public override short Type {
			get {
				return 327;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_CLAN_DETAIL_INFO_BY_CLAN_ID";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException with the given type in its text, so this message never
		/// returns an AbstractMacro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, ClanId);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			ClanId = MessageUtil.ReadInt64(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGetClanDetailInfoByClanId o = obj as CgGetClanDetailInfoByClanId;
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
		/// With ClanId 42 this yields "CgGetClanDetailInfoByClanId [ClanId = 42]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetClanDetailInfoByClanId [");
			builder.Append("ClanId = ");
			builder.Append(ClanId);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
