/*
 * Sends a player id and an Int32 uid as the message with code 146 and name CG_REMOVE_BUILDING. Its
 * wire layout is the same as that of the adorning-removal message: Int64, then Int32, with
 * ReadImpl mirroring WriteImpl.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgRemoveBuilding : AbstractNetMessage
	{
	    /// <summary>
	    /// Both fields default to 0 until ReadImpl or a setter assigns them.
	    /// </summary>
	    public CgRemoveBuilding()
	    {
	    }
	    
	    public CgRemoveBuilding(long PlayerId, int Uid)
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
	            return 146;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_REMOVE_BUILDING";
	        }
	    }
	
	    /// <summary>
	    /// Throws for any type, since there is no macro field to resolve.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// Uid follows PlayerId, and ReadImpl depends on that order.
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
			// Returns false when the argument is null or not this type.
			CgRemoveBuilding other = obj as CgRemoveBuilding;
	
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
				.Append ("CgRemoveBuilding [")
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
