/*
 * Network message 138 that reports how a player finishes a research task. It carries a finish-type
 * byte, a crystal count and the troop type being researched. WriteImpl writes PlayerId,
 * FinishType, CrystalCosted and UpgradingTroopType in that order, and ReadImpl reads them in the
 * same order. The one-byte FinishType sits between the long and the ints, so both sides must use
 * matching widths.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgFinishReseach : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with every field at 0, to be filled by the setters or by ReadImpl.
        /// </summary>
        public CgFinishReseach(){
        }

        ///<summary>
        ///构造函数
        ///@param playerId
        ///@param finishType
        /// 0 等待加速时间加速
        /// 1 立即完成
        ///@param crystalCosted  表示需要的数量，方便服务器进行数据校验
        ///@param UpgradingTroopType 研究中的兵种类型
        ///</summary>
        public CgFinishReseach(long PlayerId, byte FinishType, int CrystalCosted, int UpgradingTroopType)
        {
            // Values are stored as given; the class does not restrict FinishType to 0 or 1 or
            // check the crystal count.
            this.PlayerId = PlayerId;
            this.FinishType = FinishType;
            this.CrystalCosted = CrystalCosted;
            this.UpgradingTroopType = UpgradingTroopType;
        }

        /// <summary>
        /// 玩家ID
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 0 等待加速时间加速
        /// 1 立即完成
        /// </summary>
        public byte FinishType { get; set; }

        /// <summary>
        /// 表示需要的数量，方便服务器进行数据校验
        /// </summary>
        public int CrystalCosted { get; set; }

        /// <summary>
        /// 研究中的兵种类型
        /// </summary>
        public int UpgradingTroopType { get; set; }

        /// <summary>
        /// 消息类型
        ///   138 CG_FINISH_RESEACH
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName.
                return 138;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_FINISH_RESEACH
        /// </summary>
        public override string TypeName {
            get {
                return "CG_FINISH_RESEACH";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // This message has no local macros, so every type code raises an ArgumentException
            // containing that code.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // The byte comes right after the long id, so reading it as an int would throw off both
            // ints that follow.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteByte(buffer, FinishType);
            MessageUtil.WriteInt32(buffer, CrystalCosted);
            MessageUtil.WriteInt32(buffer, UpgradingTroopType);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Mirrors WriteImpl; written (3, 0, 0, 11) returns PlayerId 3, FinishType 0,
            // CrystalCosted 0, UpgradingTroopType 11.
            PlayerId = MessageUtil.ReadInt64(buffer);
            FinishType = MessageUtil.ReadByte(buffer);
            CrystalCosted = MessageUtil.ReadInt32(buffer);
            UpgradingTroopType = MessageUtil.ReadInt32(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgFinishReseach value = obj as CgFinishReseach;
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
            // Prints every field in wire order for logging.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgFinishReseach [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("FinishType = ");
            sb.Append(FinishType);
            sb.Append(", ");
            sb.Append("CrystalCosted = ");
            sb.Append(CrystalCosted);
            sb.Append(", ");
            sb.Append("UpgradingTroopType = ");
            sb.Append(UpgradingTroopType);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
