/*
 * Holds one dialog action row for the game event editor. FillByDb copies it from a db_DialogAction
 * record. In the stream it is an int, five enums written as ints, then the DialogTextID and
 * ShowHeads string arrays, each preceded by a short count. DeSerialize rebuilds each array at its
 * counted size and reads the strings one by one.
 */
using System;
using System.IO;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class GameEventEditorDialogAction : PropertyBase
	{
        public Int32 ActionType;
        public DialogHeadType DialogHead;
        public AnchorPoint DialogHeadPostion;
        public TextBoxType DialogTextBoxType;
        public TextBoxSize DialogTextBoxSize;
        public AnchorPoint TextBoxPostion;
        public String[] DialogTextID;
        public String[] ShowHeads;
		public GameEventEditorDialogAction()
		{
		}

		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			var tempItem = data as AutoGenerate.DbClass.db_DialogAction;
            ActionType = tempItem.ActionType;
            DialogHead = tempItem.DialogHead;
            DialogHeadPostion = tempItem.DialogHeadPostion;
            DialogTextBoxType = tempItem.DialogTextBoxType;
            DialogTextBoxSize = tempItem.DialogTextBoxSize;
            TextBoxPostion = tempItem.TextBoxPostion;
            // Both string arrays are assigned by reference from the record. Serialize then needs
            // them non-null, with at most 32767 entries each for the short count to read back
            // unchanged.
            DialogTextID = tempItem.DialogTextID;
            ShowHeads = tempItem.ShowHeads;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ActionType);
			RecordHelper.WriteInt(stream, (int)DialogHead);
			RecordHelper.WriteInt(stream, (int)DialogHeadPostion);
			RecordHelper.WriteInt(stream, (int)DialogTextBoxType);
			RecordHelper.WriteInt(stream, (int)DialogTextBoxSize);
			// The enums are cast to int with no range check, and DeSerialize casts any int back,
			// so values round-trip even when no named member matches.
			RecordHelper.WriteInt(stream, (int)TextBoxPostion);
			RecordHelper.WriteShort(stream, (short)DialogTextID.Length);
			foreach(var i in DialogTextID)
			{
				RecordHelper.WriteString(stream, i);
			}
			RecordHelper.WriteShort(stream, (short)ShowHeads.Length);
			foreach(var i in ShowHeads)
			{
				RecordHelper.WriteString(stream, i);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			ActionType = RecordHelper.ReadInt(stream);
			DialogHead = (DialogHeadType)RecordHelper.ReadInt(stream);
			DialogHeadPostion = (AnchorPoint)RecordHelper.ReadInt(stream);
			DialogTextBoxType = (TextBoxType)RecordHelper.ReadInt(stream);
			DialogTextBoxSize = (TextBoxSize)RecordHelper.ReadInt(stream);
			TextBoxPostion = (AnchorPoint)RecordHelper.ReadInt(stream);
			// The count read here bounds the loop, so exactly that many strings are consumed
			// before the ShowHeads count is read.
			int DialogTextIDBufferCount = RecordHelper.ReadShort(stream);
			DialogTextID = new String[DialogTextIDBufferCount];
			for (int i = 0; i < DialogTextIDBufferCount; i++)
			{
				DialogTextID[i] = RecordHelper.ReadString(stream);
			}
			int ShowHeadsBufferCount = RecordHelper.ReadShort(stream);
			// A count of zero yields an empty array rather than null. The record's data ends after
			// the last ShowHeads string.
			ShowHeads = new String[ShowHeadsBufferCount];
			for (int i = 0; i < ShowHeadsBufferCount; i++)
			{
				ShowHeads[i] = RecordHelper.ReadString(stream);
			}
		}
	}
}
