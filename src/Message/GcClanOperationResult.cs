/*
 * Carries an operation result code and an operation type code, each a single byte, written and
 * read in that order through an Rudp.RudpBuffer. Neither code is interpreted here; the values pass
 * through unchanged.
 */
namespace Message {
    
    
    /// <summary>
    /// 军团操作返回
    /// </summary>
    public class GcClanOperationResult : AbstractNetMessage {

        public GcClanOperationResult() {
        }

        /// <summary>
        /// Both bytes are stored as given, and any value from 0 to 255 is accepted.
        /// </summary>
        public GcClanOperationResult(byte Result, byte OpertionType) {
            this.Result = Result;
            this.OpertionType = OpertionType;
        }

        /// <summary>
        /// 返回值
        /// </summary>
        public byte Result {
            get;
            set;
        }

        /// <summary>
        /// 操作类型
        /// </summary>
        public byte OpertionType {
            get;
            set;
        }

        public override short Type {
            get { return 302; }
        }
        
        public override string TypeName {
            get { return "GC_CLAN_OPERATION_RESULT"; }
        }
        
        /// <summary>
        /// With no local types defined, any code throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }
        
        /// <summary>
        /// Result precedes OpertionType, and ReadImpl depends on that order. Swapping one side only
        /// would exchange the two codes on receipt.
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            MessageUtil.WriteByte(buffer, Result);
            MessageUtil.WriteByte(buffer, OpertionType);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads mirror the write order, so the first byte always lands in Result.
            Result = MessageUtil.ReadByte(buffer);
            OpertionType = MessageUtil.ReadByte(buffer);
        }
        
        public override bool Equals(object obj) {
            // The as-cast gives null for null or a different message type, and both cases return
            // false.
            GcClanOperationResult __o = (obj as GcClanOperationResult);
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
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append("GcClanOperationResult [");
            __sb.Append("Result = ");
            __sb.Append(Result);
            __sb.Append(", ");
            __sb.Append("OpertionType = ");
            __sb.Append(OpertionType);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
