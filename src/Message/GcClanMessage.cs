/*
 * Carries two arrays, clan chat macros and clan event macros, each written as a 32-bit count and
 * its elements. The chat block precedes the event block in both WriteImpl and ReadImpl, and the
 * reader only finds the event count after consuming every chat element. A null array travels as -1
 * and stays unset when read.
 */
namespace Message {
    
    
    /// <summary>
    /// 军团消息
    /// </summary>
    public class GcClanMessage : AbstractNetMessage {

        public GcClanMessage() {
        }

        /// <summary>
        /// Both array references are stored as passed, without copying.
        /// </summary>
        public GcClanMessage(ClanMessageChatMacro[] ChatMessage, ClanMessageEventMacro[] EventMessage) {
            this.ChatMessage = ChatMessage;
            this.EventMessage = EventMessage;
        }

        /// <summary>
        /// 军团聊天消息
        /// </summary>
        public ClanMessageChatMacro[] ChatMessage {
            get;
            set;
        }

        /// <summary>
        /// 军团事件消息
        /// </summary>
        public ClanMessageEventMacro[] EventMessage {
            get;
            set;
        }

        public override short Type {
            get { return 303; }
        }
        
        public override string TypeName {
            get { return "GC_CLAN_MESSAGE"; }
        }
        
        /// <summary>
        /// No local types belong here, so every code throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }
        
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // Null writes -1 and no elements. This block must be fully written before the event
            // block.
            if ((ChatMessage == null)) {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else {
                MessageUtil.WriteInt32(buffer, ChatMessage.Length);
                foreach (ClanMessageChatMacro e in ChatMessage) {
                    MessageUtil.WriteMacro(buffer, e);
                }
            }
            // The event array uses the same encoding. With 2 chat and 3 event entries, the stream
            // is 2, two chat macros, 3, three event macros.
            if ((EventMessage == null)) {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else {
                MessageUtil.WriteInt32(buffer, EventMessage.Length);
                foreach (ClanMessageEventMacro e in EventMessage) {
                    MessageUtil.WriteMacro(buffer, e);
                }
            }
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            int tmpSize1 = MessageUtil.ReadInt32(buffer);
            // A negative count skips allocation and leaves ChatMessage unchanged. Each element
            // read is cast to ClanMessageChatMacro.
            if ((tmpSize1 >= 0)) {
                ChatMessage = new ClanMessageChatMacro[tmpSize1];
                for (int i2 = 0; (i2 < tmpSize1); i2 = (i2 + 1)) {
                    ChatMessage[i2] = ((ClanMessageChatMacro)(MessageUtil.ReadMacro(buffer)));
                }
            }
            // This count is read only after all chat elements, so the chat loop must consume
            // exactly tmpSize1 macros.
            int tmpSize4 = MessageUtil.ReadInt32(buffer);
            if ((tmpSize4 >= 0)) {
                EventMessage = new ClanMessageEventMacro[tmpSize4];
                for (int i5 = 0; (i5 < tmpSize4); i5 = (i5 + 1)) {
                    // A macro of any type other than ClanMessageEventMacro here raises
                    // InvalidCastException.
                    EventMessage[i5] = ((ClanMessageEventMacro)(MessageUtil.ReadMacro(buffer)));
                }
            }
        }
        
        public override bool Equals(object obj) {
            GcClanMessage __o = (obj as GcClanMessage);
            if ((__o == null)) {
                return false;
            }
            System.Boolean __result = new EqualsBuilder()
                        .IsEquals;
            return __result;
        }

        public override int GetHashCode() {
            System.Int32 __result = new HashCodeBuilder()
                        .HashCode;
            return __result;
        }
        
        public override string ToString() {
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append("GcClanMessage [");
            __sb.Append("ChatMessage = ");
            __sb.Append(ChatMessage);
            __sb.Append(", ");
            __sb.Append("EventMessage = ");
            __sb.Append(EventMessage);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
