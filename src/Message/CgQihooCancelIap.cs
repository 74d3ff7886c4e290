/*
 * Packs a player id and an order id into the message with code 420 and name CG_QIHOO_CANCEL_IAP.
 * WriteImpl emits the Int64 first and the string second. ReadImpl consumes them in that order, so
 * the two methods must stay in step whenever a field is added.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgQihooCancelIap : AbstractNetMessage
	{
	    /// <summary>
	    /// An empty instance with PlayerId 0 and OrderId null, for ReadImpl to fill.
	    /// </summary>
	    public CgQihooCancelIap()
	    {
	    }
	    
	    public CgQihooCancelIap(long PlayerId, string OrderId)
	    {
			this.PlayerId = PlayerId;
			this.OrderId = OrderId;
	    }
	    
	    public long PlayerId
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
	            return 420;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_QIHOO_CANCEL_IAP";
	        }
	    }
	
	    /// <summary>
	    /// Always throws ArgumentException, as no field here is a macro to construct.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// OrderId follows PlayerId on the wire, which is the order ReadImpl assumes.
	    /// </summary>
	    public override void WriteImpl(Rudp.RudpBuffer buffer)
	    {
	        MessageUtil.WriteInt64(buffer, PlayerId);
	        MessageUtil.WriteString(buffer, OrderId);
	    }
	
	    public override void ReadImpl(Rudp.RudpBuffer buffer)
	    {
			PlayerId = MessageUtil.ReadInt64(buffer);
			OrderId = MessageUtil.ReadString(buffer);
	    }
	
		public override bool Equals(Object obj)
		{
			// Any argument that is null or not this message type leads to false.
			CgQihooCancelIap other = obj as CgQihooCancelIap;
	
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
				.Append ("CgQihooCancelIap [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append (", ")
				.Append ("OrderId = ")
				.Append (OrderId)
				.Append ("]")
				.ToString ();
		}
	
	}
}
