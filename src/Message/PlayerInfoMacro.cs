/*
 * Holds ten fields about one player: id, name, level, fame, a manager byte, last and current rank,
 * a float contribution, a title and a challenge section. It moves them through a Rudp.RudpBuffer.
 * WriteImpl and ReadImpl share one field order, which alone sets the byte layout.
 * MacroFactory.NewMacro maps code 117 back to this class.
 */
namespace Message
{
    /// <summary>
    /// <p>Generated Macro class
    /// <p>MacroType=117, groupName=playerInfoMacro, className=PlayerInfoMacro
    /// </summary>
    public class PlayerInfoMacro : AbstractMacro
    {
    
        /// <summary>
        /// Used by MacroFactory.NewMacro for code 117; Name stays null and the numeric fields stay
        /// 0 until they are assigned or read.
        /// </summary>
        public PlayerInfoMacro()
        {
        }
    
        /// <summary>
        /// Arguments are taken in the same order as the wire layout, and each is copied into the
        /// property of the same name.
        /// </summary>
        public PlayerInfoMacro(long Uid, string Name, int Level, int Fame, byte IsManager, int LastRank, int CurrentRank, float Contribution, int CurrentTitle, int CurrentChallageSection)
        {
            this.Uid = Uid;
            this.Name = Name;
            this.Level = Level;
            this.Fame = Fame;
            this.IsManager = IsManager;
            this.LastRank = LastRank;
            this.CurrentRank = CurrentRank;
            this.Contribution = Contribution;
            this.CurrentTitle = CurrentTitle;
            this.CurrentChallageSection = CurrentChallageSection;
        }
    
        public long Uid { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public int Fame { get; set; }
        /// <summary>
        /// IsManager is a byte rather than a bool, so it travels as one byte and any value from 0
        /// to 255 passes through unchanged.
        /// </summary>
        public byte IsManager { get; set; }
        public int LastRank { get; set; }
        public int CurrentRank { get; set; }
        public float Contribution { get; set; }
        public int CurrentTitle { get; set; }
        public int CurrentChallageSection { get; set; }
    
        public override short MacroType
        {
            get { return (short)Message.MacroType.PLAYER_INFO_MACRO; }
        }
    
        /// <summary>
        /// No local sub-macros exist for this type, so every call throws ArgumentException naming
        /// the type.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " +type+"'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            // Layout: an 8-byte id, the name string, four 4-byte integers, the manager byte
            // between Fame and LastRank, the 4-byte float Contribution, then two more 4-byte
            // integers.
            MessageUtil.WriteInt64(buffer, Uid);
            MessageUtil.WriteString(buffer, Name);
            MessageUtil.WriteInt32(buffer, Level);
            MessageUtil.WriteInt32(buffer, Fame);
            MessageUtil.WriteByte(buffer, IsManager);
            MessageUtil.WriteInt32(buffer, LastRank);
            MessageUtil.WriteInt32(buffer, CurrentRank);
            // Contribution is the only float and sits between CurrentRank and CurrentTitle;
            // reading it as an integer, or out of place, would scramble the fields after it.
            MessageUtil.WriteFloat(buffer, Contribution);
            MessageUtil.WriteInt32(buffer, CurrentTitle);
            MessageUtil.WriteInt32(buffer, CurrentChallageSection);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            // Mirrors WriteImpl field for field; LastRank and CurrentRank have the same width, so
            // swapping those two reads would silently exchange them.
            Uid = MessageUtil.ReadInt64(buffer);
            Name = MessageUtil.ReadString(buffer);
            Level = MessageUtil.ReadInt32(buffer);
            Fame = MessageUtil.ReadInt32(buffer);
            IsManager = MessageUtil.ReadByte(buffer);
            LastRank = MessageUtil.ReadInt32(buffer);
            CurrentRank = MessageUtil.ReadInt32(buffer);
            // ReadFloat here pairs with the WriteFloat in WriteImpl; the remaining two integers
            // follow it.
            Contribution = MessageUtil.ReadFloat(buffer);
            CurrentTitle = MessageUtil.ReadInt32(buffer);
            CurrentChallageSection = MessageUtil.ReadInt32(buffer);
        }

        public override bool Equals(object obj)
        {
            PlayerInfoMacro other = obj as PlayerInfoMacro;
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
    
        /// <summary>
        /// Lists all ten properties in declaration order; a null Name appends nothing after its
        /// label.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("PlayerInfoMacro [");
            sb.Append("Uid = ");
            sb.Append(Uid);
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
            sb.Append("IsManager = ");
            sb.Append(IsManager);
            sb.Append(", ");
            sb.Append("LastRank = ");
            sb.Append(LastRank);
            sb.Append(", ");
            sb.Append("CurrentRank = ");
            sb.Append(CurrentRank);
            sb.Append(", ");
            sb.Append("Contribution = ");
            sb.Append(Contribution);
            sb.Append(", ");
            sb.Append("CurrentTitle = ");
            sb.Append(CurrentTitle);
            sb.Append(", ");
            sb.Append("CurrentChallageSection = ");
            sb.Append(CurrentChallageSection);
            sb.Append("]");
            return sb.ToString();
        }
    }    
}
