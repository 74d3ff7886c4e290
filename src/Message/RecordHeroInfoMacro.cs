/*
 * Serializes a hero record: life, experience, level, a cure start time, a name id and an equipment
 * index, followed by nested lists of skill macros and slot macros. Each list is written as a count
 * and then its entries via WriteMacro, with -1 standing for null. The skill list always precedes
 * the slot list on both sides. ReadImpl follows the same order and casts each nested macro back to
 * its element type, and Equals compares the scalars and then both lists through ArrayEquals.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordHeroInfoMacro: AbstractMacro
	{
		public RecordHeroInfoMacro()
		{
		}

		/// <summary>
		/// Parameters are positional, and five of them are ints, so swapping two of them compiles
		/// unnoticed.
		/// </summary>
		public RecordHeroInfoMacro(int Life, int CurrentExp, int Level, long StartCureTime, int HeroName, int EquipmentIndex, HeroSkillInfoMacro[] HeroSkillList, HeroSlotInfoMarco[] HeroSlotList)
		{
			this.Life = Life;
			this.CurrentExp = CurrentExp;
			this.Level = Level;
			this.StartCureTime = StartCureTime;
			this.HeroName = HeroName;
			this.EquipmentIndex = EquipmentIndex;
			this.HeroSkillList = HeroSkillList;
			this.HeroSlotList = HeroSlotList;
		}

		public int Life {get; set;}

		public int CurrentExp {get; set;}

		public int Level {get; set;}

		public long StartCureTime {get; set;}

		public int HeroName {get; set;}

		public int EquipmentIndex {get; set;}

		/// /技能
		public HeroSkillInfoMacro[] HeroSkillList {get; set;}

		/// /符文插槽记录
		public HeroSlotInfoMarco[] HeroSlotList {get; set;}

		public override short MacroType {
			// Fixed type code for this class.
			get { return 102; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Life);
			MessageUtil.WriteInt32(buffer, CurrentExp);
			MessageUtil.WriteInt32(buffer, Level);
			// StartCureTime is the only 64-bit scalar, written between Level and HeroName;
			// ReadImpl must read it with ReadInt64 at the same point.
			MessageUtil.WriteInt64(buffer, StartCureTime);
			MessageUtil.WriteInt32(buffer, HeroName);
			MessageUtil.WriteInt32(buffer, EquipmentIndex);
			// -1 stands for null. Example: three skills and a null slot list end the output with
			// 3, the three skill macros, then -1.
			if (HeroSkillList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, HeroSkillList.Length);
				foreach (HeroSkillInfoMacro _item in HeroSkillList) {
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
			if (HeroSlotList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, HeroSlotList.Length);
				foreach (HeroSlotInfoMarco _item in HeroSlotList) {
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Life = MessageUtil.ReadInt32(buffer);
			CurrentExp = MessageUtil.ReadInt32(buffer);
			Level = MessageUtil.ReadInt32(buffer);
			StartCureTime = MessageUtil.ReadInt64(buffer);
			HeroName = MessageUtil.ReadInt32(buffer);
			EquipmentIndex = MessageUtil.ReadInt32(buffer);
			int HeroSkillListNumber = MessageUtil.ReadInt32(buffer);
			// A negative count leaves HeroSkillList at its previous value.
			if (HeroSkillListNumber >= 0) {
				List<HeroSkillInfoMacro> HeroSkillListItems = new List<HeroSkillInfoMacro>();
				for (int HeroSkillList_index = 0; HeroSkillList_index < HeroSkillListNumber; HeroSkillList_index++) {
					HeroSkillListItems.Add((HeroSkillInfoMacro)MessageUtil.ReadMacro(buffer));
				}
				HeroSkillList = HeroSkillListItems.ToArray();
			}
			// The slot count is read only after every skill entry, so a wrong skill count
			// misaligns the slot list and everything after it.
			int HeroSlotListNumber = MessageUtil.ReadInt32(buffer);
			if (HeroSlotListNumber >= 0) {
				List<HeroSlotInfoMarco> HeroSlotListItems = new List<HeroSlotInfoMarco>();
				for (int HeroSlotList_index = 0; HeroSlotList_index < HeroSlotListNumber; HeroSlotList_index++) {
					// The cast throws InvalidCastException if a nested macro is not a
					// HeroSlotInfoMarco.
					HeroSlotListItems.Add((HeroSlotInfoMarco)MessageUtil.ReadMacro(buffer));
				}
				HeroSlotList = HeroSlotListItems.ToArray();
			}
		}

		public override bool Equals(Object obj)
		{
			RecordHeroInfoMacro obj1 = obj as RecordHeroInfoMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			// The scalars compare by value, and the two arrays go through ArrayEquals so that null
			// and element contents are handled alike.
			return equalsBuilder.IsEquals && Life == obj1.Life && CurrentExp == obj1.CurrentExp
				&& Level == obj1.Level && StartCureTime == obj1.StartCureTime
				&& HeroName == obj1.HeroName && EquipmentIndex == obj1.EquipmentIndex
				&& ArrayEquals(HeroSkillList, obj1.HeroSkillList)
				&& ArrayEquals(HeroSlotList, obj1.HeroSlotList);
		}

		/// <summary>
		/// If either array is null, ReferenceEquals returns true only when both are null. Otherwise
		/// the lengths must match, and Object.Equals compares each pair, which tolerates null
		/// elements and calls the element's Equals. Example: [a, b] against [a, c] returns false at
		/// index 1.
		/// </summary>
		private static bool ArrayEquals<T>(T[] a, T[] b)
		{
			if (a == null || b == null) {
				return Object.ReferenceEquals(a, b);
			}
			if (a.Length != b.Length) {
				return false;
			}
			for (int i = 0; i < a.Length; i++) {
				if (!Object.Equals(a[i], b[i])) {
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordHeroInfoMacro [");
			builder.Append("Life = ");
			builder.Append(Life);
			builder.Append(", ");
			builder.Append("CurrentExp = ");
			builder.Append(CurrentExp);
			builder.Append(", ");
			builder.Append("Level = ");
			builder.Append(Level);
			builder.Append(", ");
			builder.Append("StartCureTime = ");
			builder.Append(StartCureTime);
			builder.Append(", ");
			builder.Append("HeroName = ");
			builder.Append(HeroName);
			builder.Append(", ");
			builder.Append("EquipmentIndex = ");
			builder.Append(EquipmentIndex);
			builder.Append(", ");
			builder.Append("HeroSkillList = ");
			// The array is appended as an object, so its type name is printed rather than the
			// skills.
			builder.Append(HeroSkillList);
			builder.Append(", ");
			builder.Append("HeroSlotList = ");
			builder.Append(HeroSlotList);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
