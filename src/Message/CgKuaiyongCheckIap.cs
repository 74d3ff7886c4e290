/*
 * Packs a player id and two strings, TypeId and OrderId, into message code 437. WriteImpl and
 * ReadImpl handle them in the sequence PlayerId, TypeId, OrderId. The parameterless constructor
 * leaves PlayerId at 0 and both strings null until ReadImpl or the setters fill them.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgKuaiyongCheckIap : AbstractNetMessage
    {       
        public CgKuaiyongCheckIap()
        {           
        }
        public CgKuaiyongCheckIap(long PlayerId, string TypeId, string OrderId)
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
                return 437;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_KUAIYONG_CHECK_IAP";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			// Any type number passed here ends in an ArgumentException, because this message
			// defines no nested macro types.
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, PlayerId);
                        
            // TypeId and OrderId are both strings, so nothing in the bytes tells them apart.
            // Exchanging these two writes would not fail, but it would swap the two values when
            // ReadImpl reads them back.
            MessageUtil.WriteString(buffer, TypeId);
                        
            MessageUtil.WriteString(buffer, OrderId);            
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			PlayerId = MessageUtil.ReadInt64(buffer);
			         
			TypeId = MessageUtil.ReadString(buffer);
			         
			OrderId = MessageUtil.ReadString(buffer);			
        }

        public override bool Equals(System.Object obj)
        {
            CgKuaiyongCheckIap other = obj as CgKuaiyongCheckIap;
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
            
            // Output has the shape "CgKuaiyongCheckIap [PlayerId = 5, TypeId = a, OrderId = b]",
            // and a null string adds nothing after its "= ".
            str.Append("CgKuaiyongCheckIap [");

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
