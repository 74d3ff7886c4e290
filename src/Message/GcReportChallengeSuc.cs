/*
 * Message type 234 that carries one bool Result as its only field, encoded and decoded with
 * MessageUtil's bool helpers.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcReportChallengeSuc : AbstractNetMessage {
		public GcReportChallengeSuc() {
		}
		public GcReportChallengeSuc(bool Result) {
			this.Result = Result;
		}
		public bool Result { get; set; }
		public override short Type { get { return 234;} }
		public override string TypeName { get { return "GC_REPORT_CHALLENGE_SUC";} }
		/// <summary>
		/// This message declares no local macro types, so any call throws ArgumentException with
		/// the requested type.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteBool(buffer, Result);
		}
		public override void ReadImpl(RudpBuffer buffer) {
		    Result = MessageUtil.ReadBool(buffer);
		}
		public override bool Equals(object obj) {
			GcReportChallengeSuc tmp = obj as GcReportChallengeSuc;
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
			buffer.Append("GcReportChallengeSuc [");
			buffer.Append("Result = ");
			// The bool appears in the output as True or False.
			buffer.Append(Result);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
