/*
 * Message type 413 that holds one byte ErrorCode, written and read with MessageUtil's byte
 * helpers.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcTbtCheckIapResult : AbstractNetMessage {
		public GcTbtCheckIapResult() {
		}
		public GcTbtCheckIapResult(byte ErrorCode) {
			this.ErrorCode = ErrorCode;
		}
		/// <summary>
		/// ErrorCode is a byte, so it ranges from 0 to 255. No particular value is given a meaning
		/// here.
		/// </summary>
		public byte ErrorCode { get; set; }
		public override short Type { get { return 413;} }
		public override string TypeName { get { return "GC_TBT_CHECK_IAP_RESULT";} }
		/// <summary>
		/// No local macro types exist here, so any call throws ArgumentException with the requested
		/// type.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteByte(buffer, ErrorCode);
		}
		public override void ReadImpl(RudpBuffer buffer) {
		    ErrorCode = MessageUtil.ReadByte(buffer);
		}
		public override bool Equals(object obj) {
			GcTbtCheckIapResult tmp = obj as GcTbtCheckIapResult;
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
			buffer.Append("GcTbtCheckIapResult [");
			buffer.Append("ErrorCode = ");
			buffer.Append(ErrorCode);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
