/*
 * Pairs a player id with a single ActivityQuestMacro and moves both through a RudpBuffer.
 * WriteImpl writes the id and then hands Quest to MessageUtil.WriteMacro, and ReadImpl reads them
 * back in that order. Quest has no count prefix, so the encoding of a null Quest is left entirely
 * to MessageUtil.
 */
namespace Message {
	using Message;
	using System.Text;
	using System;
	using System.Net.Sockets;
	using Rudp;

	public class CgUpdateActivityQuest : AbstractNetMessage {
		public CgUpdateActivityQuest() {
		}

		public CgUpdateActivityQuest(long PlayerId, ActivityQuestMacro Quest) {
			this.PlayerId = PlayerId;
			this.Quest = Quest;
		}

		public long PlayerId { get; set; }
		public ActivityQuestMacro Quest { get; set; }

		public override short Type {
			get {
				return 653;
			}
		}

		public override string TypeName { 
			get {
				return "CG_UPDATE_ACTIVITY_QUEST";
			}
		}

		/// <summary>
		/// Every type code throws ArgumentException, because the switch has only a default branch.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			switch (type) {			
			default:
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteInt64(buffer, this.PlayerId);
			MessageUtil.WriteMacro(buffer, this.Quest);
		}

		public override void ReadImpl(RudpBuffer buffer) {
			this.PlayerId = MessageUtil.ReadInt64(buffer);
			// The result of ReadMacro is cast to ActivityQuestMacro, so a non-null macro of
			// another type throws InvalidCastException here.
			this.Quest = (ActivityQuestMacro)MessageUtil.ReadMacro(buffer);
		}

		public override bool Equals(object obj) {
			var o = obj as CgUpdateActivityQuest;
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
			str.Append("CgUpdateActivityQuest [");
			str.Append("PlayerId = ");
			str.Append(this.PlayerId);
			str.Append(", ");
			str.Append("Quest = ");
			str.Append(this.Quest);
			str.Append("]");
			return str.ToString();
		}
	}
}
