/*
 * Carries one drop rule row. FillByDb copies the ID, rule type and weight from a drop_rules
 * record, and Serialize and DeSerialize move those three values as ints in one fixed order.
 */
using System;
using System.IO;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class DropRules : PropertyBase
	{
        public Int32 ID;
        public DropRuleType Type;
        public Int32 Weight;
		public DropRules()
		{
		}

		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			var tempItem = data as AutoGenerate.DbClass.drop_rules;
            ID = tempItem.ID;
            Type = tempItem.Type;
            Weight = tempItem.Weight;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			// The enum goes out as its int value. DeSerialize casts it back without a range check,
			// so any stored int returns as that DropRuleType value.
			RecordHelper.WriteInt(stream, (int)Type);
			RecordHelper.WriteInt(stream, Weight);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			Type = (DropRuleType)RecordHelper.ReadInt(stream);
			Weight = RecordHelper.ReadInt(stream);
		}
	}
}
