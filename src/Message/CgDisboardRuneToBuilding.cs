/*
 * Network message 1211 that names a rune and a building for a player, along with a mana cost and a
 * soul cost, in five fields: PlayerId, RuneId, BuildingId, CostMana and CostSoul. WriteImpl puts
 * them into the buffer in exactly that order, and ReadImpl takes them back in the same order. The
 * format has no field markers, so reordering or retyping a field in only one of the two methods
 * shifts every field after it. ToString prints all five for logging.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgDisboardRuneToBuilding : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with every field at 0, ready to be filled by the setters or by
        /// ReadImpl.
        /// </summary>
        public CgDisboardRuneToBuilding(){
        }

        ///<summary>
        ///构造函数
        ///@param PlayerId
        ///@param RuneId
        ///@param BuildingId
        ///@param CostMana
        ///@param CostSoul
        ///</summary>
        public CgDisboardRuneToBuilding(long PlayerId, int RuneId, int BuildingId, int CostMana, int CostSoul)
        {
            // Values are stored as given; the costs are not checked here, so zero or negative
            // amounts reach the buffer unchanged.
            this.PlayerId = PlayerId;
            this.RuneId = RuneId;
            this.BuildingId = BuildingId;
            this.CostMana = CostMana;
            this.CostSoul = CostSoul;
        }

        /// <summary>
        /// 玩家ID
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 符文唯一ID
        /// </summary>
        public int RuneId { get; set; }

        /// <summary>
        /// 建筑ID
        /// </summary>
        public int BuildingId { get; set; }

        /// <summary>
        /// 消耗神力
        /// </summary>
        public int CostMana { get; set; }

        /// <summary>
        /// 消耗魂晶
        /// </summary>
        public int CostSoul { get; set; }

        /// <summary>
        /// 消息类型
        ///   1211 CG_DISBOARD_RUNE_TO_BUILDING
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with the TypeName below.
                return 1211;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_DISBOARD_RUNE_TO_BUILDING
        /// </summary>
        public override string TypeName {
            get {
                return "CG_DISBOARD_RUNE_TO_BUILDING";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // No nested macro types exist in this message, so every type code passed here raises
            // ArgumentException with that code in its text.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // Wire order is the long PlayerId, then the ints RuneId, BuildingId, CostMana and
            // CostSoul; ReadImpl relies on this exact sequence.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, RuneId);
            MessageUtil.WriteInt32(buffer, BuildingId);
            MessageUtil.WriteInt32(buffer, CostMana);
            MessageUtil.WriteInt32(buffer, CostSoul);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads fields back in WriteImpl's order; a message written as (5, 10, 3, 200, 0)
            // comes back as PlayerId 5, RuneId 10, BuildingId 3, CostMana 200, CostSoul 0.
            PlayerId = MessageUtil.ReadInt64(buffer);
            RuneId = MessageUtil.ReadInt32(buffer);
            BuildingId = MessageUtil.ReadInt32(buffer);
            CostMana = MessageUtil.ReadInt32(buffer);
            CostSoul = MessageUtil.ReadInt32(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgDisboardRuneToBuilding value = obj as CgDisboardRuneToBuilding;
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
            // Produces text such as "CgDisboardRuneToBuilding [PlayerId = 5, RuneId = 10,
            // BuildingId = 3, CostMana = 200, CostSoul = 0]".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgDisboardRuneToBuilding [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("RuneId = ");
            sb.Append(RuneId);
            sb.Append(", ");
            sb.Append("BuildingId = ");
            sb.Append(BuildingId);
            sb.Append(", ");
            sb.Append("CostMana = ");
            sb.Append(CostMana);
            sb.Append(", ");
            sb.Append("CostSoul = ");
            sb.Append(CostSoul);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
