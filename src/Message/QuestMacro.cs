/*
 * Carries a quest id, a claim flag and a raw byte payload as a network macro over RudpBuffer.
 * WriteImpl and ReadImpl must keep the same field order: the int id, the bool flag, then a
 * length-prefixed byte array in which -1 marks null. ToString lists the three properties in that
 * same order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rudp;

namespace Message
{
	public class QuestMacro: AbstractMacro
	{
		public QuestMacro()
		{
		}

		public QuestMacro(int QuestId, bool CanClaim, byte[] Data)
		{
			this.QuestId = QuestId;
			this.CanClaim = CanClaim;
			this.Data = Data;
		}

		/// /任务id
		public int QuestId {get; set;}

		/// /是否可领
		public bool CanClaim {get; set;}

		/// /任务数据(战绩记录)
		public byte[] Data {get; set;}

		/// <summary>
		/// Fixed type code reported by every instance of this class; each macro class shown here
		/// returns a different number.
		/// </summary>
		public override short MacroType {
			get { return 137; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			// Any type code passed in ends in an ArgumentException whose message names that code.
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, QuestId);
			MessageUtil.WriteBool(buffer, CanClaim);
			// -1 stands for null, while an empty array writes 0 and no bytes, so the reader can
			// tell the two apart. Example: Data {7, 9} writes QuestId, CanClaim, 2, 7, 9.
			if (Data == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, Data.Length);
				foreach (byte _item in Data) {
					MessageUtil.WriteByte(buffer, _item);
				}
			}
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			QuestId = MessageUtil.ReadInt32(buffer);
			CanClaim = MessageUtil.ReadBool(buffer);
			int DataNumber = MessageUtil.ReadInt32(buffer);
			// A negative count skips the assignment, so Data keeps whatever it held before the
			// read, which is null on a fresh instance.
			if (DataNumber >= 0) {
				List<byte> DataItems = new List<byte>();
				for (int Data_index = 0; Data_index < DataNumber; Data_index++) {
					DataItems.Add(MessageUtil.ReadByte(buffer));
				}
				Data = DataItems.ToArray();
			}
		}

		public override bool Equals(Object obj)
		{
			QuestMacro obj1 = obj as QuestMacro;
			if (obj1 == null) {
				return false;
			}
			// Only the type check and EqualsBuilder.IsEquals decide the result; QuestId, CanClaim
			// and Data are not compared here.
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			return equalsBuilder.IsEquals;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("QuestMacro [");
			builder.Append("QuestId = ");
			builder.Append(QuestId);
			builder.Append(", ");
			builder.Append("CanClaim = ");
			builder.Append(CanClaim);
			builder.Append(", ");
			builder.Append("Data = ");
			// Appending the array object prints its type name, not the byte values.
			builder.Append(Data);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
