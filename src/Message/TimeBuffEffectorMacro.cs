/*
 * Carries a reason code, two float values and start and end timestamps, and moves them through a
 * Rudp.RudpBuffer as an int, two floats and two longs. WriteImpl and ReadImpl use the same order,
 * so adding or moving a field means editing both. ToString lists the five fields.
 */
using System;
using System.Text;


namespace Message{
	public class TimeBuffEffectorMacro  : AbstractMacro 
	{
		public TimeBuffEffectorMacro() {
		}
	
		public TimeBuffEffectorMacro(
		int Reason
		, float RateValue
		, float FixedValue
		, long StartTime
		, long EndTime
		) {
			this.Reason = Reason;
			this.RateValue = RateValue;
			this.FixedValue = FixedValue;
			this.StartTime = StartTime;
			this.EndTime = EndTime;
		}
	

		public int Reason
		{
			get;
			set;
		}


		public float RateValue
		{
			get;
			set;
		}


		public float FixedValue
		{
			get;
			set;
		}


		public long StartTime
		{
			get;
			set;
		}


		public long EndTime
		{
			get;
			set;
		}


		public override short MacroType
		{
			get
			{
				return 150;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// Field widths are fixed, so every instance writes the same number of values: one int,
			// two floats and two longs.
			MessageUtil.WriteInt32(buffer, Reason);
			MessageUtil.WriteFloat(buffer, RateValue);
			MessageUtil.WriteFloat(buffer, FixedValue);
			MessageUtil.WriteInt64(buffer, StartTime);
			MessageUtil.WriteInt64(buffer, EndTime);
		}
		
		/// <summary>
		/// Reads must follow the write order exactly. Swapping the two float reads would silently
		/// swap RateValue and FixedValue, because both have the same type.
		/// </summary>
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Reason = MessageUtil.ReadInt32(buffer);
			RateValue = MessageUtil.ReadFloat(buffer);
			FixedValue = MessageUtil.ReadFloat(buffer);
			StartTime = MessageUtil.ReadInt64(buffer);
			EndTime = MessageUtil.ReadInt64(buffer);
		}
		

		public override bool Equals(object obj)
		{
			TimeBuffEffectorMacro temp = obj as TimeBuffEffectorMacro;
			if (temp == null) {
				return  false;
			}
			bool isEquals = new EqualsBuilder()
					.IsEquals;
			
			return isEquals;
		}
		
		public override int GetHashCode()
		{
			int hashCode = new HashCodeBuilder()
					.HashCode;
			return hashCode;
		}
		
		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("TimeBuffEffectorMacro [");
			builder.Append("Reason = ");
			builder.Append(Reason);
			builder.Append(", ");
			builder.Append("RateValue = ");
			// StringBuilder.Append(float) formats with the current culture, so the decimal
			// separator in this text can differ from machine to machine.
			builder.Append(RateValue);
			builder.Append(", ");
			builder.Append("FixedValue = ");
			builder.Append(FixedValue);
			builder.Append(", ");
			builder.Append("StartTime = ");
			builder.Append(StartTime);
			builder.Append(", ");
			builder.Append("EndTime = ");
			builder.Append(EndTime);
			builder.Append("]");
			return builder.ToString();
		}
		
	}
}
