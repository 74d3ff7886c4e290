/*
 * Message type 121 made of two Int16 fields, Erroecode and CgMessageId, which are written and read
 * in that order.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcSimpleMessage : AbstractNetMessage {
		public GcSimpleMessage() {
		}
		public GcSimpleMessage(short Erroecode, short CgMessageId) {
			this.Erroecode = Erroecode;
			this.CgMessageId = CgMessageId;
		}
		public short Erroecode { get; set; }
		public short CgMessageId { get; set; }
		public override short Type { get { return 121;} }
		public override string TypeName { get { return "GC_SIMPLE_MESSAGE";} }
		/// <summary>
		/// No local macro types exist for this message, so any call throws ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			// Both values are shorts, so each must fit in -32768 to 32767. Swapping the two writes
			// would require swapping the two reads in ReadImpl as well.
			MessageUtil.WriteInt16(buffer, Erroecode);
			MessageUtil.WriteInt16(buffer, CgMessageId);
		}
		public override void ReadImpl(RudpBuffer buffer) {
		    Erroecode = MessageUtil.ReadInt16(buffer);
		    CgMessageId = MessageUtil.ReadInt16(buffer);
		}
		public override bool Equals(object obj) {
			GcSimpleMessage tmp = obj as GcSimpleMessage;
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
			buffer.Append("GcSimpleMessage [");
			buffer.Append("Erroecode = ");
			buffer.Append(Erroecode);
			buffer.Append(", ");
			buffer.Append("CgMessageId = ");
			buffer.Append(CgMessageId);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
