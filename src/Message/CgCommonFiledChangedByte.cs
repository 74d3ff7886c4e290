/*
 * Network message with code 119 that carries one byte value together with a player id, a record
 * type byte, a short field id and an int uid. WriteImpl writes PlayerId, RecordType, FieldId, Uid
 * and Value in that order, using WriteInt64, WriteByte, WriteInt16, WriteInt32 and WriteByte.
 * ReadImpl must use the matching reads in the same order. CgCommonFiledChangedInt, next in this
 * document, has the same layout except that Value goes through WriteInt32.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgCommonFiledChangedByte : AbstractNetMessage
    {
        public CgCommonFiledChangedByte()
        {
        }
        
        public CgCommonFiledChangedByte(long PlayerId,byte RecordType,short FieldId,int Uid,byte Value)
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
        /// A byte, so only 0 to 255 fits. Larger values need the int variant of this message.
        /// </summary>
        public byte Value { get; set; } 

        public override short Type
        {
            get
            {
                return 119;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_COMMON_FILED_CHANGED_BYTE";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // No nested macro types exist for this message, so every call throws.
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
            // Value is written last with WriteByte, matching the final ReadByte in ReadImpl.
            MessageUtil.WriteByte(buffer, Value);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            RecordType = MessageUtil.ReadByte(buffer);
            FieldId = MessageUtil.ReadInt16(buffer);
            Uid = MessageUtil.ReadInt32(buffer);
            // Read last, after Uid, mirroring WriteImpl.
            Value = MessageUtil.ReadByte(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgCommonFiledChangedByte o = obj as CgCommonFiledChangedByte;
            // A null argument or a different class fails the as-cast and compares unequal.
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
            // Values 1, 2, 3, 4, 5 render as "CgCommonFiledChangedByte [PlayerId = 1, RecordType =
            // 2, FieldId = 3, Uid = 4, Value = 5]".
            sb.Append("CgCommonFiledChangedByte [");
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
