/*
 * Message type 860 with no payload: the type identifier alone carries the meaning, and WriteImpl
 * and ReadImpl add and consume nothing.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcRemoveSpecialActivity1 : AbstractNetMessage {
		public GcRemoveSpecialActivity1() {
		}
		public override short Type { get { return 860;} }
		public override string TypeName { get { return "GC_REMOVE_SPECIAL_ACTIVITY1";} }
		/// <summary>
		/// No local macro types exist here, so any call throws ArgumentException.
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
			GcRemoveSpecialActivity1 tmp = obj as GcRemoveSpecialActivity1;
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
			buffer.Append("GcRemoveSpecialActivity1 [");
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
