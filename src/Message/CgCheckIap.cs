/*
 * Network message with code 401 carrying a player id, a store type byte, two strings named TypeId
 * and Receipt, and a timestamp. WriteImpl lays these out in declaration order, and ReadImpl
 * consumes them in the same order. Inserting or reordering a field must therefore be done at the
 * same position in both methods. ToString renders all five fields, Receipt included, and Equals
 * returns false for null or other classes.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgCheckIap : AbstractNetMessage
    {
        public CgCheckIap()
        {
        }
        
        public CgCheckIap(long PlayerId,byte StoreType,String TypeId,String Receipt,long Timestamp)
        {
            
            this.PlayerId = PlayerId;
            this.StoreType = StoreType;
            this.TypeId = TypeId;
            this.Receipt = Receipt;
            this.Timestamp = Timestamp;
        }

        
        public long PlayerId { get; set; } 
        /// <summary>
        /// A byte, so values run from 0 to 255, passing through WriteByte and ReadByte.
        /// </summary>
        public byte StoreType { get; set; } 
        public String TypeId { get; set; } 
        public String Receipt { get; set; } 
        public long Timestamp { get; set; } 

        public override short Type
        {
            get
            {
                return 401;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CHECK_IAP";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // No nested macro types exist for this message, so any type code throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteByte(buffer, StoreType);
            MessageUtil.WriteString(buffer, TypeId);
            // Receipt follows TypeId and comes before Timestamp, and ReadImpl relies on that same
            // order.
            MessageUtil.WriteString(buffer, Receipt);
            MessageUtil.WriteInt64(buffer, Timestamp);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            StoreType = MessageUtil.ReadByte(buffer);
            TypeId = MessageUtil.ReadString(buffer);
            Receipt = MessageUtil.ReadString(buffer);
            // Read last, after both strings have been consumed from the buffer.
            Timestamp = MessageUtil.ReadInt64(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgCheckIap o = obj as CgCheckIap;
            // A null argument or a different class gives false.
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
            // Output lists PlayerId, StoreType, TypeId, Receipt and Timestamp in that order. A
            // null string appends nothing after its "Name = " label.
            sb.Append("CgCheckIap [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("StoreType = ");
            sb.Append(StoreType);
            sb.Append(", ");
            sb.Append("TypeId = ");
            sb.Append(TypeId);
            sb.Append(", ");
            // The full Receipt text is copied into the returned string.
            sb.Append("Receipt = ");
            sb.Append(Receipt);
            sb.Append(", ");
            sb.Append("Timestamp = ");
            sb.Append(Timestamp);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
