/*
 * Reports the outcome of claiming an activity bonus as a network message with type code 857. It
 * carries an int Id, a success flag and an int error code. WriteImpl and ReadImpl move the three
 * values through MessageUtil in the order Id, Succ, ErrorCode.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcClaimActivityBonusResult : AbstractNetMessage
	{
		public GcClaimActivityBonusResult()
		{
		}

		/// <summary>
		/// Sets all three values together. The parameterless constructor leaves Id and ErrorCode at
		/// 0 and Succ false until ReadImpl runs.
		/// </summary>
		public GcClaimActivityBonusResult(int Id, bool Succ, int ErrorCode)
		{
			this.Id = Id;
			this.Succ = Succ;
			this.ErrorCode = ErrorCode;
		}

		public int Id
		{
			get;
			set;
		}

		public bool Succ
		{
			get;
			set;
		}

		public int ErrorCode
		{
			get;
			set;
		}

		public override short Type
		{
			get
			{
				return 857;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CLAIM_ACTIVITY_BONUS_RESULT";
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
		/// The bool sits between two ints, so ReadImpl must read Int32, Bool, Int32 in that
		/// sequence.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer,this.Id);
			MessageUtil.WriteBool(buffer,this.Succ);
			MessageUtil.WriteInt32(buffer,this.ErrorCode);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Id = MessageUtil.ReadInt32(buffer);
			Succ = MessageUtil.ReadBool(buffer);
			ErrorCode = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj)
		{
			GcClaimActivityBonusResult mObj = obj as GcClaimActivityBonusResult;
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
			sb.Append("GcClaimActivityBonusResult [");
			sb.Append( "Id = ");
			sb.Append( this.Id);
			sb.Append( ", ");
			sb.Append( "Succ = ");
			sb.Append( this.Succ);
			sb.Append( ", ");
			sb.Append( "ErrorCode = ");
			sb.Append( this.ErrorCode);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
