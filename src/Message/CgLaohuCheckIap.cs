/*
 * Serializes a player id plus TypeId and OrderId strings as message code 415. WriteImpl emits
 * PlayerId, TypeId and OrderId in that order, and ReadImpl assigns them in the same order,
 * overwriting whatever the properties held before.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgLaohuCheckIap : AbstractNetMessage
    {       
        public CgLaohuCheckIap()
        {           
        }
        /// <summary>
        /// Stores the three values as given. Null strings are kept and are passed on to
        /// MessageUtil.WriteString when the message is written.
        /// </summary>
        public CgLaohuCheckIap(long PlayerId, string TypeId, string OrderId)
        {    
            this.PlayerId = PlayerId;           
            this.TypeId = TypeId;           
            this.OrderId = OrderId;
        }
        
        //Getter&Setters
        public long PlayerId { get; set; }
        
        public string TypeId { get; set; }
        
        public string OrderId { get; set; }
        
        public override short Type
        {
            get
            {
                return 415;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_LAOHU_CHECK_IAP";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			// Fails with an ArgumentException for every type number, since this message has no
			// nested macro types to create.
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, PlayerId);
                        
            MessageUtil.WriteString(buffer, TypeId);
                        
            MessageUtil.WriteString(buffer, OrderId);            
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			PlayerId = MessageUtil.ReadInt64(buffer);
			         
			// TypeId is read before OrderId because WriteImpl wrote it first. Both are strings, so
			// a mismatch here would not throw but would swap the two values.
			TypeId = MessageUtil.ReadString(buffer);
			         
			OrderId = MessageUtil.ReadString(buffer);			
        }

        public override bool Equals(System.Object obj)
        {
            CgLaohuCheckIap other = obj as CgLaohuCheckIap;
            if (other == null)
                return false;

            EqualsBuilder builder = new EqualsBuilder();
            return builder.IsEquals;
        }

        public override int GetHashCode()
        {
            HashCodeBuilder builder = new HashCodeBuilder();
            return builder.HashCode;
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            
            // Builds text such as "CgLaohuCheckIap [PlayerId = 9, TypeId = x, OrderId = y]".
            str.Append("CgLaohuCheckIap [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append(", ");

            str.Append("TypeId = ");

            str.Append(TypeId);

            str.Append(", ");

            str.Append("OrderId = ");

            str.Append(OrderId);

            str.Append("]");

			return str.ToString();
        }
    }
}
