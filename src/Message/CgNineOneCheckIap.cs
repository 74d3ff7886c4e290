/*
 * Wraps a player id, a type id and an order id in the message with code 409 and name
 * CG_NINE_ONE_CHECK_IAP. WriteImpl serializes the Int64 and then the two strings into the Rudp
 * buffer, and ReadImpl restores them in the identical order. Adding or reordering a field means
 * editing both methods, the constructor and ToString together.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgNineOneCheckIap : AbstractNetMessage
	{
	    /// <summary>
	    /// Default state is PlayerId 0 with TypeId and OrderId null, which is what ReadImpl starts
	    /// from.
	    /// </summary>
	    public CgNineOneCheckIap()
	    {
	    }
	    
	    public CgNineOneCheckIap(long PlayerId, string TypeId, string OrderId)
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
	            return 409;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_NINE_ONE_CHECK_IAP";
	        }
	    }
	
	    /// <summary>
	    /// Any type code throws ArgumentException, because no field of this message is a macro.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// The layout is Int64, string, string; TypeId must precede OrderId to match ReadImpl.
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
			// The as-cast turns null or a foreign type into null, which makes the method return
			// false.
			CgNineOneCheckIap other = obj as CgNineOneCheckIap;
	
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
				.Append ("CgNineOneCheckIap [")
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
