/*
 * Sends the member records that changed as a 32-bit count followed by each PlayerInfoMacro, and
 * reads them back in the same order. A null array travels as -1 and is left unset on read.
 */
namespace Message {

    public class GcClanMemberInfoUpdated : AbstractNetMessage {

        public GcClanMemberInfoUpdated() {
        }

        /// <summary>
        /// The array reference is stored directly, not copied.
        /// </summary>
        public GcClanMemberInfoUpdated(PlayerInfoMacro[] PlayerList) {
            this.PlayerList = PlayerList;
        }

        /// <summary>
        /// 变化的军团成员
        /// </summary>
        public PlayerInfoMacro[] PlayerList {
            get;
            set;
        }

        public override short Type {
            get { return 321; }
        }

        public override string TypeName {
            get { return "GC_CLAN_MEMBER_INFO_UPDATED"; }
        }

        /// <summary>
        /// No local types exist for this message, so any code throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // Null writes -1 with no elements following, while an empty array writes 0, so the
            // reader can tell the two apart.
            if ((PlayerList == null)) {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else {
                MessageUtil.WriteInt32(buffer, PlayerList.Length);
                foreach (PlayerInfoMacro e in PlayerList) {
                    MessageUtil.WriteMacro(buffer, e);
                }
            }
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            int tmpSize1 = MessageUtil.ReadInt32(buffer);
            // A negative count skips allocation and leaves PlayerList untouched. For a count of 2
            // the loop reads exactly two macros, each cast to PlayerInfoMacro.
            if ((tmpSize1 >= 0)) {
                PlayerList = new PlayerInfoMacro[tmpSize1];
                for (int i2 = 0; (i2 < tmpSize1); i2 = (i2 + 1)) {
                    PlayerList[i2] = ((PlayerInfoMacro)(MessageUtil.ReadMacro(buffer)));
                }
            }
        }

        public override bool Equals(object obj) {
            // A null argument or an object of another type makes the as-cast yield null, returning
            // false.
            GcClanMemberInfoUpdated __o = (obj as GcClanMemberInfoUpdated);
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
            __sb.Append("GcClanMemberInfoUpdated [");
            __sb.Append("PlayerList = ");
            __sb.Append(PlayerList);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
