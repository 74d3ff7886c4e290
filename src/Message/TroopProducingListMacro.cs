/*
 * Carries a uid, start and end timestamps and an array of TroopInfoMacro, and moves them through a
 * Rudp.RudpBuffer. The three scalars go first, then the array as a count followed by its elements,
 * with -1 for null. ReadImpl reads the same sequence back. ToString lists the fields.
 */
using System;
using System.Text;


namespace Message{
	public class TroopProducingListMacro  : AbstractMacro 
	{
		public TroopProducingListMacro() {
		}
	
		public TroopProducingListMacro(
		int Uid
		, long StartTime
		, long EndTime
		, TroopInfoMacro[] ProducedList
		) {
			this.Uid = Uid;
			this.StartTime = StartTime;
			this.EndTime = EndTime;
			this.ProducedList = ProducedList;
		}
	

		public int Uid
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


		public TroopInfoMacro[] ProducedList
		{
			get;
			set;
		}


		public override short MacroType
		{
			get
			{
				return 148;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// The uid is an int and both timestamps are longs. The read side must use ReadInt32
			// and then ReadInt64 twice, in that order.
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteInt64(buffer, StartTime);
			MessageUtil.WriteInt64(buffer, EndTime);
			// The count -1 means ProducedList was null. Two entries write 2 followed by two nested
			// TroopInfoMacro values.
			if (this.ProducedList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.ProducedList.Length);
				foreach (var temp in this.ProducedList) {
					MessageUtil.WriteMacro(buffer, temp);
				}
			}
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			StartTime = MessageUtil.ReadInt64(buffer);
			EndTime = MessageUtil.ReadInt64(buffer);
			{
				int length = MessageUtil.ReadInt32(buffer);
				// Any negative count leaves ProducedList as it was. Zero gives an empty array.
				if (length >= 0) {
					this.ProducedList = new TroopInfoMacro[length];
					for (int i = 0; i < length; ++i) {
						// A nested macro of another type makes this cast throw
						// InvalidCastException.
						this.ProducedList[i] = (TroopInfoMacro)MessageUtil.ReadMacro(buffer);
					}
				}
			}
		}
		

		public override bool Equals(object obj)
		{
			TroopProducingListMacro temp = obj as TroopProducingListMacro;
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
			builder.Append("TroopProducingListMacro [");
			builder.Append("Uid = ");
			builder.Append(this.Uid);
			builder.Append(", ");
			builder.Append("StartTime = ");
			builder.Append(StartTime);
			builder.Append(", ");
			builder.Append("EndTime = ");
			builder.Append(EndTime);
			builder.Append(", ");
			builder.Append("ProducedList = ");
			// The array prints as its type name rather than its entries.
			builder.Append(this.ProducedList);
			builder.Append("]");
			return builder.ToString();
		}
		
	}
}
