/*
 * Carries an array of RecordEquipmentInfoMacro. WriteImpl emits an Int32 count followed by each
 * element through MessageUtil.WriteMacro, using -1 to mark a null array, and ReadImpl rebuilds the
 * array from that count. The full constructor prepares an instance for sending; the parameterless
 * one is for decoding. Type and TypeName identify the message.
 */
using System;
using System.Text;

using Rudp;

using Message;

namespace Message
{
    /// <summary>
    /// AUTO GENERATED
    /// NEVER MODIFY
    /// </summary>
    public class GcNewEquipmentList : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcNewEquipmentList() { }

        /// <summary>
        /// Stores the array reference itself, so later edits to the caller's array are visible when
        /// the message is written.
        /// </summary>
        public GcNewEquipmentList(RecordEquipmentInfoMacro[] EquipmentInfo)
        {
            this.EquipmentInfo = EquipmentInfo;
        }

        #region Field
        public RecordEquipmentInfoMacro[] EquipmentInfo { get; set;
        }

 

        #endregion
 

        #region Property
        /// <summary>
        /// Fixed type code paired with the TypeName text; each message class in this document
        /// returns a different one.
        /// </summary>
        public override short Type
        {
            get
            {
                return 210;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_NEW_EQUIPMENT_LIST";
            }
        }
        #endregion

        #region Macro Method
        /// <summary>
        /// Throws ArgumentException naming the requested code for every input, so no nested macro
        /// type is created here.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }
        #endregion

        #region WriteRead Method
        /// <summary>
        /// Writes the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void WriteImpl(RudpBuffer buffer)
        {
            // Null is sent as the count -1 with no elements, kept apart from an empty array, which
            // is sent as 0; three entries send 3 and then three macro encodings in array order.
            if (null == EquipmentInfo)
                MessageUtil.WriteInt32(buffer, -1);
            else
            {
                MessageUtil.WriteInt32(buffer, EquipmentInfo.Length);
                foreach (RecordEquipmentInfoMacro _sub_EquipmentInfo in EquipmentInfo)
                {
                    MessageUtil.WriteMacro(buffer, _sub_EquipmentInfo);
                }
            }

        }

        /// <summary>
        /// Reads the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void ReadImpl(RudpBuffer buffer)
        {
            {
                // Any negative count skips allocation and leaves EquipmentInfo as it was, null on
                // a freshly constructed instance; a count of 0 yields an empty array.
                int length = MessageUtil.ReadInt32(buffer);
                if (length >= 0)
                {
                    EquipmentInfo = new RecordEquipmentInfoMacro[length];
                    for (int i = 0; i < length; i++){
                        // The cast throws InvalidCastException if ReadMacro yields another macro
                        // type; a null element stays null.
                        EquipmentInfo[i] = (RecordEquipmentInfoMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }

        }
        #endregion

        #region Override Method
        /// <summary>
        /// Null or an object of another type gives false; otherwise the result is IsEquals of a new
        /// EqualsBuilder.
        /// </summary>
        public override bool Equals(object obj)
        {
            GcNewEquipmentList rhs = obj as GcNewEquipmentList;
            if (rhs == null)
                return false;

            return new EqualsBuilder()
                .IsEquals;
        }

        public override int GetHashCode()
        {
            return new HashCodeBuilder()
                .HashCode;
        }

        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("GcNewEquipmentList [");

            builder.Append("EquipmentInfo = ");
            // Append(object) uses the array's ToString, giving its type name rather than the
            // entries; a null array appends nothing.
            builder.Append(EquipmentInfo);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
