/*
 * Moves a uid and a used-time value, both ints, through a Rudp.RudpBuffer in a fixed order, and
 * lists them in ToString.
 */
using System;
using System.Text;


namespace Message{
	public class TroopUsedTimeMacro  : AbstractMacro 
	{
		public TroopUsedTimeMacro() {
		}
	
		public TroopUsedTimeMacro(
		int Uid
		, int UsedTime
		) {
			this.Uid = Uid;
			this.UsedTime = UsedTime;
		}
	

		public int Uid
		{
			get;
			set;
		}


		public int UsedTime
		{
			get;
			set;
		}


		public override short MacroType
		{
			get
			{
				return 154;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// Uid is written before UsedTime. Both are ints, so reversing the order on one side
			// alone would swap their values without any error.
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteInt32(buffer, UsedTime);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			// Reads in the same order as WriteImpl writes.
			Uid = MessageUtil.ReadInt32(buffer);
			UsedTime = MessageUtil.ReadInt32(buffer);
		}
		

		public override bool Equals(object obj)
		{
			TroopUsedTimeMacro temp = obj as TroopUsedTimeMacro;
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
			builder.Append("TroopUsedTimeMacro [");
			builder.Append("Uid = ");
			builder.Append(this.Uid);
			builder.Append(", ");
			builder.Append("UsedTime = ");
			builder.Append(UsedTime);
			builder.Append("]");
			return builder.ToString();
		}
		
	}
}
