/*
 * Network message 1209 that pairs a player with a building id and a rune id. WriteImpl writes
 * PlayerId, then BuildingId, then RuneId. This is the reverse of the rune-then-building order used
 * by CgDisboardRuneToBuilding. ReadImpl reads the fields back in this file's own order.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgEquipRuneToBuilding : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with all three fields at 0, to be filled by the setters or by
        /// ReadImpl.
        /// </summary>
        public CgEquipRuneToBuilding(){
        }

        ///<summary>
        ///构造函数
        ///@param playerId
        ///@param buildingId
        ///@param runeId
        ///</summary>
        public CgEquipRuneToBuilding(long PlayerId, int BuildingId, int RuneId)
        {
            // Values are stored as given with no range checks.
            this.PlayerId = PlayerId;
            this.BuildingId = BuildingId;
            this.RuneId = RuneId;
        }

        /// <summary>
        /// 玩家ID
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 建筑ID
        /// </summary>
        public int BuildingId { get; set; }

        /// <summary>
        /// 符文唯一ID
        /// </summary>
        public int RuneId { get; set; }

        /// <summary>
        /// 消息类型
        ///   1209 CG_EQUIP_RUNE_TO_BUILDING
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName.
                return 1209;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_EQUIP_RUNE_TO_BUILDING
        /// </summary>
        public override string TypeName {
            get {
                return "CG_EQUIP_RUNE_TO_BUILDING";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // This message has no local macros, so any type code given here raises an
            // ArgumentException that names it.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // BuildingId goes before RuneId here; because both are ints, swapping them in only one
            // method would still parse but would exchange the two ids without any error.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, BuildingId);
            MessageUtil.WriteInt32(buffer, RuneId);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads back in the same order; written (4, 12, 77) returns PlayerId 4, BuildingId 12,
            // RuneId 77.
            PlayerId = MessageUtil.ReadInt64(buffer);
            BuildingId = MessageUtil.ReadInt32(buffer);
            RuneId = MessageUtil.ReadInt32(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgEquipRuneToBuilding value = obj as CgEquipRuneToBuilding;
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
            // Prints the fields in wire order, for example "CgEquipRuneToBuilding [PlayerId = 4,
            // BuildingId = 12, RuneId = 77]".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgEquipRuneToBuilding [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("BuildingId = ");
            sb.Append(BuildingId);
            sb.Append(", ");
            sb.Append("RuneId = ");
            sb.Append(RuneId);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
