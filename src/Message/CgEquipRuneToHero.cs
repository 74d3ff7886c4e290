/*
 * Network message 1205 that names a rune, a hero and a rune slot for a player. WriteImpl writes
 * PlayerId, RuneId, HeroName and a one-byte SlotId, in that order, and ReadImpl mirrors it
 * exactly. The single byte comes last, so a width mismatch there would only affect the end of the
 * message.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgEquipRuneToHero : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with every field at 0, to be filled by the setters or by ReadImpl.
        /// </summary>
        public CgEquipRuneToHero(){
        }

        ///<summary>
        ///构造函数
        ///@param PlayerId
        ///@param RuneId
        ///@param HeroName
        ///@param SlotId
        ///</summary>
        public CgEquipRuneToHero(long PlayerId, int RuneId, int HeroName, byte SlotId)
        {
            // SlotId is a byte, so slot numbers above 255 cannot be passed without an explicit
            // cast that drops the high bits.
            this.PlayerId = PlayerId;
            this.RuneId = RuneId;
            this.HeroName = HeroName;
            this.SlotId = SlotId;
        }

        /// <summary>
        /// 玩家Id
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 符文Id
        /// </summary>
        public int RuneId { get; set; }

        /// <summary>
        /// 英雄名字
        /// </summary>
        public int HeroName { get; set; }

        /// <summary>
        /// 符文槽Id
        /// </summary>
        public byte SlotId { get; set; }

        /// <summary>
        /// 消息类型
        ///   1205 CG_EQUIP_RUNE_TO_HERO
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName.
                return 1205;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_EQUIP_RUNE_TO_HERO
        /// </summary>
        public override string TypeName {
            get {
                return "CG_EQUIP_RUNE_TO_HERO";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // This message has no local macros, so every type code passed here raises an
            // ArgumentException containing that code.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // RuneId comes before HeroName, the reverse of the HeroName-then-SlotId order in
            // CgDisboardRuneToHero; both are ints, so a mix-up would go unnoticed while parsing.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, RuneId);
            MessageUtil.WriteInt32(buffer, HeroName);
            MessageUtil.WriteByte(buffer, SlotId);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads back in the same order; written (9, 40, 3, 1) returns PlayerId 9, RuneId 40,
            // HeroName 3, SlotId 1.
            PlayerId = MessageUtil.ReadInt64(buffer);
            RuneId = MessageUtil.ReadInt32(buffer);
            HeroName = MessageUtil.ReadInt32(buffer);
            SlotId = MessageUtil.ReadByte(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgEquipRuneToHero value = obj as CgEquipRuneToHero;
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
            // Prints all four fields in wire order for logging.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgEquipRuneToHero [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("RuneId = ");
            sb.Append(RuneId);
            sb.Append(", ");
            sb.Append("HeroName = ");
            sb.Append(HeroName);
            sb.Append(", ");
            sb.Append("SlotId = ");
            sb.Append(SlotId);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
