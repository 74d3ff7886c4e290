/*
 * Holds the settings of a loosen action for the event editor: an action type, two enum settings
 * and a list of prohibited actions. FillByDb copies a db_LoosenAction record. Serialize and
 * DeSerialize move the same values through a stream in one fixed order, with the string list
 * prefixed by its 16-bit count.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class GameEventEditorLoosenAction : PropertyBase
    {
        /// <summary>
        /// 放松类型
        /// </summary>
        public Int32 ActionType;
        /// <summary>
        /// 游戏运行状态
        /// </summary>
        public GameRuningStateType GameRuningState;
        /// <summary>
        /// 完成条件
        /// </summary>
        public FinishConditionType FinishCondition;
        /// <summary>
        /// 禁止行为
        /// </summary>
        public String[] ProhibitAction;

        public GameEventEditorLoosenAction()
        {
        }

        /// <summary>
        /// The argument must be a db_LoosenAction. Any other type makes the as cast give null, and
        /// the next line throws.
        /// </summary>
        public void FillByDb(db_base data)
        {
            var dbInfo = data as DbClass.db_LoosenAction;
            ActionType = dbInfo.ActionType;
            GameRuningState = dbInfo.GameRuningState;
            FinishCondition = dbInfo.FinishCondition;
            ProhibitAction = dbInfo.ProhibitAction;
        }

        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, ActionType);
            RecordHelper.WriteInt(stream, (Int32)GameRuningState);
            RecordHelper.WriteInt(stream, (Int32)FinishCondition);
            // ProhibitAction must be non-null here. At most 32767 entries keep the count intact
            // through the Int16 cast.
            RecordHelper.WriteShort(stream, (Int16)ProhibitAction.Length);
            for (int i = 0; i < ProhibitAction.Length; i++)
            {
                RecordHelper.WriteString(stream, ProhibitAction[i]);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            ActionType = RecordHelper.ReadInt(stream);
            GameRuningState = (GameRuningStateType)RecordHelper.ReadInt(stream);
            FinishCondition = (FinishConditionType)RecordHelper.ReadInt(stream);
            // A stored count of 0 reads back as a zero-length array, not null.
            int count = RecordHelper.ReadShort(stream);
            ProhibitAction = new String[count];
            for (int i = 0; i < count; i++)
            {
                ProhibitAction[i] = RecordHelper.ReadString(stream);
            }
        }
    }
}
