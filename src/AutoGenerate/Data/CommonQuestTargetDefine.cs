/*
 * Holds one quest-target record: FillByDb copies four fields from a db_commonQuestTarget_define
 * row, and Serialize and DeSerialize move them through a memory stream as int, int, string, int.
 * DeSerialize must read in exactly the order Serialize writes, or every later field shifts.
 */
using System;
using AutoGenerate.DbClass;
using AutoGenerate.Type;
namespace AutoGenerate.Data
{
  /// <summary>
  /// QuestTriggerType:目标类型(用于描述要求目标是任务类型，杀怪，笑（怒）脸，或是表演类型)
  /// </summary>
  [Serializable]
  public class CommonQuestTargetDefine: PropertyBase
  {
    public int Id;
    public AutoGenerate.Type.QuestTriggerType QuestTriggerType;
    public string Target;
    public int TargetNum;
    public void FillByDb(AutoGenerate.DbClass.db_base data)
    {
      // A row of any other type makes the cast yield null, so the field copies below then throw.
      db_commonQuestTarget_define dbData = data as db_commonQuestTarget_define;
      Id = dbData.Id;
      QuestTriggerType = dbData.QuestTriggerType;
      Target = dbData.Target;
      TargetNum = dbData.TargetNum;
    }
    public override void Serialize(System.IO.MemoryStream stream)
    {
      RecordHelper.WriteInt(stream, Id);
      // The enum goes out as its int value; reading casts it back unchecked, so unknown numbers
      // become undefined enum values.
      RecordHelper.WriteInt(stream, (int)QuestTriggerType);
      RecordHelper.WriteString(stream, Target);
      RecordHelper.WriteInt(stream, TargetNum);
    }
    public override void DeSerialize(System.IO.MemoryStream stream)
    {
        Id = RecordHelper.ReadInt(stream);
        QuestTriggerType = (AutoGenerate.Type.QuestTriggerType)RecordHelper.ReadInt(stream);
        Target = RecordHelper.ReadString(stream);
        TargetNum = RecordHelper.ReadInt(stream);
    }
  }
}
