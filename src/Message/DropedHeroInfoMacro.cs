/*
 * Packs a dropped hero's state, macro type code 114. It holds type, level, experience and life as
 * Int32 values, an optional array of HeroSkillInfoMacro, an Int64 cure start time and an optional
 * array of HeroSlotInfoMarco. WriteImpl and ReadImpl walk the same field order over a RudpBuffer,
 * and each array is written as a signed count followed by nested macros, with -1 for null. Equals
 * compares the scalars directly and the arrays element by element, which relies on the
 * field-by-field Equals of the two nested types.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class DropedHeroInfoMacro : AbstractMacro
	{
		public DropedHeroInfoMacro ()
		{
		}
		
		/// <summary>
		/// Both array arguments are stored by reference, not copied.
		/// </summary>
		public DropedHeroInfoMacro (int Type, int Level, int Exp, int Life, HeroSkillInfoMacro[] HeroSkillArray, long StartCureTime, HeroSlotInfoMarco[] HeroSlotList)
		{
			this.Type = Type;
			this.Level = Level;
			this.Exp = Exp;
			this.Life = Life;
			this.HeroSkillArray = HeroSkillArray;
			this.StartCureTime = StartCureTime;
			this.HeroSlotList = HeroSlotList;
		}
		
		public int Type { get; set; }
		public int Level { get; set; }
		public int Exp { get; set; }
		public int Life { get; set; }
		public HeroSkillInfoMacro[] HeroSkillArray { get; set; }
		public long StartCureTime { get; set; }
		public HeroSlotInfoMarco[] HeroSlotList { get; set; }
		
		public override short MacroType {
			get {
				return 114;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Type);
			MessageUtil.WriteInt32(buffer, Level);
			MessageUtil.WriteInt32(buffer, Exp);
			MessageUtil.WriteInt32(buffer, Life);
			// Count -1 marks a null skill array and 0 marks an empty one; for example, three
			// skills write 3 followed by three nested macros.
			if(HeroSkillArray == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, HeroSkillArray.Length);
				foreach(HeroSkillInfoMacro _item in HeroSkillArray)
				{
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
			// StartCureTime sits between the two arrays, so ReadImpl must read it after the skills
			// and before the slots.
			MessageUtil.WriteInt64(buffer, StartCureTime);
			if(HeroSlotList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, HeroSlotList.Length);
				foreach(HeroSlotInfoMarco _item in HeroSlotList)
				{
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Type = MessageUtil.ReadInt32(buffer);
			Level = MessageUtil.ReadInt32(buffer);
			Exp = MessageUtil.ReadInt32(buffer);
			Life = MessageUtil.ReadInt32(buffer);
			int HeroSkillArrayCount = MessageUtil.ReadInt32(buffer);
			// A negative count leaves HeroSkillArray unassigned, so it keeps whatever it held
			// before (null on a new instance).
			if (HeroSkillArrayCount >= 0) {
				HeroSkillArray = new HeroSkillInfoMacro[HeroSkillArrayCount];
			for(int i = 0; i < HeroSkillArrayCount; i++)
			{
					// The cast throws InvalidCastException if the nested macro that was read is
					// not a HeroSkillInfoMacro.
					HeroSkillArray[i] = (HeroSkillInfoMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			StartCureTime = MessageUtil.ReadInt64(buffer);
			int HeroSlotListCount = MessageUtil.ReadInt32(buffer);
			if (HeroSlotListCount >= 0) {
				HeroSlotList = new HeroSlotInfoMarco[HeroSlotListCount];
			for(int i = 0; i < HeroSlotListCount; i++)
			{
					HeroSlotList[i] = (HeroSlotInfoMarco)MessageUtil.ReadMacro(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			DropedHeroInfoMacro mDropedHeroInfoMacro = obj as DropedHeroInfoMacro;
			if(mDropedHeroInfoMacro == null)
			{
				return false;
			}
			// Each array matches when both references are the same, which includes both being
			// null. It also matches when both are non-null and SequenceEqual finds equal lengths
			// and pairwise-equal items using the items' Equals. For example, null compared with an
			// empty array gives false.
			bool _is = new EqualsBuilder()
				.IsEquals
				&& Type == mDropedHeroInfoMacro.Type
				&& Level == mDropedHeroInfoMacro.Level
				&& Exp == mDropedHeroInfoMacro.Exp
				&& Life == mDropedHeroInfoMacro.Life
				&& (HeroSkillArray == mDropedHeroInfoMacro.HeroSkillArray || (HeroSkillArray != null && mDropedHeroInfoMacro.HeroSkillArray != null && System.Linq.Enumerable.SequenceEqual(HeroSkillArray, mDropedHeroInfoMacro.HeroSkillArray)))
				&& StartCureTime == mDropedHeroInfoMacro.StartCureTime
				&& (HeroSlotList == mDropedHeroInfoMacro.HeroSlotList || (HeroSlotList != null && mDropedHeroInfoMacro.HeroSlotList != null && System.Linq.Enumerable.SequenceEqual(HeroSlotList, mDropedHeroInfoMacro.HeroSlotList)));
			return _is;
		}

		public override int GetHashCode()
		{
			int _hc = new HashCodeBuilder()	
				.HashCode;
			return _hc;
		}
 
		public override string ToString()
		{
			StringBuilder mStringBuilder = new StringBuilder();
			mStringBuilder.Append("DropedHeroInfoMacro [");
			mStringBuilder.Append("Type = ");
			mStringBuilder.Append(Type);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("Level = ");
			mStringBuilder.Append(Level);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("Exp = ");
			mStringBuilder.Append(Exp);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("Life = ");
			mStringBuilder.Append(Life);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("HeroSkillArray = ");
			// Arrays are appended as objects, so the text shows the array's type name rather than
			// the skills or slots.
			mStringBuilder.Append(HeroSkillArray);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("StartCureTime = ");
			mStringBuilder.Append(StartCureTime);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("HeroSlotList = ");
			mStringBuilder.Append(HeroSlotList);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}
