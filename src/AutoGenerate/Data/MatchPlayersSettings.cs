/*
 * Carries one matchmaking settings row, an int ID and three fame floats. The values are copied
 * from a db_MatchPlayers row and written to or read from a MemoryStream as one int followed by
 * three floats.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class MatchPlayersSettings : PropertyBase
	{
									public int ID;
										public float FameAttacker;
										public float FameFloor;
										public float FameCeiling;
										
        public MatchPlayersSettings()
		{
									}

        public void FillByDb(db_base data)
		{
			// A non-db_MatchPlayers argument leaves db_data null, and the first field read throws
			// NullReferenceException.
			var db_data = data as db_MatchPlayers;
			
													ID = db_data.ID;
										FameAttacker = db_data.FameAttacker;
										FameFloor = db_data.FameFloor;
										FameCeiling = db_data.FameCeiling;
										}

        public override void Serialize(MemoryStream stream)
        {
												RecordHelper.WriteInt(stream, ID);
            RecordHelper.WriteFloat(stream, FameAttacker);
            RecordHelper.WriteFloat(stream, FameFloor);
            RecordHelper.WriteFloat(stream, FameCeiling);
				}

        public override void DeSerialize(MemoryStream stream)
        {
						// Must mirror Serialize's order: ID, FameAttacker, FameFloor, FameCeiling.
						ID = RecordHelper.ReadInt(stream);
            FameAttacker = RecordHelper.ReadFloat(stream);
            FameFloor = RecordHelper.ReadFloat(stream);
            FameCeiling = RecordHelper.ReadFloat(stream);
				}
    }
}
