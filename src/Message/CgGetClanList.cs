/*
 * Requests a clan list as message type 311. It carries the requesting player, a search mode byte
 * and a clan name. WriteImpl writes the three fields in a fixed order and ReadImpl must read them
 * in that same order. A mismatch shifts every later field, and the string most of all.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetClanList : AbstractNetMessage
	{
		/** 玩家ID */
		public long PlayerId{ get; set; }
		/** 搜索方式0全部1公会编号精确搜索2名称模糊匹配 */
		public byte SearchType{ get; set; }
		/** 公会名称 */
		public string ClanName{ get; set; }
		
		/// <summary>
		/// Stores all three values unchanged. Neither the SearchType range nor ClanName is checked
		/// here.
		/// </summary>
		public CgGetClanList(long PlayerId, byte SearchType, string ClanName)
		{
			this.PlayerId = PlayerId;
			this.SearchType = SearchType;
			this.ClanName = ClanName;
		}
		
		public CgGetClanList()
		{
		}

		public override short Type {
			get {
				return 311;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_CLAN_LIST";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException for any type, so no local AbstractMacro exists for this
		/// message.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		/// <summary>
		/// The buffer layout is PlayerId, then SearchType, then ClanName, and ReadImpl relies on
		/// exactly this order.
		/// </summary>
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, PlayerId);
			MessageUtil.WriteByte(buffer, SearchType);
			MessageUtil.WriteString(buffer, ClanName);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			PlayerId = MessageUtil.ReadInt64(buffer);
			SearchType = MessageUtil.ReadByte(buffer);
			ClanName = MessageUtil.ReadString(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGetClanList o = obj as CgGetClanList;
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
		/// With PlayerId 5, SearchType 2 and a null ClanName, StringBuilder appends nothing for the
		/// null, giving "CgGetClanList [PlayerId = 5, SearchType = 2, ClanName = ]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetClanList [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append(", ");
			builder.Append("SearchType = ");
			builder.Append(SearchType);
			builder.Append(", ");
			builder.Append("ClanName = ");
			builder.Append(ClanName);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
