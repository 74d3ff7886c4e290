/*
 * Carries a player id and one event macro as the message with code 133 and name
 * CG_PLAYER_EVENT_RECORD. WriteImpl writes the Int64 and then delegates the event to
 * MessageUtil.WriteMacro. ReadImpl reads the Int64 and casts whatever MessageUtil.ReadMacro
 * returns to EventMacro. The nested event is therefore serialized by its own macro logic rather
 * than by this class.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgPlayerEventRecord : AbstractNetMessage
	{
	    /// <summary>
	    /// PlayerId starts at 0 and CurrentEvent at null until ReadImpl assigns them.
	    /// </summary>
	    public CgPlayerEventRecord()
	    {
	    }
	    
	    public CgPlayerEventRecord(long PlayerId, EventMacro CurrentEvent)
	    {
			this.PlayerId = PlayerId;
			this.CurrentEvent = CurrentEvent;
	    }
	    
	    public long PlayerId
	    {
	        get;
	        set;
	    }
	    
	    public EventMacro CurrentEvent
	    {
	        get;
	        set;
	    }
	    
	    public override short Type
	    {
	        get
	        {
	            return 133;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_PLAYER_EVENT_RECORD";
	        }
	    }
	
	    /// <summary>
	    /// This override is never used to resolve CurrentEvent; it throws for every type passed in.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    public override void WriteImpl(Rudp.RudpBuffer buffer)
	    {
	        MessageUtil.WriteInt64(buffer, PlayerId);
	        MessageUtil.WriteMacro(buffer, CurrentEvent);
	    }
	
	    public override void ReadImpl(Rudp.RudpBuffer buffer)
	    {
			PlayerId = MessageUtil.ReadInt64(buffer);
			// An explicit cast throws InvalidCastException if ReadMacro yields a non-null object
			// that is not an EventMacro.
			CurrentEvent = (EventMacro)MessageUtil.ReadMacro(buffer);
	    }
	
		public override bool Equals(Object obj)
		{
			// A null or differently typed argument makes the cast null, so the method returns
			// false.
			CgPlayerEventRecord other = obj as CgPlayerEventRecord;
	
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
				.Append ("CgPlayerEventRecord [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append (", ")
				.Append ("CurrentEvent = ")
				.Append (CurrentEvent)
				.Append ("]")
				.ToString ();
		}
	
	}
}
