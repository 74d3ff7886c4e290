/*
 * Serializes an adorning entry made of a uid, an adorning type and an x/z position as a network
 * macro. WriteImpl and ReadImpl use one fixed order of two ints followed by two floats. There is
 * no length prefix and no null marker, so both sides must agree on that layout exactly. Equals
 * requires every one of the four fields to match.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordAdorningMacro: AbstractMacro
	{
		public RecordAdorningMacro()
		{
		}

		/// <summary>
		/// Arguments are positional, so swapping the two floats, or the two ints, still compiles
		/// but stores the values in the wrong fields.
		/// </summary>
		public RecordAdorningMacro(int Uid, int AdorningType, float Position_x, float Position_z)
		{
			this.Uid = Uid;
			this.AdorningType = AdorningType;
			this.Position_x = Position_x;
			this.Position_z = Position_z;
		}

		public int Uid {get; set;}

		public int AdorningType {get; set;}

		public float Position_x {get; set;}

		public float Position_z {get; set;}

		public override short MacroType {
			// Fixed type code for this class, distinct from the other macro classes shown.
			get { return 149; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// This order must match ReadImpl exactly: Uid, AdorningType, Position_x, Position_z.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteInt32(buffer, AdorningType);
			MessageUtil.WriteFloat(buffer, Position_x);
			MessageUtil.WriteFloat(buffer, Position_z);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			AdorningType = MessageUtil.ReadInt32(buffer);
			Position_x = MessageUtil.ReadFloat(buffer);
			Position_z = MessageUtil.ReadFloat(buffer);
		}

		public override bool Equals(Object obj)
		{
			RecordAdorningMacro obj1 = obj as RecordAdorningMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			// float.Equals is used for the positions so that two NaN values compare equal, which
			// == would not do. Any other difference in a field returns false.
			return equalsBuilder.IsEquals
				&& Uid == obj1.Uid
				&& AdorningType == obj1.AdorningType
				&& Position_x.Equals(obj1.Position_x)
				&& Position_z.Equals(obj1.Position_z);
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordAdorningMacro [");
			builder.Append("Uid = ");
			builder.Append(Uid);
			builder.Append(", ");
			builder.Append("AdorningType  = ");
			builder.Append(AdorningType);
			builder.Append(", ");
			builder.Append("Position_x = ");
			builder.Append(Position_x);
			builder.Append(", ");
			builder.Append("Position_z = ");
			builder.Append(Position_z);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
