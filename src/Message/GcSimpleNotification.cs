/*
 * Message type 502 whose only payload is the Notification string, passed through MessageUtil's
 * string helpers.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcSimpleNotification : AbstractNetMessage {
		public GcSimpleNotification() {
		}
		public GcSimpleNotification(string Notification) {
			this.Notification = Notification;
		}
		public string Notification { get; set; }
		public override short Type { get { return 502;} }
		public override string TypeName { get { return "GC_SIMPLE_NOTIFICATION";} }
		/// <summary>
		/// No local macro types belong to this message, so any call throws ArgumentException naming
		/// the type.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteString(buffer, Notification);
		}
		public override void ReadImpl(RudpBuffer buffer) {
		    Notification = MessageUtil.ReadString(buffer);
		}
		public override bool Equals(object obj) {
			GcSimpleNotification tmp = obj as GcSimpleNotification;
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
			buffer.Append("GcSimpleNotification [");
			buffer.Append("Notification = ");
			// Appending a null string adds nothing, so a null Notification prints as "Notification
			// = ]".
			buffer.Append(Notification);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
