/*
 * Describes one obstacle kind: its ObstacleType, sizes, cost type, cost and removal time. The
 * values are copied from a db_obstacle_defines row and written to or read from a MemoryStream as
 * six ints, with the two enums cast to and from int.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class ObstacleDefines : PropertyBase
	{
									public ObstacleType ObstacleType;
										public int ObstacleSize;
										public int BlockSize;
										public CostType CostType;
										public int Cost;
										public int RemoveTime;
										
        public ObstacleDefines()
		{
									}

        public void FillByDb(db_base data)
		{
			// Requires a db_obstacle_defines. Any other input makes the as cast null, and the
			// first read throws.
			var db_data = data as db_obstacle_defines;
															ObstacleType = db_data.ObstacleType;
										ObstacleSize = db_data.ObstacleSize;
										BlockSize = db_data.BlockSize;
										CostType = db_data.CostType;
										Cost = db_data.Cost;
										RemoveTime = db_data.RemoveTime;
										}

        public override void Serialize(MemoryStream stream)
        {
												// Enums are stored as their int values, so
												// renumbering ObstacleType or CostType members
												// changes what earlier streams decode to.
												RecordHelper.WriteInt(stream, (int)ObstacleType);
            RecordHelper.WriteInt(stream, ObstacleSize);
            RecordHelper.WriteInt(stream, BlockSize);
            RecordHelper.WriteInt(stream, (int)CostType);
            RecordHelper.WriteInt(stream, Cost);
            RecordHelper.WriteInt(stream, RemoveTime);
				}

        public override void DeSerialize(MemoryStream stream)
        {
						// Casting an int back to an enum does not check it against the defined
						// members; an unknown number is kept as that number.
						ObstacleType = (ObstacleType)RecordHelper.ReadInt(stream);
            ObstacleSize = RecordHelper.ReadInt(stream);
            BlockSize = RecordHelper.ReadInt(stream);
            CostType = (CostType)RecordHelper.ReadInt(stream);
            Cost = RecordHelper.ReadInt(stream);
            RemoveTime = RecordHelper.ReadInt(stream);
				}
    }
}
