/*
 * Carries two arrays, ActivityNoticeMacro entries under AddedOrUpdatedArray and Int32 values under
 * RemovedArray. WriteImpl writes them to a RudpBuffer and ReadImpl reads them back in the same
 * order. Each array is preceded by an Int32 count, where -1 means null. The layout matches
 * GcActivityBonusUpdatedList except for the element macro type and the Type and TypeName values.
 */
namespace Message {
	using Message;
	using System.Text;
	using System;
	using System.Collections.Generic;
	using System.Net.Sockets;
	using Rudp;

	public class GcActivityNoticeUpdatedList : AbstractNetMessage {
		public GcActivityNoticeUpdatedList() {
		}

		public GcActivityNoticeUpdatedList(ActivityNoticeMacro[] AddedOrUpdatedArray, int[] RemovedArray) {
			this.AddedOrUpdatedArray = AddedOrUpdatedArray;
			this.RemovedArray = RemovedArray;
		}

		public ActivityNoticeMacro[] AddedOrUpdatedArray { get; set; }
		public int[] RemovedArray { get; set; }

		public override short Type {
			get {
				return 802;
			}
		}

		public override string TypeName { 
			get {
				return "GC_ACTIVITY_NOTICE_UPDATED_LIST";
			}
		}

		/// <summary>
		/// Any type code throws ArgumentException, because the switch has only a default branch.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			switch (type) {			
			default:
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer) {
			// A null array writes -1 and nothing else. For example, two notices write 2 followed
			// by two macros.
			if (this.AddedOrUpdatedArray == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.AddedOrUpdatedArray.Length);
				foreach (var e in this.AddedOrUpdatedArray) {
					MessageUtil.WriteMacro(buffer, e);
				}
			}
			if (this.RemovedArray == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.RemovedArray.Length);
				// Each removed value is written as a bare Int32, with no per-element prefix, so an
				// array of length n adds n Int32 values after its count.
				foreach (var e in this.RemovedArray) {
					MessageUtil.WriteInt32(buffer, e);
				}
			}
		}

		public override void ReadImpl(RudpBuffer buffer) {
			{
				int n = MessageUtil.ReadInt32(buffer);
				// A negative count skips assignment, leaving the property as it was, while 0
				// yields an empty array. Each macro read is cast to ActivityNoticeMacro.
				if (n >= 0) {
					var list = new List<ActivityNoticeMacro>();
					for (int i__ = 0; i__ < n; i__++) {
						list.Add((ActivityNoticeMacro)MessageUtil.ReadMacro(buffer));
					}
					this.AddedOrUpdatedArray = list.ToArray();
				}
			}
			{
				int n = MessageUtil.ReadInt32(buffer);
				// Reads RemovedArray only after the macro block has been fully consumed, matching
				// WriteImpl; each ReadInt32 produces one element.
				if (n >= 0) {
					var list = new List<int>();
					for (int i__ = 0; i__ < n; i__++) {
						list.Add(MessageUtil.ReadInt32(buffer));
					}
					this.RemovedArray = list.ToArray();
				}
			}
		}

		public override bool Equals(object obj) {
			var o = obj as GcActivityNoticeUpdatedList;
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

		public override string ToString() {
			var str = new StringBuilder();
			str.Append("GcActivityNoticeUpdatedList [");
			str.Append("AddedOrUpdatedArray = ");
			str.Append(this.AddedOrUpdatedArray);
			str.Append(", ");
			str.Append("RemovedArray = ");
			str.Append(this.RemovedArray);
			str.Append("]");
			return str.ToString();
		}
	}
}
