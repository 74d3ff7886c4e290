/*
 * Pairs a uid with a count as a network macro. The two ints are written and read in a fixed order.
 * Equals compares both, and GetHashCode mixes both into its result.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordTrapInfoMacro: AbstractMacro
	{
		public RecordTrapInfoMacro()
		{
		}

		public RecordTrapInfoMacro(int Uid, int Num)
		{
			this.Uid = Uid;
			this.Num = Num;
		}

		public int Uid {get; set;}

		public int Num {get; set;}

		public override short MacroType {
			// Fixed type code for this class.
			get { return 152; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			// Uid goes first and Num second; ReadImpl relies on that order.
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteInt32(buffer, Num);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			Num = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(Object obj)
		{
			RecordTrapInfoMacro obj1 = obj as RecordTrapInfoMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			return equalsBuilder.IsEquals && Uid == obj1.Uid && Num == obj1.Num;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			// unchecked lets the multiplication wrap instead of throwing in a checked build.
			// Example: with a builder hash of 0, Uid 2 and Num 3 give (0*31+2)*31+3 = 65. Equal
			// Uid and Num always yield equal hashes, which is consistent with Equals.
			return unchecked((hashCodeBuilder.HashCode * 31 + Uid) * 31 + Num);
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordTrapInfoMacro [");
			builder.Append("Uid = ");
			builder.Append(Uid);
			builder.Append(", ");
			builder.Append("Num = ");
			builder.Append(Num);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
