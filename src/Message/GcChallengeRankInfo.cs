/*
 * Wraps a single 64-bit OverTime value as a network message with type code 863 and name
 * GC_CHALLENGE_RANK_INFO. WriteImpl writes the value and ReadImpl restores it, both through
 * MessageUtil.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcChallengeRankInfo : AbstractNetMessage
	{
		public GcChallengeRankInfo()
		{
		}

		public GcChallengeRankInfo(long OverTime)
		{
			this.OverTime = OverTime;
		}

		public long OverTime
		{
			get;
			set;
		}

		public override short Type
		{
			get
			{
				return 863;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CHALLENGE_RANK_INFO";
			}
		}
		/// <summary>
		/// This message nests no macro types, so every type code falls to the default branch and
		/// raises ArgumentException naming that code.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			switch ( type)
			{
				default: throw new System.ArgumentException("local " + type + "'s class does not exist");
			}
		}

		/// <summary>
		/// Uses the Int64 writer to keep the full long range, and ReadImpl reads it back with
		/// ReadInt64.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer,this.OverTime);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			OverTime = MessageUtil.ReadInt64(buffer);
		}

		public override bool Equals(object obj)
		{
			GcChallengeRankInfo mObj = obj as GcChallengeRankInfo;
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
			sb.Append("GcChallengeRankInfo [");
			sb.Append( "OverTime = ");
			sb.Append( this.OverTime);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
