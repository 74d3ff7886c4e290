/*
 * Holds a uid and two arrays of RecordIntValueMacro, and moves them into and out of a
 * Rudp.RudpBuffer through MessageUtil. WriteImpl emits the uid and then each array as a count
 * followed by its elements, using -1 as the count for a null array. ReadImpl consumes the same
 * fields in the same order, so the two methods must change together. Equals compares the uid and
 * both arrays element by element, and ToString renders the fields for display.
 */
using System;
using System.Text;


namespace Message{
	public class RecordTroopProducedMacro  : AbstractMacro 
	{
		public RecordTroopProducedMacro() {
		}
	
		public RecordTroopProducedMacro(
		int Uid
		, RecordIntValueMacro[] TroopTypeList
		, RecordIntValueMacro[] TroopNumList
		) {
			this.Uid = Uid;
			this.TroopTypeList = TroopTypeList;
			this.TroopNumList = TroopNumList;
		}
	

		public int Uid
		{
			get;
			set;
		}


		public RecordIntValueMacro[] TroopTypeList
		{
			get;
			set;
		}


		public RecordIntValueMacro[] TroopNumList
		{
			get;
			set;
		}


		public override short MacroType
		{
			get
			{
				return 108;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			// Every call throws. For type 7 the message reads "local 7's class does not exist".
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			// A null array is written as the count -1 with no elements, while an empty array is
			// written as 0, so a reader can tell the two apart.
			if (this.TroopTypeList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.TroopTypeList.Length);
				foreach (var temp in this.TroopTypeList) {
					MessageUtil.WriteMacro(buffer, temp);
				}
			}
			if (this.TroopNumList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.TroopNumList.Length);
				foreach (var temp in this.TroopNumList) {
					MessageUtil.WriteMacro(buffer, temp);
				}
			}
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			{
				int length = MessageUtil.ReadInt32(buffer);
				// A negative count skips the assignment, so TroopTypeList keeps its prior value,
				// which is null on an instance built with the parameterless constructor. A count
				// of 0 yields an empty array.
				if (length >= 0) {
					this.TroopTypeList = new RecordIntValueMacro[length];
					for (int i = 0; i < length; ++i) {
						// The cast throws InvalidCastException if ReadMacro returns a different
						// macro type. A null result is stored as null.
						this.TroopTypeList[i] = (RecordIntValueMacro)MessageUtil.ReadMacro(buffer);
					}
				}
			}
			{
				int length = MessageUtil.ReadInt32(buffer);
				if (length >= 0) {
					this.TroopNumList = new RecordIntValueMacro[length];
					for (int i = 0; i < length; ++i) {
						this.TroopNumList[i] = (RecordIntValueMacro)MessageUtil.ReadMacro(buffer);
					}
				}
			}
		}
		

		public override bool Equals(object obj)
		{
			RecordTroopProducedMacro temp = obj as RecordTroopProducedMacro;
			if (temp == null) {
				return  false;
			}
			// Two null arrays match through reference equality, and one null array against one
			// non-null array fails. Otherwise SequenceEqual needs equal lengths and pairwise
			// Equals on the elements, so [a, b] against [a] is false.
			bool isEquals = new EqualsBuilder()
					.IsEquals
					&& Uid == temp.Uid
					&& (TroopTypeList == temp.TroopTypeList || (TroopTypeList != null && temp.TroopTypeList != null && System.Linq.Enumerable.SequenceEqual(TroopTypeList, temp.TroopTypeList)))
					&& (TroopNumList == temp.TroopNumList || (TroopNumList != null && temp.TroopNumList != null && System.Linq.Enumerable.SequenceEqual(TroopNumList, temp.TroopNumList)));
			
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
			builder.Append("RecordTroopProducedMacro [");
			builder.Append("Uid = ");
			builder.Append(this.Uid);
			builder.Append(", ");
			builder.Append("TroopTypeList = ");
			// An array is appended through its own ToString, which gives the array's type name,
			// not its elements.
			builder.Append(this.TroopTypeList);
			builder.Append(", ");
			builder.Append("TroopNumList = ");
			builder.Append(this.TroopNumList);
			builder.Append("]");
			return builder.ToString();
		}
		
	}
}
