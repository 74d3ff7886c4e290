/*
 * Sends a single success flag for a continuous-login claim as a network message with type code 853
 * and name GC_CLAIM_CONTINUOUS_LOGIN_RESULT. The payload is just that bool.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcClaimContinuousLoginResult : AbstractNetMessage
	{
		public GcClaimContinuousLoginResult()
		{
		}

		public GcClaimContinuousLoginResult(bool Succ)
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
				return 853;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CLAIM_CONTINUOUS_LOGIN_RESULT";
			}
		}
		/// <summary>
		/// No nested macro types are defined for this message, so the switch throws
		/// ArgumentException naming whatever code it is given.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			switch ( type)
			{
				default: throw new System.ArgumentException("local " + type + "'s class does not exist");
			}
		}

		/// <summary>
		/// Writes exactly one bool, and ReadImpl reads exactly one back, so adding a field means
		/// changing both methods.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteBool(buffer,this.Succ);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Succ = MessageUtil.ReadBool(buffer);
		}

		public override bool Equals(object obj)
		{
			GcClaimContinuousLoginResult mObj = obj as GcClaimContinuousLoginResult;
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
			sb.Append("GcClaimContinuousLoginResult [");
			sb.Append( "Succ = ");
			sb.Append( this.Succ);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
