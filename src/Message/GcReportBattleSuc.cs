/*
 * Message type 220 whose whole payload is one bool Result, written with WriteBool and read back
 * with ReadBool at the same position.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcReportBattleSuc : AbstractNetMessage {
		public GcReportBattleSuc() {
		}
		public GcReportBattleSuc(bool Result) {
			this.Result = Result;
		}
		public bool Result { get; set; }
		public override short Type { get { return 220;} }
		public override string TypeName { get { return "GC_REPORT_BATTLE_SUC";} }
		/// <summary>
		/// No local macro types belong to this message, so any call throws ArgumentException naming
		/// the type.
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
			GcReportBattleSuc tmp = obj as GcReportBattleSuc;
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
			buffer.Append("GcReportBattleSuc [");
			buffer.Append("Result = ");
			// StringBuilder formats the bool as True or False.
			buffer.Append(Result);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
