/*
 * Serializes a stage record: a uid, a star count, a finish flag, gold and mana amounts, an open
 * flag and an int equip-claim field. The seven fields go out in a fixed order (int, int, bool,
 * float, float, bool, int) with no markers. ReadImpl reads them back in the same order, and Equals
 * compares all seven.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordStageLevelInfoMacro: AbstractMacro
	{
		public RecordStageLevelInfoMacro()
		{
		}

		/// <summary>
		/// Parameters are positional; IsFinish and IsPlay are both bools, as are Gold and Mana both
		/// floats, so swaps compile silently.
		/// </summary>
		public RecordStageLevelInfoMacro(int Uid, int StarNumber, bool IsFinish, float Gold, float Mana, bool IsPlay, int IsGetEquip)
		{
			this.Uid = Uid;
			this.StarNumber = StarNumber;
			this.IsFinish = IsFinish;
			this.Gold = Gold;
			this.Mana = Mana;
			this.IsPlay = IsPlay;
			this.IsGetEquip = IsGetEquip;
		}

		public int Uid {get; set;}

		public int StarNumber {get; set;}

		public bool IsFinish {get; set;}

		public float Gold {get; set;}

		public float Mana {get; set;}

		/// / 关卡是否开启
		public bool IsPlay {get; set;}

		/// /是否可领取装备
		public int IsGetEquip {get; set;}

		public override short MacroType {
			// Fixed type code for this class.
			get { return 104; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// The bools sit between ints and floats, so moving one of them shifts every later field
		/// for the reader.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteInt32(buffer, StarNumber);
			MessageUtil.WriteBool(buffer, IsFinish);
			MessageUtil.WriteFloat(buffer, Gold);
			MessageUtil.WriteFloat(buffer, Mana);
			MessageUtil.WriteBool(buffer, IsPlay);
			// IsGetEquip is an int, not a bool, so it is written with WriteInt32; changing its
			// type would change the wire width.
			MessageUtil.WriteInt32(buffer, IsGetEquip);
		}

		/// <summary>
		/// Mirrors WriteImpl; ReadBool and ReadInt32 must line up with WriteBool and WriteInt32 at
		/// the same positions.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			StarNumber = MessageUtil.ReadInt32(buffer);
			IsFinish = MessageUtil.ReadBool(buffer);
			Gold = MessageUtil.ReadFloat(buffer);
			Mana = MessageUtil.ReadFloat(buffer);
			IsPlay = MessageUtil.ReadBool(buffer);
			IsGetEquip = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(Object obj)
		{
			RecordStageLevelInfoMacro obj1 = obj as RecordStageLevelInfoMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			// Gold and Mana use float.Equals, so NaN matches NaN; the remaining fields compare by
			// value.
			return equalsBuilder.IsEquals
				&& Uid == obj1.Uid
				&& StarNumber == obj1.StarNumber
				&& IsFinish == obj1.IsFinish
				&& Gold.Equals(obj1.Gold)
				&& Mana.Equals(obj1.Mana)
				&& IsPlay == obj1.IsPlay
				&& IsGetEquip == obj1.IsGetEquip;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordStageLevelInfoMacro [");
			builder.Append("Uid = ");
			builder.Append(Uid);
			builder.Append(", ");
			builder.Append("StarNumber = ");
			builder.Append(StarNumber);
			builder.Append(", ");
			builder.Append("IsFinish = ");
			builder.Append(IsFinish);
			builder.Append(", ");
			builder.Append("Gold = ");
			builder.Append(Gold);
			builder.Append(", ");
			builder.Append("Mana = ");
			builder.Append(Mana);
			builder.Append(", ");
			builder.Append("IsPlay = ");
			builder.Append(IsPlay);
			builder.Append(", ");
			builder.Append("IsGetEquip = ");
			builder.Append(IsGetEquip);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
