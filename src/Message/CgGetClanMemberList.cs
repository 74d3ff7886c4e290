/*
 * Requests the members of a clan as message type 313. It carries the clan ID and a flag. WriteImpl
 * writes ClanId and then IsSelf, and ReadImpl reads them back in that order. The bool goes through
 * WriteBool and ReadBool, so both sides must use the bool helpers for this field.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetClanMemberList : AbstractNetMessage
	{
		/** 公会ID */
		public long ClanId{ get; set; }
		/** 是否代表自己(0不是 1是) */
		public bool IsSelf{ get; set; }
		
		/// <summary>
		/// Copies both arguments with no checks. The default constructor leaves them at 0 and
		/// false.
		/// </summary>
		public CgGetClanMemberList(long ClanId, bool IsSelf)
		{
			this.ClanId = ClanId;
			this.IsSelf = IsSelf;
		}
		
		public CgGetClanMemberList()
		{
		}

		public override short Type {
			get {
				return 313;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_CLAN_MEMBER_LIST";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException naming the type. This message defines no local
		/// AbstractMacro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, ClanId);
			MessageUtil.WriteBool(buffer, IsSelf);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			ClanId = MessageUtil.ReadInt64(buffer);
			IsSelf = MessageUtil.ReadBool(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGetClanMemberList o = obj as CgGetClanMemberList;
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
		/// StringBuilder prints a bool as True or False, so ClanId 7 with IsSelf true gives
		/// "CgGetClanMemberList [ClanId = 7, IsSelf = True]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetClanMemberList [");
			builder.Append("ClanId = ");
			builder.Append(ClanId);
			builder.Append(", ");
			builder.Append("IsSelf = ");
			builder.Append(IsSelf);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
