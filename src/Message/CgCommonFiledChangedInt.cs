/*
 * Network message with code 117 that carries an int value together with a player id, a record type
 * byte, a short field id and an int uid. WriteImpl writes PlayerId, RecordType, FieldId, Uid and
 * Value in that order, using WriteInt64, WriteByte, WriteInt16, WriteInt32 and WriteInt32.
 * ReadImpl reads them back with the matching calls in the same order. The layout matches
 * CgCommonFiledChangedByte except for the width of Value.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgCommonFiledChangedInt : AbstractNetMessage
    {
        public CgCommonFiledChangedInt()
        {
        }
        
        public CgCommonFiledChangedInt(long PlayerId,byte RecordType,short FieldId,int Uid,int Value)
        {
            
            this.PlayerId = PlayerId;
            this.RecordType = RecordType;
            this.FieldId = FieldId;
            this.Uid = Uid;
            this.Value = Value;
        }

        
        public long PlayerId { get; set; } 
        public byte RecordType { get; set; } 
        /// <summary>
        /// A short sent with WriteInt16, so it holds values from -32768 to 32767.
        /// </summary>
        public short FieldId { get; set; } 
        public int Uid { get; set; } 
        /// <summary>
        /// An int, so values beyond the 0 to 255 byte range fit here, for example 70000.
        /// </summary>
        public int Value { get; set; } 

        public override short Type
        {
            get
            {
                return 117;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_COMMON_FILED_CHANGED_INT";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // This message declares no nested macro types, so any call throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteByte(buffer, RecordType);
            // FieldId follows RecordType. Exchanging these two writes without exchanging the reads
            // would decode different widths at each position.
            MessageUtil.WriteInt16(buffer, FieldId);
            MessageUtil.WriteInt32(buffer, Uid);
            // Uid and Value are both written with WriteInt32 and sit side by side. Swapping them
            // in only one method still decodes, but assigns each value to the other property.
            MessageUtil.WriteInt32(buffer, Value);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            RecordType = MessageUtil.ReadByte(buffer);
            FieldId = MessageUtil.ReadInt16(buffer);
            Uid = MessageUtil.ReadInt32(buffer);
            // Read last, after Uid, mirroring WriteImpl.
            Value = MessageUtil.ReadInt32(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgCommonFiledChangedInt o = obj as CgCommonFiledChangedInt;
            // A null argument or an object of another class gives false.
            if (o == null)
            {
                return false;
            }
            bool eq = new EqualsBuilder().IsEquals;
            return eq;
        }
        public override int GetHashCode()
        {
            return new HashCodeBuilder().
                HashCode;
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Values 1, 2, 3, 4, 70000 render as "CgCommonFiledChangedInt [PlayerId = 1,
            // RecordType = 2, FieldId = 3, Uid = 4, Value = 70000]".
            sb.Append("CgCommonFiledChangedInt [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("RecordType = ");
            sb.Append(RecordType);
            sb.Append(", ");
            sb.Append("FieldId = ");
            sb.Append(FieldId);
            sb.Append(", ");
            sb.Append("Uid = ");
            sb.Append(Uid);
            sb.Append(", ");
            sb.Append("Value = ");
            sb.Append(Value);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
