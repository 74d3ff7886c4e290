/*
 * Holds a short player summary (id, name, level, fame and current title) and moves it through a
 * Rudp.RudpBuffer. WriteImpl and ReadImpl use the same five-field order. Equals compares every
 * field, so two decoded copies of the same bytes compare equal.
 */
namespace Message
{
    /// <summary>
    /// <p>Generated Macro class
    /// <p>MacroType=130, groupName=invitedPlayerMacro, className=InvitedPlayerMacro
    /// </summary>
    public class InvitedPlayerMacro : AbstractMacro
    {
    
        /// <summary>
        /// MacroFactory.NewMacro uses this constructor for code 130; the fields stay at their
        /// defaults until they are set or read.
        /// </summary>
        public InvitedPlayerMacro()
        {
        }
    
        public InvitedPlayerMacro(long PlayerId, string Name, int Level, int Fame, int CurrentTitle)
        {
            this.PlayerId = PlayerId;
            this.Name = Name;
            this.Level = Level;
            this.Fame = Fame;
            this.CurrentTitle = CurrentTitle;
        }
    
        public long PlayerId { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public int Fame { get; set; }
        public int CurrentTitle { get; set; }
    
        public override short MacroType
        {
            // Fully qualified because the property's own name, MacroType, hides the class name
            // inside this type.
            get { return (short)Message.MacroType.INVITED_PLAYER_MACRO; }
        }
    
        protected override AbstractMacro NewLocal(short type)
        {
            // No local sub-macros exist for this type, so every call throws ArgumentException
            // naming the type.
            throw new System.ArgumentException("local " +type+"'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            // Order on the wire is an 8-byte id, the name string, then three 4-byte integers:
            // level, fame and title. ReadImpl depends on this exact sequence.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteString(buffer, Name);
            MessageUtil.WriteInt32(buffer, Level);
            MessageUtil.WriteInt32(buffer, Fame);
            MessageUtil.WriteInt32(buffer, CurrentTitle);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            // Must consume fields in the order WriteImpl wrote them; Level, Fame and CurrentTitle
            // share a width, so a swap among them would go unnoticed and quietly mix their values.
            PlayerId = MessageUtil.ReadInt64(buffer);
            Name = MessageUtil.ReadString(buffer);
            Level = MessageUtil.ReadInt32(buffer);
            Fame = MessageUtil.ReadInt32(buffer);
            CurrentTitle = MessageUtil.ReadInt32(buffer);
        }

        public override bool Equals(object obj)
        {
            InvitedPlayerMacro other = obj as InvitedPlayerMacro;
            if (other == null)
                return false;

            EqualsBuilder builder = new EqualsBuilder();
            // Besides builder.IsEquals, two instances match only when all five properties agree.
            // The static string.Equals treats two null names as equal, and a null name against a
            // non-null one as different.
            return builder.IsEquals
                && PlayerId == other.PlayerId
                && string.Equals(Name, other.Name)
                && Level == other.Level
                && Fame == other.Fame
                && CurrentTitle == other.CurrentTitle;
        }
    
        public override int GetHashCode()
        {
            HashCodeBuilder builder = new HashCodeBuilder();
            return builder.HashCode;
        }
    
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("InvitedPlayerMacro [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("Name = ");
            sb.Append(Name);
            sb.Append(", ");
            sb.Append("Level = ");
            sb.Append(Level);
            sb.Append(", ");
            sb.Append("Fame = ");
            sb.Append(Fame);
            sb.Append(", ");
            sb.Append("CurrentTitle = ");
            sb.Append(CurrentTitle);
            sb.Append("]");
            return sb.ToString();
        }
    }    
}
