/*
 * Network message 306 that carries a player id, a target player id and a map from int keys to int
 * values. WriteImpl writes the two ids, then the map as a 16-bit count followed by key/value
 * pairs. ReadImpl rebuilds a new Dictionary from the same layout. A count of -1 stands for a null
 * map.
 */
using System;
using Message;
using System.Collections.Generic;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgDonate : AbstractNetMessage
    {
        /// <summary>
        /// Leaves both ids at 0 and the map null until assigned or read.
        /// </summary>
        public CgDonate(){
        }

        ///<summary>
        ///构造函数
        ///@param playerId
        ///@param targetPlayerId
        ///@param troopTypeList
        ///</summary>
        public CgDonate(long PlayerId, long TargetPlayerId, Dictionary<int, int> TroopTypeList)
        {
            // The dictionary is kept by reference, so entries the caller adds later are sent too.
            this.PlayerId = PlayerId;
            this.TargetPlayerId = TargetPlayerId;
            this.TroopTypeList = TroopTypeList;
        }

        public long PlayerId { get; set; }

        public long TargetPlayerId { get; set; }

        /// <summary>
        /// Keys and values both travel as ints, and entries are written in the dictionary's
        /// enumeration order.
        /// </summary>
        public Dictionary<int, int> TroopTypeList { get; set; }

        /// <summary>
        /// 消息类型
        ///   306 CG_DONATE
        /// </summary>
        public override short Type {
            get {
                return 306;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_DONATE
        /// </summary>
        public override string TypeName {
            get {
                return "CG_DONATE";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt64(buffer, TargetPlayerId);
            if (TroopTypeList == null) {
                // -1 in the 16-bit count marks a null map; an empty map is written as 0 with no
                // pairs after it.
                MessageUtil.WriteInt16(buffer, -1);   
            } else {
                // The count is cast to short, so only maps with up to 32767 entries keep their
                // true count in the buffer.
                MessageUtil.WriteInt16(buffer, (short)TroopTypeList.Count);
                foreach (var _kv in TroopTypeList) {
                    // Each entry is written key first, then value; for example, {101: 5, 102: 3}
                    // becomes count 2, then 101, 5, 102, 3.
                    MessageUtil.WriteInt32(buffer, _kv.Key);
                    MessageUtil.WriteInt32(buffer, _kv.Value);
                }
            }
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            PlayerId = MessageUtil.ReadInt64(buffer);
            TargetPlayerId = MessageUtil.ReadInt64(buffer);
            short _len2 = MessageUtil.ReadInt16(buffer);
            // A negative count skips the map and leaves the property as it was; otherwise a fresh
            // Dictionary replaces any earlier one.
            if (_len2 >= 0) {
                TroopTypeList = new Dictionary<int, int>();
                for (int _l1 = 0; _l1 < _len2; _l1++) {
                    // C# evaluates the indexer argument before the right-hand side, so the key is
                    // read first and the value second, matching WriteImpl; a repeated key keeps
                    // the later value instead of throwing.
                    TroopTypeList[MessageUtil.ReadInt32(buffer)] = MessageUtil.ReadInt32(buffer);
                }
            }
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgDonate value = obj as CgDonate;
            // A null argument, or an object of another class, compares unequal.
            if (value == null) {
                return false;
            }
            bool result = new EqualsBuilder()
                .IsEquals;
            return result;
        }

        public override int GetHashCode()
        {
            int result = new HashCodeBuilder()
                .HashCode;
            return result;
        }

        /// <summary>
        /// 重载tostring打印
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CgDonate [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("TargetPlayerId = ");
            sb.Append(TargetPlayerId);
            sb.Append(", ");
            sb.Append("TroopTypeList = ");
            // Appending the dictionary uses its own ToString, which prints the type name rather
            // than the entries; a null map appends nothing.
            sb.Append(TroopTypeList);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
