/*
 * Holds an attacking player's id and a defending player's id, and serializes them as message 225.
 * WriteImpl sends AttackerId, then DefenceId, as two int64 values, and ReadImpl reads them in that
 * order. Swapping the order on either side would exchange the two ids without raising any error.
 */
namespace Message
{

    /// <summary>
    /// 【客户端发送】（225）（CG_ATTACK_APPOINT_TARGET）指定攻击目标
    /// </summary>
    /// <param name="AttackerId">攻击方玩家的id</param>
    /// <param name="DefenceId">防守方玩家的id</param>
    public class CgAttackAppointTarget : AbstractNetMessage
    {

        public CgAttackAppointTarget()
        {

        }

        /// <summary>
        /// Both ids are plain longs with no check, so zero or negative ids are sent as they are.
        /// </summary>
        public CgAttackAppointTarget(long AttackerId, long DefenceId)
        {
            this.AttackerId = AttackerId;
            this.DefenceId = DefenceId;
        }

        #region 成员变量

        /// <summary>
        /// 攻击方玩家的id 
        /// </summary>
        public long AttackerId { get; set; }

        /// <summary>
        /// 防守方玩家的id 
        /// </summary>
        public long DefenceId { get; set; }


        #endregion

        #region 接口属性

        public override short Type
        {
            get
            {
                return 225;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_ATTACK_APPOINT_TARGET";
            }
        }

        #endregion

        /// <summary>
        /// Throws ArgumentException for any type code, so this message builds no macro from a type
        /// code.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// A fixed layout with no length or null markers, since neither field can be null.
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, this.AttackerId);
            MessageUtil.WriteInt64(buffer, this.DefenceId);

        }

        /// <summary>
        /// Overwrites both ids, so a reused instance keeps nothing from before.
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            this.AttackerId = MessageUtil.ReadInt64(buffer);
            this.DefenceId = MessageUtil.ReadInt64(buffer);

        }

        public override bool Equals(object obj)
        {
            CgAttackAppointTarget other = obj as CgAttackAppointTarget;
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
        /// The output looks like CgAttackAppointTarget [AttackerId = 10, DefenceId = 20].
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder _result = new System.Text.StringBuilder();
            _result.Append("CgAttackAppointTarget [");
            _result.Append("AttackerId = ");
            _result.Append(this.AttackerId);
            _result.Append(", ");
            _result.Append("DefenceId = ");
            _result.Append(this.DefenceId);
            _result.Append("]");
            return _result.ToString();
        }

    }
}
