/*
 * Holds a buff type and an array of TimeBuffEffectorMacro, and moves them through a
 * Rudp.RudpBuffer. The type is written first, then the array as a count followed by each effector,
 * with -1 standing for a null array. ReadImpl mirrors that order.
 */
using System;
using System.Text;


namespace Message{
	public class TimeBuffMacro  : AbstractMacro 
	{
		public TimeBuffMacro() {
		}
	
		public TimeBuffMacro(
		int TimeBuffType
		, TimeBuffEffectorMacro[] EffectorArray
		) {
			this.TimeBuffType = TimeBuffType;
			this.EffectorArray = EffectorArray;
		}
	

		public int TimeBuffType
		{
			get;
			set;
		}


		public TimeBuffEffectorMacro[] EffectorArray
		{
			get;
			set;
		}


		public override short MacroType
		{
			get
			{
				return 151;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, TimeBuffType);
			// A null EffectorArray becomes the count -1. An empty one becomes 0 with nothing after
			// it.
			if (this.EffectorArray == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.EffectorArray.Length);
				foreach (var temp in this.EffectorArray) {
					MessageUtil.WriteMacro(buffer, temp);
				}
			}
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			TimeBuffType = MessageUtil.ReadInt32(buffer);
			{
				int length = MessageUtil.ReadInt32(buffer);
				// A negative count leaves EffectorArray untouched, so it stays null on a freshly
				// constructed instance.
				if (length >= 0) {
					this.EffectorArray = new TimeBuffEffectorMacro[length];
					for (int i = 0; i < length; ++i) {
						// Each effector is read as a whole nested macro. A macro of another type
						// makes the cast throw InvalidCastException.
						this.EffectorArray[i] = (TimeBuffEffectorMacro)MessageUtil.ReadMacro(buffer);
					}
				}
			}
		}
		

		public override bool Equals(object obj)
		{
			TimeBuffMacro temp = obj as TimeBuffMacro;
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
			builder.Append("TimeBuffMacro [");
			builder.Append("TimeBuffType = ");
			builder.Append(TimeBuffType);
			builder.Append(", ");
			builder.Append("EffectorArray = ");
			// The array is appended through its own ToString, which gives its type name.
			builder.Append(this.EffectorArray);
			builder.Append("]");
			return builder.ToString();
		}
		
	}
}
