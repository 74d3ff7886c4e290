/*
 * Carries a player id and four Int32 values: BaseRuneId, Count, CostMana and CostSoul. WriteImpl
 * writes them and ReadImpl reads them in identical order. Because the four ints share one type,
 * reordering them on only one side would not fail; it would swap values, for example reading
 * CostMana into Count.
 */
namespace Message {
	using Message;
	using System.Text;
	using System;
	using System.Net.Sockets;
	using Rudp;

	public class CgUpgradeRune : AbstractNetMessage {
		public CgUpgradeRune() {
		}

		public CgUpgradeRune(long PlayerId, int BaseRuneId, int Count, int CostMana, int CostSoul) {
			this.PlayerId = PlayerId;
			this.BaseRuneId = BaseRuneId;
			this.Count = Count;
			this.CostMana = CostMana;
			this.CostSoul = CostSoul;
		}

		public long PlayerId { get; set; }
		public int BaseRuneId { get; set; }
		public int Count { get; set; }
		public int CostMana { get; set; }
		public int CostSoul { get; set; }

		public override short Type {
			get {
				return 1201;
			}
		}

		public override string TypeName { 
			get {
				return "CG_UPGRADE_RUNE";
			}
		}

		/// <summary>
		/// Always throws ArgumentException for any type code, because no local macro classes exist
		/// for this message.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			switch (type) {			
			default:
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
		}

		/// <summary>
		/// The wire order is an Int64 followed by four Int32 values, and ReadImpl depends on this
		/// exact sequence.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteInt64(buffer, this.PlayerId);
			MessageUtil.WriteInt32(buffer, this.BaseRuneId);
			MessageUtil.WriteInt32(buffer, this.Count);
			MessageUtil.WriteInt32(buffer, this.CostMana);
			MessageUtil.WriteInt32(buffer, this.CostSoul);
		}

		public override void ReadImpl(RudpBuffer buffer) {
			this.PlayerId = MessageUtil.ReadInt64(buffer);
			this.BaseRuneId = MessageUtil.ReadInt32(buffer);
			this.Count = MessageUtil.ReadInt32(buffer);
			this.CostMana = MessageUtil.ReadInt32(buffer);
			this.CostSoul = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj) {
			var o = obj as CgUpgradeRune;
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

		/// <summary>
		/// Lists all five values in declaration order, which is also their order on the wire.
		/// </summary>
		public override string ToString() {
			var str = new StringBuilder();
			str.Append("CgUpgradeRune [");
			str.Append("PlayerId = ");
			str.Append(this.PlayerId);
			str.Append(", ");
			str.Append("BaseRuneId = ");
			str.Append(this.BaseRuneId);
			str.Append(", ");
			str.Append("Count = ");
			str.Append(this.Count);
			str.Append(", ");
			str.Append("CostMana = ");
			str.Append(this.CostMana);
			str.Append(", ");
			str.Append("CostSoul = ");
			str.Append(this.CostSoul);
			str.Append("]");
			return str.ToString();
		}
	}
}
