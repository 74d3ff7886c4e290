/*
 * Carries the outcome of a shield purchase as a network message: a success flag and two int
 * counters, one for the shield's remaining time and one for the purchase cooldown's remaining
 * time. WriteImpl and ReadImpl pass the three values through MessageUtil in one fixed order, so
 * the receiver rebuilds the same values the sender wrote. The constant Type code identifies the
 * message.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcBuyShieldResult : AbstractNetMessage
	{
		public GcBuyShieldResult()
		{
		}

		/// <summary>
		/// Sets all three payload values at once. The parameterless constructor leaves them at
		/// false and 0 until ReadImpl assigns the received values.
		/// </summary>
		public GcBuyShieldResult(bool Result, int ShieldLeftTime, int ShieldBuyCdLeftTime)
		{
			this.Result = Result;
			this.ShieldLeftTime = ShieldLeftTime;
			this.ShieldBuyCdLeftTime = ShieldBuyCdLeftTime;
		}

		public bool Result
		{
			get;
			set;
		}

		public int ShieldLeftTime
		{
			get;
			set;
		}

		public int ShieldBuyCdLeftTime
		{
			get;
			set;
		}

		public override short Type
		{
			get
			{
				return 161;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_BUY_SHIELD_RESULT";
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
		/// Writes the bool first, then the two ints. ReadImpl must read them in this same order, so
		/// reordering or inserting a field here without the same change there shifts every later
		/// value.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteBool(buffer,this.Result);
			MessageUtil.WriteInt32(buffer,this.ShieldLeftTime);
			MessageUtil.WriteInt32(buffer,this.ShieldBuyCdLeftTime);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Result = MessageUtil.ReadBool(buffer);
			ShieldLeftTime = MessageUtil.ReadInt32(buffer);
			ShieldBuyCdLeftTime = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj)
		{
			GcBuyShieldResult mObj = obj as GcBuyShieldResult;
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
			sb.Append("GcBuyShieldResult [");
			sb.Append( "Result = ");
			sb.Append( this.Result);
			sb.Append( ", ");
			sb.Append( "ShieldLeftTime = ");
			sb.Append( this.ShieldLeftTime);
			sb.Append( ", ");
			sb.Append( "ShieldBuyCdLeftTime = ");
			sb.Append( this.ShieldBuyCdLeftTime);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
