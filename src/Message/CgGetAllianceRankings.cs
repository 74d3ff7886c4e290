/*
 * Network message 324 that asks for a page of alliance rankings. It carries a player id and a page
 * number. WriteImpl writes the long and then the int, and ReadImpl mirrors that order.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgGetAllianceRankings : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with both fields at 0, to be filled by the setters or by ReadImpl.
        /// </summary>
        public CgGetAllianceRankings(){
        }

        ///<summary>
        ///构造函数
        ///@param PlayerId
        ///@param PageNum
        ///</summary>
        public CgGetAllianceRankings(long PlayerId, int PageNum)
        {
            // The page number is not checked, so any int, including 0 or a negative value, is
            // sent.
            this.PlayerId = PlayerId;
            this.PageNum = PageNum;
        }

        public long PlayerId { get; set; }

        public int PageNum { get; set; }

        /// <summary>
        /// 消息类型
        ///   324 CG_GET_ALLIANCE_RANKINGS
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName; the body layout matches
                // CgGetActivityPlayerRankings, so only this code distinguishes the two.
                return 324;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_GET_ALLIANCE_RANKINGS
        /// </summary>
        public override string TypeName {
            get {
                return "CG_GET_ALLIANCE_RANKINGS";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // There are no local macros, so every type code passed here raises an
            // ArgumentException that names it.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // The long id is written first and the int page second.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, PageNum);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads back in the same order; written (8, 1) returns PlayerId 8, PageNum 1.
            PlayerId = MessageUtil.ReadInt64(buffer);
            PageNum = MessageUtil.ReadInt32(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgGetAllianceRankings value = obj as CgGetAllianceRankings;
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
            // Produces text such as "CgGetAllianceRankings [PlayerId = 8, PageNum = 1]".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgGetAllianceRankings [");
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
