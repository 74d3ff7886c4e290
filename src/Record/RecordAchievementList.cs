/*
 * Keeps a list of RecordAchievement entries with a single change flag for the whole list, which
 * has to be raised by hand.
 */
using System.Collections.Generic;

namespace Record
{
	public class RecordAchievementList : RecordBase
	{
		public RecordAchievementList()
		{
			this.version = 1;
			this.SetFieldNotChanged();
		}

		/// <summary>
		/// Adding or removing list items does not raise this flag, so callers must call this method
		/// after changing dataList.
		/// </summary>
		public void SetDataListChanged()
		{
			this.IsFieldChanged[1] = true;
			this.isChanged = true;
		}

		public override void SetFieldNotChanged()
		{
			for (int i = 0; i < this.IsFieldChanged.Length; i++)
			{
				this.IsFieldChanged[i] = false;
			}
			this.isChanged = false;
			this.changedType = MsgDataChangedType.unknown;
			// Resetting the list also resets every element's own flags.
			foreach (RecordAchievement current in this.dataList)
			{
				current.SetFieldNotChanged();
			}
		}

		public override RecordType recordType
		{
			get
			{
				return RecordType.RecordAchievementList;
			}
		}

		public short version;

		public List<RecordAchievement> dataList = new List<RecordAchievement>();

		public bool[] IsFieldChanged = new bool[2];

		public enum FieldId
		{
			version,
			dataList,
			fieldCount
		}
	}
}
