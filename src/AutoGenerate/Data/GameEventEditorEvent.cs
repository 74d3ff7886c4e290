/*
 * Holds one event row for the game event editor. FillByDb copies the row from a db_Event record.
 * Serialize writes it to a stream as a fixed sequence of four Int32 values and one string, and
 * DeSerialize reads that sequence back in the same order.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    /// <summary>
    /// The attribute marks the type for runtime serialization. The Serialize and DeSerialize
    /// overrides below define their own stream layout separately.
    /// </summary>
    [Serializable]
    public class GameEventEditorEvent : PropertyBase
    {
        /// <summary>
        /// 事件类型
        /// </summary>
        public Int32 EventID;
        /// <summary>
        /// 事件开始条件
        /// </summary>
        public EventStartCondition EventStart;
        /// <summary>
        /// 条件ID
        /// </summary>
        public String ConditionID;
        /// <summary>
        /// 开始下一事件
        /// </summary>
        public Int32 StartNextEvent;
        /// <summary>
        /// 事件开始行为ID
        /// </summary>
        public Int32 EventStartActionID;

        public GameEventEditorEvent()
        {
        }

        /// <summary>
        /// The argument must be a DbClass.db_Event. The as cast yields null for any other type, and
        /// the first field read then throws.
        /// </summary>
        public void FillByDb(db_base data)
        {
            var dbInfo = data as DbClass.db_Event;
            EventID = dbInfo.EventID;
            EventStart = dbInfo.EventStart;
            ConditionID = dbInfo.ConditionID;
            StartNextEvent = dbInfo.StartNextEvent;
            EventStartActionID = dbInfo.EventStartActionID;
        }

        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, EventID);
            // The enum travels as its Int32 value, and DeSerialize casts the number back.
            RecordHelper.WriteInt(stream, (Int32)EventStart);
            RecordHelper.WriteString(stream, ConditionID);
            RecordHelper.WriteInt(stream, StartNextEvent);
            RecordHelper.WriteInt(stream, EventStartActionID);
        }

        /// <summary>
        /// Reads the fields in exactly the order Serialize wrote them. The stream carries no field
        /// names or tags, so reordering either method alone shifts every later value.
        /// </summary>
        public override void DeSerialize(MemoryStream stream)
        {
            EventID = RecordHelper.ReadInt(stream);
            EventStart = (EventStartCondition)RecordHelper.ReadInt(stream);
            ConditionID = RecordHelper.ReadString(stream);
            StartNextEvent = RecordHelper.ReadInt(stream);
            EventStartActionID = RecordHelper.ReadInt(stream);
        }
    }
}
