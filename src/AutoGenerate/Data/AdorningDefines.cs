/*
 * Holds one adorning definition row, filled from a db_adorning_defines object by FillByDb and
 * carried through a MemoryStream by Serialize and DeSerialize in one fixed field order. The three
 * enums go out as ints and BuffNum goes out as a float, so each write type must match its read in
 * the other method.
 */
using System;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class AdorningDefines : PropertyBase
    {
        public AdorningType AdorningType;
        public int BuildingSize;
        public int BlockSize;
        public CostType CostType;
        public int Cost;
        public string TextID;
        public int StoreOrder;
        public int Limit;
        public BufType BuffType;
        public float BuffNum;

        public void FillByDb(db_base data)
        {
            // data must be a db_adorning_defines. Otherwise src is null and the first copy throws
            // NullReferenceException.
            db_adorning_defines src = data as db_adorning_defines;
            
			AdorningType = src.AdorningType;
			BuildingSize = src.BuildingSize;
			BlockSize = src.BlockSize;
			CostType = src.CostType;
			Cost = src.Cost;
			TextID = src.TextID;
			StoreOrder = src.StoreOrder;
			Limit = src.Limit;
			BuffType = src.BuffType;
			BuffNum = src.BuffNum;
        }
        
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, (int)AdorningType);
            RecordHelper.WriteInt(stream, BuildingSize);
            RecordHelper.WriteInt(stream, BlockSize);
            RecordHelper.WriteInt(stream, (int)CostType);
            RecordHelper.WriteInt(stream, Cost);
            RecordHelper.WriteString(stream, TextID);
            RecordHelper.WriteInt(stream, StoreOrder);
            RecordHelper.WriteInt(stream, Limit);
            // BuffType's field type is BufType. It is written and read as an int, like the other
            // enums.
            RecordHelper.WriteInt(stream, (int)BuffType);
            // BuffNum is the only float and comes last. Reading it with anything but ReadFloat
            // would misread its bytes.
            RecordHelper.WriteFloat(stream, BuffNum);
        }
        
        public override void DeSerialize(MemoryStream stream)
        {
            AdorningType = (AdorningType)RecordHelper.ReadInt(stream);
            BuildingSize = RecordHelper.ReadInt(stream);
            BlockSize = RecordHelper.ReadInt(stream);
            CostType = (CostType)RecordHelper.ReadInt(stream);
            Cost = RecordHelper.ReadInt(stream);
            TextID = RecordHelper.ReadString(stream);
            StoreOrder = RecordHelper.ReadInt(stream);
            Limit = RecordHelper.ReadInt(stream);
            BuffType = (BufType)RecordHelper.ReadInt(stream);
            BuffNum = RecordHelper.ReadFloat(stream);
        }

    }
}
