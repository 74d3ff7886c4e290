/*
 * Carries a single result flag, written and read as one bool through an Rudp.RudpBuffer.
 */
namespace Message {
    
    
    /// <summary>
    /// GC 删除背包中的装备
    /// </summary>
    public class GcDeleteEquipmentInBag : AbstractNetMessage {

        public GcDeleteEquipmentInBag() {
        }

        /// <summary>
        /// Sets the only field; the parameterless constructor leaves it false.
        /// </summary>
        public GcDeleteEquipmentInBag(bool Result) {
            this.Result = Result;
        }

        /// <summary>
        /// 结果
        /// </summary>
        public bool Result {
            get;
            set;
        }

        public override short Type {
            get { return 170; }
        }
        
        public override string TypeName {
            get { return "GC_DELETE_EQUIPMENT_IN_BAG"; }
        }
        
        /// <summary>
        /// With no local types, any code passed in throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }
        
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // The flag is the whole payload, so WriteImpl and ReadImpl each touch exactly one
            // value.
            MessageUtil.WriteBool(buffer, Result);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Overwrites Result with the next bool in the buffer.
            Result = MessageUtil.ReadBool(buffer);
        }
        
        public override bool Equals(object obj) {
            // A null argument or another type makes the as-cast yield null and the method return
            // false.
            GcDeleteEquipmentInBag __o = (obj as GcDeleteEquipmentInBag);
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
            // Produces text such as GcDeleteEquipmentInBag [Result = True], since Append(bool)
            // uses Boolean.ToString.
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append("GcDeleteEquipmentInBag [");
            __sb.Append("Result = ");
            __sb.Append(Result);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
