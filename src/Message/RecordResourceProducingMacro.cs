/*
 * Serializes a resource record: a uid, the last-checked time, and float gold and energy amounts.
 * The layout is int, long, float, float with no prefix. WriteImpl and ReadImpl must keep that
 * order, and Equals compares all four fields.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordResourceProducingMacro: AbstractMacro
	{
		public RecordResourceProducingMacro()
		{
		}

		/// <summary>
		/// Gold and Energy are both floats and positional, so passing them in swapped order goes
		/// unnoticed by the compiler.
		/// </summary>
		public RecordResourceProducingMacro(int Uid, long LastCheckedTime, float Gold, float Energy)
		{
			this.Uid = Uid;
			this.LastCheckedTime = LastCheckedTime;
			this.Gold = Gold;
			this.Energy = Energy;
		}

		public int Uid {get; set;}

		///  上一次更新的时间
		public long LastCheckedTime {get; set;}

		public float Gold {get; set;}

		public float Energy {get; set;}

		public override short MacroType {
			// Fixed type code for this class.
			get { return 106; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// The order must match ReadImpl: Uid, LastCheckedTime, Gold, Energy. Moving the long
		/// changes the position of both floats.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteInt64(buffer, LastCheckedTime);
			MessageUtil.WriteFloat(buffer, Gold);
			MessageUtil.WriteFloat(buffer, Energy);
		}

		/// <summary>
		/// Mirrors WriteImpl field for field and width for width.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			LastCheckedTime = MessageUtil.ReadInt64(buffer);
			Gold = MessageUtil.ReadFloat(buffer);
			Energy = MessageUtil.ReadFloat(buffer);
		}

		public override bool Equals(Object obj)
		{
			RecordResourceProducingMacro obj1 = obj as RecordResourceProducingMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			// Gold and Energy use float.Equals, so NaN matches NaN; the uid and time must match
			// exactly.
			return equalsBuilder.IsEquals
				&& Uid == obj1.Uid
				&& LastCheckedTime == obj1.LastCheckedTime
				&& Gold.Equals(obj1.Gold)
				&& Energy.Equals(obj1.Energy);
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordResourceProducingMacro [");
			builder.Append("Uid = ");
			builder.Append(Uid);
			builder.Append(", ");
			builder.Append("LastCheckedTime = ");
			builder.Append(LastCheckedTime);
			builder.Append(", ");
			builder.Append("Gold = ");
			builder.Append(Gold);
			builder.Append(", ");
			builder.Append("Energy = ");
			builder.Append(Energy);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
