/*
 * Holds one equipment quality row: an int Quality followed by eight float values whose names
 * mirror EquipProperty's hero and troop stats, each with a plain and a P variant. FillByDb copies
 * them from a db_equip_quality_setting record. Serialize and DeSerialize move them as one int then
 * eight floats in a fixed order.
 */
using System;
using System.IO;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class EquipQualitySetting : PropertyBase
	{
        public Int32 Quality;
        public Single xHeroLife;
        public Single xHeroLifeP;
        public Single xHeroDps;
        public Single xHeroDpsP;
        public Single xTroopLife;
        public Single xTroopLifeP;
        public Single xTroopDps;
        public Single xTroopDpsP;
		public EquipQualitySetting()
		{
		}

		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			var tempItem = data as AutoGenerate.DbClass.db_equip_quality_setting;
            Quality = tempItem.Quality;
            xHeroLife = tempItem.xHeroLife;
            xHeroLifeP = tempItem.xHeroLifeP;
            xHeroDps = tempItem.xHeroDps;
            xHeroDpsP = tempItem.xHeroDpsP;
            xTroopLife = tempItem.xTroopLife;
            xTroopLifeP = tempItem.xTroopLifeP;
            xTroopDps = tempItem.xTroopDps;
            xTroopDpsP = tempItem.xTroopDpsP;
		}

		/// <summary>
		/// The stream holds no field names, so each float is identified only by its position.
		/// Swapping two lines here without the same swap in DeSerialize would silently exchange
		/// those values rather than fail.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Quality);
			RecordHelper.WriteFloat(stream, xHeroLife);
			RecordHelper.WriteFloat(stream, xHeroLifeP);
			RecordHelper.WriteFloat(stream, xHeroDps);
			RecordHelper.WriteFloat(stream, xHeroDpsP);
			RecordHelper.WriteFloat(stream, xTroopLife);
			RecordHelper.WriteFloat(stream, xTroopLifeP);
			RecordHelper.WriteFloat(stream, xTroopDps);
			RecordHelper.WriteFloat(stream, xTroopDpsP);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			Quality = RecordHelper.ReadInt(stream);
			xHeroLife = RecordHelper.ReadFloat(stream);
			xHeroLifeP = RecordHelper.ReadFloat(stream);
			xHeroDps = RecordHelper.ReadFloat(stream);
			xHeroDpsP = RecordHelper.ReadFloat(stream);
			xTroopLife = RecordHelper.ReadFloat(stream);
			xTroopLifeP = RecordHelper.ReadFloat(stream);
			xTroopDps = RecordHelper.ReadFloat(stream);
			xTroopDpsP = RecordHelper.ReadFloat(stream);
		}
	}
}
