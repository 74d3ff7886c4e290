/*
 * Carries a building id and a rune id, both 32-bit, and a one-byte result code, written and read
 * in that order through an Rudp.RudpBuffer. The result code passes through uninterpreted.
 */
namespace Message {
    
    
    /// <summary>
    /// GC建筑卸下符文返回
    /// </summary>
    public class GcDisboardRuneToBuildingResult : AbstractNetMessage {

        public GcDisboardRuneToBuildingResult() {
        }

        /// <summary>
        /// Stores all three values as given; no range checks apply.
        /// </summary>
        public GcDisboardRuneToBuildingResult(int BuildingId, int RuneId, byte Result) {
            this.BuildingId = BuildingId;
            this.RuneId = RuneId;
            this.Result = Result;
        }

        /// <summary>
        /// 建筑ID
        /// </summary>
        public int BuildingId {
            get;
            set;
        }

        /// <summary>
        /// 符文ID
        /// </summary>
        public int RuneId {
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
            get { return 1212; }
        }
        
        public override string TypeName {
            get { return "GC_DISBOARD_RUNE_TO_BUILDING_RESULT"; }
        }
        
        /// <summary>
        /// No local types are defined, so every code throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }
        
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // The order on the wire is BuildingId, RuneId, Result, so building 12, rune 7, result
            // 0 goes out as 12, 7, 0.
            MessageUtil.WriteInt32(buffer, BuildingId);
            MessageUtil.WriteInt32(buffer, RuneId);
            MessageUtil.WriteByte(buffer, Result);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            // Reads mirror that order. Swapping the two id reads alone would exchange the building
            // and rune ids without any error, since both are Int32.
            BuildingId = MessageUtil.ReadInt32(buffer);
            RuneId = MessageUtil.ReadInt32(buffer);
            Result = MessageUtil.ReadByte(buffer);
        }
        
        public override bool Equals(object obj) {
            // The as-cast yields null for null or another type, and the method returns false.
            GcDisboardRuneToBuildingResult __o = (obj as GcDisboardRuneToBuildingResult);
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
            // Builds text such as GcDisboardRuneToBuildingResult [BuildingId = 12, RuneId = 7,
            // Result = 0].
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append("GcDisboardRuneToBuildingResult [");
            __sb.Append("BuildingId = ");
            __sb.Append(BuildingId);
            __sb.Append(", ");
            __sb.Append("RuneId = ");
            __sb.Append(RuneId);
            __sb.Append(", ");
            __sb.Append("Result = ");
            __sb.Append(Result);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
