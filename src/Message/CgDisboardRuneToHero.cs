/*
 * Network message 1207 that names a hero and a rune slot for a player, along with mana and soul
 * costs. The fields travel as PlayerId, HeroName, SlotId, CostMana and CostSoul, in that order.
 * WriteImpl and ReadImpl mirror each other field by field, and the one-byte SlotId sits between
 * the int fields. Because of this mixed width, both sides must use matching read and write calls
 * at each position.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgDisboardRuneToHero : AbstractNetMessage
    {
        /// <summary>
        /// Creates a message with every field at 0, to be filled by the setters or by ReadImpl.
        /// </summary>
        public CgDisboardRuneToHero(){
        }

        ///<summary>
        ///构造函数
        ///@param PlayerId
        ///@param HeroName
        ///@param SlotId
        ///@param CostMana
        ///@param CostSoul
        ///</summary>
        public CgDisboardRuneToHero(long PlayerId, int HeroName, byte SlotId, int CostMana, int CostSoul)
        {
            // SlotId is a byte, so a caller holding an int slot number must cast it, and only
            // values from 0 to 255 fit.
            this.PlayerId = PlayerId;
            this.HeroName = HeroName;
            this.SlotId = SlotId;
            this.CostMana = CostMana;
            this.CostSoul = CostSoul;
        }

        /// <summary>
        /// 玩家Id
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 英雄名字
        /// </summary>
        public int HeroName { get; set; }

        /// <summary>
        /// 符文槽Id
        /// </summary>
        public byte SlotId { get; set; }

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
        ///   1207 CG_DISBOARD_RUNE_TO_HERO
        /// </summary>
        public override short Type {
            get {
                // Message code returned together with TypeName.
                return 1207;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_DISBOARD_RUNE_TO_HERO
        /// </summary>
        public override string TypeName {
            get {
                return "CG_DISBOARD_RUNE_TO_HERO";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // This message defines no local macros, so any type code given here ends in an
            // ArgumentException that names the code.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // SlotId is written as a single byte; reading it with anything other than ReadByte
            // would shift CostMana and CostSoul and make both wrong.
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, HeroName);
            MessageUtil.WriteByte(buffer, SlotId);
            MessageUtil.WriteInt32(buffer, CostMana);
            MessageUtil.WriteInt32(buffer, CostSoul);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Mirrors WriteImpl; for example, bytes written from (9, 3, 2, 50, 10) come back as
            // PlayerId 9, HeroName 3, SlotId 2, CostMana 50, CostSoul 10.
            PlayerId = MessageUtil.ReadInt64(buffer);
            HeroName = MessageUtil.ReadInt32(buffer);
            SlotId = MessageUtil.ReadByte(buffer);
            CostMana = MessageUtil.ReadInt32(buffer);
            CostSoul = MessageUtil.ReadInt32(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgDisboardRuneToHero value = obj as CgDisboardRuneToHero;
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
            // Prints every field in wire order; HeroName is an int, so it appears as a number, for
            // example "HeroName = 3".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgDisboardRuneToHero [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("HeroName = ");
            sb.Append(HeroName);
            sb.Append(", ");
            sb.Append("SlotId = ");
            sb.Append(SlotId);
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
