/*
 * Wraps a single string as a network macro through MessageUtil.WriteString and ReadString. Equals
 * only checks the type and the builder result, and it does not read Str.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordStringValueMacro: AbstractMacro
	{
		public RecordStringValueMacro()
		{
		}

		public RecordStringValueMacro(string Str)
		{
			this.Str = Str;
		}

		public string Str {get; set;}

		public override short MacroType {
			// Fixed type code for this class.
			get { return 119; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteString(buffer, Str);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			// Str takes whatever ReadString returns, replacing any previous value.
			Str = MessageUtil.ReadString(buffer);
		}

		public override bool Equals(Object obj)
		{
			RecordStringValueMacro obj1 = obj as RecordStringValueMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			return equalsBuilder.IsEquals;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordStringValueMacro [");
			builder.Append("Str = ");
			// StringBuilder.Append with a null string appends nothing, so a null Str prints as
			// "Str = ]".
			builder.Append(Str);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
