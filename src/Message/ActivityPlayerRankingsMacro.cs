/*
 * Describes one player's entry in an activity ranking and serializes it to and from a Rudp buffer.
 * WriteImpl and ReadImpl move the ten properties in the same order. PlayerId is a 64-bit integer
 * and IconType a single byte; the rest are 32-bit integers or MessageUtil strings. Equals compares
 * every property value, using string.Equals for the three strings. The class has no nested locals,
 * so NewLocal always throws.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    ///<summary>
    ///排行榜
    ///</summary>
    public class ActivityPlayerRankingsMacro : AbstractMacro
    {
        public ActivityPlayerRankingsMacro()
        {
        }
        
        /// <summary>
        /// Copies each argument unchanged; no range check is made, so Ranking and LastRanking may
        /// hold any int.
        /// </summary>
        public ActivityPlayerRankingsMacro(long PlayerId, int Ranking, int LastRanking, string Name, int Level, string Value, string AllianceName, byte IconType, int CurrentTitle, int CurrentChallageSection)
        {
            this.PlayerId = PlayerId;
            this.Ranking = Ranking;
            this.LastRanking = LastRanking;
            this.Name = Name;
            this.Level = Level;
            this.Value = Value;
            this.AllianceName = AllianceName;
            this.IconType = IconType;
            this.CurrentTitle = CurrentTitle;
            this.CurrentChallageSection = CurrentChallageSection;
        }
        ///<summary>
        ///玩家ID
        ///</summary>
        public long PlayerId { get; set; }
        
        ///<summary>
        ///排名
        ///</summary>
        public int Ranking { get; set; }
        
        ///<summary>
        ///上一次排名
        ///</summary>
        public int LastRanking { get; set; }
        
        ///<summary>
        ///名称
        ///</summary>
        public string Name { get; set; }
        
        ///<summary>
        ///玩家等级
        ///</summary>
        public int Level { get; set; }
        
        ///<summary>
        ///数量
        ///</summary>
        public string Value { get; set; }
        
        ///<summary>
        ///工会名称
        ///</summary>
        public string AllianceName { get; set; }
        
        ///<summary>
        ///0：人物  1：座驾
        ///</summary>
        public byte IconType { get; set; }
        
        ///<summary>
        ///称号
        ///</summary>
        public int CurrentTitle { get; set; }
        
        ///<summary>
        ///当前闯关章节
        ///</summary>
        public int CurrentChallageSection { get; set; }
        
        /// <summary>
        /// Fixed type code 142, distinct from the other macro codes in these files.
        /// </summary>
        public override short MacroType
		{
            get
            {
                return 142;
            }
        }
        
        /// <summary>
        /// No nested locals exist for this macro, so every code throws ArgumentException naming it.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }
        
        /// <summary>
        /// Value is sent as a string, not a number, and IconType as a single byte; ReadImpl must
        /// use the matching MessageUtil readers in this same order.
        /// </summary>
        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, this.PlayerId);
            MessageUtil.WriteInt32(buffer, this.Ranking);
            MessageUtil.WriteInt32(buffer, this.LastRanking);
            MessageUtil.WriteString(buffer, this.Name);
            MessageUtil.WriteInt32(buffer, this.Level);
            MessageUtil.WriteString(buffer, this.Value);
            MessageUtil.WriteString(buffer, this.AllianceName);
            MessageUtil.WriteByte(buffer, this.IconType);
            MessageUtil.WriteInt32(buffer, this.CurrentTitle);
            MessageUtil.WriteInt32(buffer, this.CurrentChallageSection);
        }
        
        public override void ReadImpl(RudpBuffer buffer)
        {
            // Each read uses the reader paired with the writer at the same position in WriteImpl,
            // starting with the 64-bit PlayerId.
            this.PlayerId = MessageUtil.ReadInt64(buffer);
            this.Ranking = MessageUtil.ReadInt32(buffer);
            this.LastRanking = MessageUtil.ReadInt32(buffer);
            this.Name = MessageUtil.ReadString(buffer);
            this.Level = MessageUtil.ReadInt32(buffer);
            this.Value = MessageUtil.ReadString(buffer);
            this.AllianceName = MessageUtil.ReadString(buffer);
            this.IconType = MessageUtil.ReadByte(buffer);
            this.CurrentTitle = MessageUtil.ReadInt32(buffer);
            this.CurrentChallageSection = MessageUtil.ReadInt32(buffer);
        }
        
        public override bool Equals(object obj)
        {
            ActivityPlayerRankingsMacro tmp = obj as ActivityPlayerRankingsMacro;
            if (tmp == null)
            {
            	return false;
            }
            // After the builder result, the comparison checks each of the ten properties.
            // string.Equals treats two null strings as equal and a null and a non-null string as
            // different, and the && chain stops at the first mismatch.
            bool isEquals = new EqualsBuilder().IsEquals
                && this.PlayerId == tmp.PlayerId
                && this.Ranking == tmp.Ranking
                && this.LastRanking == tmp.LastRanking
                && string.Equals(this.Name, tmp.Name)
                && this.Level == tmp.Level
                && string.Equals(this.Value, tmp.Value)
                && string.Equals(this.AllianceName, tmp.AllianceName)
                && this.IconType == tmp.IconType
                && this.CurrentTitle == tmp.CurrentTitle
                && this.CurrentChallageSection == tmp.CurrentChallageSection;
            return isEquals;
        }
        
        public override int GetHashCode()
        {
            return new HashCodeBuilder().HashCode;
        }
        
        /// <summary>
        /// Formats all ten properties as ActivityPlayerRankingsMacro [PlayerId = ..., ...,
        /// CurrentChallageSection = ...]; a null string appends nothing after its label.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ActivityPlayerRankingsMacro [");
            sb.Append("PlayerId = ");
            sb.Append(this.PlayerId);
            sb.Append(", ");
            sb.Append("Ranking = ");
            sb.Append(this.Ranking);
            sb.Append(", ");
            sb.Append("LastRanking = ");
            sb.Append(this.LastRanking);
            sb.Append(", ");
            sb.Append("Name = ");
            sb.Append(this.Name);
            sb.Append(", ");
            sb.Append("Level = ");
            sb.Append(this.Level);
            sb.Append(", ");
            sb.Append("Value = ");
            sb.Append(this.Value);
            sb.Append(", ");
            sb.Append("AllianceName = ");
            sb.Append(this.AllianceName);
            sb.Append(", ");
            sb.Append("IconType = ");
            sb.Append(this.IconType);
            sb.Append(", ");
            sb.Append("CurrentTitle = ");
            sb.Append(this.CurrentTitle);
            sb.Append(", ");
            sb.Append("CurrentChallageSection = ");
            sb.Append(this.CurrentChallageSection);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
