/*
 * Carries a 32-bit HeroName value, a one-byte slot id and a one-byte result code, written and read
 * in that order through an Rudp.RudpBuffer. None of the values is interpreted here.
 */
namespace Message {
    
    
    /// <summary>
    /// 英雄卸下符文返回处理码
    /// </summary>
    public class GcDisboardRuneToHeroResult : AbstractNetMessage {

        public GcDisboardRuneToHeroResult() {
        }

        /// <summary>
        /// Stores the three values as given; SlotId and Result each accept 0 to 255.
        /// </summary>
        public GcDisboardRuneToHeroResult(int HeroName, byte SlotId, byte Result) {
            this.HeroName = HeroName;
            this.SlotId = SlotId;
            this.Result = Result;
        }

        /// <summary>
        /// 英雄Name
        /// </summary>
        public int HeroName {
            get;
            set;
        }

        /// <summary>
        /// 装备放的位置
        /// </summary>
        public byte SlotId {
            get;
            set;
        }

        /// <summary>
        /// 结果
        /// </summary>
        public byte Result {
            get;
            set;
        }

        public override short Type {
            get { return 1208; }
        }
        
        public override string TypeName {
            get { return "GC_DISBOARD_RUNE_TO_HERO_RESULT"; }
        }
        
        /// <summary>
        /// With no local types here, any code throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }
        
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // HeroName goes first, then SlotId, then Result, so hero 5, slot 2, result 1 is sent
            // as 5, 2, 1.
            MessageUtil.WriteInt32(buffer, HeroName);
            MessageUtil.WriteByte(buffer, SlotId);
            MessageUtil.WriteByte(buffer, Result);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            HeroName = MessageUtil.ReadInt32(buffer);
            // The two byte reads must stay in write order, since swapping them would exchange slot
            // and result without any error.
            SlotId = MessageUtil.ReadByte(buffer);
            Result = MessageUtil.ReadByte(buffer);
        }
        
        public override bool Equals(object obj) {
            // A null argument or another type gives null from the as-cast and a false result.
            GcDisboardRuneToHeroResult __o = (obj as GcDisboardRuneToHeroResult);
            if ((__o == null)) {
                return false;
            }
            System.Boolean __result = new EqualsBuilder()
                        .IsEquals;
            return __result;
        }

        public override int GetHashCode() {
            System.Int32 __result = new HashCodeBuilder()
                        .HashCode;
            return __result;
        }
        
        public override string ToString() {
            // Builds text such as GcDisboardRuneToHeroResult [HeroName = 5, SlotId = 2, Result =
            // 1].
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append("GcDisboardRuneToHeroResult [");
            __sb.Append("HeroName = ");
            __sb.Append(HeroName);
            __sb.Append(", ");
            __sb.Append("SlotId = ");
            __sb.Append(SlotId);
            __sb.Append(", ");
            __sb.Append("Result = ");
            __sb.Append(Result);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
