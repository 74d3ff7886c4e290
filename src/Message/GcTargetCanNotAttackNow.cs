/*
 * Message type 219 with no payload; receiving the type is the whole signal.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcTargetCanNotAttackNow : AbstractNetMessage {
		public GcTargetCanNotAttackNow() {
		}
		public override short Type { get { return 219;} }
		public override string TypeName { get { return "GC_TARGET_CAN_NOT_ATTACK_NOW";} }
		/// <summary>
		/// This message declares no local macro types, so any call throws ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		/// <summary>
		/// Writes no bytes, which matches ReadImpl reading none.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer) {
		}
		public override void ReadImpl(RudpBuffer buffer) {
		}
		public override bool Equals(object obj) {
			GcTargetCanNotAttackNow tmp = obj as GcTargetCanNotAttackNow;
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
			buffer.Append("GcTargetCanNotAttackNow [");
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
