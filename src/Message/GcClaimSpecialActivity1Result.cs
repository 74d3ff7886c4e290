/*
 * Carries one success flag as a network message with type code 862 and name
 * GC_CLAIM_SPECIAL_ACTIVITY1_RESULT. WriteImpl and ReadImpl each handle that single bool through
 * MessageUtil.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcClaimSpecialActivity1Result : AbstractNetMessage
	{
		public GcClaimSpecialActivity1Result()
		{
		}

		public GcClaimSpecialActivity1Result(bool Succ)
		{
			this.Succ = Succ;
		}

		public bool Succ
		{
			get;
			set;
		}

		public override short Type
		{
			get
			{
				return 862;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CLAIM_SPECIAL_ACTIVITY1_RESULT";
			}
		}
		/// <summary>
		/// The switch has no cases, so any type code passed here ends in an ArgumentException that
		/// includes the code.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			switch ( type)
			{
				default: throw new System.ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteBool(buffer,this.Succ);
		}

		/// <summary>
		/// Assigns Succ from the buffer's next bool, matching the single write in WriteImpl.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer)
		{
			Succ = MessageUtil.ReadBool(buffer);
		}

		public override bool Equals(object obj)
		{
			GcClaimSpecialActivity1Result mObj = obj as GcClaimSpecialActivity1Result;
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
			sb.Append("GcClaimSpecialActivity1Result [");
			sb.Append( "Succ = ");
			sb.Append( this.Succ);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
