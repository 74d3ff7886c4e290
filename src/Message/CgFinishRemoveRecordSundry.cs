/*
 * Network message 144 that reports how a player finishes a removal event identified by Uid. It
 * carries a finish-type byte, a crystal count and an end time. WriteImpl writes the fields in the
 * order long, int, byte, int, long, and ReadImpl mirrors that order exactly. Because the widths
 * differ from field to field, each read must use the same width as the matching write, or every
 * later field is shifted.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgFinishRemoveRecordSundry : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with every field at 0, to be filled by the setters or by ReadImpl.
        /// </summary>
        public CgFinishRemoveRecordSundry(){
        }

        ///<summary>
        ///构造函数
        ///@param playerId
        ///@param uid
        ///@param finishType
        /// 0 等待加速时间加速
        /// 1 立即移除
        ///@param crystalCosted  表示需要的数量，方便服务器进行数据校验
        ///@param upgradeEndTime
        ///</summary>
        public CgFinishRemoveRecordSundry(long PlayerId, int Uid, byte FinishType, int CrystalCosted, long UpgradeEndTime)
        {
            // Values are stored without checks; a FinishType other than 0 or 1, or a negative
            // CrystalCosted, is written unchanged.
            this.PlayerId = PlayerId;
            this.Uid = Uid;
            this.FinishType = FinishType;
            this.CrystalCosted = CrystalCosted;
            this.UpgradeEndTime = UpgradeEndTime;
        }

        /// <summary>
        /// 玩家ID
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 需要完成的事件Uid
        /// </summary>
        public int Uid { get; set; }

        /// <summary>
        /// 0 等待加速时间加速
        /// 1 立即移除
        /// </summary>
        public byte FinishType { get; set; }

        /// <summary>
        /// 表示需要的数量，方便服务器进行数据校验
        /// </summary>
        public int CrystalCosted { get; set; }

        /// <summary>
        /// 该拆除建筑的完成时间
        /// </summary>
        public long UpgradeEndTime { get; set; }

        /// <summary>
        /// 消息类型
        ///   144 CG_FINISH_REMOVE_RECORD_SUNDRY
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName.
                return 144;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_FINISH_REMOVE_RECORD_SUNDRY
        /// </summary>
        public override string TypeName {
            get {
                return "CG_FINISH_REMOVE_RECORD_SUNDRY";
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
            // FinishType is written as a single byte, while UpgradeEndTime is written as a full
            // long at the end.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, Uid);
            MessageUtil.WriteByte(buffer, FinishType);
            MessageUtil.WriteInt32(buffer, CrystalCosted);
            MessageUtil.WriteInt64(buffer, UpgradeEndTime);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads back in the same order; written (7, 21, 1, 30, 500) returns PlayerId 7, Uid
            // 21, FinishType 1, CrystalCosted 30, UpgradeEndTime 500.
            PlayerId = MessageUtil.ReadInt64(buffer);
            Uid = MessageUtil.ReadInt32(buffer);
            FinishType = MessageUtil.ReadByte(buffer);
            CrystalCosted = MessageUtil.ReadInt32(buffer);
            UpgradeEndTime = MessageUtil.ReadInt64(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgFinishRemoveRecordSundry value = obj as CgFinishRemoveRecordSundry;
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
            // Prints every field in wire order, with FinishType shown as its number, for example
            // "FinishType = 1".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgFinishRemoveRecordSundry [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("Uid = ");
            sb.Append(Uid);
            sb.Append(", ");
            sb.Append("FinishType = ");
            sb.Append(FinishType);
            sb.Append(", ");
            sb.Append("CrystalCosted = ");
            sb.Append(CrystalCosted);
            sb.Append(", ");
            sb.Append("UpgradeEndTime = ");
            sb.Append(UpgradeEndTime);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
