/*
 * Message type 160 that carries two Int32 values, ShieldLeftTime and then ShieldBuyCdLeftTime.
 * WriteImpl and ReadImpl use the same order, and that order alone tells the two values apart in
 * the buffer.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcShiledUpdate : AbstractNetMessage {
		public GcShiledUpdate() {
		}
		public GcShiledUpdate(int ShieldLeftTime, int ShieldBuyCdLeftTime) {
			this.ShieldLeftTime = ShieldLeftTime;
			this.ShieldBuyCdLeftTime = ShieldBuyCdLeftTime;
		}
		public int ShieldLeftTime { get; set; }
		public int ShieldBuyCdLeftTime { get; set; }
		public override short Type { get { return 160;} }
		public override string TypeName { get { return "GC_SHILED_UPDATE";} }
		/// <summary>
		/// This message has no local macro types, so any call throws ArgumentException naming the
		/// type.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			// Both values are plain Int32 with no unit or range applied here, so they are sent
			// exactly as set.
			MessageUtil.WriteInt32(buffer, ShieldLeftTime);
			MessageUtil.WriteInt32(buffer, ShieldBuyCdLeftTime);
		}
		public override void ReadImpl(RudpBuffer buffer) {
		    ShieldLeftTime = MessageUtil.ReadInt32(buffer);
		    ShieldBuyCdLeftTime = MessageUtil.ReadInt32(buffer);
		}
		public override bool Equals(object obj) {
			GcShiledUpdate tmp = obj as GcShiledUpdate;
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
			buffer.Append("GcShiledUpdate [");
			buffer.Append("ShieldLeftTime = ");
			buffer.Append(ShieldLeftTime);
			buffer.Append(", ");
			buffer.Append("ShieldBuyCdLeftTime = ");
			buffer.Append(ShieldBuyCdLeftTime);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}
