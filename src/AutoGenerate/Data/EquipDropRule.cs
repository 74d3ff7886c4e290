/*
 * Carries one equipment drop rule row. FillByDb copies five values from a db_equip_drop_rule
 * record, and Serialize and DeSerialize move them as five ints in the order ID, EquipType, Weight,
 * SubGroup, Group.
 */
using System;
using System.IO;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class EquipDropRule : PropertyBase
	{
        public Int32 ID;
        public EquipType EquipType;
        public Int32 Weight;
        public Int32 SubGroup;
        public Int32 Group;
		public EquipDropRule()
		{
		}

		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			// If data is not a db_equip_drop_rule, the as cast gives null and the first assignment
			// throws NullReferenceException.
			var tempItem = data as AutoGenerate.DbClass.db_equip_drop_rule;
            ID = tempItem.ID;
            EquipType = tempItem.EquipType;
            Weight = tempItem.Weight;
            SubGroup = tempItem.SubGroup;
            Group = tempItem.Group;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteInt(stream, (int)EquipType);
			RecordHelper.WriteInt(stream, Weight);
			RecordHelper.WriteInt(stream, SubGroup);
			RecordHelper.WriteInt(stream, Group);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			EquipType = (EquipType)RecordHelper.ReadInt(stream);
			Weight = RecordHelper.ReadInt(stream);
			SubGroup = RecordHelper.ReadInt(stream);
			Group = RecordHelper.ReadInt(stream);
		}
	}
}
