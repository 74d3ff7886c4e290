/*
 * Holds the troop and hero setup for an editor event. FillByDb copies a db_InitTroops record.
 * Serialize writes the scalars and four arrays to a stream, and DeSerialize rebuilds them from it.
 * Each array goes out as a 16-bit element count followed by its elements, so the reader learns how
 * many items to read before reading them. Field order is the only framing, so the two methods must
 * be changed together.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class GameEventEditorInitTroops : PropertyBase
    {
        /// <summary>
        /// 部队类型
        /// </summary>
        public Int32 ActionType;
        /// <summary>
        /// 士兵类型
        /// </summary>
        public String[] TroopsType;
        /// <summary>
        /// 士兵等级
        /// </summary>
        public Int32[] TroopsLV;
        /// <summary>
        /// 士兵数量
        /// </summary>
        public Int32[] TroopsNumber;
        /// <summary>
        /// 英雄类型
        /// </summary>
        public HeroName HeroType;
        /// <summary>
        /// 英雄等级
        /// </summary>
        public Int32 HeroLV;
        /// <summary>
        /// 英雄技能数量
        /// </summary>
        public Int32[] HeroSkillsNumber;

        public GameEventEditorInitTroops()
        {
        }

        /// <summary>
        /// The argument must be a db_InitTroops. The as cast gives null for any other type, and the
        /// first field read then throws.
        /// </summary>
        public void FillByDb(db_base data)
        {
            var dbInfo = data as DbClass.db_InitTroops;
            ActionType = dbInfo.ActionType;
            TroopsType = dbInfo.TroopsType;
            TroopsLV = dbInfo.TroopsLV;
            TroopsNumber = dbInfo.TroopsNumber;
            HeroType = dbInfo.HeroType;
            HeroLV = dbInfo.HeroLV;
            HeroSkillsNumber = dbInfo.HeroSkillsNumber;
        }

        /// <summary>
        /// Every array must be non-null here, because each Length is read. Each count is cast to
        /// Int16, so an array must hold at most 32767 elements to be read back at the same size.
        /// </summary>
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, ActionType);
            // Example: TroopsType {"a","b"} goes out as count 2 followed by the two strings. An
            // empty array goes out as count 0 with nothing after it.
            RecordHelper.WriteShort(stream, (Int16)TroopsType.Length);
            for (int i = 0; i < TroopsType.Length; i++)
            {
                RecordHelper.WriteString(stream, TroopsType[i]);
            }
            RecordHelper.WriteShort(stream, (Int16)TroopsLV.Length);
            for (int i = 0; i < TroopsLV.Length; i++)
            {
                RecordHelper.WriteInt(stream, TroopsLV[i]);
            }
            RecordHelper.WriteShort(stream, (Int16)TroopsNumber.Length);
            for (int i = 0; i < TroopsNumber.Length; i++)
            {
                RecordHelper.WriteInt(stream, TroopsNumber[i]);
            }
            // HeroType is written as its Int32 enum value, between the troop arrays and the hero
            // values.
            RecordHelper.WriteInt(stream, (Int32)HeroType);
            RecordHelper.WriteInt(stream, HeroLV);
            RecordHelper.WriteShort(stream, (Int16)HeroSkillsNumber.Length);
            for (int i = 0; i < HeroSkillsNumber.Length; i++)
            {
                RecordHelper.WriteInt(stream, HeroSkillsNumber[i]);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            ActionType = RecordHelper.ReadInt(stream);
            // One count variable serves all four arrays. It is reassigned from the stream before
            // each allocation.
            int count = RecordHelper.ReadShort(stream);
            TroopsType = new String[count];
            for (int i = 0; i < count; i++)
            {
                TroopsType[i] = RecordHelper.ReadString(stream);
            }
            count = RecordHelper.ReadShort(stream);
            TroopsLV = new Int32[count];
            for (int i = 0; i < count; i++)
            {
                TroopsLV[i] = RecordHelper.ReadInt(stream);
            }
            count = RecordHelper.ReadShort(stream);
            TroopsNumber = new Int32[count];
            for (int i = 0; i < count; i++)
            {
                TroopsNumber[i] = RecordHelper.ReadInt(stream);
            }
            // Any Int32 read here becomes a HeroName, including numbers the enum does not name.
            HeroType = (HeroName)RecordHelper.ReadInt(stream);
            HeroLV = RecordHelper.ReadInt(stream);
            count = RecordHelper.ReadShort(stream);
            HeroSkillsNumber = new Int32[count];
            for (int i = 0; i < count; i++)
            {
                HeroSkillsNumber[i] = RecordHelper.ReadInt(stream);
            }
        }
    }
}
