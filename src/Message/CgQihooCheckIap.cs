/*
 * Holds a player id, a type id and an order id for the message with code 418 and name
 * CG_QIHOO_CHECK_IAP. WriteImpl writes the Int64 and then both strings, and ReadImpl reads them
 * back in the same order. Since the two strings share a format, their relative order is the only
 * thing that tells them apart in the buffer.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgQihooCheckIap : AbstractNetMessage
	{
	    /// <summary>
	    /// Leaves every field at its default so ReadImpl can populate it.
	    /// </summary>
	    public CgQihooCheckIap()
	    {
	    }
	    
	    public CgQihooCheckIap(long PlayerId, string TypeId, string OrderId)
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
	            return 418;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_QIHOO_CHECK_IAP";
	        }
	    }
	
	    /// <summary>
	    /// No macro field exists, so each call throws with the given type in the message.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// The sequence PlayerId, TypeId, OrderId must mirror ReadImpl exactly.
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
			// The as-cast gives null for null or a foreign type, and the method returns false.
			CgQihooCheckIap other = obj as CgQihooCheckIap;
	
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
				.Append ("CgQihooCheckIap [")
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
