/*
 * Builds one equipment definition from a db_equip_property record plus its skill-plus rows, and
 * moves it through a stream. FillByDb copies the scalar columns, then asks the
 * db_equip_skill_plus_manager field for the rows keyed by EquipName and wraps each one in an
 * EquipSkillPlus. Serialize writes the scalars in declaration order, puts a short count before
 * each array, and nests each EquipSkillPlus's own serialized form. DeSerialize reads the same
 * sequence back.
 */
using System;
using System.IO;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class EquipProperty : PropertyBase
	{
        public EquipName EquipName;
        public String IconName;
        public EquipType EquipType;
        public Single HeroLife;
        public Single HeroLifeP;
        public Single HeroDps;
        public Single HeroDpsP;
        public Single TroopLife;
        public Single TroopLifeP;
        public Single TroopDps;
        public Single TroopDpsP;
        public Int32 HaloRange;
        public Int32[] AddLuck;
        public Int32 Weight;
        public Int32 RequiredLevel;
        public Int32 LevelMin;
        public Int32 LevelMax;
        public Int32 Quality;
        public EquipSkillPlus[] SkillPlusList;
        /// <summary>
        /// Must be assigned before FillByDb is called. FillByDb dereferences it to look up
        /// skill-plus rows and throws NullReferenceException if it is still null. It is not part of
        /// the serialized data, so a deserialized instance leaves it unset.
        /// </summary>
        public AutoGenerate.DbClass.db_equip_skill_plus_manager db_equip_skill_plus_manager;
		public EquipProperty()
		{
		}

		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			var tempItem = data as AutoGenerate.DbClass.db_equip_property;
            EquipName = tempItem.EquipName;
            IconName = tempItem.IconName;
            EquipType = tempItem.EquipType;
            HeroLife = tempItem.HeroLife;
            HeroLifeP = tempItem.HeroLifeP;
            HeroDps = tempItem.HeroDps;
            HeroDpsP = tempItem.HeroDpsP;
            TroopLife = tempItem.TroopLife;
            TroopLifeP = tempItem.TroopLifeP;
            TroopDps = tempItem.TroopDps;
            TroopDpsP = tempItem.TroopDpsP;
            HaloRange = tempItem.HaloRange;
            // This copies the array reference, so this object and the source record share the same
            // AddLuck array.
            AddLuck = tempItem.AddLuck;
            Weight = tempItem.Weight;
            RequiredLevel = tempItem.RequiredLevel;
            LevelMin = tempItem.LevelMin;
            LevelMax = tempItem.LevelMax;
            Quality = tempItem.Quality;
			// EquipName is assigned above, so the lookup uses this row's key. The returned rows
			// become SkillPlusList in the order they come back.
			var _SkillPlusList = db_equip_skill_plus_manager.GeDbByForeignKey(EquipName);
			SkillPlusList = new EquipSkillPlus[_SkillPlusList.Length];
			for (int i = 0; i < _SkillPlusList.Length; i++)
			{
				SkillPlusList[i] = new EquipSkillPlus();
				// Each row is cast to db_equip_skill_plus and copied into a new EquipSkillPlus, so
				// SkillPlusList holds new objects rather than the records themselves.
				SkillPlusList[i].FillByDb(_SkillPlusList[i] as AutoGenerate.DbClass.db_equip_skill_plus);
			}
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, (int)EquipName);
			RecordHelper.WriteString(stream, IconName);
			RecordHelper.WriteInt(stream, (int)EquipType);
			RecordHelper.WriteFloat(stream, HeroLife);
			RecordHelper.WriteFloat(stream, HeroLifeP);
			RecordHelper.WriteFloat(stream, HeroDps);
			RecordHelper.WriteFloat(stream, HeroDpsP);
			RecordHelper.WriteFloat(stream, TroopLife);
			RecordHelper.WriteFloat(stream, TroopLifeP);
			RecordHelper.WriteFloat(stream, TroopDps);
			RecordHelper.WriteFloat(stream, TroopDpsP);
			RecordHelper.WriteInt(stream, HaloRange);
			// The count is written as a short, so AddLuck must be non-null and hold at most 32767
			// items. With 40000 items, the unchecked cast would write -25536, and the prefix would
			// no longer match the ints that follow.
			RecordHelper.WriteShort(stream, (short)AddLuck.Length);
			foreach(var i in AddLuck)
			{
				RecordHelper.WriteInt(stream, i);
			}
			RecordHelper.WriteInt(stream, Weight);
			RecordHelper.WriteInt(stream, RequiredLevel);
			RecordHelper.WriteInt(stream, LevelMin);
			RecordHelper.WriteInt(stream, LevelMax);
			RecordHelper.WriteInt(stream, Quality);
			// Uses the same short-count prefix as AddLuck. Each element then writes its full
			// EquipSkillPlus record, whose length varies with its own arrays, so a reader can only
			// find the next item by parsing each one completely.
			RecordHelper.WriteShort(stream, (short)SkillPlusList.Length);
			foreach(var i in SkillPlusList)
			{
				i.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			EquipName = (EquipName)RecordHelper.ReadInt(stream);
			IconName = RecordHelper.ReadString(stream);
			EquipType = (EquipType)RecordHelper.ReadInt(stream);
			HeroLife = RecordHelper.ReadFloat(stream);
			HeroLifeP = RecordHelper.ReadFloat(stream);
			HeroDps = RecordHelper.ReadFloat(stream);
			HeroDpsP = RecordHelper.ReadFloat(stream);
			TroopLife = RecordHelper.ReadFloat(stream);
			TroopLifeP = RecordHelper.ReadFloat(stream);
			TroopDps = RecordHelper.ReadFloat(stream);
			TroopDpsP = RecordHelper.ReadFloat(stream);
			HaloRange = RecordHelper.ReadInt(stream);
			// ReadShort returns the count written at the matching step in Serialize. A count of
			// zero yields an empty array, not null, so later code can read Length safely.
			int AddLuckBufferCount = RecordHelper.ReadShort(stream);
			AddLuck = new Int32[AddLuckBufferCount];
			for (int i = 0; i < AddLuckBufferCount; i++)
			{
				AddLuck[i] = RecordHelper.ReadInt(stream);
			}
			Weight = RecordHelper.ReadInt(stream);
			RequiredLevel = RecordHelper.ReadInt(stream);
			LevelMin = RecordHelper.ReadInt(stream);
			LevelMax = RecordHelper.ReadInt(stream);
			Quality = RecordHelper.ReadInt(stream);
			int SkillPlusListBufferCount = RecordHelper.ReadShort(stream);
			SkillPlusList = new EquipSkillPlus[SkillPlusListBufferCount];
			for (int i = 0; i < SkillPlusListBufferCount ; i++)
			{
				SkillPlusList[i] = new EquipSkillPlus();
				SkillPlusList[i].DeSerialize(stream);
			}
		}
	}
}
