/*
 * Sends a player id and an order id as the message with code 411 and name CG_NINE_ONE_CANCEL_IAP.
 * The fixed-width Int64 goes first and the string follows it, both in WriteImpl and in ReadImpl.
 * This keeps serialization and deserialization symmetric, and that symmetry is the only contract
 * between the two methods.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgNineOneCancelIap : AbstractNetMessage
	{
	    /// <summary>
	    /// Needed so an empty instance can be created and then populated by ReadImpl.
	    /// </summary>
	    public CgNineOneCancelIap()
	    {
	    }
	    
	    public CgNineOneCancelIap(long PlayerId, string OrderId)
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
	            return 411;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_NINE_ONE_CANCEL_IAP";
	        }
	    }
	
	    /// <summary>
	    /// Always throws: this message declares no macro-typed field for a type code to resolve to.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// The string is written after the Int64, and ReadImpl expects it in that position.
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
			// A null or differently typed argument fails the as-cast and yields false.
			CgNineOneCancelIap other = obj as CgNineOneCancelIap;
	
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
				.Append ("CgNineOneCancelIap [")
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
