/*
 * Holds a player's achievement data and a map of completion counts, and serializes them as message
 * 151. WriteImpl emits PlayerId, then the AchievementData macro through MessageUtil.WriteMacro,
 * then the map as an int16 count followed by int32 key and value pairs. ReadImpl undoes these
 * steps in the same order. A null map travels as count -1, so the reader can tell it apart from an
 * empty one.
 */
namespace Message
{

    /// <summary>
    /// 【客户端发送】（151）（CG_ACHIEVEMENT_DATA）发送成就相关的数据
    /// </summary>
    /// <param name="PlayerId">玩家的id</param>
    /// <param name="AchievementData">成就数据</param>
    public class CgAchievementData : AbstractNetMessage
    {

        public CgAchievementData()
        {

        }

        public CgAchievementData(long PlayerId, AchievementDataMacro AchievementData, System.Collections.Generic.Dictionary<int, int> CompleteNumMap)
        {
            this.PlayerId = PlayerId;
            this.AchievementData = AchievementData;
            this.CompleteNumMap = CompleteNumMap;
        }

        #region 成员变量

        /// <summary>
        /// 玩家的id 
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 成就数据 
        /// </summary>
        public AchievementDataMacro AchievementData { get; set; }

        /// <summary>
        /// 成就完成数的map 
        /// </summary>
        public System.Collections.Generic.Dictionary<int, int> CompleteNumMap { get; set; }


        #endregion

        #region 接口属性

        public override short Type
        {
            get
            {
                return 151;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_ACHIEVEMENT_DATA";
            }
        }

        #endregion

        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, this.PlayerId);
            // A null AchievementData goes out as the -1 macro marker and comes back as null.
            MessageUtil.WriteMacro(buffer, this.AchievementData);
             
            // Null is written as -1 and empty as 0. For the two-entry map {5:1, 9:3}, the stream
            // holds 2, 5, 1, 9, 3.
            if (this.CompleteNumMap == null)
            {
                MessageUtil.WriteInt16(buffer, (short)-1);
            }
            else
            {
                // The count is cast to short, so the map must hold at most 32767 entries for the
                // reader to get the same count back.
                MessageUtil.WriteInt16(buffer, (short) this.CompleteNumMap.Count);
                foreach (System.Collections.Generic.KeyValuePair<int, int> item in this.CompleteNumMap)
                {
                    MessageUtil.WriteInt32(buffer, item.Key);
                    MessageUtil.WriteInt32(buffer, item.Value);
                }
            }
             

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            this.PlayerId = MessageUtil.ReadInt64(buffer);
            // The cast throws InvalidCastException if the macro read is of another class; a null
            // marker gives null.
            this.AchievementData = (AchievementDataMacro)MessageUtil.ReadMacro(buffer);
             
            short len = MessageUtil.ReadInt16(buffer);
            // Any negative count skips the map without assigning it, so on a reused instance
            // CompleteNumMap keeps its earlier value.
            if (len >= 0)
            {
                this.CompleteNumMap = new System.Collections.Generic.Dictionary<int, int>();
                for(int i=0;i<len;i++)
                {
                    int key = MessageUtil.ReadInt32(buffer);
                    int val = MessageUtil.ReadInt32(buffer);
                    // Using the indexer means a repeated key in the stream keeps its last value
                    // instead of throwing, as Add would.
                    this.CompleteNumMap[key] = val;
                }
            }
             

        }

        public override bool Equals(object obj)
        {
            CgAchievementData other = obj as CgAchievementData;
            if (other == null)
            {
                return false;
            }

            EqualsBuilder _equalsBuilder = new EqualsBuilder();
            return _equalsBuilder.IsEquals;
        }

        public override int GetHashCode()
        {
            HashCodeBuilder _hashCodeBuider = new HashCodeBuilder();
            return _hashCodeBuider.HashCode;
        }

        public override string ToString()
        {
            System.Text.StringBuilder _result = new System.Text.StringBuilder();
            _result.Append("CgAchievementData [");
            _result.Append("PlayerId = ");
            _result.Append(this.PlayerId);
            _result.Append(", ");
            _result.Append("AchievementData = ");
            _result.Append(this.AchievementData);
            _result.Append(", ");
            _result.Append("CompleteNumMap = ");
            _result.Append(this.CompleteNumMap);
            _result.Append("]");
            return _result.ToString();
        }

    }
}
