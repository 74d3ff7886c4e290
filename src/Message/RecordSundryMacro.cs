/*
 * Serializes a sundry object: a uid, a type, an x/z position and three removal timestamps. The
 * layout is int, int, float, float, long, long, long, with no prefix or markers. ReadImpl reads
 * the fields back in that order, and Equals requires all seven to match.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordSundryMacro: AbstractMacro
	{
		public RecordSundryMacro()
		{
		}

		/// <summary>
		/// The three timestamps are positional longs of the same type, so passing them out of order
		/// compiles and stores them under the wrong names.
		/// </summary>
		public RecordSundryMacro(int Uid, int SundryType, float Position_x, float Position_z, long RemoveNowTime, long RemoveStartTime, long RemoveEndTime)
		{
			this.Uid = Uid;
			this.SundryType = SundryType;
			this.Position_x = Position_x;
			this.Position_z = Position_z;
			this.RemoveNowTime = RemoveNowTime;
			this.RemoveStartTime = RemoveStartTime;
			this.RemoveEndTime = RemoveEndTime;
		}

		public int Uid {get; set;}

		public int SundryType {get; set;}

		public float Position_x {get; set;}

		public float Position_z {get; set;}

		public long RemoveNowTime {get; set;}

		public long RemoveStartTime {get; set;}

		public long RemoveEndTime {get; set;}

		public override short MacroType {
			// Fixed type code for this class.
			get { return 118; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			// The order must match ReadImpl exactly; the two floats come before the three longs.
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteInt32(buffer, SundryType);
			MessageUtil.WriteFloat(buffer, Position_x);
			MessageUtil.WriteFloat(buffer, Position_z);
			// The timestamps go out as Now, Start, End, and ReadImpl assigns them in that same
			// order.
			MessageUtil.WriteInt64(buffer, RemoveNowTime);
			MessageUtil.WriteInt64(buffer, RemoveStartTime);
			MessageUtil.WriteInt64(buffer, RemoveEndTime);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			SundryType = MessageUtil.ReadInt32(buffer);
			Position_x = MessageUtil.ReadFloat(buffer);
			Position_z = MessageUtil.ReadFloat(buffer);
			RemoveNowTime = MessageUtil.ReadInt64(buffer);
			RemoveStartTime = MessageUtil.ReadInt64(buffer);
			RemoveEndTime = MessageUtil.ReadInt64(buffer);
		}

		public override bool Equals(Object obj)
		{
			RecordSundryMacro obj1 = obj as RecordSundryMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			// The positions use float.Equals, so NaN matches NaN; the ints and all three
			// timestamps must match exactly.
			return equalsBuilder.IsEquals
				&& Uid == obj1.Uid
				&& SundryType == obj1.SundryType
				&& Position_x.Equals(obj1.Position_x)
				&& Position_z.Equals(obj1.Position_z)
				&& RemoveNowTime == obj1.RemoveNowTime
				&& RemoveStartTime == obj1.RemoveStartTime
				&& RemoveEndTime == obj1.RemoveEndTime;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordSundryMacro [");
			builder.Append("Uid = ");
			builder.Append(Uid);
			builder.Append(", ");
			builder.Append("SundryType = ");
			builder.Append(SundryType);
			builder.Append(", ");
			builder.Append("Position_x = ");
			builder.Append(Position_x);
			builder.Append(", ");
			builder.Append("Position_z = ");
			builder.Append(Position_z);
			builder.Append(", ");
			builder.Append("RemoveNowTime = ");
			builder.Append(RemoveNowTime);
			builder.Append(", ");
			builder.Append("RemoveStartTime = ");
			builder.Append(RemoveStartTime);
			builder.Append(", ");
			builder.Append("RemoveEndTime = ");
			builder.Append(RemoveEndTime);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
