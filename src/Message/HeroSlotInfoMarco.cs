/*
 * Describes one hero slot, macro type code 161: a byte SlotId, a bool Unlocked flag and an Int32
 * RuneIdEquiped. DropedHeroInfoMacro writes and reads arrays of this type, and WriteImpl and
 * ReadImpl here move the three fields through a RudpBuffer in one order. Equals compares all three
 * fields, so those arrays can be compared item by item.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class HeroSlotInfoMarco : AbstractMacro
	{
		public HeroSlotInfoMarco ()
		{
		}
		
		public HeroSlotInfoMarco (byte SlotId, bool Unlocked, int RuneIdEquiped)
		{
			this.SlotId = SlotId;
			this.Unlocked = Unlocked;
			this.RuneIdEquiped = RuneIdEquiped;
		}
		
		/// <summary>
		/// SlotId is a byte, so slot numbers range from 0 to 255.
		/// </summary>
		public byte SlotId { get; set; }
		public bool Unlocked { get; set; }
		public int RuneIdEquiped { get; set; }
		
		public override short MacroType {
			get {
				return 161;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// Writes a byte, a bool and an Int32 in that order; ReadImpl uses the matching read calls
		/// in the same sequence.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteByte(buffer, SlotId);
			MessageUtil.WriteBool(buffer, Unlocked);
			MessageUtil.WriteInt32(buffer, RuneIdEquiped);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			SlotId = MessageUtil.ReadByte(buffer);
			Unlocked = MessageUtil.ReadBool(buffer);
			RuneIdEquiped = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj)
		{
			HeroSlotInfoMarco mHeroSlotInfoMarco = obj as HeroSlotInfoMarco;
			if(mHeroSlotInfoMarco == null)
			{
				return false;
			}
			// Equals requires all three fields to match; for example, the same slot and rune with
			// Unlocked true versus false gives false.
			bool _is = new EqualsBuilder()
				.IsEquals
				&& SlotId == mHeroSlotInfoMarco.SlotId
				&& Unlocked == mHeroSlotInfoMarco.Unlocked
				&& RuneIdEquiped == mHeroSlotInfoMarco.RuneIdEquiped;
			return _is;
		}

		public override int GetHashCode()
		{
			int _hc = new HashCodeBuilder()	
				.HashCode;
			return _hc;
		}
 
		/// <summary>
		/// The bool appends as "True" or "False", giving text such as "HeroSlotInfoMarco [SlotId =
		/// 1, Unlocked = True, RuneIdEquiped = 0]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder mStringBuilder = new StringBuilder();
			mStringBuilder.Append("HeroSlotInfoMarco [");
			mStringBuilder.Append("SlotId = ");
			mStringBuilder.Append(SlotId);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("Unlocked = ");
			mStringBuilder.Append(Unlocked);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("RuneIdEquiped = ");
			mStringBuilder.Append(RuneIdEquiped);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}
