/*
 * Holds a batch of RecordSundryMacro entries for one player and serializes them as message 163.
 * WriteImpl writes PlayerId, then the RecordSundry array as an int32 length followed by each
 * element through MessageUtil.WriteMacro. ReadImpl rebuilds the array in the same order.
 */
namespace Message
{

    /// <summary>
    /// 【客户端发送】（163）（CG_ADD_RECORD_SUNDRY）增加记录杂项信息
    /// </summary>
    /// <param name="PlayerId">玩家的id</param>
    /// <param name="RecordSundry">记录信息</param>
    public class CgAddRecordSundry : AbstractNetMessage
    {

        public CgAddRecordSundry()
        {

        }

        /// <summary>
        /// Keeps the caller's array reference, so later changes to that array show up in what
        /// WriteImpl sends.
        /// </summary>
        public CgAddRecordSundry(long PlayerId, RecordSundryMacro[] RecordSundry)
        {
            this.PlayerId = PlayerId;
            this.RecordSundry = RecordSundry;
        }

        #region 成员变量

        /// <summary>
        /// 玩家的id 
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 记录信息 
        /// </summary>
        public RecordSundryMacro[] RecordSundry { get; set; }


        #endregion

        #region 接口属性

        public override short Type
        {
            get
            {
                return 163;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_ADD_RECORD_SUNDRY";
            }
        }

        #endregion

        /// <summary>
        /// Throws ArgumentException for every type code, so this message builds no local macros.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        /// <summary>
        /// PlayerId goes first and is always present; only the array carries a length prefix.
        /// </summary>
        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, this.PlayerId);
            
            // A null array is marked with length -1 and an empty one with 0, so the two stay apart
            // after reading. Null elements go out as the -1 macro marker and come back as null.
            if (this.RecordSundry == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, this.RecordSundry.Length);
                foreach (RecordSundryMacro item in this.RecordSundry)
                {
                    MessageUtil.WriteMacro(buffer, item); 
                }
            }
             

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            this.PlayerId = MessageUtil.ReadInt64(buffer);
             
            int RecordSundryLength = MessageUtil.ReadInt32(buffer);
            // Any negative length leaves RecordSundry as it was. With length 2, the loop reads two
            // macros and casts each to RecordSundryMacro, which throws InvalidCastException if
            // another macro class arrives.
            if (RecordSundryLength >= 0)
            {
                this.RecordSundry = new RecordSundryMacro[RecordSundryLength];
                for (int i=0;i<RecordSundryLength;i++)
                {
                    this.RecordSundry[i] = (RecordSundryMacro)MessageUtil.ReadMacro(buffer);
                }
            }

        }

        public override bool Equals(object obj)
        {
            CgAddRecordSundry other = obj as CgAddRecordSundry;
            if (other == null)
            {
                return false;
            }

            EqualsBuilder _equalsBuilder = new EqualsBuilder();
            return _equalsBuilder.IsEquals;
        }

        public override int GetHashCode()
        {
            HashCodeBuilder _hashCodeBuider = new HashCodeBuilder();
            return _hashCodeBuider.HashCode;
        }

        public override string ToString()
        {
            System.Text.StringBuilder _result = new System.Text.StringBuilder();
            _result.Append("CgAddRecordSundry [");
            _result.Append("PlayerId = ");
            _result.Append(this.PlayerId);
            _result.Append(", ");
            _result.Append("RecordSundry = ");
            _result.Append(this.RecordSundry);
            _result.Append("]");
            return _result.ToString();
        }

    }
}
