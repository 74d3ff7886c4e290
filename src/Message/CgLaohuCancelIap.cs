/*
 * Moves a player id and an order id as message code 417, written and read in the order PlayerId
 * then OrderId through the MessageUtil helpers. No field names go into the buffer, so ReadImpl
 * matches values to properties only by their position.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgLaohuCancelIap : AbstractNetMessage
    {       
        public CgLaohuCancelIap()
        {           
        }
        public CgLaohuCancelIap(long PlayerId, string OrderId)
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
                // This is the code that identifies the message; TypeName returns
                // "CG_LAOHU_CANCEL_IAP" as its text form.
                return 417;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_LAOHU_CANCEL_IAP";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, PlayerId);
                        
            MessageUtil.WriteString(buffer, OrderId);            
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			// Reading must start here because PlayerId was written first; reading the string first
			// would take its value from the id's bytes.
			PlayerId = MessageUtil.ReadInt64(buffer);
			         
			OrderId = MessageUtil.ReadString(buffer);			
        }

        public override bool Equals(System.Object obj)
        {
            // The as cast yields null for a null argument or for a different class, and that case
            // returns false at once.
            CgLaohuCancelIap other = obj as CgLaohuCancelIap;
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
            
            str.Append("CgLaohuCancelIap [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append(", ");

            str.Append("OrderId = ");

            // A null OrderId appends nothing, giving for example "CgLaohuCancelIap [PlayerId = 3,
            // OrderId = ]".
            str.Append(OrderId);

            str.Append("]");

			return str.ToString();
        }
    }
}
