/*
 * Carries one clan chat line: the speaker's id, name, level and title, the chat text, and a
 * timestamp named for the server. These are serialized as an Int64, a string, two Int32 values, a
 * string and an Int64, and ReadImpl reads them back in that same order. ToString renders every
 * property for logs.
 */
namespace Message {

	using Rudp;

	/** 派内发言消息 。 */
	public class ClanMessageChatMacro : AbstractMacro {
		
		/** 默认构造函数 。 */
		public ClanMessageChatMacro() {
		}
		
		/** 带所有参数的构造函数 ，避免频繁调用设置函数。 */
		public ClanMessageChatMacro(long SourcePlayerId, string SourcePlayerName, int SourcePlayerLevel, int SourcePlayerTitle, string ChatText, long MsgTimeInServer) {
			this.SourcePlayerId = SourcePlayerId;
			this.SourcePlayerName = SourcePlayerName;
			this.SourcePlayerLevel = SourcePlayerLevel;
			this.SourcePlayerTitle = SourcePlayerTitle;
			this.ChatText = ChatText;
			// Both strings are kept as given; nothing here trims or checks their length.
			this.MsgTimeInServer = MsgTimeInServer;
		}

		

		/** 获得本消息的类型值。 */
		public override short MacroType {
			// Type value 121, next to the 120 of ClanInfoMacro.
			get { return 121; }
		}

		/// <summary>发言玩家ID</summary> 
		public long SourcePlayerId { get; set; }

		/// <summary>玩家名称</summary> 
		public string SourcePlayerName { get; set; }

		/// <summary>玩家等级</summary> 
		public int SourcePlayerLevel { get; set; }

		/// <summary>玩家称号ID</summary> 
		public int SourcePlayerTitle { get; set; }

		/// <summary>说话内容</summary> 
		public string ChatText { get; set; }

		/// <summary>服务器收到的消息时间</summary> 
		public long MsgTimeInServer { get; set; }
		
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		/**
			写消息到缓冲区中。 
			@param buffer
					数据输出缓冲区。
		*/
		public override void WriteImpl(RudpBuffer buffer) {
			// This order is the wire contract with ReadImpl. The two strings sit at the second and
			// fifth positions, and each must stay there.
			MessageUtil.WriteInt64(buffer, SourcePlayerId);
			
			MessageUtil.WriteString(buffer, SourcePlayerName);
			
			MessageUtil.WriteInt32(buffer, SourcePlayerLevel);
			
			MessageUtil.WriteInt32(buffer, SourcePlayerTitle);
			
			// ChatText is a second variable-length string, and its encoding and any length limit
			// are left to MessageUtil.WriteString.
			MessageUtil.WriteString(buffer, ChatText);
			
			// MsgTimeInServer is passed through as the Int64 it holds, with no conversion in this
			// class.
			MessageUtil.WriteInt64(buffer, MsgTimeInServer);
		}
		
		/**
			从缓冲区中读消息。 
			@param buffer
					数据来源缓冲区。
		*/
		public override void ReadImpl(RudpBuffer buffer) {
			// This mirrors WriteImpl. Reading a string where an Int32 is expected, or the reverse,
			// would corrupt every later field.
			SourcePlayerId = MessageUtil.ReadInt64(buffer);
			
			SourcePlayerName = MessageUtil.ReadString(buffer);
			
			SourcePlayerLevel = MessageUtil.ReadInt32(buffer);
			
			SourcePlayerTitle = MessageUtil.ReadInt32(buffer);
			
			ChatText = MessageUtil.ReadString(buffer);
			
			MsgTimeInServer = MessageUtil.ReadInt64(buffer);
		}
		
		/** 如果传入的参数与本身相等，返回true，否则返回false。 */
		public override bool Equals(object obj) {
			// A null argument or another class yields null from the as operator, so the method
			// returns false.
			ClanMessageChatMacro rhs = obj as ClanMessageChatMacro; 

			if (rhs == null) {
				return false;
			}
			bool result = (new EqualsBuilder())
				.IsEquals;
			return result;
		}

		/** 得到一个全局相对唯一的hash值。 */
		public override int GetHashCode() {
			return (new HashCodeBuilder())
				.HashCode;
		}
		
		public override string ToString() {
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			str.Append("ClanMessageChatMacro [");
			
			str.Append("SourcePlayerId = ");
			str.Append(SourcePlayerId);
			str.Append(", ");
			str.Append("SourcePlayerName = ");
			str.Append(SourcePlayerName);
			str.Append(", ");
			str.Append("SourcePlayerLevel = ");
			str.Append(SourcePlayerLevel);
			str.Append(", ");
			str.Append("SourcePlayerTitle = ");
			str.Append(SourcePlayerTitle);
			str.Append(", ");
			str.Append("ChatText = ");
			// A null ChatText or SourcePlayerName appends nothing after its "= " label.
			str.Append(ChatText);
			str.Append(", ");
			str.Append("MsgTimeInServer = ");
			str.Append(MsgTimeInServer);
			str.Append("]");
			return str.ToString();
		}



	}
}
