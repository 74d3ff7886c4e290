/*
 * Holds one game event editor action row. FillByDb copies it from a db_Action record, and
 * Serialize and DeSerialize move four ints, a string and a bool in that order.
 */
using System;
using System.IO;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class GameEventEditorAction : PropertyBase
	{
        public Int32 ActionID;
        /// <summary>
        /// ActionType is a plain int here, not an enum, so it is written and read without any cast.
        /// </summary>
        public Int32 ActionType;
        public Int32 StartNextAction;
        public Int32 SaveActionID;
        public String TipTextID;
        public Boolean IsPause;
		public GameEventEditorAction()
		{
		}

		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			var tempItem = data as AutoGenerate.DbClass.db_Action;
            ActionID = tempItem.ActionID;
            ActionType = tempItem.ActionType;
            StartNextAction = tempItem.StartNextAction;
            SaveActionID = tempItem.SaveActionID;
            TipTextID = tempItem.TipTextID;
            IsPause = tempItem.IsPause;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ActionID);
			RecordHelper.WriteInt(stream, ActionType);
			RecordHelper.WriteInt(stream, StartNextAction);
			RecordHelper.WriteInt(stream, SaveActionID);
			// The string's encoding comes from RecordHelper.WriteString. ReadString must consume
			// exactly what it writes so that the bool after it lines up.
			RecordHelper.WriteString(stream, TipTextID);
			RecordHelper.WriteBool(stream, IsPause);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			ActionID = RecordHelper.ReadInt(stream);
			ActionType = RecordHelper.ReadInt(stream);
			StartNextAction = RecordHelper.ReadInt(stream);
			SaveActionID = RecordHelper.ReadInt(stream);
			TipTextID = RecordHelper.ReadString(stream);
			IsPause = RecordHelper.ReadBool(stream);
		}
	}
}
