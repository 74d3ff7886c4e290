/*
 * Network message 242 that names an attacker id and a defender id, with no separate player id
 * field. WriteImpl writes the two longs, attacker first, and ReadImpl reads them back in that
 * order. Since both fields share a type, swapping them in only one method would still parse but
 * would reverse the roles.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgGmChallengeById : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with both ids at 0, to be filled by the setters or by ReadImpl.
        /// </summary>
        public CgGmChallengeById(){
        }

        ///<summary>
        ///构造函数
        ///@param AttackerId
        ///@param DefencerId
        ///</summary>
        public CgGmChallengeById(long AttackerId, long DefencerId)
        {
            // Both ids are stored as given; nothing prevents the attacker and the defender from
            // being the same id.
            this.AttackerId = AttackerId;
            this.DefencerId = DefencerId;
        }

        /// <summary>
        /// 攻击者的表id
        /// </summary>
        public long AttackerId { get; set; }

        /// <summary>
        /// 防守者的表id
        /// </summary>
        public long DefencerId { get; set; }

        /// <summary>
        /// 消息类型
        ///   242 CG_GM_CHALLENGE_BY_ID
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName.
                return 242;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_GM_CHALLENGE_BY_ID
        /// </summary>
        public override string TypeName {
            get {
                return "CG_GM_CHALLENGE_BY_ID";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // There are no local macros, so every call fails with an ArgumentException that names
            // the type code.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // AttackerId is written before DefencerId.
            MessageUtil.WriteInt64(buffer, AttackerId);
            MessageUtil.WriteInt64(buffer, DefencerId);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads back in the same order; written (100, 200) returns AttackerId 100, DefencerId
            // 200.
            AttackerId = MessageUtil.ReadInt64(buffer);
            DefencerId = MessageUtil.ReadInt64(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgGmChallengeById value = obj as CgGmChallengeById;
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
            // Produces text such as "CgGmChallengeById [AttackerId = 100, DefencerId = 200]".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgGmChallengeById [");
            sb.Append("AttackerId = ");
            sb.Append(AttackerId);
            sb.Append(", ");
            sb.Append("DefencerId = ");
            sb.Append(DefencerId);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
