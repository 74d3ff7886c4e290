/*
 * Carries a player id, a type id and an order id as the network message with code 425 and name
 * CG_NEAR_ME_CHECK_IAP. WriteImpl puts them into the Rudp buffer as an Int64 followed by two
 * strings, and ReadImpl reads them back in the same sequence. Because both trailing fields are
 * strings, swapping them on one side would still parse but would exchange their values silently.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgNearMeCheckIap : AbstractNetMessage
	{
	    /// <summary>
	    /// Fields start at their defaults (0 and two nulls) until ReadImpl or the setters assign
	    /// them.
	    /// </summary>
	    public CgNearMeCheckIap()
	    {
	    }
	    
	    public CgNearMeCheckIap(long PlayerId, string TypeId, string OrderId)
	    {
			this.PlayerId = PlayerId;
			this.TypeId = TypeId;
			this.OrderId = OrderId;
	    }
	    
	    public long PlayerId
	    {
	        get;
	        set;
	    }
	    
	    public string TypeId
	    {
	        get;
	        set;
	    }
	    
	    public string OrderId
	    {
	        get;
	        set;
	    }
	    
	    public override short Type
	    {
	        get
	        {
	            return 425;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_NEAR_ME_CHECK_IAP";
	        }
	    }
	
	    /// <summary>
	    /// No macro field exists here, so any type passed in ends in an ArgumentException.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// The wire order is PlayerId, then TypeId, then OrderId, and ReadImpl depends on exactly
	    /// this order.
	    /// </summary>
	    public override void WriteImpl(Rudp.RudpBuffer buffer)
	    {
	        MessageUtil.WriteInt64(buffer, PlayerId);
	        MessageUtil.WriteString(buffer, TypeId);
	        MessageUtil.WriteString(buffer, OrderId);
	    }
	
	    public override void ReadImpl(Rudp.RudpBuffer buffer)
	    {
			PlayerId = MessageUtil.ReadInt64(buffer);
			TypeId = MessageUtil.ReadString(buffer);
			OrderId = MessageUtil.ReadString(buffer);
	    }
	
		public override bool Equals(Object obj)
		{
			// Returns false at once for null or for any object of another type, since the as-cast
			// gives null.
			CgNearMeCheckIap other = obj as CgNearMeCheckIap;
	
			if (other == null)
				return false;
	
			return new EqualsBuilder()
					.IsEquals;
		}
	
		public override int GetHashCode()
		{
			return new HashCodeBuilder ()
				.HashCode;
		}
	
		public override String ToString()
		{
			return new System.Text.StringBuilder ()
				.Append ("CgNearMeCheckIap [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append (", ")
				.Append ("TypeId = ")
				.Append (TypeId)
				.Append (", ")
				.Append ("OrderId = ")
				.Append (OrderId)
				.Append ("]")
				.ToString ();
		}
	
	}
}
