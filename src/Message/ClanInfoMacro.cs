/*
 * Describes one clan: id, name, icon type, member count, join threshold, fame needed to join,
 * total fame, last and current rank, and description. It is serialized to a RudpBuffer as an
 * Int64, a string, a byte, six Int32 values and a closing string. ReadImpl mirrors that sequence
 * exactly, so a change to the order in one method must be repeated in the other. Equals compares
 * all ten properties, with string.Equals for the two texts.
 */
namespace Message {

	using Rudp;

	/** 派的信息 。 */
	public class ClanInfoMacro : AbstractMacro {
		
		/** 默认构造函数 。 */
		public ClanInfoMacro() {
		}
		
		/** 带所有参数的构造函数 ，避免频繁调用设置函数。 */
		public ClanInfoMacro(long ClanId, string ClanName, byte ClanIconType, int PlayerCount, int JoinCondation, int FameToJoin, int TotalFame, int LastRank, int CurrentRank, string Description) {
			this.ClanId = ClanId;
			this.ClanName = ClanName;
			this.ClanIconType = ClanIconType;
			this.PlayerCount = PlayerCount;
			this.JoinCondation = JoinCondation;
			this.FameToJoin = FameToJoin;
			this.TotalFame = TotalFame;
			this.LastRank = LastRank;
			this.CurrentRank = CurrentRank;
			this.Description = Description;
		}

		

		/** 获得本消息的类型值。 */
		public override short MacroType {
			// Type value 120, distinct from the other classes here, including
			// ClanMessageChatMacro's 121.
			get { return 120; }
		}

		/// <summary>派ID</summary> 
		public long ClanId { get; set; }

		/// <summary>派名称</summary> 
		public string ClanName { get; set; }

		/// <summary>派的图标类型</summary> 
		public byte ClanIconType { get; set; }

		/// <summary>派的成员数量</summary> 
		public int PlayerCount { get; set; }

		/// <summary>加入派的门槛</summary> 
		public int JoinCondation { get; set; }

		/// <summary>加入派需要的名誉</summary> 
		public int FameToJoin { get; set; }

		/// <summary>派的总名誉</summary> 
		public int TotalFame { get; set; }

		/// <summary>上次赛季的排行</summary> 
		public int LastRank { get; set; }

		/// <summary>当前赛季的排行</summary> 
		public int CurrentRank { get; set; }

		/// <summary>派的描述</summary> 
		public string Description { get; set; }
		
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		/**
			写消息到缓冲区中。 
			@param buffer
					数据输出缓冲区。
		*/
		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteInt64(buffer, ClanId);
			
			MessageUtil.WriteString(buffer, ClanName);
			
			// ClanIconType is a single byte on the wire, so only 0 to 255 survive a round trip.
			MessageUtil.WriteByte(buffer, ClanIconType);
			
			MessageUtil.WriteInt32(buffer, PlayerCount);
			
			// JoinCondation through CurrentRank are six Int32 values of the same width. Swapping
			// two of them in only one method would not break decoding but would exchange their
			// meanings.
			MessageUtil.WriteInt32(buffer, JoinCondation);
			
			MessageUtil.WriteInt32(buffer, FameToJoin);
			
			MessageUtil.WriteInt32(buffer, TotalFame);
			
			MessageUtil.WriteInt32(buffer, LastRank);
			
			MessageUtil.WriteInt32(buffer, CurrentRank);
			
			MessageUtil.WriteString(buffer, Description);
		}
		
		/**
			从缓冲区中读消息。 
			@param buffer
					数据来源缓冲区。
		*/
		public override void ReadImpl(RudpBuffer buffer) {
			// This reads in the write order, and any mismatch shifts every later field, including
			// the trailing Description string.
			ClanId = MessageUtil.ReadInt64(buffer);
			
			ClanName = MessageUtil.ReadString(buffer);
			
			ClanIconType = MessageUtil.ReadByte(buffer);
			
			PlayerCount = MessageUtil.ReadInt32(buffer);
			
			JoinCondation = MessageUtil.ReadInt32(buffer);
			
			FameToJoin = MessageUtil.ReadInt32(buffer);
			
			TotalFame = MessageUtil.ReadInt32(buffer);
			
			LastRank = MessageUtil.ReadInt32(buffer);
			
			CurrentRank = MessageUtil.ReadInt32(buffer);
			
			Description = MessageUtil.ReadString(buffer);
		}
		
		/** 如果传入的参数与本身相等，返回true，否则返回false。 */
		public override bool Equals(object obj) {
			ClanInfoMacro rhs = obj as ClanInfoMacro; 

			if (rhs == null) {
				return false;
			}
			// The static string.Equals tolerates a null ClanName or Description on either side
			// without throwing, and two nulls match.
			bool result = (new EqualsBuilder())
				.IsEquals
				&& ClanId == rhs.ClanId
				&& string.Equals(ClanName, rhs.ClanName)
				&& ClanIconType == rhs.ClanIconType
				&& PlayerCount == rhs.PlayerCount
				&& JoinCondation == rhs.JoinCondation
				&& FameToJoin == rhs.FameToJoin
				&& TotalFame == rhs.TotalFame
				&& LastRank == rhs.LastRank
				&& CurrentRank == rhs.CurrentRank
				&& string.Equals(Description, rhs.Description);
			return result;
		}

		/** 得到一个全局相对唯一的hash值。 */
		public override int GetHashCode() {
			return (new HashCodeBuilder())
				.HashCode;
		}
		
		public override string ToString() {
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			str.Append("ClanInfoMacro [");
			
			str.Append("ClanId = ");
			str.Append(ClanId);
			str.Append(", ");
			str.Append("ClanName = ");
			// A null string appends nothing, leaving just "ClanName = " in the output; the same
			// applies to Description.
			str.Append(ClanName);
			str.Append(", ");
			str.Append("ClanIconType = ");
			str.Append(ClanIconType);
			str.Append(", ");
			str.Append("PlayerCount = ");
			str.Append(PlayerCount);
			str.Append(", ");
			str.Append("JoinCondation = ");
			str.Append(JoinCondation);
			str.Append(", ");
			str.Append("FameToJoin = ");
			str.Append(FameToJoin);
			str.Append(", ");
			str.Append("TotalFame = ");
			str.Append(TotalFame);
			str.Append(", ");
			str.Append("LastRank = ");
			str.Append(LastRank);
			str.Append(", ");
			str.Append("CurrentRank = ");
			str.Append(CurrentRank);
			str.Append(", ");
			str.Append("Description = ");
			str.Append(Description);
			str.Append("]");
			return str.ToString();
		}



	}
}
