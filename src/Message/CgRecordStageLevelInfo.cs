/*
 * Carries a player id, an Int32 uid, a one-byte change type and a nested stage-level-info macro as
 * the message with code 110 and name CG_RECORD_STAGE_LEVEL_INFO. Its layout matches the
 * resource-producing record: Int64, Int32 and byte, followed by the macro written through
 * MessageUtil.WriteMacro. ReadImpl reverses these steps in order and casts the macro to
 * RecordStageLevelInfoMacro. Both methods must keep this field order to interoperate.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgRecordStageLevelInfo : AbstractNetMessage
	{
	    /// <summary>
	    /// Numbers start at 0 and the macro at null for a later ReadImpl.
	    /// </summary>
	    public CgRecordStageLevelInfo()
	    {
	    }
	    
	    public CgRecordStageLevelInfo(long PlayerId, int Uid, byte ChangeType, RecordStageLevelInfoMacro RecordStageLevelInfo)
	    {
			this.PlayerId = PlayerId;
			this.Uid = Uid;
			this.ChangeType = ChangeType;
			this.RecordStageLevelInfo = RecordStageLevelInfo;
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
	    /// A byte field, so values range from 0 to 255 and one byte is written.
	    /// </summary>
	    public byte ChangeType
	    {
	        get;
	        set;
	    }
	    
	    public RecordStageLevelInfoMacro RecordStageLevelInfo
	    {
	        get;
	        set;
	    }
	    
	    public override short Type
	    {
	        get
	        {
	            return 110;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_RECORD_STAGE_LEVEL_INFO";
	        }
	    }
	
	    /// <summary>
	    /// Always throws; the RecordStageLevelInfo field is decoded by MessageUtil.ReadMacro, not
	    /// through this method.
	    /// </summary>
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    /// <summary>
	    /// The three fixed-width fields precede the variable-length macro, and ReadImpl relies on
	    /// that.
	    /// </summary>
	    public override void WriteImpl(Rudp.RudpBuffer buffer)
	    {
	        MessageUtil.WriteInt64(buffer, PlayerId);
	        MessageUtil.WriteInt32(buffer, Uid);
	        MessageUtil.WriteByte(buffer, ChangeType);
	        MessageUtil.WriteMacro(buffer, RecordStageLevelInfo);
	    }
	
	    public override void ReadImpl(Rudp.RudpBuffer buffer)
	    {
			PlayerId = MessageUtil.ReadInt64(buffer);
			Uid = MessageUtil.ReadInt32(buffer);
			ChangeType = MessageUtil.ReadByte(buffer);
			// If the decoded object is non-null but not a RecordStageLevelInfoMacro, the cast
			// throws InvalidCastException.
			RecordStageLevelInfo = (RecordStageLevelInfoMacro)MessageUtil.ReadMacro(buffer);
	    }
	
		public override bool Equals(Object obj)
		{
			// Returns false when obj is null or of another type.
			CgRecordStageLevelInfo other = obj as CgRecordStageLevelInfo;
	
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
				.Append ("CgRecordStageLevelInfo [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append (", ")
				.Append ("Uid = ")
				.Append (Uid)
				.Append (", ")
				.Append ("ChangeType = ")
				.Append (ChangeType)
				.Append (", ")
				.Append ("RecordStageLevelInfo = ")
				.Append (RecordStageLevelInfo)
				.Append ("]")
				.ToString ();
		}
	
	}
}
