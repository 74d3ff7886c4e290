/*
 * Wraps a single int as a network macro: WriteImpl writes it, ReadImpl reads it back, and Equals
 * compares it after the type check.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordIntValueMacro: AbstractMacro
	{
		public RecordIntValueMacro()
		{
		}

		/// <summary>
		/// Stores the value as given; the parameterless constructor leaves it at 0.
		/// </summary>
		public RecordIntValueMacro(int Value)
		{
			this.Value = Value;
		}

		public int Value {get; set;}

		public override short MacroType {
			// Fixed type code for this class.
			get { return 112; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			// Every call throws ArgumentException for whatever code it receives.
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Value);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Value = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(Object obj)
		{
			RecordIntValueMacro obj1 = obj as RecordIntValueMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			// Two instances are equal only when their Value fields match.
			return equalsBuilder.IsEquals && Value == obj1.Value;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordIntValueMacro [");
			builder.Append("Value = ");
			builder.Append(Value);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
