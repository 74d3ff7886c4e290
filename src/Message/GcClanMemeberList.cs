/*
 * Carries a member list plus a flag, written as the flag, a 32-bit count and each PlayerInfoMacro,
 * and read back in that order. The flag must come before the count on both sides; swapping the
 * order in one method alone would make the reader take the flag as part of the count. Null lists
 * travel as -1.
 */
namespace Message {
    
    
    /// <summary>
    /// 军团成员列表
    /// </summary>
    public class GcClanMemeberList : AbstractNetMessage {

        public GcClanMemeberList() {
        }

        /// <summary>
        /// Stores both arguments as given; the array reference is shared with the caller.
        /// </summary>
        public GcClanMemeberList(bool IsSelf, PlayerInfoMacro[] PlayerList) {
            this.IsSelf = IsSelf;
            this.PlayerList = PlayerList;
        }

        /// <summary>
        /// 是否自己
        /// </summary>
        public bool IsSelf {
            get;
            set;
        }

        /// <summary>
        /// 军团成员
        /// </summary>
        public PlayerInfoMacro[] PlayerList {
            get;
            set;
        }

        public override short Type {
            get { return 314; }
        }
        
        public override string TypeName {
            get { return "GC_CLAN_MEMEBER_LIST"; }
        }
        
        /// <summary>
        /// This message defines no local types, so any code throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }
        
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            // IsSelf goes first, and ReadImpl reads it before the count.
            MessageUtil.WriteBool(buffer, IsSelf);
            // Null writes -1 and empty writes 0, keeping the two distinct on the wire.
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
            IsSelf = MessageUtil.ReadBool(buffer);
            int tmpSize2 = MessageUtil.ReadInt32(buffer);
            // Only a count of 0 or more allocates; on -1, PlayerList keeps its earlier value (null
            // on a fresh instance). A count of 4 reads four macros, each cast to PlayerInfoMacro.
            if ((tmpSize2 >= 0)) {
                PlayerList = new PlayerInfoMacro[tmpSize2];
                for (int i3 = 0; (i3 < tmpSize2); i3 = (i3 + 1)) {
                    PlayerList[i3] = ((PlayerInfoMacro)(MessageUtil.ReadMacro(buffer)));
                }
            }
        }
        
        public override bool Equals(object obj) {
            GcClanMemeberList __o = (obj as GcClanMemeberList);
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
            __sb.Append("GcClanMemeberList [");
            __sb.Append("IsSelf = ");
            __sb.Append(IsSelf);
            __sb.Append(", ");
            __sb.Append("PlayerList = ");
            __sb.Append(PlayerList);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
