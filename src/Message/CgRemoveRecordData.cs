/*
 * Carries only a player id as the message with code 122 and name CG_REMOVE_RECORD_DATA. WriteImpl
 * writes it as an Int64 and ReadImpl reads it back, so the payload has a single fixed-width field.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgRemoveRecordData : AbstractNetMessage
	{
	    /// <summary>
	    /// PlayerId remains 0 until it is assigned.
	    /// </summary>
	    public CgRemoveRecordData()
	    {
	    }
	    
	    public CgRemoveRecordData(long PlayerId)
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
	            return 122;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_REMOVE_RECORD_DATA";
	        }
	    }
	
	    /// <summary>
	    /// Throws ArgumentException for every type code, because this message has no macro fields.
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
			// Any argument that is null or of another type yields false.
			CgRemoveRecordData other = obj as CgRemoveRecordData;
	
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
				.Append ("CgRemoveRecordData [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append ("]")
				.ToString ();
		}
	
	}
}
