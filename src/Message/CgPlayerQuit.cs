/*
 * Carries only a player id as the message with code 123 and name CG_PLAYER_QUIT. WriteImpl writes
 * it as an Int64, and ReadImpl reads exactly eight bytes' worth back through
 * MessageUtil.ReadInt64.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgPlayerQuit : AbstractNetMessage
	{
	    /// <summary>
	    /// PlayerId stays 0 until it is set or read.
	    /// </summary>
	    public CgPlayerQuit()
	    {
	    }
	    
	    public CgPlayerQuit(long PlayerId)
	    {
			this.PlayerId = PlayerId;
	    }
	    
	    public long PlayerId
	    {
	        get;
	        set;
	    }
	    
	    public override short Type
	    {
	        get
	        {
	            return 123;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_PLAYER_QUIT";
	        }
	    }
	
	    /// <summary>
	    /// Throws for every type code: this message has no macro fields.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    public override void WriteImpl(Rudp.RudpBuffer buffer)
	    {
	        MessageUtil.WriteInt64(buffer, PlayerId);
	    }
	
	    public override void ReadImpl(Rudp.RudpBuffer buffer)
	    {
			PlayerId = MessageUtil.ReadInt64(buffer);
	    }
	
		public override bool Equals(Object obj)
		{
			// Returns false for null or any other type, because the as-cast yields null.
			CgPlayerQuit other = obj as CgPlayerQuit;
	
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
				.Append ("CgPlayerQuit [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append ("]")
				.ToString ();
		}
	
	}
}
