/*
 * Carries three arrays of stored records (building, sundry and adorning macros), each written as a
 * 32-bit count and its elements. WriteImpl and ReadImpl keep the same block order, so the reader
 * reaches each count only after consuming every element of the block before it. A null array is
 * sent as -1 and left unset when read.
 */
namespace Message {

    public class GcCopyInfo : AbstractNetMessage {

        public GcCopyInfo() {
        }

        /// <summary>
        /// The three array references are stored as passed, not copied.
        /// </summary>
        public GcCopyInfo(RecordBuildingInfoMacro[] BuildingRecords, RecordSundryMacro[] SundryRecord, RecordAdorningMacro[] AdorningRecords) {
            this.BuildingRecords = BuildingRecords;
            this.SundryRecord = SundryRecord;
            this.AdorningRecords = AdorningRecords;
        }

        /// <summary>
        /// 建筑组合的存储记录
        /// </summary>
        public RecordBuildingInfoMacro[] BuildingRecords {
            get;
            set;
        }

        /// <summary>
        /// 杂物的存储记录
        /// </summary>
        public RecordSundryMacro[] SundryRecord {
            get;
            set;
        }

        /// <summary>
        /// 装饰的存储记录
        /// </summary>
        public RecordAdorningMacro[] AdorningRecords {
            get;
            set;
        }

        public override short Type {
            get { return 228; }
        }

        public override string TypeName {
            get { return "GC_COPY_INFO"; }
        }

        /// <summary>
        /// This message defines no local types, so any code throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // Null writes -1 and no elements, while an empty array writes 0.
            if ((BuildingRecords == null)) {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else {
                MessageUtil.WriteInt32(buffer, BuildingRecords.Length);
                foreach (RecordBuildingInfoMacro e in BuildingRecords) {
                    MessageUtil.WriteMacro(buffer, e);
                }
            }
            // The this. qualifier has no effect; this reads the same property as the unqualified
            // name.
            if ((this.SundryRecord == null)) {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else {
                MessageUtil.WriteInt32(buffer, this.SundryRecord.Length);
                foreach (RecordSundryMacro e in this.SundryRecord) {
                    MessageUtil.WriteMacro(buffer, e);
                }
            }
            // With 1 building, 0 sundry and 2 adorning records, the stream is 1, one macro, 0, 2,
            // two macros.
            if ((AdorningRecords == null)) {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else {
                MessageUtil.WriteInt32(buffer, AdorningRecords.Length);
                foreach (RecordAdorningMacro e in AdorningRecords) {
                    MessageUtil.WriteMacro(buffer, e);
                }
            }
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            int tmpSize6 = MessageUtil.ReadInt32(buffer);
            // A negative count skips allocation, leaving BuildingRecords as it was (null on a
            // fresh instance).
            if ((tmpSize6 >= 0)) {
                BuildingRecords = new RecordBuildingInfoMacro[tmpSize6];
                for (int i7 = 0; (i7 < tmpSize6); i7 = (i7 + 1)) {
                    // Elements fill the array from index 0 in stream order.
                    BuildingRecords[i7] = ((RecordBuildingInfoMacro)(MessageUtil.ReadMacro(buffer)));
                }
            }
            // This count is read only after all building macros, so a mismatch in the earlier loop
            // would shift it.
            int tmpSize8 = MessageUtil.ReadInt32(buffer);
            if ((tmpSize8 >= 0)) {
                this.SundryRecord = new RecordSundryMacro[tmpSize8];
                for (int i9 = 0; (i9 < tmpSize8); i9 = (i9 + 1)) {
                    this.SundryRecord[i9] = ((RecordSundryMacro)(MessageUtil.ReadMacro(buffer)));
                }
            }
            // This is the last block, matching the final block of WriteImpl.
            int tmpSize10 = MessageUtil.ReadInt32(buffer);
            if ((tmpSize10 >= 0)) {
                AdorningRecords = new RecordAdorningMacro[tmpSize10];
                for (int i11 = 0; (i11 < tmpSize10); i11 = (i11 + 1)) {
                    // Each element is cast to RecordAdorningMacro; a different macro type here
                    // raises InvalidCastException.
                    AdorningRecords[i11] = ((RecordAdorningMacro)(MessageUtil.ReadMacro(buffer)));
                }
            }
        }

        public override bool Equals(object obj) {
            // The as-cast yields null for null or any other type, giving false.
            GcCopyInfo __o = (obj as GcCopyInfo);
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
            __sb.Append("GcCopyInfo [");
            __sb.Append("BuildingRecords = ");
            __sb.Append(BuildingRecords);
            __sb.Append(", ");
            __sb.Append("SundryRecord = ");
            __sb.Append(this.SundryRecord);
            __sb.Append(", ");
            __sb.Append("AdorningRecords = ");
            __sb.Append(AdorningRecords);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
