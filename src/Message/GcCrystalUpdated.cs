/*
 * Carries two 32-bit values, a reason mask and a crystal amount, written and read in that order
 * through an Rudp.RudpBuffer.
 */
namespace Message {

    public class GcCrystalUpdated : AbstractNetMessage {

        public GcCrystalUpdated() {
        }

        /// <summary>
        /// Stores both integers as given. No range check is made, so negative values pass through.
        /// </summary>
        public GcCrystalUpdated(int ReasonMask, int Crystal) {
            this.ReasonMask = ReasonMask;
            this.Crystal = Crystal;
        }

        /// <summary>
        /// 改变的原因
        /// </summary>
        public int ReasonMask {
            get;
            set;
        }

        /// <summary>
        /// 碎片的值
        /// </summary>
        public int Crystal {
            get;
            set;
        }

        public override short Type {
            get { return 501; }
        }

        public override string TypeName {
            get { return "GC_CRYSTAL_UPDATED"; }
        }

        /// <summary>
        /// No local types exist here, so any code throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // ReasonMask goes first. The mask is carried as a plain Int32, and its bits are not
            // examined here.
            MessageUtil.WriteInt32(buffer, ReasonMask);
            MessageUtil.WriteInt32(buffer, Crystal);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads follow write order, so swapping either side alone would exchange the two
            // values on receipt.
            ReasonMask = MessageUtil.ReadInt32(buffer);
            Crystal = MessageUtil.ReadInt32(buffer);
        }

        public override bool Equals(object obj) {
            // A null argument or an object of another type gives null from the as-cast and returns
            // false.
            GcCrystalUpdated __o = (obj as GcCrystalUpdated);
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
            __sb.Append("GcCrystalUpdated [");
            __sb.Append("ReasonMask = ");
            __sb.Append(ReasonMask);
            __sb.Append(", ");
            __sb.Append("Crystal = ");
            __sb.Append(Crystal);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
