/*
 * Reports a check result as a network message with four values: a success flag, a one-byte store
 * type, an int error code and a 64-bit timestamp. WriteImpl writes them in that order using the
 * MessageUtil helper of matching width, and ReadImpl reads them back in the same order, giving the
 * layout bool, byte, int32, int64.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcCheckIapResult : AbstractNetMessage
	{
		public GcCheckIapResult()
		{
		}

		public GcCheckIapResult(bool Result, byte StoreType, int ErrorCode, long Timestamp)
		{
			this.Result = Result;
			this.StoreType = StoreType;
			this.ErrorCode = ErrorCode;
			this.Timestamp = Timestamp;
		}

		public bool Result
		{
			get;
			set;
		}

		/// <summary>
		/// StoreType is a single byte, so only 0 to 255 can be sent. No mapping of its values is
		/// defined here.
		/// </summary>
		public byte StoreType
		{
			get;
			set;
		}

		public int ErrorCode
		{
			get;
			set;
		}

		public long Timestamp
		{
			get;
			set;
		}

		public override short Type
		{
			get
			{
				return 402;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CHECK_IAP_RESULT";
			}
		}
		protected override AbstractMacro NewLocal(short type)
		{
			switch ( type)
			{
				default: throw new System.ArgumentException("local " + type + "'s class does not exist");
			}
		}

		/// <summary>
		/// Each field's width here must match the corresponding read in ReadImpl. Widening
		/// ErrorCode or narrowing Timestamp on only one side would shift the bytes that follow.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteBool(buffer,this.Result);
			MessageUtil.WriteByte(buffer,this.StoreType);
			MessageUtil.WriteInt32(buffer,this.ErrorCode);
			MessageUtil.WriteInt64(buffer,this.Timestamp);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Result = MessageUtil.ReadBool(buffer);
			StoreType = MessageUtil.ReadByte(buffer);
			ErrorCode = MessageUtil.ReadInt32(buffer);
			Timestamp = MessageUtil.ReadInt64(buffer);
		}

		public override bool Equals(object obj)
		{
			GcCheckIapResult mObj = obj as GcCheckIapResult;
			if ( mObj == null ) {
				return false;
			}
			bool eq;
			eq = new EqualsBuilder()
				.IsEquals;
			return eq;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder builder = new HashCodeBuilder();
			return builder.HashCode;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("GcCheckIapResult [");
			sb.Append( "Result = ");
			sb.Append( this.Result);
			sb.Append( ", ");
			sb.Append( "StoreType = ");
			sb.Append( this.StoreType);
			sb.Append( ", ");
			sb.Append( "ErrorCode = ");
			sb.Append( this.ErrorCode);
			sb.Append( ", ");
			sb.Append( "Timestamp = ");
			sb.Append( this.Timestamp);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
