/*
 * Carries a player id, a TypeId string and an OrderId string, written to a RudpBuffer by WriteImpl
 * and read back in the same order by ReadImpl. Equals compares all three fields after the
 * builder's result.
 */
namespace Message {
	using Message;
	using System.Text;
	using System;
	using System.Net.Sockets;
	using Rudp;

	public class CgXiaomiCheckIap : AbstractNetMessage {
		public CgXiaomiCheckIap() {
		}

		public CgXiaomiCheckIap(long PlayerId, string TypeId, string OrderId) {
			this.PlayerId = PlayerId;
			this.TypeId = TypeId;
			this.OrderId = OrderId;
		}

		public long PlayerId { get; set; }
		public string TypeId { get; set; }
		public string OrderId { get; set; }

		public override short Type {
			get {
				return 422;
			}
		}

		public override string TypeName { 
			get {
				return "CG_XIAOMI_CHECK_IAP";
			}
		}

		/// <summary>
		/// Every type code throws ArgumentException, because only the default branch exists.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			switch (type) {			
			default:
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteInt64(buffer, this.PlayerId);
			MessageUtil.WriteString(buffer, this.TypeId);
			MessageUtil.WriteString(buffer, this.OrderId);
		}

		public override void ReadImpl(RudpBuffer buffer) {
			this.PlayerId = MessageUtil.ReadInt64(buffer);
			this.TypeId = MessageUtil.ReadString(buffer);
			this.OrderId = MessageUtil.ReadString(buffer);
		}

		public override bool Equals(object obj) {
			var o = obj as CgXiaomiCheckIap;
			if (o == null) {
				return false;
			} else {
				// Beyond the builder's result, equality requires the same PlayerId and
				// ordinal-equal TypeId and OrderId. The static string.Equals treats two nulls as
				// equal and a null against text as unequal.
				return new EqualsBuilder()
						.IsEquals
						&& this.PlayerId == o.PlayerId
						&& string.Equals(this.TypeId, o.TypeId)
						&& string.Equals(this.OrderId, o.OrderId);
			}
		}

		public override int GetHashCode() {
			return new HashCodeBuilder()
					.HashCode;
		}

		public override string ToString() {
			var str = new StringBuilder();
			str.Append("CgXiaomiCheckIap [");
			str.Append("PlayerId = ");
			str.Append(this.PlayerId);
			str.Append(", ");
			str.Append("TypeId = ");
			str.Append(this.TypeId);
			str.Append(", ");
			str.Append("OrderId = ");
			str.Append(this.OrderId);
			str.Append("]");
			return str.ToString();
		}
	}
}
