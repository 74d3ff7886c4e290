/*
 * Holds one achievement change for a player and serializes it as message 152. WriteImpl puts
 * PlayerId, Uid and ChangeType into the buffer as an int64, an int32 and a byte through
 * MessageUtil. ReadImpl takes them back in that same order, so the two methods must always change
 * together.
 */
namespace Message
{
    /// <summary>
    /// 【客户端发送】（152）（CG_ACHIEVEMENT_CHANGE）成就达成变化
    /// </summary>
    /// <param name="PlayerId">玩家的id</param>
    /// <param name="Uid">成就变化的uid</param>
    /// <param name="ChangeType">变化类型 0-达成成就 1-成就数量增加</param>
    public class CgAchievementChange : AbstractNetMessage
    {

        public CgAchievementChange()
        {

        }

        /// <summary>
        /// Stores the three values as given. ChangeType is a byte, so this constructor accepts any
        /// value from 0 to 255, not only the two that the summary lists.
        /// </summary>
        public CgAchievementChange(long PlayerId, int Uid, byte ChangeType)
        {
            this.PlayerId = PlayerId;
            this.Uid = Uid;
            this.ChangeType = ChangeType;
        }

        #region 成员变量

        /// <summary>
        /// 玩家的id 
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 成就变化的uid 
        /// </summary>
        public int Uid { get; set; }

        /// <summary>
        /// 变化类型 0-达成成就 1-成就数量增加 
        /// </summary>
        public byte ChangeType { get; set; }


        #endregion

        #region 接口属性

        public override short Type
        {
            get
            {
                return 152;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_ACHIEVEMENT_CHANGE";
            }
        }

        #endregion

        /// <summary>
        /// Every call throws ArgumentException naming the type code, so this message never builds a
        /// local macro from a type code.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// The fields go out with no count or null marker, since none of them can be null; ReadImpl
        /// depends on exactly this order.
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, this.PlayerId);
            MessageUtil.WriteInt32(buffer, this.Uid);
            MessageUtil.WriteByte(buffer, this.ChangeType);

        }

        /// <summary>
        /// Overwrites all three fields, so a reused instance keeps nothing from its previous
        /// contents.
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            this.PlayerId = MessageUtil.ReadInt64(buffer);
            this.Uid = MessageUtil.ReadInt32(buffer);
            this.ChangeType = MessageUtil.ReadByte(buffer);

        }

        public override bool Equals(object obj)
        {
            CgAchievementChange other = obj as CgAchievementChange;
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

        /// <summary>
        /// Builds a one-line dump for logs, such as CgAchievementChange [PlayerId = 7, Uid = 3,
        /// ChangeType = 1].
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder _result = new System.Text.StringBuilder();
            _result.Append("CgAchievementChange [");
            _result.Append("PlayerId = ");
            _result.Append(this.PlayerId);
            _result.Append(", ");
            _result.Append("Uid = ");
            _result.Append(this.Uid);
            _result.Append(", ");
            _result.Append("ChangeType = ");
            _result.Append(this.ChangeType);
            _result.Append("]");
            return _result.ToString();
        }

    }
}
