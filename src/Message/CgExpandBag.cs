/*
 * Network message 1105 whose only content is the player id. WriteImpl and ReadImpl each move that
 * single long value through the buffer.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgExpandBag : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with PlayerId 0, to be filled by the setter or by ReadImpl.
        /// </summary>
        public CgExpandBag(){
        }

        ///<summary>
        ///构造函数
        ///@param playerId
        ///</summary>
        public CgExpandBag(long PlayerId)
        {
            // The id is stored as given without any check.
            this.PlayerId = PlayerId;
        }

        /// <summary>
        /// 玩家ID
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 消息类型
        ///   1105 CG_EXPAND_BAG
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName.
                return 1105;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_EXPAND_BAG
        /// </summary>
        public override string TypeName {
            get {
                return "CG_EXPAND_BAG";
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
            // The message body is just this one value, so WriteImpl and ReadImpl must both stay
            // single-field.
            MessageUtil.WriteInt64(buffer, PlayerId);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads the same long that WriteImpl writes.
            PlayerId = MessageUtil.ReadInt64(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgExpandBag value = obj as CgExpandBag;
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
            // Produces text such as "CgExpandBag [PlayerId = 12]".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgExpandBag [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
