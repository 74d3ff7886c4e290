/*
 * Holds the state of one activity quest and moves it through a Rudp buffer. WriteImpl writes two
 * 64-bit ids, the CanClaim flag, the Data bytes as a count followed by the bytes, then the start
 * and over times. ReadImpl reads them back in that order. Equals checks all six properties,
 * comparing Data by content rather than by reference.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class ActivityQuestMacro : AbstractMacro
    {
        public ActivityQuestMacro()
        {
        }
        
        /// <summary>
        /// Data is kept as the same array reference the caller passes, so later changes to that
        /// array are seen by WriteImpl.
        /// </summary>
        public ActivityQuestMacro(long InstId, long QuestId, bool CanClaim, byte[] Data, int StartTime, int OverTime)
        {
            this.InstId = InstId;
            this.QuestId = QuestId;
            this.CanClaim = CanClaim;
            this.Data = Data;
            this.StartTime = StartTime;
            this.OverTime = OverTime;
        }
        ///<summary>
        ///任务实例Id
        ///</summary>
        public long InstId { get; set; }
        
        ///<summary>
        ///任务Id
        ///</summary>
        public long QuestId { get; set; }
        
        ///<summary>
        ///是否进行
        ///</summary>
        public bool CanClaim { get; set; }
        
        ///<summary>
        ///任务具体数据
        ///</summary>
        public byte[] Data { get; set; }
        
        ///<summary>
        ///活动任务开启时间
        ///</summary>
        public int StartTime { get; set; }
        
        ///<summary>
        ///活动任务结束时间
        ///</summary>
        public int OverTime { get; set; }
        
        /// <summary>
        /// Fixed type code 138, distinct from the other macro codes in these files.
        /// </summary>
        public override short MacroType
		{
            get
            {
                return 138;
            }
        }
        
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }
        
        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, this.InstId);
            MessageUtil.WriteInt64(buffer, this.QuestId);
            MessageUtil.WriteBool(buffer, this.CanClaim);
            // A null Data array is sent as count -1; an empty one is sent as count 0 with no bytes
            // following.
            if (this.Data == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, this.Data.Length);
                foreach (byte element in this.Data)
                {
                    MessageUtil.WriteByte(buffer, element);
                }
            }
            MessageUtil.WriteInt32(buffer, this.StartTime);
            MessageUtil.WriteInt32(buffer, this.OverTime);
        }
        
        public override void ReadImpl(RudpBuffer buffer)
        {
            this.InstId = MessageUtil.ReadInt64(buffer);
            this.QuestId = MessageUtil.ReadInt64(buffer);
            this.CanClaim = MessageUtil.ReadBool(buffer);
            // A negative count allocates nothing and reads no bytes, so StartTime is read right
            // after the count. Any non-negative count, for example 4, allocates that many bytes
            // and reads each in turn.
            int length_Data = MessageUtil.ReadInt32(buffer);
            if (length_Data >= 0)
            {
                this.Data = new byte[length_Data];
                for (int i=0; i<length_Data; i++)
                {
                    this.Data[i] = MessageUtil.ReadByte(buffer);
                }
            }
            this.StartTime = MessageUtil.ReadInt32(buffer);
            this.OverTime = MessageUtil.ReadInt32(buffer);
        }
        
        public override bool Equals(object obj)
        {
            ActivityQuestMacro tmp = obj as ActivityQuestMacro;
            if (tmp == null)
            {
            	return false;
            }
            // Data matches when both references are the same, including both null, or when both
            // are non-null and hold the same bytes in the same order by SequenceEqual; one null
            // and one non-null never match.
            bool isEquals = new EqualsBuilder().IsEquals
                && this.InstId == tmp.InstId
                && this.QuestId == tmp.QuestId
                && this.CanClaim == tmp.CanClaim
                && (this.Data == tmp.Data || (this.Data != null && tmp.Data != null && System.Linq.Enumerable.SequenceEqual(this.Data, tmp.Data)))
                && this.StartTime == tmp.StartTime
                && this.OverTime == tmp.OverTime;
            return isEquals;
        }
        
        public override int GetHashCode()
        {
            return new HashCodeBuilder().HashCode;
        }
        
        /// <summary>
        /// Formats as ActivityQuestMacro [InstId = ..., ..., OverTime = ...], with the properties
        /// in declaration order.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ActivityQuestMacro [");
            sb.Append("InstId = ");
            sb.Append(this.InstId);
            sb.Append(", ");
            sb.Append("QuestId = ");
            sb.Append(this.QuestId);
            sb.Append(", ");
            sb.Append("CanClaim = ");
            sb.Append(this.CanClaim);
            sb.Append(", ");
            sb.Append("Data = ");
            sb.Append(this.Data);
            sb.Append(", ");
            sb.Append("StartTime = ");
            sb.Append(this.StartTime);
            sb.Append(", ");
            sb.Append("OverTime = ");
            sb.Append(this.OverTime);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
