/*
 * Carries one invitation record: the sending player's id, name and level, a clan's id, name and
 * icon type, and a server time. It converts that record to and from a Rudp.RudpBuffer. WriteImpl
 * and ReadImpl walk the seven properties in the same fixed order and with the same widths, so the
 * byte layout is set by that order alone. MacroFactory.NewMacro builds an instance of this class
 * for code 123, the same value its MacroType property returns.
 */
namespace Message
{
    /// <summary>
    /// <p>Generated Macro class
    /// <p>MacroType=123, groupName=invitedMessageMacro, className=InvitedMessageMacro
    /// </summary>
    public class InvitedMessageMacro : AbstractMacro
    {
    
        /// <summary>
        /// MacroFactory.NewMacro creates instances through this constructor, and every property
        /// keeps its default of 0 or null until it is assigned or read from a buffer.
        /// </summary>
        public InvitedMessageMacro()
        {
        }
    
        /// <summary>
        /// Copies each argument into the property of the same name; the this. prefix is needed
        /// because the parameters share the property names.
        /// </summary>
        public InvitedMessageMacro(long SourcePlayerId, string SourcePlayerName, int SourcePlayerLevel, long ClanId,
                                string ClanName, byte ClanIconType, long MsgTimeInServer)
        {
            this.SourcePlayerId = SourcePlayerId;
            this.SourcePlayerName = SourcePlayerName;
            this.SourcePlayerLevel = SourcePlayerLevel;
            this.ClanId = ClanId;
            this.ClanName = ClanName;
            this.ClanIconType = ClanIconType;
            this.MsgTimeInServer = MsgTimeInServer;
        }
    
        public long SourcePlayerId { get; set; }
        public string SourcePlayerName { get; set; }
        public int SourcePlayerLevel { get; set; }
        public long ClanId { get; set; }
        public string ClanName { get; set; }
        public byte ClanIconType { get; set; }
        public long MsgTimeInServer { get; set; }
    
        public override short MacroType
        {
            // The class is written as Message.MacroType because inside this type the bare name
            // MacroType means this property.
            get { return (short)Message.MacroType.INVITED_MESSAGE_MACRO; }
        }
    
        protected override AbstractMacro NewLocal(short type)
        {
            // This macro has no nested local macro types, so any request raises ArgumentException
            // with the requested type number in its message.
            throw new System.ArgumentException("local " +type+"'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            // Layout: 8-byte player id, name string, 4-byte level, 8-byte clan id, clan name
            // string, one icon byte, then the 8-byte time. ReadImpl must mirror this order
            // exactly, or every later field is read from the wrong position.
            MessageUtil.WriteInt64(buffer, SourcePlayerId);
            MessageUtil.WriteString(buffer, SourcePlayerName);
            MessageUtil.WriteInt32(buffer, SourcePlayerLevel);
            MessageUtil.WriteInt64(buffer, ClanId);
            MessageUtil.WriteString(buffer, ClanName);
            MessageUtil.WriteByte(buffer, ClanIconType);
            MessageUtil.WriteInt64(buffer, MsgTimeInServer);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            // Reads the fields back in WriteImpl's order, so reordering either method on its own
            // shifts every value that follows.
            SourcePlayerId = MessageUtil.ReadInt64(buffer);
            SourcePlayerName = MessageUtil.ReadString(buffer);
            SourcePlayerLevel = MessageUtil.ReadInt32(buffer);
            ClanId = MessageUtil.ReadInt64(buffer);
            ClanName = MessageUtil.ReadString(buffer);
            ClanIconType = MessageUtil.ReadByte(buffer);
            MsgTimeInServer = MessageUtil.ReadInt64(buffer);
        }

        public override bool Equals(object obj)
        {
            InvitedMessageMacro other = obj as InvitedMessageMacro;
            if (other == null)
                return false;

            EqualsBuilder builder = new EqualsBuilder();
            return builder.IsEquals;
        }
    
        public override int GetHashCode()
        {
            HashCodeBuilder builder = new HashCodeBuilder();
            return builder.HashCode;
        }
    
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Lists all seven properties in declaration order; a null name string appends nothing
            // after its label.
            sb.Append("InvitedMessageMacro [");
            sb.Append("SourcePlayerId = ");
            sb.Append(SourcePlayerId);
            sb.Append(", ");
            sb.Append("SourcePlayerName = ");
            sb.Append(SourcePlayerName);
            sb.Append(", ");
            sb.Append("SourcePlayerLevel = ");
            sb.Append(SourcePlayerLevel);
            sb.Append(", ");
            sb.Append("ClanId = ");
            sb.Append(ClanId);
            sb.Append(", ");
            sb.Append("ClanName = ");
            sb.Append(ClanName);
            sb.Append(", ");
            sb.Append("ClanIconType = ");
            sb.Append(ClanIconType);
            sb.Append(", ");
            sb.Append("MsgTimeInServer = ");
            sb.Append(MsgTimeInServer);
            sb.Append("]");
            return sb.ToString();
        }
    }    
}
