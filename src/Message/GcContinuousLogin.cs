/*
 * Carries a table of BonusLocal entries keyed by int, together with a current day count, a claimed
 * flag and a popup flag. WriteImpl sends the table as a 16-bit entry count followed by key and
 * value pairs, then the three scalars; ReadImpl rebuilds the dictionary from the same sequence.
 * The nested BonusLocal holds two crystal amounts and goes through WriteLocal and ReadLocal rather
 * than the macro calls. NewLocal maps its type code back to a new instance.
 */
namespace Message {
    using System;
    using System.Collections.Generic;

    public class GcContinuousLogin : AbstractNetMessage {

        public GcContinuousLogin() {
        }

        /// <summary>
        /// Stores the dictionary reference directly, so later edits by the caller change what
        /// WriteImpl sends.
        /// </summary>
        public GcContinuousLogin(Dictionary<int, GcContinuousLogin.BonusLocal> BonusMap, int CurrentDay, bool Claimed, bool NeedPopup) {
            this.BonusMap = BonusMap;
            this.CurrentDay = CurrentDay;
            this.Claimed = Claimed;
            this.NeedPopup = NeedPopup;
        }

        /// <summary>
        /// 连续登陆对应表项
        /// </summary>
        public Dictionary<int, GcContinuousLogin.BonusLocal> BonusMap {
            get;
            set;
        }

        /// <summary>
        /// 今天连续登陆天数
        /// </summary>
        public int CurrentDay {
            get;
            set;
        }

        /// <summary>
        /// 今天是否领过
        /// </summary>
        public bool Claimed {
            get;
            set;
        }

        /// <summary>
        /// 是否需要显示领奖页面
        /// </summary>
        public bool NeedPopup {
            get;
            set;
        }

        public override short Type {
            get { return 851; }
        }

        public override string TypeName {
            get { return "GC_CONTINUOUS_LOGIN"; }
        }

        protected override AbstractMacro NewLocal(short type) {
            // Code 1 is the value BonusLocal.MacroType returns, so it produces a fresh BonusLocal.
            // Any other code throws ArgumentException.
            short __identity32 = type;
            if ((__identity32 == 1)) {
                return new GcContinuousLogin.BonusLocal();
            }
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // The table uses a 16-bit count, unlike the 32-bit counts of the array fields in this
            // namespace. A null table sends -1.
            if ((BonusMap == null)) {
                MessageUtil.WriteInt16(buffer, ((System.Int16)(-1)));
            }
            else {
                // The cast keeps only the low 16 bits, so the table must stay at or below 32767
                // entries for the count to arrive non-negative.
                MessageUtil.WriteInt16(buffer, ((System.Int16)(BonusMap.Count)));
                // Entries go out in the dictionary's enumeration order, key first and then value.
                // The reader rebuilds by key, so the order does not affect the result.
                foreach (System.Collections.Generic.KeyValuePair<int, GcContinuousLogin.BonusLocal> entry in BonusMap) {
                    MessageUtil.WriteInt32(buffer, entry.Key);
                    // The value is written with WriteLocal, not WriteMacro, matching the ReadLocal
                    // call in ReadImpl.
                    WriteLocal(buffer, entry.Value);
                }
            }
            MessageUtil.WriteInt32(buffer, CurrentDay);
            MessageUtil.WriteBool(buffer, Claimed);
            MessageUtil.WriteBool(buffer, NeedPopup);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            short tmpSize32 = MessageUtil.ReadInt16(buffer);
            // A negative count leaves BonusMap unchanged. Otherwise a new dictionary replaces it,
            // even for a count of 0.
            if ((tmpSize32 >= 0)) {
                BonusMap = new System.Collections.Generic.Dictionary<int, GcContinuousLogin.BonusLocal>();
                for (int i33 = 0; (i33 < tmpSize32); i33 = (i33 + 1)) {
                    // The key is read before its value. Indexer assignment overwrites, so a
                    // repeated key keeps the later value and the map ends up smaller: a count of 3
                    // with keys 1, 2, 1 yields two entries.
                    BonusMap[MessageUtil.ReadInt32(buffer)] = ((GcContinuousLogin.BonusLocal)(ReadLocal(buffer)));
                }
            }
            // The scalars follow the table in the same order WriteImpl sent them.
            CurrentDay = MessageUtil.ReadInt32(buffer);
            Claimed = MessageUtil.ReadBool(buffer);
            NeedPopup = MessageUtil.ReadBool(buffer);
        }

        public override bool Equals(object obj) {
            GcContinuousLogin __o = (obj as GcContinuousLogin);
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
            __sb.Append("GcContinuousLogin [");
            __sb.Append("BonusMap = ");
            __sb.Append(BonusMap);
            __sb.Append(", ");
            __sb.Append("CurrentDay = ");
            __sb.Append(CurrentDay);
            __sb.Append(", ");
            __sb.Append("Claimed = ");
            __sb.Append(Claimed);
            __sb.Append(", ");
            __sb.Append("NeedPopup = ");
            __sb.Append(NeedPopup);
            __sb.Append("]");
            return __sb.ToString();
        }

        /// <summary>
        /// 连登奖励
        /// </summary>
        public class BonusLocal : AbstractMacro {

            public BonusLocal() {
            }

            public BonusLocal(int CommonCrystal, int VipCrystal) {
                this.CommonCrystal = CommonCrystal;
                this.VipCrystal = VipCrystal;
            }

            /// <summary>
            /// 普碎片
            /// </summary>
            public int CommonCrystal {
                get;
                set;
            }

            /// <summary>
            /// vip碎片
            /// </summary>
            public int VipCrystal {
                get;
                set;
            }

            /// <summary>
            /// Returns 1, the code that NewLocal in GcContinuousLogin turns back into a BonusLocal.
            /// </summary>
            public override short MacroType {
                get { return 1; }
            }

            /// <summary>
            /// BonusLocal has no nested locals, so any code throws ArgumentException.
            /// </summary>
            protected override AbstractMacro NewLocal(short type) {
                throw new System.ArgumentException("local " + type + "\'s class does not exist");
            }

            public override void WriteImpl(Rudp.RudpBuffer buffer) {
                // CommonCrystal precedes VipCrystal, and ReadImpl reads them in that order.
                MessageUtil.WriteInt32(buffer, CommonCrystal);
                MessageUtil.WriteInt32(buffer, VipCrystal);
            }

            public override void ReadImpl(Rudp.RudpBuffer buffer) {
                CommonCrystal = MessageUtil.ReadInt32(buffer);
                VipCrystal = MessageUtil.ReadInt32(buffer);
            }

            public override bool Equals(object obj) {
                // A null argument or a different type yields null from the as-cast and a false
                // result.
                GcContinuousLogin.BonusLocal __o = (obj as GcContinuousLogin.BonusLocal);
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
                __sb.Append("BonusLocal [");
                __sb.Append("CommonCrystal = ");
                __sb.Append(CommonCrystal);
                __sb.Append(", ");
                __sb.Append("VipCrystal = ");
                __sb.Append(VipCrystal);
                __sb.Append("]");
                return __sb.ToString();
            }
        }
    }
}
