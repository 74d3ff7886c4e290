/*
 * Carries a success flag and a one-byte error code, written and read in that order through an
 * Rudp.RudpBuffer; neither value is interpreted here.
 */
namespace Message {
    
    
    /// <summary>
    /// GC返回处理新装备结果
    /// </summary>
    public class GcDealWithNewEquipmentResult : AbstractNetMessage {

        public GcDealWithNewEquipmentResult() {
        }

        /// <summary>
        /// Stores both values as given. Error may be any byte from 0 to 255, whatever Result is.
        /// </summary>
        public GcDealWithNewEquipmentResult(bool Result, byte Error) {
            this.Result = Result;
            this.Error = Error;
        }

        /// <summary>
        /// 结果
        /// </summary>
        public bool Result {
            get;
            set;
        }

        /// <summary>
        /// 错误码
        /// </summary>
        public byte Error {
            get;
            set;
        }

        public override short Type {
            get { return 168; }
        }
        
        public override string TypeName {
            get { return "GC_DEAL_WITH_NEW_EQUIPMENT_RESULT"; }
        }
        
        /// <summary>
        /// No local types belong to this message, so every code throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }
        
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // Result precedes Error, so false with code 3 is sent as false then 3, and ReadImpl
            // relies on that order.
            MessageUtil.WriteBool(buffer, Result);
            MessageUtil.WriteByte(buffer, Error);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reading in the written order puts the flag in Result and the following byte in
            // Error.
            Result = MessageUtil.ReadBool(buffer);
            Error = MessageUtil.ReadByte(buffer);
        }
        
        public override bool Equals(object obj) {
            // The as-cast returns null for null or another type, so both cases return false.
            GcDealWithNewEquipmentResult __o = (obj as GcDealWithNewEquipmentResult);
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
            __sb.Append("GcDealWithNewEquipmentResult [");
            __sb.Append("Result = ");
            __sb.Append(Result);
            __sb.Append(", ");
            __sb.Append("Error = ");
            __sb.Append(Error);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
