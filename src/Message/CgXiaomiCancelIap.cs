/*
 * Carries a player id and an OrderId string through a RudpBuffer, with the id first and the string
 * second in both WriteImpl and ReadImpl. There is no TypeId field, so the layout is an Int64 plus
 * one string.
 */
namespace Message {
	using Message;
	using System.Text;
	using System;
	using System.Net.Sockets;
	using Rudp;

	public class CgXiaomiCancelIap : AbstractNetMessage {
		public CgXiaomiCancelIap() {
		}

		public CgXiaomiCancelIap(long PlayerId, string OrderId) {
			this.PlayerId = PlayerId;
			this.OrderId = OrderId;
		}

		public long PlayerId { get; set; }
		public string OrderId { get; set; }

		public override short Type {
			get {
				return 424;
			}
		}

		public override string TypeName { 
			get {
				return "CG_XIAOMI_CANCEL_IAP";
			}
		}

		/// <summary>
		/// The switch has no cases, so every type code ends in ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			switch (type) {			
			default:
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteInt64(buffer, this.PlayerId);
			MessageUtil.WriteString(buffer, this.OrderId);
		}

		/// <summary>
		/// Must read in the same order WriteImpl writes, or the string reader would consume the
		/// id's bytes.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer) {
			this.PlayerId = MessageUtil.ReadInt64(buffer);
			this.OrderId = MessageUtil.ReadString(buffer);
		}

		public override bool Equals(object obj) {
			var o = obj as CgXiaomiCancelIap;
			if (o == null) {
				return false;
			} else {
				return new EqualsBuilder()
						.IsEquals;
			}
		}

		public override int GetHashCode() {
			return new HashCodeBuilder()
					.HashCode;
		}

		public override string ToString() {
			var str = new StringBuilder();
			str.Append("CgXiaomiCancelIap [");
			str.Append("PlayerId = ");
			str.Append(this.PlayerId);
			str.Append(", ");
			str.Append("OrderId = ");
			str.Append(this.OrderId);
			str.Append("]");
			return str.ToString();
		}
	}
}
