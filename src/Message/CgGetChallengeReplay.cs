/*
 * Network message 238 that requests a challenge replay by Uid for a player. The body is a long
 * player id followed by an int Uid, written by WriteImpl and read back in the same order by
 * ReadImpl. Only the Type code separates it from CgGetBattleReplay, which has the same layout.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgGetChallengeReplay : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with both fields at 0, to be filled by the setters or by ReadImpl.
        /// </summary>
        public CgGetChallengeReplay(){
        }

        ///<summary>
        ///构造函数
        ///@param playerId
        ///@param uid
        ///</summary>
        public CgGetChallengeReplay(long PlayerId, int Uid)
        {
            // Values are stored as given; the Uid is not checked against anything here.
            this.PlayerId = PlayerId;
            this.Uid = Uid;
        }

        /// <summary>
        /// 玩家Id
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 军情ID
        /// </summary>
        public int Uid { get; set; }

        /// <summary>
        /// 消息类型
        ///   238 CG_GET_CHALLENGE_REPLAY
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName.
                return 238;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_GET_CHALLENGE_REPLAY
        /// </summary>
        public override string TypeName {
            get {
                return "CG_GET_CHALLENGE_REPLAY";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // This message has no local macros, so every type code given here raises an
            // ArgumentException containing that code.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // Long first, then int; this order must match ReadImpl below.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, Uid);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads back in the same order; written (6, 90) returns PlayerId 6, Uid 90.
            PlayerId = MessageUtil.ReadInt64(buffer);
            Uid = MessageUtil.ReadInt32(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgGetChallengeReplay value = obj as CgGetChallengeReplay;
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
            // Produces text such as "CgGetChallengeReplay [PlayerId = 6, Uid = 90]".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgGetChallengeReplay [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("Uid = ");
            sb.Append(Uid);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
