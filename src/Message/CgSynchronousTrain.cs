/*
 * Serializes a player id, a finish type byte, a crystal cost and five arrays of macro records to
 * and from a RudpBuffer. WriteImpl emits the three scalars first, then writes each array as an
 * Int32 count followed by its elements through MessageUtil.WriteMacro. ReadImpl consumes the same
 * fields in exactly the same order, so the two methods together define one wire layout and must be
 * changed together. A null array is written as a count of -1 and is not assigned on read, while an
 * empty array round-trips as an empty array. NewLocal admits no local macro types.
 */
namespace Message {
	using Message;
	using System.Text;
	using System;
	using System.Collections.Generic;
	using System.Net.Sockets;
	using Rudp;

	public class CgSynchronousTrain : AbstractNetMessage {
		public CgSynchronousTrain() {
		}

		public CgSynchronousTrain(long PlayerId, byte FinishType, int CrystalCosted, RecordTroopProducingMacro[] TroopProducingRecords, RecordTroopProducedMacro[] TroopProducedRecords, TroopProducingListMacro[] TroopProducingList, TroopInfoMacro[] AddOrDeductList, TroopUsedTimeMacro[] TroopUsedTimeList) {
			this.PlayerId = PlayerId;
			this.FinishType = FinishType;
			this.CrystalCosted = CrystalCosted;
			this.TroopProducingRecords = TroopProducingRecords;
			this.TroopProducedRecords = TroopProducedRecords;
			this.TroopProducingList = TroopProducingList;
			this.AddOrDeductList = AddOrDeductList;
			this.TroopUsedTimeList = TroopUsedTimeList;
		}

		public long PlayerId { get; set; }
		public byte FinishType { get; set; }
		public int CrystalCosted { get; set; }
		public RecordTroopProducingMacro[] TroopProducingRecords { get; set; }
		public RecordTroopProducedMacro[] TroopProducedRecords { get; set; }
		public TroopProducingListMacro[] TroopProducingList { get; set; }
		public TroopInfoMacro[] AddOrDeductList { get; set; }
		public TroopUsedTimeMacro[] TroopUsedTimeList { get; set; }

		/// <summary>
		/// Returns the same code for every instance of this class, and TypeName returns the
		/// matching text label; neither depends on the message's field values.
		/// </summary>
		public override short Type {
			get {
				return 142;
			}
		}

		public override string TypeName { 
			get {
				return "CG_SYNCHRONOUS_TRAIN";
			}
		}

		/// <summary>
		/// No local macro types exist for this message, so any type code, for example 5, reaches
		/// the default branch and throws ArgumentException with that code in its text.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			switch (type) {			
			default:
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer) {
			// The scalars are written first, as Int64, Byte and then Int32. ReadImpl reads the
			// same types in the same order, and reordering them on one side only would misalign
			// every field after them.
			MessageUtil.WriteInt64(buffer, this.PlayerId);
			MessageUtil.WriteByte(buffer, this.FinishType);
			MessageUtil.WriteInt32(buffer, this.CrystalCosted);
			// A count of -1 marks a null array so the reader can tell it apart from an empty one.
			// For example, three records write 3 followed by three macros, an empty array writes 0
			// and nothing else, and null writes only -1.
			if (this.TroopProducingRecords == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.TroopProducingRecords.Length);
				foreach (var e in this.TroopProducingRecords) {
					MessageUtil.WriteMacro(buffer, e);
				}
			}
			if (this.TroopProducedRecords == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.TroopProducedRecords.Length);
				foreach (var e in this.TroopProducedRecords) {
					MessageUtil.WriteMacro(buffer, e);
				}
			}
			if (this.TroopProducingList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.TroopProducingList.Length);
				foreach (var e in this.TroopProducingList) {
					MessageUtil.WriteMacro(buffer, e);
				}
			}
			if (this.AddOrDeductList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.AddOrDeductList.Length);
				foreach (var e in this.AddOrDeductList) {
					MessageUtil.WriteMacro(buffer, e);
				}
			}
			// This is the last array block. Any field appended after it must also be read after
			// the TroopUsedTimeList block in ReadImpl.
			if (this.TroopUsedTimeList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.TroopUsedTimeList.Length);
				foreach (var e in this.TroopUsedTimeList) {
					MessageUtil.WriteMacro(buffer, e);
				}
			}
		}

		public override void ReadImpl(RudpBuffer buffer) {
			this.PlayerId = MessageUtil.ReadInt64(buffer);
			this.FinishType = MessageUtil.ReadByte(buffer);
			this.CrystalCosted = MessageUtil.ReadInt32(buffer);
			{
				// Each block reads a count, then reads that many macros and casts each result of
				// ReadMacro to the element type expected at this position. A non-null macro of any
				// other type makes the cast throw InvalidCastException.
				int n = MessageUtil.ReadInt32(buffer);
				// A negative count, such as the -1 written for null, skips the block and leaves
				// the property as it was. On an instance built with the parameterless constructor,
				// that value is null.
				if (n >= 0) {
					var list = new List<RecordTroopProducingMacro>();
					for (int i__ = 0; i__ < n; i__++) {
						list.Add((RecordTroopProducingMacro)MessageUtil.ReadMacro(buffer));
					}
					// Copying the list into an array keeps the property's array type; a count of 0
					// yields an empty array, not null.
					this.TroopProducingRecords = list.ToArray();
				}
			}
			{
				int n = MessageUtil.ReadInt32(buffer);
				if (n >= 0) {
					var list = new List<RecordTroopProducedMacro>();
					for (int i__ = 0; i__ < n; i__++) {
						list.Add((RecordTroopProducedMacro)MessageUtil.ReadMacro(buffer));
					}
					this.TroopProducedRecords = list.ToArray();
				}
			}
			{
				int n = MessageUtil.ReadInt32(buffer);
				if (n >= 0) {
					var list = new List<TroopProducingListMacro>();
					for (int i__ = 0; i__ < n; i__++) {
						list.Add((TroopProducingListMacro)MessageUtil.ReadMacro(buffer));
					}
					this.TroopProducingList = list.ToArray();
				}
			}
			{
				int n = MessageUtil.ReadInt32(buffer);
				if (n >= 0) {
					var list = new List<TroopInfoMacro>();
					for (int i__ = 0; i__ < n; i__++) {
						list.Add((TroopInfoMacro)MessageUtil.ReadMacro(buffer));
					}
					this.AddOrDeductList = list.ToArray();
				}
			}
			{
				int n = MessageUtil.ReadInt32(buffer);
				if (n >= 0) {
					var list = new List<TroopUsedTimeMacro>();
					for (int i__ = 0; i__ < n; i__++) {
						list.Add((TroopUsedTimeMacro)MessageUtil.ReadMacro(buffer));
					}
					this.TroopUsedTimeList = list.ToArray();
				}
			}
		}

		public override bool Equals(object obj) {
			var o = obj as CgSynchronousTrain;
			if (o == null) {
				return false;
			} else {
				return new EqualsBuilder()
						.IsEquals;
			}
		}

		public override int GetHashCode() {
			return new HashCodeBuilder()
					.HashCode;
		}

		/// <summary>
		/// Values appear in declaration order inside brackets, separated by commas. Each array is
		/// passed to Append(object), which uses the array's own ToString.
		/// </summary>
		public override string ToString() {
			var str = new StringBuilder();
			str.Append("CgSynchronousTrain [");
			str.Append("PlayerId = ");
			str.Append(this.PlayerId);
			str.Append(", ");
			str.Append("FinishType = ");
			str.Append(this.FinishType);
			str.Append(", ");
			str.Append("CrystalCosted = ");
			str.Append(this.CrystalCosted);
			str.Append(", ");
			str.Append("TroopProducingRecords = ");
			str.Append(this.TroopProducingRecords);
			str.Append(", ");
			str.Append("TroopProducedRecords = ");
			str.Append(this.TroopProducedRecords);
			str.Append(", ");
			str.Append("TroopProducingList = ");
			str.Append(this.TroopProducingList);
			str.Append(", ");
			str.Append("AddOrDeductList = ");
			str.Append(this.AddOrDeductList);
			str.Append(", ");
			str.Append("TroopUsedTimeList = ");
			str.Append(this.TroopUsedTimeList);
			str.Append("]");
			return str.ToString();
		}
	}
}
