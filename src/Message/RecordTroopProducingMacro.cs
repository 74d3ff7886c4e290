/*
 * Carries a uid, two RecordIntValueMacro arrays, a producing flag, an int LeftTime, a long
 * LastCheckedTime and an int soldier type, and moves them through a Rudp.RudpBuffer via
 * MessageUtil. WriteImpl and ReadImpl walk the fields in one fixed order: uid, the two arrays as
 * count-prefixed lists, then the bool, the int, the long and the final int. The buffer carries no
 * field markers. Any change to the order or to a type in one method must be mirrored in the other,
 * or every later field is read from the wrong position. Equals compares every field, and it
 * compares the arrays element by element.
 */
using System;
using System.Text;


namespace Message{
	public class RecordTroopProducingMacro  : AbstractMacro 
	{
		public RecordTroopProducingMacro() {
		}
	
		public RecordTroopProducingMacro(
		int Uid
		, RecordIntValueMacro[] ProducingQueue
		, RecordIntValueMacro[] ProducingNum
		, bool IsProducing
		, int LeftTime
		, long LastCheckedTime
		, int ProducingSoldierType
		) {
			this.Uid = Uid;
			this.ProducingQueue = ProducingQueue;
			this.ProducingNum = ProducingNum;
			this.IsProducing = IsProducing;
			this.LeftTime = LeftTime;
			this.LastCheckedTime = LastCheckedTime;
			this.ProducingSoldierType = ProducingSoldierType;
		}
	

		public int Uid
		{
			get;
			set;
		}


		public RecordIntValueMacro[] ProducingQueue
		{
			get;
			set;
		}


		public RecordIntValueMacro[] ProducingNum
		{
			get;
			set;
		}


		public bool IsProducing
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


		public int ProducingSoldierType
		{
			get;
			set;
		}


		public override short MacroType
		{
			get
			{
				return 107;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			// -1 stands for a null ProducingQueue. An empty queue writes 0 and no elements.
			if (this.ProducingQueue == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.ProducingQueue.Length);
				foreach (var temp in this.ProducingQueue) {
					MessageUtil.WriteMacro(buffer, temp);
				}
			}
			if (this.ProducingNum == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.ProducingNum.Length);
				foreach (var temp in this.ProducingNum) {
					MessageUtil.WriteMacro(buffer, temp);
				}
			}
			// The scalar fields come after both arrays, so where they sit in the buffer depends on
			// how many elements the arrays wrote.
			MessageUtil.WriteBool(buffer, IsProducing);
			MessageUtil.WriteInt32(buffer, LeftTime);
			// LastCheckedTime is the only 64-bit field here and must stay paired with ReadInt64 on
			// the read side.
			MessageUtil.WriteInt64(buffer, LastCheckedTime);
			MessageUtil.WriteInt32(buffer, ProducingSoldierType);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			{
				int length = MessageUtil.ReadInt32(buffer);
				// A negative count leaves ProducingQueue unchanged rather than setting it to null,
				// so reusing an instance keeps its old queue.
				if (length >= 0) {
					this.ProducingQueue = new RecordIntValueMacro[length];
					for (int i = 0; i < length; ++i) {
						this.ProducingQueue[i] = (RecordIntValueMacro)MessageUtil.ReadMacro(buffer);
					}
				}
			}
			{
				int length = MessageUtil.ReadInt32(buffer);
				if (length >= 0) {
					this.ProducingNum = new RecordIntValueMacro[length];
					for (int i = 0; i < length; ++i) {
						this.ProducingNum[i] = (RecordIntValueMacro)MessageUtil.ReadMacro(buffer);
					}
				}
			}
			// These reads begin right after the last ProducingNum element, matching the write
			// order.
			IsProducing = MessageUtil.ReadBool(buffer);
			LeftTime = MessageUtil.ReadInt32(buffer);
			LastCheckedTime = MessageUtil.ReadInt64(buffer);
			ProducingSoldierType = MessageUtil.ReadInt32(buffer);
		}
		

		public override bool Equals(object obj)
		{
			RecordTroopProducingMacro temp = obj as RecordTroopProducingMacro;
			if (temp == null) {
				return  false;
			}
			// Each array pair counts as equal when both are null, or when both hold equal elements
			// in the same order. Queues of lengths 2 and 3 never match.
			bool isEquals = new EqualsBuilder()
					.IsEquals
					&& Uid == temp.Uid
					&& (ProducingQueue == temp.ProducingQueue || (ProducingQueue != null && temp.ProducingQueue != null && System.Linq.Enumerable.SequenceEqual(ProducingQueue, temp.ProducingQueue)))
					&& (ProducingNum == temp.ProducingNum || (ProducingNum != null && temp.ProducingNum != null && System.Linq.Enumerable.SequenceEqual(ProducingNum, temp.ProducingNum)))
					&& IsProducing == temp.IsProducing
					&& LeftTime == temp.LeftTime
					&& LastCheckedTime == temp.LastCheckedTime
					&& ProducingSoldierType == temp.ProducingSoldierType;
			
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
			builder.Append("RecordTroopProducingMacro [");
			builder.Append("Uid = ");
			builder.Append(this.Uid);
			builder.Append(", ");
			builder.Append("ProducingQueue = ");
			// Both arrays print as their type name, not as their contents.
			builder.Append(this.ProducingQueue);
			builder.Append(", ");
			builder.Append("ProducingNum = ");
			builder.Append(this.ProducingNum);
			builder.Append(", ");
			builder.Append("IsProducing = ");
			builder.Append(IsProducing);
			builder.Append(", ");
			builder.Append("LeftTime = ");
			builder.Append(LeftTime);
			builder.Append(", ");
			builder.Append("LastCheckedTime = ");
			builder.Append(LastCheckedTime);
			builder.Append(", ");
			builder.Append("ProducingSoldierType = ");
			builder.Append(ProducingSoldierType);
			builder.Append("]");
			return builder.ToString();
		}
		
	}
}
