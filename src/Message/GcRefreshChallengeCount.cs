/*
 * Message type 244 whose payload is a single Int32 challenge count, written and read by one
 * matching MessageUtil call each.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcRefreshChallengeCount : AbstractNetMessage {
		public GcRefreshChallengeCount() {
		}
		public GcRefreshChallengeCount(int CurChallengeCount) {
			this.CurChallengeCount = CurChallengeCount;
		}
		public int CurChallengeCount { get; set; }
		public override short Type { get { return 244;} }
		public override string TypeName { get { return "GC_REFRESH_CHALLENGE_COUNT";} }
		/// <summary>
		/// This message has no local macro types, so any call throws ArgumentException naming the
		/// type.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteInt32(buffer, CurChallengeCount);
		}
		public override void ReadImpl(RudpBuffer buffer) {
		    // The value comes back exactly as it was written, with no range check, so negative
		    // counts pass through unchanged.
		    CurChallengeCount = MessageUtil.ReadInt32(buffer);
		}
		public override bool Equals(object obj) {
			GcRefreshChallengeCount tmp = obj as GcRefreshChallengeCount;
			if (tmp == null) {
				return false;
			}
			bool equals = new EqualsBuilder()
				.IsEquals;
			return equals;  
		}

		
		public override int GetHashCode() {
			return new HashCodeBuilder()
				.HashCode;
		}
		
		public override string ToString() {
			StringBuilder buffer = new StringBuilder();
			buffer.Append("GcRefreshChallengeCount [");
			buffer.Append("CurChallengeCount = ");
			buffer.Append(CurChallengeCount);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
