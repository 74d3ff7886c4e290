/*
 * Reports the outcome of claiming an activity quest as a network message with type code 655. It
 * carries a 64-bit InstId, a success flag and an int error code, which WriteImpl and ReadImpl move
 * through MessageUtil in that fixed order.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcClaimActivityQuestResult : AbstractNetMessage
	{
		public GcClaimActivityQuestResult()
		{
		}

		public GcClaimActivityQuestResult(long InstId, bool Succ, int ErrorCode)
		{
			this.InstId = InstId;
			this.Succ = Succ;
			this.ErrorCode = ErrorCode;
		}

		/// <summary>
		/// InstId is a long written with WriteInt64, unlike the int Id in
		/// GcClaimActivityBonusResult, so the two payloads have different layouts.
		/// </summary>
		public long InstId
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
				return 655;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CLAIM_ACTIVITY_QUEST_RESULT";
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
		/// The layout is int64, bool, int32. ReadImpl must read the same widths in the same order,
		/// or ErrorCode is taken from the wrong bytes.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer,this.InstId);
			MessageUtil.WriteBool(buffer,this.Succ);
			MessageUtil.WriteInt32(buffer,this.ErrorCode);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			InstId = MessageUtil.ReadInt64(buffer);
			Succ = MessageUtil.ReadBool(buffer);
			ErrorCode = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj)
		{
			GcClaimActivityQuestResult mObj = obj as GcClaimActivityQuestResult;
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
			sb.Append("GcClaimActivityQuestResult [");
			sb.Append( "InstId = ");
			sb.Append( this.InstId);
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
