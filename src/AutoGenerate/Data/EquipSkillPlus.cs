/*
 * Holds one equipment skill-plus row, built from a db_equip_skill_plus record by FillByDb and
 * nested inside EquipProperty's stream data. Serialize writes ID and the skill as ints, then the
 * Damage array, four ints, and the PetHp and PetDamage arrays, with each float array preceded by a
 * short count. DeSerialize reads that layout back and sizes each array from its count.
 */
using System;
using System.IO;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class EquipSkillPlus : PropertyBase
	{
        public Int32 ID;
        public HeroSkill EquipAffectHeroSkill;
        public Single[] Damage;
        public Int32 Number;
        public Int32 Duration;
        public Int32 CastDistance;
        public Int32 Amount;
        public Single[] PetHp;
        public Single[] PetDamage;
		public EquipSkillPlus()
		{
		}

		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			var tempItem = data as AutoGenerate.DbClass.db_equip_skill_plus;
            ID = tempItem.ID;
            EquipAffectHeroSkill = tempItem.EquipAffectHeroSkill;
            // Damage, PetHp and PetDamage take the record's array references, so they are shared
            // with the source record rather than copied.
            Damage = tempItem.Damage;
            Number = tempItem.Number;
            Duration = tempItem.Duration;
            CastDistance = tempItem.CastDistance;
            Amount = tempItem.Amount;
            PetHp = tempItem.PetHp;
            PetDamage = tempItem.PetDamage;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteInt(stream, (int)EquipAffectHeroSkill);
			// All three arrays must be non-null before Serialize runs. Each length must also fit a
			// short, at most 32767, for the count to read back as written.
			RecordHelper.WriteShort(stream, (short)Damage.Length);
			foreach(var i in Damage)
			{
				RecordHelper.WriteFloat(stream, i);
			}
			RecordHelper.WriteInt(stream, Number);
			RecordHelper.WriteInt(stream, Duration);
			RecordHelper.WriteInt(stream, CastDistance);
			RecordHelper.WriteInt(stream, Amount);
			RecordHelper.WriteShort(stream, (short)PetHp.Length);
			foreach(var i in PetHp)
			{
				RecordHelper.WriteFloat(stream, i);
			}
			RecordHelper.WriteShort(stream, (short)PetDamage.Length);
			foreach(var i in PetDamage)
			{
				RecordHelper.WriteFloat(stream, i);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			EquipAffectHeroSkill = (HeroSkill)RecordHelper.ReadInt(stream);
			// The record's length depends on these counts. A wrong count here shifts every later
			// read, including the next record when this one is nested in EquipProperty.
			int DamageBufferCount = RecordHelper.ReadShort(stream);
			Damage = new Single[DamageBufferCount];
			for (int i = 0; i < DamageBufferCount; i++)
			{
				Damage[i] = RecordHelper.ReadFloat(stream);
			}
			Number = RecordHelper.ReadInt(stream);
			Duration = RecordHelper.ReadInt(stream);
			CastDistance = RecordHelper.ReadInt(stream);
			Amount = RecordHelper.ReadInt(stream);
			int PetHpBufferCount = RecordHelper.ReadShort(stream);
			PetHp = new Single[PetHpBufferCount];
			for (int i = 0; i < PetHpBufferCount; i++)
			{
				PetHp[i] = RecordHelper.ReadFloat(stream);
			}
			int PetDamageBufferCount = RecordHelper.ReadShort(stream);
			PetDamage = new Single[PetDamageBufferCount];
			for (int i = 0; i < PetDamageBufferCount; i++)
			{
				PetDamage[i] = RecordHelper.ReadFloat(stream);
			}
		}
	}
}
