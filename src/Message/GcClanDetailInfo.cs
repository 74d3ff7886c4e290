/*
 * Holds a clan detail reply (a flag, one clan macro and the member macros) and moves it to and
 * from an Rudp.RudpBuffer. WriteImpl emits the flag, the clan macro, a 32-bit member count and
 * then each member. ReadImpl consumes the same sequence, so the two methods must change together.
 * A null member array is sent as count -1.
 */
namespace Message {
    
    
    public class GcClanDetailInfo : AbstractNetMessage {

        public GcClanDetailInfo() {
        }

        /// <summary>
        /// Stores the given references as they are. The array is not copied, so later changes by
        /// the caller show up when the message is written.
        /// </summary>
        public GcClanDetailInfo(bool Result, ClanInfoMacro ClanInfo, PlayerInfoMacro[] PlayerList) {
            this.Result = Result;
            this.ClanInfo = ClanInfo;
            this.PlayerList = PlayerList;
        }

        /// <summary>
        /// 是否有该军团
        /// </summary>
        public bool Result {
            get;
            set;
        }

        /// <summary>
        /// 军团信息
        /// </summary>
        public ClanInfoMacro ClanInfo {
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
            get { return 328; }
        }
        
        public override string TypeName {
            get { return "GC_CLAN_DETAIL_INFO"; }
        }
        
        /// <summary>
        /// No local types belong to this message, so every code throws ArgumentException naming
        /// that code.
        /// </summary>
        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "\'s class does not exist");
        }
        
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            MessageUtil.WriteBool(buffer, Result);
            MessageUtil.WriteMacro(buffer, ClanInfo);
            // Null and empty stay distinct on the wire: null writes -1 with no elements, and an
            // empty array writes 0.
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
            Result = MessageUtil.ReadBool(buffer);
            // The cast assumes the next macro in the buffer is a ClanInfoMacro; any other macro
            // type raises InvalidCastException.
            ClanInfo = ((ClanInfoMacro)(MessageUtil.ReadMacro(buffer)));
            int tmpSize3 = MessageUtil.ReadInt32(buffer);
            // A negative count skips allocation, leaving PlayerList as it was (null on a fresh
            // instance). A count of 3 allocates three slots and reads three macros in order.
            if ((tmpSize3 >= 0)) {
                PlayerList = new PlayerInfoMacro[tmpSize3];
                for (int i4 = 0; (i4 < tmpSize3); i4 = (i4 + 1)) {
                    PlayerList[i4] = ((PlayerInfoMacro)(MessageUtil.ReadMacro(buffer)));
                }
            }
        }
        
        public override bool Equals(object obj) {
            // The as-cast yields null for a null argument or any other type, and both cases return
            // false.
            GcClanDetailInfo __o = (obj as GcClanDetailInfo);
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
            __sb.Append("GcClanDetailInfo [");
            __sb.Append("Result = ");
            __sb.Append(Result);
            __sb.Append(", ");
            __sb.Append("ClanInfo = ");
            __sb.Append(ClanInfo);
            __sb.Append(", ");
            __sb.Append("PlayerList = ");
            __sb.Append(PlayerList);
            __sb.Append("]");
            return __sb.ToString();
        }
    }
}
