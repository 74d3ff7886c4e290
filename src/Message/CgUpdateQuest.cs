/*
 * Carries a player id and an optional array of QuestMacro values across a RudpBuffer. WriteImpl
 * writes the id, then an Int32 count and each quest as a macro; ReadImpl reverses this in the same
 * order. A count of -1 encodes a null array.
 */
namespace Message {
	using Message;
	using System.Text;
	using System;
	using System.Collections.Generic;
	using System.Net.Sockets;
	using Rudp;

	public class CgUpdateQuest : AbstractNetMessage {
		public CgUpdateQuest() {
		}

		public CgUpdateQuest(long PlayerId, QuestMacro[] QuestList) {
			this.PlayerId = PlayerId;
			this.QuestList = QuestList;
		}

		public long PlayerId { get; set; }
		public QuestMacro[] QuestList { get; set; }

		public override short Type {
			get {
				return 603;
			}
		}

		public override string TypeName { 
			get {
				return "CG_UPDATE_QUEST";
			}
		}

		/// <summary>
		/// Always throws ArgumentException, because no local macro type is defined for this
		/// message.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			switch (type) {			
			default:
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteInt64(buffer, this.PlayerId);
			// The value -1 stands for a null QuestList, so the reader can tell it from an empty
			// list. For example, two quests write 2 followed by two macros, while an empty array
			// writes just 0.
			if (this.QuestList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.QuestList.Length);
				foreach (var e in this.QuestList) {
					MessageUtil.WriteMacro(buffer, e);
				}
			}
		}

		public override void ReadImpl(RudpBuffer buffer) {
			this.PlayerId = MessageUtil.ReadInt64(buffer);
			{
				int n = MessageUtil.ReadInt32(buffer);
				// A negative count skips assignment and leaves QuestList unchanged. A count of 0
				// produces an empty array, and each element read must be a QuestMacro or the cast
				// throws.
				if (n >= 0) {
					var list = new List<QuestMacro>();
					for (int i__ = 0; i__ < n; i__++) {
						list.Add((QuestMacro)MessageUtil.ReadMacro(buffer));
					}
					this.QuestList = list.ToArray();
				}
			}
		}

		public override bool Equals(object obj) {
			var o = obj as CgUpdateQuest;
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
			str.Append("CgUpdateQuest [");
			str.Append("PlayerId = ");
			str.Append(this.PlayerId);
			str.Append(", ");
			str.Append("QuestList = ");
			str.Append(this.QuestList);
			str.Append("]");
			return str.ToString();
		}
	}
}
