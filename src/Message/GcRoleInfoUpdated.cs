/*
 * Message type 162 whose payload is one Int64 AllianceId, passed through MessageUtil's Int64
 * helpers in WriteImpl and ReadImpl.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcRoleInfoUpdated : AbstractNetMessage {
		public GcRoleInfoUpdated() {
		}
		public GcRoleInfoUpdated(long AllianceId) {
			this.AllianceId = AllianceId;
		}
		public long AllianceId { get; set; }
		public override short Type { get { return 162;} }
		public override string TypeName { get { return "GC_ROLE_INFO_UPDATED";} }
		/// <summary>
		/// This message declares no local macro types, so any call throws ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			// The value is written as Int64 so the full long range survives. A narrower write
			// would also need a matching change in ReadImpl.
			MessageUtil.WriteInt64(buffer, AllianceId);
		}
		public override void ReadImpl(RudpBuffer buffer) {
		    AllianceId = MessageUtil.ReadInt64(buffer);
		}
		public override bool Equals(object obj) {
			GcRoleInfoUpdated tmp = obj as GcRoleInfoUpdated;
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
			buffer.Append("GcRoleInfoUpdated [");
			buffer.Append("AllianceId = ");
			buffer.Append(AllianceId);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
