/*
 * Holds an NPC troop action for the event editor. FillByDb copies a db_NPCAction record. Serialize
 * writes four Int32 values, a count-prefixed float array, another Int32 and a bool, and
 * DeSerialize reads the same sequence back.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class GameEventEditorNPCAction : PropertyBase
    {
        /// <summary>
        /// Action type, written first in the stream.
        /// </summary>
        public Int32 ActionType;
        /// <summary>
        /// 部队状态
        /// </summary>
        public TroopsStateType TroopsState;
        /// <summary>
        /// NPC部队名称
        /// </summary>
        public TroopName NPCTroopName;
        /// <summary>
        /// 士兵数量
        /// </summary>
        public Int32 TroopsNumber;
        /// <summary>
        /// 部队放置位置
        /// </summary>
        public Single[] TroopsPutPostion;
        /// <summary>
        /// 放置士兵速度
        /// </summary>
        public Int32 TroopsPutVelocity;
        /// <summary>
        /// 立即下一动作
        /// </summary>
        public Boolean AtOnceNext;

        public GameEventEditorNPCAction()
        {
        }

        /// <summary>
        /// The argument must be a db_NPCAction. The as cast gives null for any other type, and the
        /// first field read throws.
        /// </summary>
        public void FillByDb(db_base data)
        {
            var dbInfo = data as DbClass.db_NPCAction;
            ActionType = dbInfo.ActionType;
            TroopsState = dbInfo.TroopsState;
            NPCTroopName = dbInfo.NPCTroopName;
            TroopsNumber = dbInfo.TroopsNumber;
            TroopsPutPostion = dbInfo.TroopsPutPostion;
            TroopsPutVelocity = dbInfo.TroopsPutVelocity;
            AtOnceNext = dbInfo.AtOnceNext;
        }

        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, ActionType);
            RecordHelper.WriteInt(stream, (Int32)TroopsState);
            RecordHelper.WriteInt(stream, (Int32)NPCTroopName);
            RecordHelper.WriteInt(stream, TroopsNumber);
            // The position array carries its own 16-bit count rather than a fixed number of
            // floats, so any length up to 32767 round-trips. It must be non-null here.
            RecordHelper.WriteShort(stream, (Int16)TroopsPutPostion.Length);
            for (int i = 0; i < TroopsPutPostion.Length; i++)
            {
                RecordHelper.WriteFloat(stream, TroopsPutPostion[i]);
            }
            RecordHelper.WriteInt(stream, TroopsPutVelocity);
            // The bool comes last. Reading it correctly requires every earlier value to have been
            // read with the matching type.
            RecordHelper.WriteBool(stream, AtOnceNext);
        }

        public override void DeSerialize(MemoryStream stream)
        {
            ActionType = RecordHelper.ReadInt(stream);
            TroopsState = (TroopsStateType)RecordHelper.ReadInt(stream);
            NPCTroopName = (TroopName)RecordHelper.ReadInt(stream);
            TroopsNumber = RecordHelper.ReadInt(stream);
            // The count read here sizes the new array. An empty position reads back as a
            // zero-length array.
            int count = RecordHelper.ReadShort(stream);
            TroopsPutPostion = new Single[count];
            for (int i = 0; i < count; i++)
            {
                TroopsPutPostion[i] = RecordHelper.ReadFloat(stream);
            }
            TroopsPutVelocity = RecordHelper.ReadInt(stream);
            AtOnceNext = RecordHelper.ReadBool(stream);
        }
    }
}
