/*
 * Serializes a troop entry made of an int uid, a byte type and a byte level. WriteImpl and
 * ReadImpl use that order, and Equals compares all three fields.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordTroopInfoMacro: AbstractMacro
	{
		public RecordTroopInfoMacro()
		{
		}

		/// <summary>
		/// TroopType and TroopLevel are both bytes and positional, so swapping them compiles
		/// without error.
		/// </summary>
		public RecordTroopInfoMacro(int Uid, byte TroopType, byte TroopLevel)
		{
			this.Uid = Uid;
			this.TroopType = TroopType;
			this.TroopLevel = TroopLevel;
		}

		public int Uid {get; set;}

		/// <summary>
		/// A byte, so the value is limited to 0 to 255.
		/// </summary>
		public byte TroopType {get; set;}

		public byte TroopLevel {get; set;}

		public override short MacroType {
			// Fixed type code for this class.
			get { return 110; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			// Two single-byte writes follow the int, so the reader must use ReadByte for both; a
			// wider read would consume later data.
			MessageUtil.WriteByte(buffer, TroopType);
			MessageUtil.WriteByte(buffer, TroopLevel);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			TroopType = MessageUtil.ReadByte(buffer);
			TroopLevel = MessageUtil.ReadByte(buffer);
		}

		public override bool Equals(Object obj)
		{
			RecordTroopInfoMacro obj1 = obj as RecordTroopInfoMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			// All three fields must match for two instances to be equal.
			return equalsBuilder.IsEquals
				&& Uid == obj1.Uid
				&& TroopType == obj1.TroopType
				&& TroopLevel == obj1.TroopLevel;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordTroopInfoMacro [");
			builder.Append("Uid = ");
			builder.Append(Uid);
			builder.Append(", ");
			builder.Append("TroopType = ");
			builder.Append(TroopType);
			builder.Append(", ");
			builder.Append("TroopLevel = ");
			builder.Append(TroopLevel);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
