/*
 * Reports a single success flag as a network message with type code 233. WriteImpl writes the bool
 * and ReadImpl reads it back, so the whole payload is one boolean value handled by MessageUtil.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcChangeChallengeStatusResult : AbstractNetMessage
	{
		public GcChangeChallengeStatusResult()
		{
		}

		/// <summary>
		/// Sets the flag directly. The parameterless constructor leaves it false until ReadImpl
		/// assigns the received value.
		/// </summary>
		public GcChangeChallengeStatusResult(bool Result)
		{
			this.Result = Result;
		}

		public bool Result
		{
			get;
			set;
		}

		public override short Type
		{
			get
			{
				return 233;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CHANGE_CHALLENGE_STATUS_RESULT";
			}
		}
		/// <summary>
		/// There are no nested types, so any code passed in throws ArgumentException.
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
			MessageUtil.WriteBool(buffer,this.Result);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Result = MessageUtil.ReadBool(buffer);
		}

		public override bool Equals(object obj)
		{
			GcChangeChallengeStatusResult mObj = obj as GcChangeChallengeStatusResult;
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
			sb.Append("GcChangeChallengeStatusResult [");
			sb.Append( "Result = ");
			sb.Append( this.Result);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
