/*
 * Message type 322 that bundles one ClanInfoMacro with three arrays: players, chat messages and
 * event messages. WriteImpl emits the clan macro first, then each array as an Int32 count and its
 * macros, using -1 for null. ReadImpl consumes the same four parts in the same order. Only these
 * counts separate the parts, so the field order in both methods must stay identical.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcSelfClanInfo : AbstractNetMessage {
		public GcSelfClanInfo() {
		}
		public GcSelfClanInfo(ClanInfoMacro ClanInfo, PlayerInfoMacro[] PlayerList, ClanMessageChatMacro[] ChatMessage, ClanMessageEventMacro[] EventMessage) {
			this.ClanInfo = ClanInfo;
			this.PlayerList = PlayerList;
			this.ChatMessage = ChatMessage;
			this.EventMessage = EventMessage;
		}
		public ClanInfoMacro ClanInfo { get; set; }
		public PlayerInfoMacro[] PlayerList { get; set; }
		public ClanMessageChatMacro[] ChatMessage { get; set; }
		public ClanMessageEventMacro[] EventMessage { get; set; }
		public override short Type { get { return 322;} }
		public override string TypeName { get { return "GC_SELF_CLAN_INFO";} }
		/// <summary>
		/// No local macro types exist for this message, so any call throws ArgumentException naming
		/// the type.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			// The single clan macro is written with no count prefix, unlike the arrays that follow
			// it.
			MessageUtil.WriteMacro(buffer, ClanInfo);
			// Each array uses count -1 for null and count 0 for empty, so the reader can tell the
			// two apart.
			if(PlayerList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, PlayerList.Length);
				foreach(PlayerInfoMacro _v_ in PlayerList) {
					MessageUtil.WriteMacro(buffer, _v_);
				}
			}			
			if(ChatMessage == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, ChatMessage.Length);
				foreach(ClanMessageChatMacro _v_ in ChatMessage) {
					MessageUtil.WriteMacro(buffer, _v_);
				}
			}			
			if(EventMessage == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, EventMessage.Length);
				foreach(ClanMessageEventMacro _v_ in EventMessage) {
					MessageUtil.WriteMacro(buffer, _v_);
				}
			}
		}
		public override void ReadImpl(RudpBuffer buffer) {
			// The clan macro is read first to match its position in WriteImpl.
			ClanInfo = (ClanInfoMacro)MessageUtil.ReadMacro(buffer);
			{
				int len = MessageUtil.ReadInt32(buffer);
				// A negative count leaves PlayerList unchanged. For example, count 0 gives an
				// empty array, and count 5 reads five PlayerInfoMacro entries.
				if(len >= 0) {
					List<PlayerInfoMacro> list = new List<PlayerInfoMacro>();
					for(int i=0;i<len;i++) {
						list.Add((PlayerInfoMacro)MessageUtil.ReadMacro(buffer));
					}
					PlayerList = list.ToArray();
				}
			}
			{
				// Chat messages follow the players, and events follow the chats, in the same order
				// they were written.
				int len = MessageUtil.ReadInt32(buffer);
				if(len >= 0) {
					List<ClanMessageChatMacro> list = new List<ClanMessageChatMacro>();
					for(int i=0;i<len;i++) {
						list.Add((ClanMessageChatMacro)MessageUtil.ReadMacro(buffer));
					}
					ChatMessage = list.ToArray();
				}
			}
			{
				int len = MessageUtil.ReadInt32(buffer);
				if(len >= 0) {
					List<ClanMessageEventMacro> list = new List<ClanMessageEventMacro>();
					for(int i=0;i<len;i++) {
						list.Add((ClanMessageEventMacro)MessageUtil.ReadMacro(buffer));
					}
					EventMessage = list.ToArray();
				}
			}
		}
		public override bool Equals(object obj) {
			GcSelfClanInfo tmp = obj as GcSelfClanInfo;
			if (tmp == null) {
				return false;
			}
			bool equals = new EqualsBuilder()
				.IsEquals;
			return equals;  
		}

		
		public override int GetHashCode() {
			return new HashCodeBuilder()
				.HashCode;
		}
		
		public override string ToString() {
			StringBuilder buffer = new StringBuilder();
			buffer.Append("GcSelfClanInfo [");
			buffer.Append("ClanInfo = ");
			buffer.Append(ClanInfo);
			buffer.Append(", ");
			buffer.Append("PlayerList = ");
			buffer.Append(PlayerList);
			buffer.Append(", ");
			buffer.Append("ChatMessage = ");
			buffer.Append(ChatMessage);
			buffer.Append(", ");
			buffer.Append("EventMessage = ");
			buffer.Append(EventMessage);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
