/*
 * Sends a player id and an order id as message code 430. WriteImpl writes PlayerId as a 64-bit
 * integer and then OrderId as a string, and ReadImpl reads them back in that same order.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgMmCancelIap : AbstractNetMessage
    {       
        public CgMmCancelIap()
        {           
        }
        /// <summary>
        /// Only stores the values. OrderId may be null here and is passed to
        /// MessageUtil.WriteString as it is.
        /// </summary>
        public CgMmCancelIap(long PlayerId, string OrderId)
        {    
            this.PlayerId = PlayerId;           
            this.OrderId = OrderId;
        }
        
        //Getter&Setters
        public long PlayerId { get; set; }
        
        public string OrderId { get; set; }
        
        public override short Type
        {
            get
            {
                return 430;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_MM_CANCEL_IAP";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			// Any type number leads to an ArgumentException, since this message defines no nested
			// macro types.
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, PlayerId);
                        
            MessageUtil.WriteString(buffer, OrderId);            
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			// PlayerId is read first because WriteImpl put it first; the string follows it in the
			// buffer.
			PlayerId = MessageUtil.ReadInt64(buffer);
			         
			OrderId = MessageUtil.ReadString(buffer);			
        }

        public override bool Equals(System.Object obj)
        {
            CgMmCancelIap other = obj as CgMmCancelIap;
            // Returns false for null or for any object that is not a CgMmCancelIap.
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
            
            // Produces text like "CgMmCancelIap [PlayerId = 6, OrderId = r1]".
            str.Append("CgMmCancelIap [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append(", ");

            str.Append("OrderId = ");

            str.Append(OrderId);

            str.Append("]");

			return str.ToString();
        }
    }
}
