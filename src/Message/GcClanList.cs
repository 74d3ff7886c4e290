/*
 * Carries a list of clan macros through an Rudp.RudpBuffer as a 32-bit count followed by each
 * element. WriteImpl and ReadImpl mirror each other, with -1 standing for a null list.
 */
namespace Message {
    
    
    /// <summary>
    /// 军团列表
    /// </summary>
    public class GcClanList : AbstractNetMessage {

        public GcClanList() {
        }

        /// <summary>
        /// Keeps the caller's array reference itself; no copy is made.
        /// </summary>
        public GcClanList(ClanInfoMacro[] ClanList) {
            this.ClanList = ClanList;
        }

        /// <summary>
        /// 军团列表
        /// </summary>
        public ClanInfoMacro[] ClanList {
            get;
            set;
        }

        public override short Type {
            get { return 312; }
        }
        
        public override string TypeName {
            get { return "GC_CLAN_LIST"; }
        }
        
        /// <summary>
        /// With no local types here, any code passed in ends in ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }
        
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // A null list writes -1 and nothing else, which lets the reader tell it apart from an
            // empty list, which writes 0.
            if ((ClanList == null)) {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else {
                MessageUtil.WriteInt32(buffer, ClanList.Length);
                foreach (ClanInfoMacro v in ClanList) {
                    MessageUtil.WriteMacro(buffer, v);
                }
            }
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            int tmpSize0 = MessageUtil.ReadInt32(buffer);
            // Only a non-negative count allocates. On -1, ClanList keeps its prior value, which is
            // null on a fresh instance.
            if ((tmpSize0 >= 0)) {
                ClanList = new ClanInfoMacro[tmpSize0];
                for (int i1 = 0; (i1 < tmpSize0); i1 = (i1 + 1)) {
                    // Each element is cast to ClanInfoMacro, so a macro of another type at this
                    // point raises InvalidCastException.
                    ClanList[i1] = ((ClanInfoMacro)(MessageUtil.ReadMacro(buffer)));
                }
            }
        }
        
        public override bool Equals(object obj) {
            // The as-cast returns null for a null argument or any non-GcClanList object, and both
            // cases return false.
            GcClanList __o = (obj as GcClanList);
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
            __sb.Append("GcClanList [");
            __sb.Append("ClanList = ");
            __sb.Append(ClanList);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
