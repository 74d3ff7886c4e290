/*
 * Network message 403 that carries a player id and a string type id for a purchase item. WriteImpl
 * writes the long id and then the string, and ReadImpl reads them back in that order. How the
 * string is framed in the buffer is decided by MessageUtil.WriteString and ReadString, so those
 * two calls must stay paired.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgFakeCheckIap : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with PlayerId 0 and TypeId null, to be filled by the setters or by
        /// ReadImpl.
        /// </summary>
        public CgFakeCheckIap(){
        }

        ///<summary>
        ///构造函数
        ///@param playerId
        ///@param typeId
        ///</summary>
        public CgFakeCheckIap(long PlayerId, string TypeId)
        {
            // The string is stored as given; this class does not check it for null or empty
            // values.
            this.PlayerId = PlayerId;
            this.TypeId = TypeId;
        }

        /// <summary>
        /// 玩家ID
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 货品的类型Id
        /// </summary>
        public string TypeId { get; set; }

        /// <summary>
        /// 消息类型
        ///   403 CG_FAKE_CHECK_IAP
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName.
                return 403;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_FAKE_CHECK_IAP
        /// </summary>
        public override string TypeName {
            get {
                return "CG_FAKE_CHECK_IAP";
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
            // The string goes last, so any change in its encoding affects only the end of the
            // message.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteString(buffer, TypeId);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            PlayerId = MessageUtil.ReadInt64(buffer);
            // Reads in the same order as WriteImpl, with the long first and the string second.
            TypeId = MessageUtil.ReadString(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgFakeCheckIap value = obj as CgFakeCheckIap;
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
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgFakeCheckIap [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("TypeId = ");
            // A null TypeId appends nothing, giving "TypeId = ]".
            sb.Append(TypeId);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
