/*
 * Network message 208 that requests a battle replay by Uid for a player. WriteImpl writes the long
 * player id and then the int Uid, and ReadImpl reads them in that same order.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgGetBattleReplay : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with both fields at 0, to be filled by the setters or by ReadImpl.
        /// </summary>
        public CgGetBattleReplay(){
        }

        ///<summary>
        ///构造函数
        ///@param playerId
        ///@param uid
        ///</summary>
        public CgGetBattleReplay(long PlayerId, int Uid)
        {
            // Both values are stored as given without checks.
            this.PlayerId = PlayerId;
            this.Uid = Uid;
        }

        public long PlayerId { get; set; }

        /// <summary>
        /// Sent as an int after PlayerId.
        /// </summary>
        public int Uid { get; set; }

        /// <summary>
        /// 消息类型
        ///   208 CG_GET_BATTLE_REPLAY
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName; CgGetChallengeReplay has the same
                // body layout, so this code is what separates them.
                return 208;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_GET_BATTLE_REPLAY
        /// </summary>
        public override string TypeName {
            get {
                return "CG_GET_BATTLE_REPLAY";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // There are no local macros, so every call raises an ArgumentException naming the type
            // code.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // The long is written first and the int second.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, Uid);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads back in the same order; written (6, 45) returns PlayerId 6, Uid 45.
            PlayerId = MessageUtil.ReadInt64(buffer);
            Uid = MessageUtil.ReadInt32(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgGetBattleReplay value = obj as CgGetBattleReplay;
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
            // Produces text such as "CgGetBattleReplay [PlayerId = 6, Uid = 45]".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgGetBattleReplay [");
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
