/*
 * Packs a player id and an order id into one network message with type code 427 and name
 * CG_NEAR_ME_CANCEL_IAP. WriteImpl puts PlayerId into the Rudp buffer as an Int64 and then OrderId
 * as a string, and ReadImpl reads them back in that same order. Both methods must change together,
 * or the two ends will read each other's bytes wrongly.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgNearMeCancelIap : AbstractNetMessage
	{
	    /// <summary>
	    /// Leaves PlayerId at 0 and OrderId null, so ReadImpl can fill a fresh instance from a
	    /// buffer.
	    /// </summary>
	    public CgNearMeCancelIap()
	    {
	    }
	    
	    public CgNearMeCancelIap(long PlayerId, string OrderId)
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
	            return 427;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_NEAR_ME_CANCEL_IAP";
	        }
	    }
	
	    /// <summary>
	    /// Always throws ArgumentException that names the given type, because this message has no
	    /// macro-typed fields.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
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
			// If obj is null or not this message type, the as-cast yields null and the method
			// returns false.
			CgNearMeCancelIap other = obj as CgNearMeCancelIap;
	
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
				.Append ("CgNearMeCancelIap [")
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
