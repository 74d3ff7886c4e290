/*
 * Carries a player id, a type id and a numeric bill number as the message with code 404 and name
 * CG_P_P_CHECK_IAP. Unlike the order-id messages, its third field is an Int64, so the buffer
 * layout is Int64, string, Int64. WriteImpl and ReadImpl follow this same sequence, and reading
 * Billno as a string would misparse the rest of the buffer.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgPPCheckIap : AbstractNetMessage
	{
	    /// <summary>
	    /// Starts with PlayerId and Billno at 0 and TypeId null, ready for ReadImpl.
	    /// </summary>
	    public CgPPCheckIap()
	    {
	    }
	    
	    public CgPPCheckIap(long PlayerId, string TypeId, long Billno)
	    {
			this.PlayerId = PlayerId;
			this.TypeId = TypeId;
			this.Billno = Billno;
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
	    
	    public long Billno
	    {
	        get;
	        set;
	    }
	    
	    public override short Type
	    {
	        get
	        {
	            return 404;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_P_P_CHECK_IAP";
	        }
	    }
	
	    /// <summary>
	    /// Always throws, since none of the three fields is a macro type.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// The variable-length string sits between two fixed-width Int64 values; ReadImpl must keep
	    /// this order.
	    /// </summary>
	    public override void WriteImpl(Rudp.RudpBuffer buffer)
	    {
	        MessageUtil.WriteInt64(buffer, PlayerId);
	        MessageUtil.WriteString(buffer, TypeId);
	        MessageUtil.WriteInt64(buffer, Billno);
	    }
	
	    public override void ReadImpl(Rudp.RudpBuffer buffer)
	    {
			PlayerId = MessageUtil.ReadInt64(buffer);
			TypeId = MessageUtil.ReadString(buffer);
			Billno = MessageUtil.ReadInt64(buffer);
	    }
	
		public override bool Equals(Object obj)
		{
			// Null or any other type fails the as-cast and returns false.
			CgPPCheckIap other = obj as CgPPCheckIap;
	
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
				.Append ("CgPPCheckIap [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append (", ")
				.Append ("TypeId = ")
				.Append (TypeId)
				.Append (", ")
				.Append ("Billno = ")
				.Append (Billno)
				.Append ("]")
				.ToString ();
		}
	
	}
}
