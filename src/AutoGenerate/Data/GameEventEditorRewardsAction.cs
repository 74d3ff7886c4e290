/*
 * Holds a reward action for the event editor. FillByDb copies a db_RewardsAction record. Serialize
 * and DeSerialize write and read four Int32 values in the same order, with the two enums stored as
 * their numeric values.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class GameEventEditorRewardsAction : PropertyBase
    {
        /// <summary>
        /// 奖励类型
        /// </summary>
        public Int32 ActionType;
        /// <summary>
        /// 奖励行为类型
        /// </summary>
        public RewardType RewardActionType;
        /// <summary>
        /// 装备名称
        /// </summary>
        public EquipName EquipmentName;
        /// <summary>
        /// 奖励数量
        /// </summary>
        public Int32 RewardNumber;

        public GameEventEditorRewardsAction()
        {
        }

        /// <summary>
        /// The argument must be a db_RewardsAction. The as cast gives null for any other type, and
        /// the next line throws.
        /// </summary>
        public void FillByDb(db_base data)
        {
            var dbInfo = data as DbClass.db_RewardsAction;
            ActionType = dbInfo.ActionType;
            RewardActionType = dbInfo.RewardActionType;
            EquipmentName = dbInfo.EquipmentName;
            RewardNumber = dbInfo.RewardNumber;
        }

        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, ActionType);
            RecordHelper.WriteInt(stream, (Int32)RewardActionType);
            RecordHelper.WriteInt(stream, (Int32)EquipmentName);
            RecordHelper.WriteInt(stream, RewardNumber);
        }

        public override void DeSerialize(MemoryStream stream)
        {
            ActionType = RecordHelper.ReadInt(stream);
            // Enum values round-trip as Int32, so any stored number becomes a RewardType, named or
            // not.
            RewardActionType = (RewardType)RecordHelper.ReadInt(stream);
            EquipmentName = (EquipName)RecordHelper.ReadInt(stream);
            RewardNumber = RecordHelper.ReadInt(stream);
        }
    }
}
