/*
 * Carries one row of match rule values: an int ID and fifteen floats split into an AW_ group, an
 * AD_ group and two FameD coefficients. The values are copied from a db_MatchRules row and moved
 * to and from a MemoryStream. The record is positional: Serialize writes ID and then the fifteen
 * floats in declaration order, and DeSerialize reads them back in the same order. The field list,
 * FillByDb and both stream methods therefore have to be edited together.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class MatchRulesProperty : PropertyBase
	{
									/// <summary>
									/// The only non-float member and the first value in the stream.
									/// </summary>
									public int ID;
										/// <summary>
										/// Seven AW_ floats come first in the record, then six AD_
										/// floats, then FameDDefeatCoef and FameDWinCoef.
										/// </summary>
										public float AW_BaseFameInitial;
										public float AW_BaseFameDelta;
										public float AW_LeftThreshold;
										public float AW_RightThresholdCoef;
										public float AW_PlayerFameInitial;
										public float AW_PlayerFameDelta;
										public float AW_FameDecreaseCoef;
										public float AD_BaseFameInitial;
										public float AD_BaseDelta;
										public float AD_LeftThreshold;
										public float AD_RightThresholdCoef;
										public float AD_PlayerFameInitial;
										public float AD_PlayerFameDelta;
										public float FameDDefeatCoef;
										public float FameDWinCoef;
										
        public MatchRulesProperty()
		{
									}

        public void FillByDb(db_base data)
		{
			// The argument must be a db_MatchRules. The as cast yields null for any other type,
			// and the ID read then throws NullReferenceException. Nothing here checks or combines
			// the values; each is copied as it is.
			var db_data = data as db_MatchRules;
			
													ID = db_data.ID;
										AW_BaseFameInitial = db_data.AW_BaseFameInitial;
										AW_BaseFameDelta = db_data.AW_BaseFameDelta;
										AW_LeftThreshold = db_data.AW_LeftThreshold;
										AW_RightThresholdCoef = db_data.AW_RightThresholdCoef;
										AW_PlayerFameInitial = db_data.AW_PlayerFameInitial;
										AW_PlayerFameDelta = db_data.AW_PlayerFameDelta;
										AW_FameDecreaseCoef = db_data.AW_FameDecreaseCoef;
										AD_BaseFameInitial = db_data.AD_BaseFameInitial;
										AD_BaseDelta = db_data.AD_BaseDelta;
										AD_LeftThreshold = db_data.AD_LeftThreshold;
										AD_RightThresholdCoef = db_data.AD_RightThresholdCoef;
										AD_PlayerFameInitial = db_data.AD_PlayerFameInitial;
										AD_PlayerFameDelta = db_data.AD_PlayerFameDelta;
										FameDDefeatCoef = db_data.FameDDefeatCoef;
										FameDWinCoef = db_data.FameDWinCoef;
										}

        public override void Serialize(MemoryStream stream)
        {
												// The record is one int plus fifteen floats. A
												// reader must consume exactly that many values, in
												// this order, to leave the stream at the end of this
												// record.
												RecordHelper.WriteInt(stream, ID);
            RecordHelper.WriteFloat(stream, AW_BaseFameInitial);
            RecordHelper.WriteFloat(stream, AW_BaseFameDelta);
            RecordHelper.WriteFloat(stream, AW_LeftThreshold);
            RecordHelper.WriteFloat(stream, AW_RightThresholdCoef);
            RecordHelper.WriteFloat(stream, AW_PlayerFameInitial);
            RecordHelper.WriteFloat(stream, AW_PlayerFameDelta);
            RecordHelper.WriteFloat(stream, AW_FameDecreaseCoef);
            RecordHelper.WriteFloat(stream, AD_BaseFameInitial);
            RecordHelper.WriteFloat(stream, AD_BaseDelta);
            RecordHelper.WriteFloat(stream, AD_LeftThreshold);
            RecordHelper.WriteFloat(stream, AD_RightThresholdCoef);
            RecordHelper.WriteFloat(stream, AD_PlayerFameInitial);
            RecordHelper.WriteFloat(stream, AD_PlayerFameDelta);
            RecordHelper.WriteFloat(stream, FameDDefeatCoef);
            RecordHelper.WriteFloat(stream, FameDWinCoef);
				}

        public override void DeSerialize(MemoryStream stream)
        {
						// Reads in the order Serialize writes. AD_BaseDelta sits between
						// AD_BaseFameInitial and AD_LeftThreshold in both methods. Moving it in
						// only one method would shift every later float by one slot, so
						// FameDWinCoef would receive FameDDefeatCoef's value.
						ID = RecordHelper.ReadInt(stream);
            AW_BaseFameInitial = RecordHelper.ReadFloat(stream);
            AW_BaseFameDelta = RecordHelper.ReadFloat(stream);
            AW_LeftThreshold = RecordHelper.ReadFloat(stream);
            AW_RightThresholdCoef = RecordHelper.ReadFloat(stream);
            AW_PlayerFameInitial = RecordHelper.ReadFloat(stream);
            AW_PlayerFameDelta = RecordHelper.ReadFloat(stream);
            AW_FameDecreaseCoef = RecordHelper.ReadFloat(stream);
            AD_BaseFameInitial = RecordHelper.ReadFloat(stream);
            AD_BaseDelta = RecordHelper.ReadFloat(stream);
            AD_LeftThreshold = RecordHelper.ReadFloat(stream);
            AD_RightThresholdCoef = RecordHelper.ReadFloat(stream);
            AD_PlayerFameInitial = RecordHelper.ReadFloat(stream);
            AD_PlayerFameDelta = RecordHelper.ReadFloat(stream);
            FameDDefeatCoef = RecordHelper.ReadFloat(stream);
            FameDWinCoef = RecordHelper.ReadFloat(stream);
				}
    }
}
