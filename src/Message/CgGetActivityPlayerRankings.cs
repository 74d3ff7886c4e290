/*
 * Network message 173 that asks for a page of activity player rankings. It carries only the player
 * id and a page number. WriteImpl writes the long id, then the int page, and ReadImpl reads them
 * in the same order.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgGetActivityPlayerRankings : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with PlayerId and PageNum at 0, to be filled by the setters or by
        /// ReadImpl.
        /// </summary>
        public CgGetActivityPlayerRankings(){
        }

        ///<summary>
        ///构造函数
        ///@param PlayerId
        ///@param PageNum
        ///</summary>
        public CgGetActivityPlayerRankings(long PlayerId, int PageNum)
        {
            // The page number is stored as given, so zero or negative values are sent unchanged.
            this.PlayerId = PlayerId;
            this.PageNum = PageNum;
        }

        public long PlayerId { get; set; }

        /// <summary>
        /// Travels as an int after PlayerId.
        /// </summary>
        public int PageNum { get; set; }

        /// <summary>
        /// 消息类型
        ///   173 CG_GET_ACTIVITY_PLAYER_RANKINGS
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName.
                return 173;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_GET_ACTIVITY_PLAYER_RANKINGS
        /// </summary>
        public override string TypeName {
            get {
                return "CG_GET_ACTIVITY_PLAYER_RANKINGS";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // There are no local macros, so every call fails with an ArgumentException naming the
            // type code.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // Long first, then int; CgGetAllianceRankings uses the same layout, so the Type value
            // alone tells the two apart.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, PageNum);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads back in the same order; written (8, 2) returns PlayerId 8, PageNum 2.
            PlayerId = MessageUtil.ReadInt64(buffer);
            PageNum = MessageUtil.ReadInt32(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgGetActivityPlayerRankings value = obj as CgGetActivityPlayerRankings;
            // A null argument, or an object of another class, compares unequal.
            if (value == null) {
                return false;
            }
            bool result = new EqualsBuilder()
                .IsEquals;
            return result;
        }

        public override int GetHashCode()
        {
            int result = new HashCodeBuilder()
                .HashCode;
            return result;
        }

        /// <summary>
        /// 重载tostring打印
        /// </summary>
        public override string ToString()
        {
            // Produces text such as "CgGetActivityPlayerRankings [PlayerId = 8, PageNum = 2]".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgGetActivityPlayerRankings [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("PageNum = ");
            sb.Append(PageNum);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
