/*
 * Sends a player id and an Int32 uid as the message with code 141 and name CG_REMOVE_ADORNING.
 * WriteImpl writes the Int64 and then the Int32, and ReadImpl reads them in that order.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgRemoveAdorning : AbstractNetMessage
	{
	    /// <summary>
	    /// Leaves PlayerId and Uid at 0 for ReadImpl to fill.
	    /// </summary>
	    public CgRemoveAdorning()
	    {
	    }
	    
	    public CgRemoveAdorning(long PlayerId, int Uid)
	    {
			this.PlayerId = PlayerId;
			this.Uid = Uid;
	    }
	    
	    public long PlayerId
	    {
	        get;
	        set;
	    }
	    
	    public int Uid
	    {
	        get;
	        set;
	    }
	    
	    public override short Type
	    {
	        get
	        {
	            return 141;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_REMOVE_ADORNING";
	        }
	    }
	
	    /// <summary>
	    /// Always throws, as neither field is a macro.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// Fixed widths give 8 + 4 = 12 payload bytes, assuming MessageUtil writes standard sizes.
	    /// </summary>
	    public override void WriteImpl(Rudp.RudpBuffer buffer)
	    {
	        MessageUtil.WriteInt64(buffer, PlayerId);
	        MessageUtil.WriteInt32(buffer, Uid);
	    }
	
	    public override void ReadImpl(Rudp.RudpBuffer buffer)
	    {
			PlayerId = MessageUtil.ReadInt64(buffer);
			Uid = MessageUtil.ReadInt32(buffer);
	    }
	
		public override bool Equals(Object obj)
		{
			// Null or a different type makes the as-cast null, so the result is false.
			CgRemoveAdorning other = obj as CgRemoveAdorning;
	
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
				.Append ("CgRemoveAdorning [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append (", ")
				.Append ("Uid = ")
				.Append (Uid)
				.Append ("]")
				.ToString ();
		}
	
	}
}
