/*
 * Carries a player's choice about items that have not been handled yet, as network message 1104: a
 * player id, an array of item macros and a one-byte operation code. WriteImpl writes the fields in
 * a fixed order: the player id, then the array's length, then each macro, then the operation byte.
 * ReadImpl reads them back in that same order. The buffer holds no field markers, so a change to
 * one method must be made to the other at the same position. A length of -1 stands for a null
 * array.
 */
using System;
using Message;

namespace Message
{
    ///<summary>
    /// @auto
    ///</summary>
    public class CgDealWithNewItem : AbstractNetMessage
    {
        /// <summary>
        /// Leaves PlayerId and OperationType at 0 and UntreateditemList null until they are
        /// assigned or filled by ReadImpl.
        /// </summary>
        public CgDealWithNewItem(){
        }

        ///<summary>
        ///构造函数
        ///@param playerId
        ///@param UntreateditemList
        /// UntreateditemList[1]
        ///记录改变的未处理物品
        ///@param OperationType
        /// 0 保留
        /// 1 丢弃
        ///</summary>
        public CgDealWithNewItem(long PlayerId, UntreatedItemListMacro[] UntreateditemList, byte OperationType)
        {
            // The array is kept by reference, not copied, so later changes to the caller's array
            // appear in what WriteImpl sends.
            this.PlayerId = PlayerId;
            this.UntreateditemList = UntreateditemList;
            this.OperationType = OperationType;
        }

        /// <summary>
        /// 玩家ID
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// UntreateditemList[1]
        ///记录改变的未处理物品
        /// </summary>
        public UntreatedItemListMacro[] UntreateditemList { get; set; }

        /// <summary>
        /// 0 保留
        /// 1 丢弃
        /// </summary>
        public byte OperationType { get; set; }

        /// <summary>
        /// 消息类型
        ///   1104 CG_DEAL_WITH_NEW_ITEM
        /// </summary>
        public override short Type {
            get {
                // Fixed code returned alongside TypeName; WriteImpl and ReadImpl write no type
                // value of their own.
                return 1104;
            }
        }

        /// <summary>
        /// 消息类名
        ///   CG_DEAL_WITH_NEW_ITEM
        /// </summary>
        public override string TypeName {
            get {
                return "CG_DEAL_WITH_NEW_ITEM";
            }
        }

        protected override AbstractMacro NewLocal(short type) {
            // This message has no local macro types, so every call fails; for example, type 7
            // raises an ArgumentException reading "local 7's class does not exist".
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// 写消息对象到byte数组
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer) {
            MessageUtil.WriteInt64(buffer, PlayerId);
            // A null array is written as length -1, so a reader can tell it apart from an empty
            // array, which is written as 0 and followed by no items.
            if (UntreateditemList == null) {
                MessageUtil.WriteInt32(buffer, -1);   
            } else {
                MessageUtil.WriteInt32(buffer, UntreateditemList.Length);
                // Each element goes through WriteMacro in array order; for example, two items give
                // the length 2, then two macro encodings, then the operation byte.
                foreach (var _item in UntreateditemList) {
                    MessageUtil.WriteMacro(buffer, _item);
                }
            }
            MessageUtil.WriteByte(buffer, OperationType);
        }

        /// <summary>
        /// 把byte数组解析成消息对象
        /// </summary>
        public override void ReadImpl(Rudp.RudpBuffer buffer) {
            PlayerId = MessageUtil.ReadInt64(buffer);
            int len2 = MessageUtil.ReadInt32(buffer);
            // A new array is built only for a length of zero or more; for -1 the property keeps
            // its current value, which is null on a fresh instance.
            if (len2 >= 0) {
                System.Collections.Generic.List<UntreatedItemListMacro> _list = new System.Collections.Generic.List<UntreatedItemListMacro>();
                for (int _l1 = 0; _l1 < len2; _l1++) {
                    // The cast expects every macro read here to be an UntreatedItemListMacro; any
                    // other macro type makes the cast throw InvalidCastException.
                    _list.Add((UntreatedItemListMacro)MessageUtil.ReadMacro(buffer));
                }
                UntreateditemList = _list.ToArray();
            }
            // Read last because WriteImpl writes the operation byte after the whole list.
            OperationType = MessageUtil.ReadByte(buffer);
        }

        /// <summary>
        /// 判断value对象和本对象是否相等
        /// </summary>
        public override bool Equals(object obj)
        {
            CgDealWithNewItem value = obj as CgDealWithNewItem;
            // A null argument, or an object of another class, always compares unequal.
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
            sb.Append("CgDealWithNewItem [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("UntreateditemList = ");
            // Appending an array uses the array's own ToString, which prints its type name rather
            // than its items; a null array appends nothing.
            sb.Append(UntreateditemList);
            sb.Append(", ");
            sb.Append("OperationType = ");
            sb.Append(OperationType);
            sb.Append("]");
            return sb.ToString();
        }

    }
}
