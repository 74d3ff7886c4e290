/*
 * Sends a player id and an order id as message code 439. WriteImpl writes PlayerId as a 64-bit
 * integer followed by OrderId as a string, and ReadImpl reads them back in that order.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgKuaiyongCancelIap : AbstractNetMessage
    {       
        public CgKuaiyongCancelIap()
        {           
        }
        public CgKuaiyongCancelIap(long PlayerId, string OrderId)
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
                return 439;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_KUAIYONG_CANCEL_IAP";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, PlayerId);
                        
            // The string follows PlayerId in the buffer, so ReadImpl must consume the 64-bit value
            // first to reach it.
            MessageUtil.WriteString(buffer, OrderId);            
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			PlayerId = MessageUtil.ReadInt64(buffer);
			         
			OrderId = MessageUtil.ReadString(buffer);			
        }

        public override bool Equals(System.Object obj)
        {
            CgKuaiyongCancelIap other = obj as CgKuaiyongCancelIap;
            // Returns false for null or for any object that is not a CgKuaiyongCancelIap; the
            // EqualsBuilder result is used only after that check passes.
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
            
            str.Append("CgKuaiyongCancelIap [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append(", ");

            str.Append("OrderId = ");

            // StringBuilder.Append with a null string adds nothing, so a missing OrderId prints as
            // "OrderId = ]".
            str.Append(OrderId);

            str.Append("]");

			return str.ToString();
        }
    }
}
