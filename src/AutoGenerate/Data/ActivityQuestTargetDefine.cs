/*
 * Holds one activity quest target row of four fields. FillByDb copies them from a
 * db_activityQuestTarget_define, and Serialize and DeSerialize write and read them in a fixed int,
 * int, string, int order; the two stream methods must stay in step.
 */
using System;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class ActivityQuestTargetDefine : PropertyBase
    {
        public int Id;
        public QuestTriggerType QuestTriggerType;
        public string Target;
        public int TargetNum;

        public void FillByDb(db_base data)
        {
            // Any data that is not a db_activityQuestTarget_define leaves src null, and the next
            // line throws NullReferenceException.
            db_activityQuestTarget_define src = data as db_activityQuestTarget_define;
            
			Id = src.Id;
			QuestTriggerType = src.QuestTriggerType;
			Target = src.Target;
			TargetNum = src.TargetNum;
        }
        
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, Id);
            RecordHelper.WriteInt(stream, (int)QuestTriggerType);
            RecordHelper.WriteString(stream, Target);
            RecordHelper.WriteInt(stream, TargetNum);
        }
        
        public override void DeSerialize(MemoryStream stream)
        {
            Id = RecordHelper.ReadInt(stream);
            QuestTriggerType = (QuestTriggerType)RecordHelper.ReadInt(stream);
            Target = RecordHelper.ReadString(stream);
            TargetNum = RecordHelper.ReadInt(stream);
        }

    }
}
