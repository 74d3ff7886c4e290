/*
 * Message type 224 that carries a single byte Result, moved through MessageUtil's byte helpers on
 * both write and read.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcRevengeResult : AbstractNetMessage {
		public GcRevengeResult() {
		}
		public GcRevengeResult(byte Result) {
			this.Result = Result;
		}
		/// <summary>
		/// Being a byte, Result holds 0 to 255. The code here gives no meaning to particular
		/// values.
		/// </summary>
		public byte Result { get; set; }
		public override short Type { get { return 224;} }
		public override string TypeName { get { return "GC_REVENGE_RESULT";} }
		/// <summary>
		/// No local macro types exist here, so any call throws ArgumentException naming the type.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteByte(buffer, Result);
		}
		public override void ReadImpl(RudpBuffer buffer) {
		    Result = MessageUtil.ReadByte(buffer);
		}
		public override bool Equals(object obj) {
			GcRevengeResult tmp = obj as GcRevengeResult;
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
			buffer.Append("GcRevengeResult [");
			buffer.Append("Result = ");
			buffer.Append(Result);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
