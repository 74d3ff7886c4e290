/*
 * Serializes an upgrading troop type, a remaining time, a last-checked timestamp and an array of
 * RecordTroopInfoMacro to and from a Rudp.RudpBuffer. Here the three scalars are written before
 * the array, and ReadImpl reads them in that same order. A null array travels as the count -1.
 * Equals treats two null arrays as equal and otherwise compares the elements in order.
 */
using System;
using System.Text;


namespace Message{
	public class RecordTroopTechnologyMacro  : AbstractMacro 
	{
		public RecordTroopTechnologyMacro() {
		}
	
		public RecordTroopTechnologyMacro(
		int UpgradingTroopType
		, int LeftTime
		, long LastCheckedTime
		, RecordTroopInfoMacro[] TroopInfoList
		) {
			this.UpgradingTroopType = UpgradingTroopType;
			this.LeftTime = LeftTime;
			this.LastCheckedTime = LastCheckedTime;
			this.TroopInfoList = TroopInfoList;
		}
	

		public int UpgradingTroopType
		{
			get;
			set;
		}


		public int LeftTime
		{
			get;
			set;
		}


		public long LastCheckedTime
		{
			get;
			set;
		}


		public RecordTroopInfoMacro[] TroopInfoList
		{
			get;
			set;
		}


		public override short MacroType
		{
			get
			{
				return 109;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, UpgradingTroopType);
			MessageUtil.WriteInt32(buffer, LeftTime);
			MessageUtil.WriteInt64(buffer, LastCheckedTime);
			// The count -1 marks a null TroopInfoList. A list of three entries writes 3 and then
			// three nested macros.
			if (this.TroopInfoList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.TroopInfoList.Length);
				foreach (var temp in this.TroopInfoList) {
					MessageUtil.WriteMacro(buffer, temp);
				}
			}
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			UpgradingTroopType = MessageUtil.ReadInt32(buffer);
			LeftTime = MessageUtil.ReadInt32(buffer);
			LastCheckedTime = MessageUtil.ReadInt64(buffer);
			{
				int length = MessageUtil.ReadInt32(buffer);
				// A negative count leaves TroopInfoList untouched. A zero count makes it an empty
				// array.
				if (length >= 0) {
					this.TroopInfoList = new RecordTroopInfoMacro[length];
					for (int i = 0; i < length; ++i) {
						// If a nested element is not a RecordTroopInfoMacro, the cast throws
						// InvalidCastException and the read stops partway.
						this.TroopInfoList[i] = (RecordTroopInfoMacro)MessageUtil.ReadMacro(buffer);
					}
				}
			}
		}
		

		public override bool Equals(object obj)
		{
			RecordTroopTechnologyMacro temp = obj as RecordTroopTechnologyMacro;
			if (temp == null) {
				return  false;
			}
			// The array test is the same in every case: both null, or the same length with
			// pairwise-equal elements.
			bool isEquals = new EqualsBuilder()
					.IsEquals
					&& UpgradingTroopType == temp.UpgradingTroopType
					&& LeftTime == temp.LeftTime
					&& LastCheckedTime == temp.LastCheckedTime
					&& (TroopInfoList == temp.TroopInfoList || (TroopInfoList != null && temp.TroopInfoList != null && System.Linq.Enumerable.SequenceEqual(TroopInfoList, temp.TroopInfoList)));
			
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
			builder.Append("RecordTroopTechnologyMacro [");
			builder.Append("UpgradingTroopType = ");
			builder.Append(UpgradingTroopType);
			builder.Append(", ");
			builder.Append("LeftTime = ");
			builder.Append(LeftTime);
			builder.Append(", ");
			builder.Append("LastCheckedTime = ");
			builder.Append(LastCheckedTime);
			builder.Append(", ");
			builder.Append("TroopInfoList = ");
			// The array is appended as its type name, not as its elements.
			builder.Append(this.TroopInfoList);
			builder.Append("]");
			return builder.ToString();
		}
		
	}
}
