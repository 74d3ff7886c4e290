/*
 * Carries a player id, an Int32 HeroName, a byte SlotId and an Int32 CostSoul. WriteImpl
 * serializes them field by field to a RudpBuffer, and ReadImpl reads them back in the same
 * sequence. All four values are fixed-width scalars, so the message has no null or count handling.
 * HeroName is declared as an int, not text, and travels as an Int32.
 */
namespace Message {
	using Message;
	using System.Text;
	using System;
	using System.Net.Sockets;
	using Rudp;

	public class CgUnlockHeroRuneSlot : AbstractNetMessage {
		public CgUnlockHeroRuneSlot() {
		}

		public CgUnlockHeroRuneSlot(long PlayerId, int HeroName, byte SlotId, int CostSoul) {
			this.PlayerId = PlayerId;
			this.HeroName = HeroName;
			this.SlotId = SlotId;
			this.CostSoul = CostSoul;
		}

		public long PlayerId { get; set; }
		public int HeroName { get; set; }
		public byte SlotId { get; set; }
		public int CostSoul { get; set; }

		public override short Type {
			get {
				return 1203;
			}
		}

		public override string TypeName { 
			get {
				return "CG_UNLOCK_HERO_RUNE_SLOT";
			}
		}

		/// <summary>
		/// Always throws ArgumentException, because no local macro type is registered for this
		/// message.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			switch (type) {			
			default:
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteInt64(buffer, this.PlayerId);
			MessageUtil.WriteInt32(buffer, this.HeroName);
			// SlotId is written as a single byte value, so only 0 to 255 can be carried. The byte
			// type of the property already limits it to that range.
			MessageUtil.WriteByte(buffer, this.SlotId);
			MessageUtil.WriteInt32(buffer, this.CostSoul);
		}

		/// <summary>
		/// Reads Int64, Int32, Byte and Int32, in that order. Reading SlotId with a wider reader
		/// would misalign CostSoul.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer) {
			this.PlayerId = MessageUtil.ReadInt64(buffer);
			this.HeroName = MessageUtil.ReadInt32(buffer);
			this.SlotId = MessageUtil.ReadByte(buffer);
			this.CostSoul = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj) {
			var o = obj as CgUnlockHeroRuneSlot;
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
			str.Append("CgUnlockHeroRuneSlot [");
			str.Append("PlayerId = ");
			str.Append(this.PlayerId);
			str.Append(", ");
			str.Append("HeroName = ");
			str.Append(this.HeroName);
			str.Append(", ");
			str.Append("SlotId = ");
			str.Append(this.SlotId);
			str.Append(", ");
			str.Append("CostSoul = ");
			str.Append(this.CostSoul);
			str.Append("]");
			return str.ToString();
		}
	}
}
