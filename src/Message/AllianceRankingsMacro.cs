/*
 * Represents one alliance's row in an alliance ranking and converts it to and from a Rudp buffer.
 * WriteImpl and ReadImpl handle the seven properties in one fixed order: the 64-bit AllianceId,
 * two 32-bit rankings, the name string, the one-byte IconType, then Fame and PlayerCount. Nothing
 * is nested, so NewLocal throws for any type code.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    ///<summary>
    ///工会排行
    ///</summary>
    public class AllianceRankingsMacro : AbstractMacro
    {
        public AllianceRankingsMacro()
        {
        }
        
        /// <summary>
        /// Stores the arguments as given; no check ties Ranking to LastRanking or limits
        /// PlayerCount.
        /// </summary>
        public AllianceRankingsMacro(long AllianceId, int Ranking, int LastRanking, string AllianceName, byte IconType, int Fame, int PlayerCount)
        {
            this.AllianceId = AllianceId;
            this.Ranking = Ranking;
            this.LastRanking = LastRanking;
            this.AllianceName = AllianceName;
            this.IconType = IconType;
            this.Fame = Fame;
            this.PlayerCount = PlayerCount;
        }
        ///<summary>
        ///工会Id
        ///</summary>
        public long AllianceId { get; set; }
        
        ///<summary>
        ///排名
        ///</summary>
        public int Ranking { get; set; }
        
        ///<summary>
        ///上一次排名
        ///</summary>
        public int LastRanking { get; set; }
        
        ///<summary>
        ///工会名
        ///</summary>
        public string AllianceName { get; set; }
        
        ///<summary>
        ///头像类型
        ///</summary>
        public byte IconType { get; set; }
        
        ///<summary>
        ///声望
        ///</summary>
        public int Fame { get; set; }
        
        ///<summary>
        ///人数
        ///</summary>
        public int PlayerCount { get; set; }
        
        /// <summary>
        /// Fixed type code 129, distinct from the other macro codes in these files.
        /// </summary>
        public override short MacroType
		{
            get
            {
                return 129;
            }
        }
        
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }
        
        /// <summary>
        /// The order and width here define the layout ReadImpl expects; writing IconType with a
        /// wider writer or moving AllianceName would misalign every later field.
        /// </summary>
        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, this.AllianceId);
            MessageUtil.WriteInt32(buffer, this.Ranking);
            MessageUtil.WriteInt32(buffer, this.LastRanking);
            MessageUtil.WriteString(buffer, this.AllianceName);
            MessageUtil.WriteByte(buffer, this.IconType);
            MessageUtil.WriteInt32(buffer, this.Fame);
            MessageUtil.WriteInt32(buffer, this.PlayerCount);
        }
        
        /// <summary>
        /// Reads back in the exact order of WriteImpl, with each property using the reader that
        /// matches its writer.
        /// </summary>
        public override void ReadImpl(RudpBuffer buffer)
        {
            this.AllianceId = MessageUtil.ReadInt64(buffer);
            this.Ranking = MessageUtil.ReadInt32(buffer);
            this.LastRanking = MessageUtil.ReadInt32(buffer);
            this.AllianceName = MessageUtil.ReadString(buffer);
            this.IconType = MessageUtil.ReadByte(buffer);
            this.Fame = MessageUtil.ReadInt32(buffer);
            this.PlayerCount = MessageUtil.ReadInt32(buffer);
        }
        
        public override bool Equals(object obj)
        {
            AllianceRankingsMacro tmp = obj as AllianceRankingsMacro;
            if (tmp == null)
            {
            	return false;
            }
            bool isEquals = new EqualsBuilder().IsEquals;
            return isEquals;
        }
        
        public override int GetHashCode()
        {
            return new HashCodeBuilder().HashCode;
        }
        
        /// <summary>
        /// Formats as AllianceRankingsMacro [AllianceId = ..., ..., PlayerCount = ...], with the
        /// fields in declaration order.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("AllianceRankingsMacro [");
            sb.Append("AllianceId = ");
            sb.Append(this.AllianceId);
            sb.Append(", ");
            sb.Append("Ranking = ");
            sb.Append(this.Ranking);
            sb.Append(", ");
            sb.Append("LastRanking = ");
            sb.Append(this.LastRanking);
            sb.Append(", ");
            sb.Append("AllianceName = ");
            sb.Append(this.AllianceName);
            sb.Append(", ");
            sb.Append("IconType = ");
            sb.Append(this.IconType);
            sb.Append(", ");
            sb.Append("Fame = ");
            sb.Append(this.Fame);
            sb.Append(", ");
            sb.Append("PlayerCount = ");
            sb.Append(this.PlayerCount);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
