/*
 * Carries a player id, an Int32 uid and an Int32 refill count as the message with code 181 and
 * name CG_REFILL_TRAP. WriteImpl writes Int64, Int32, Int32 in that order, and ReadImpl reads them
 * back the same way. Because Uid and RefillNum have the same type, swapping them on one side would
 * go undetected and exchange their values.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgRefillTrap : AbstractNetMessage
	{
	    /// <summary>
	    /// All three numeric fields start at 0 until they are set or read.
	    /// </summary>
	    public CgRefillTrap()
	    {
	    }
	    
	    public CgRefillTrap(long PlayerId, int Uid, int RefillNum)
	    {
			this.PlayerId = PlayerId;
			this.Uid = Uid;
			this.RefillNum = RefillNum;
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
	    
	    public int RefillNum
	    {
	        get;
	        set;
	    }
	    
	    public override short Type
	    {
	        get
	        {
	            return 181;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_REFILL_TRAP";
	        }
	    }
	
	    /// <summary>
	    /// Every call throws ArgumentException, since the message holds only numeric fields.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// Uid must come before RefillNum to match the order in ReadImpl.
	    /// </summary>
	    public override void WriteImpl(Rudp.RudpBuffer buffer)
	    {
	        MessageUtil.WriteInt64(buffer, PlayerId);
	        MessageUtil.WriteInt32(buffer, Uid);
	        MessageUtil.WriteInt32(buffer, RefillNum);
	    }
	
	    public override void ReadImpl(Rudp.RudpBuffer buffer)
	    {
			PlayerId = MessageUtil.ReadInt64(buffer);
			Uid = MessageUtil.ReadInt32(buffer);
			RefillNum = MessageUtil.ReadInt32(buffer);
	    }
	
		public override bool Equals(Object obj)
		{
			// Null or any other type fails the cast, and the method returns false.
			CgRefillTrap other = obj as CgRefillTrap;
	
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
				.Append ("CgRefillTrap [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append (", ")
				.Append ("Uid = ")
				.Append (Uid)
				.Append (", ")
				.Append ("RefillNum = ")
				.Append (RefillNum)
				.Append ("]")
				.ToString ();
		}
	
	}
}
