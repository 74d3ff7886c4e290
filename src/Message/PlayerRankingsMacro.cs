/*
 * Describes one row of a player ranking: the player's id, current and previous ranking, name,
 * level, fame, alliance name, icon type, win rate, title and challenge section. WriteImpl and
 * ReadImpl move these eleven fields through a Rudp.RudpBuffer in one shared order.
 * MacroFactory.NewMacro maps code 128 back to this class.
 */
namespace Message
{
    /// <summary>
    /// <p>Generated Macro class
    /// <p>MacroType=128, groupName=playerRankingsMacro, className=PlayerRankingsMacro
    /// </summary>
    public class PlayerRankingsMacro : AbstractMacro
    {
    
        /// <summary>
        /// Used by MacroFactory.NewMacro for code 128; both strings start null and the numbers
        /// start at 0.
        /// </summary>
        public PlayerRankingsMacro()
        {
        }
    
        /// <summary>
        /// Parameters follow the wire order, and each is copied into the property of the same name.
        /// </summary>
        public PlayerRankingsMacro(long PlayerId, int Ranking, int LastRanking, string Name, int Level, int Fame, string AllianceName, byte IconType, float WinRate, int CurrentTitle, int CurrentChallageSection)
        {
            this.PlayerId = PlayerId;
            this.Ranking = Ranking;
            this.LastRanking = LastRanking;
            this.Name = Name;
            this.Level = Level;
            this.Fame = Fame;
            this.AllianceName = AllianceName;
            this.IconType = IconType;
            this.WinRate = WinRate;
            this.CurrentTitle = CurrentTitle;
            this.CurrentChallageSection = CurrentChallageSection;
        }
    
        public long PlayerId { get; set; }
        public int Ranking { get; set; }
        public int LastRanking { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public int Fame { get; set; }
        public string AllianceName { get; set; }
        /// <summary>
        /// One byte on the wire, so values range from 0 to 255.
        /// </summary>
        public byte IconType { get; set; }
        public float WinRate { get; set; }
        public int CurrentTitle { get; set; }
        public int CurrentChallageSection { get; set; }
    
        public override short MacroType
        {
            get { return (short)Message.MacroType.PLAYER_RANKINGS_MACRO; }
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
            // Layout: an 8-byte id, two 4-byte rankings, the name string, level and fame, the
            // alliance name string, one icon byte, the 4-byte float win rate, then title and
            // challenge section as 4-byte integers.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, Ranking);
            MessageUtil.WriteInt32(buffer, LastRanking);
            // Strings are written through MessageUtil.WriteString; their framing is left to that
            // helper and must match ReadString.
            MessageUtil.WriteString(buffer, Name);
            MessageUtil.WriteInt32(buffer, Level);
            MessageUtil.WriteInt32(buffer, Fame);
            // The second string comes after Fame and before IconType; its place in the order has
            // to match ReadImpl.
            MessageUtil.WriteString(buffer, AllianceName);
            MessageUtil.WriteByte(buffer, IconType);
            // WinRate is the only float, written between the icon byte and the title.
            MessageUtil.WriteFloat(buffer, WinRate);
            MessageUtil.WriteInt32(buffer, CurrentTitle);
            MessageUtil.WriteInt32(buffer, CurrentChallageSection);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            // Reads back in WriteImpl's order; Ranking and LastRanking have the same width, so
            // swapping those two lines would silently exchange them.
            PlayerId = MessageUtil.ReadInt64(buffer);
            Ranking = MessageUtil.ReadInt32(buffer);
            LastRanking = MessageUtil.ReadInt32(buffer);
            Name = MessageUtil.ReadString(buffer);
            Level = MessageUtil.ReadInt32(buffer);
            Fame = MessageUtil.ReadInt32(buffer);
            // The alliance name is read only after Level and Fame, matching where WriteImpl placed
            // it.
            AllianceName = MessageUtil.ReadString(buffer);
            IconType = MessageUtil.ReadByte(buffer);
            // Pairs with WriteFloat; the last two integers follow it.
            WinRate = MessageUtil.ReadFloat(buffer);
            CurrentTitle = MessageUtil.ReadInt32(buffer);
            CurrentChallageSection = MessageUtil.ReadInt32(buffer);
        }

        public override bool Equals(object obj)
        {
            PlayerRankingsMacro other = obj as PlayerRankingsMacro;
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
            // Lists all eleven properties in declaration order; a null Name or AllianceName
            // appends nothing after its label.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("PlayerRankingsMacro [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("Ranking = ");
            sb.Append(Ranking);
            sb.Append(", ");
            sb.Append("LastRanking = ");
            sb.Append(LastRanking);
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
            sb.Append("AllianceName = ");
            sb.Append(AllianceName);
            sb.Append(", ");
            sb.Append("IconType = ");
            sb.Append(IconType);
            sb.Append(", ");
            sb.Append("WinRate = ");
            sb.Append(WinRate);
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
