/*
 * Carries a player id, an Int32 uid, a one-byte change type and a nested resource-producing macro
 * as the message with code 112 and name CG_RECORD_RESOURCE_PRODUCING. WriteImpl writes these in
 * the order Int64, Int32, byte and then the macro via MessageUtil.WriteMacro. ReadImpl reads them
 * back in that order and casts the decoded macro to RecordResourceProducingMacro. The nested
 * object's own bytes are produced and consumed by MessageUtil, not by this class.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgRecordResourceProducing : AbstractNetMessage
	{
	    /// <summary>
	    /// Defaults are 0 for the numbers and null for the macro until ReadImpl runs.
	    /// </summary>
	    public CgRecordResourceProducing()
	    {
	    }
	    
	    public CgRecordResourceProducing(long PlayerId, int Uid, byte ChangeType, RecordResourceProducingMacro RecordResourceProducing)
	    {
			this.PlayerId = PlayerId;
			this.Uid = Uid;
			this.ChangeType = ChangeType;
			this.RecordResourceProducing = RecordResourceProducing;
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
	    
	    /// <summary>
	    /// Being a byte, ChangeType can only hold 0 to 255, and it takes a single byte on the wire.
	    /// </summary>
	    public byte ChangeType
	    {
	        get;
	        set;
	    }
	    
	    public RecordResourceProducingMacro RecordResourceProducing
	    {
	        get;
	        set;
	    }
	    
	    public override short Type
	    {
	        get
	        {
	            return 112;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_RECORD_RESOURCE_PRODUCING";
	        }
	    }
	
	    /// <summary>
	    /// Throws for every type code; this override is not used to build the
	    /// RecordResourceProducing field.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// The macro is written last, after three fixed-width fields totaling 8 + 4 + 1 = 13 bytes,
	    /// assuming MessageUtil writes the standard type widths.
	    /// </summary>
	    public override void WriteImpl(Rudp.RudpBuffer buffer)
	    {
	        MessageUtil.WriteInt64(buffer, PlayerId);
	        MessageUtil.WriteInt32(buffer, Uid);
	        MessageUtil.WriteByte(buffer, ChangeType);
	        MessageUtil.WriteMacro(buffer, RecordResourceProducing);
	    }
	
	    public override void ReadImpl(Rudp.RudpBuffer buffer)
	    {
			PlayerId = MessageUtil.ReadInt64(buffer);
			Uid = MessageUtil.ReadInt32(buffer);
			ChangeType = MessageUtil.ReadByte(buffer);
			// The cast throws InvalidCastException if ReadMacro returns a non-null object of
			// another macro type.
			RecordResourceProducing = (RecordResourceProducingMacro)MessageUtil.ReadMacro(buffer);
	    }
	
		public override bool Equals(Object obj)
		{
			// Null or a different type yields false through the failed as-cast.
			CgRecordResourceProducing other = obj as CgRecordResourceProducing;
	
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
				.Append ("CgRecordResourceProducing [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append (", ")
				.Append ("Uid = ")
				.Append (Uid)
				.Append (", ")
				.Append ("ChangeType = ")
				.Append (ChangeType)
				.Append (", ")
				.Append ("RecordResourceProducing = ")
				.Append (RecordResourceProducing)
				.Append ("]")
				.ToString ();
		}
	
	}
}
