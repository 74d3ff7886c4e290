/*
 * Copies four floats from a db_mBaseHero record and writes or reads them as four consecutive
 * floats. It has no leading int field, so the stream starts directly with BaseLVFormBase.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;

	[Serializable]
	public class MBaseHeroSettings : PropertyBase
	{
		public float BaseLVFormBase;
		public float mBase;
		public float mHero;
		public float HeroLVavg;

		public void FillByDb(db_base data)
		{
			// A record of any other type makes realData null, and the next line throws.
			db_mBaseHero realData = data as AutoGenerate.DbClass.db_mBaseHero;
			BaseLVFormBase = realData.BaseLVFormBase;
			mBase = realData.mBase;
			mHero = realData.mHero;
			HeroLVavg = realData.HeroLVavg;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteFloat(stream, BaseLVFormBase);
			RecordHelper.WriteFloat(stream, mBase);
			RecordHelper.WriteFloat(stream, mHero);
			RecordHelper.WriteFloat(stream, HeroLVavg);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			BaseLVFormBase = RecordHelper.ReadFloat(stream);
			mBase = RecordHelper.ReadFloat(stream);
			mHero = RecordHelper.ReadFloat(stream);
			HeroLVavg = RecordHelper.ReadFloat(stream);
		}
	}
}
