/*
 * Holds one db_mainbuilding row: capacities, upgrade cost and time, a string array, and a long run
 * of limit ints. Hitpoints and Exp are kept only as BufferBite-encoded byte arrays behind int
 * properties, and FillByDb, Serialize and DeSerialize all use those properties. The binary layout
 * follows declaration order, with BuildingDependence as its one variable-length part. Every field
 * after that array sits at an offset that depends on its contents, so both stream methods must
 * agree on field order and on the count format.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;

	[Serializable]
	public class MainBuildingProperty : PropertyBase
	{
		public int Level;
		public int GoldCapacity;
		public int ManaCapacity;
		private byte[] _HitpointsBytes;
		public int UpgradingCostGold;
		/// <summary>
		/// FillByDb copies the reference from the source record, not the elements, so both objects
		/// share one array.
		/// </summary>
		public string[] BuildingDependence;
		public int UpgradingTime;
		private byte[] _ExpBytes;
		public int ResearchCenterLimit;
		public int AllianceCenterLimit;
		public int GoldMineLimit;
		public int ManaSourceLimit;
		public int GoldStorageLimit;
		public int ManaStorageLimit;
		public int BarracksLimit;
		public int CampLimit;
		public int ShrineLimit;
		public int WallLimit;
		public int Tower1Limit;
		public int Tower2Limit;
		public int Tower3Limit;
		public int Tower4Limit;
		public int Tower5Limit;
		public int Tower6Limit;
		public int Tower7Limit;
		public int TrapLimit;
		public int HeavyTrapLimit;
		public int FogTrapLimit;
		public int FrostTrapLimit;
		public int WorkerShackLimit;
		public int LuckyHouseLimit;
		public int ArenaLimit;

		public void FillByDb(db_base data)
		{
			// The as cast yields null for other record types, and the first field read then throws
			// NullReferenceException.
			db_mainbuilding realData = data as AutoGenerate.DbClass.db_mainbuilding;
			Level = realData.Level;
			GoldCapacity = realData.GoldCapacity;
			ManaCapacity = realData.ManaCapacity;
			Hitpoints = realData.Hitpoints;
			UpgradingCostGold = realData.UpgradingCostGold;
			BuildingDependence = realData.BuildingDependence;
			UpgradingTime = realData.UpgradingTime;
			Exp = realData.Exp;
			ResearchCenterLimit = realData.ResearchCenterLimit;
			AllianceCenterLimit = realData.AllianceCenterLimit;
			GoldMineLimit = realData.GoldMineLimit;
			ManaSourceLimit = realData.ManaSourceLimit;
			GoldStorageLimit = realData.GoldStorageLimit;
			ManaStorageLimit = realData.ManaStorageLimit;
			BarracksLimit = realData.BarracksLimit;
			CampLimit = realData.CampLimit;
			ShrineLimit = realData.ShrineLimit;
			WallLimit = realData.WallLimit;
			Tower1Limit = realData.Tower1Limit;
			Tower2Limit = realData.Tower2Limit;
			Tower3Limit = realData.Tower3Limit;
			Tower4Limit = realData.Tower4Limit;
			Tower5Limit = realData.Tower5Limit;
			Tower6Limit = realData.Tower6Limit;
			Tower7Limit = realData.Tower7Limit;
			TrapLimit = realData.TrapLimit;
			HeavyTrapLimit = realData.HeavyTrapLimit;
			FogTrapLimit = realData.FogTrapLimit;
			FrostTrapLimit = realData.FrostTrapLimit;
			WorkerShackLimit = realData.WorkerShackLimit;
			LuckyHouseLimit = realData.LuckyHouseLimit;
			ArenaLimit = realData.ArenaLimit;
		}

		public int Hitpoints
		{
			get
			{
				// An object whose Hitpoints was never assigned reports 0 here, and Serialize then
				// writes 0.
				if (_HitpointsBytes == null)
				{
					return 0;
				}
				return BufferBite.DebiteInt(_HitpointsBytes);
			}
			set
			{
				_HitpointsBytes = BufferBite.Bite(value);
			}
		}

		public int Exp
		{
			get
			{
				if (_ExpBytes == null)
				{
					return 0;
				}
				return BufferBite.DebiteInt(_ExpBytes);
			}
			set
			{
				_ExpBytes = BufferBite.Bite(value);
			}
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, GoldCapacity);
			RecordHelper.WriteInt(stream, ManaCapacity);
			RecordHelper.WriteInt(stream, Hitpoints);
			RecordHelper.WriteInt(stream, UpgradingCostGold);
			// The count is narrowed to short, so it stays accurate only for arrays of up to 32767
			// elements, and a null BuildingDependence throws at Length. For two entries the stream
			// gets the short 2 and then two strings.
			RecordHelper.WriteShort(stream, (short)BuildingDependence.Length);
			// Elements go out in index order, which is the order DeSerialize fills them back in.
			foreach (string _BuildingDependence_element in BuildingDependence)
			{
				RecordHelper.WriteString(stream, _BuildingDependence_element);
			}
			RecordHelper.WriteInt(stream, UpgradingTime);
			RecordHelper.WriteInt(stream, Exp);
			// ResearchCenterLimit through ArenaLimit form a fixed block of 24 ints. Adding another
			// limit means adding it at the same spot in FillByDb, Serialize and DeSerialize.
			RecordHelper.WriteInt(stream, ResearchCenterLimit);
			RecordHelper.WriteInt(stream, AllianceCenterLimit);
			RecordHelper.WriteInt(stream, GoldMineLimit);
			RecordHelper.WriteInt(stream, ManaSourceLimit);
			RecordHelper.WriteInt(stream, GoldStorageLimit);
			RecordHelper.WriteInt(stream, ManaStorageLimit);
			RecordHelper.WriteInt(stream, BarracksLimit);
			RecordHelper.WriteInt(stream, CampLimit);
			RecordHelper.WriteInt(stream, ShrineLimit);
			RecordHelper.WriteInt(stream, WallLimit);
			RecordHelper.WriteInt(stream, Tower1Limit);
			RecordHelper.WriteInt(stream, Tower2Limit);
			RecordHelper.WriteInt(stream, Tower3Limit);
			RecordHelper.WriteInt(stream, Tower4Limit);
			RecordHelper.WriteInt(stream, Tower5Limit);
			RecordHelper.WriteInt(stream, Tower6Limit);
			RecordHelper.WriteInt(stream, Tower7Limit);
			RecordHelper.WriteInt(stream, TrapLimit);
			RecordHelper.WriteInt(stream, HeavyTrapLimit);
			RecordHelper.WriteInt(stream, FogTrapLimit);
			RecordHelper.WriteInt(stream, FrostTrapLimit);
			RecordHelper.WriteInt(stream, WorkerShackLimit);
			RecordHelper.WriteInt(stream, LuckyHouseLimit);
			RecordHelper.WriteInt(stream, ArenaLimit);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			GoldCapacity = RecordHelper.ReadInt(stream);
			ManaCapacity = RecordHelper.ReadInt(stream);
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostGold = RecordHelper.ReadInt(stream);
			// The count is read as a short, matching WriteShort. A zero count gives an empty array
			// and skips the loop, while a negative one makes the array allocation throw
			// OverflowException.
			int __count14 = RecordHelper.ReadShort(stream);
			BuildingDependence = new string[__count14];
			for (int i=0; i<__count14; ++i)
			{
				BuildingDependence[i] = RecordHelper.ReadString(stream);
			}
			// Reading resumes right after the last string, so if the count or any string were read
			// differently, every field below would take the wrong bytes.
			UpgradingTime = RecordHelper.ReadInt(stream);
			Exp = RecordHelper.ReadInt(stream);
			ResearchCenterLimit = RecordHelper.ReadInt(stream);
			AllianceCenterLimit = RecordHelper.ReadInt(stream);
			GoldMineLimit = RecordHelper.ReadInt(stream);
			ManaSourceLimit = RecordHelper.ReadInt(stream);
			GoldStorageLimit = RecordHelper.ReadInt(stream);
			ManaStorageLimit = RecordHelper.ReadInt(stream);
			BarracksLimit = RecordHelper.ReadInt(stream);
			CampLimit = RecordHelper.ReadInt(stream);
			ShrineLimit = RecordHelper.ReadInt(stream);
			WallLimit = RecordHelper.ReadInt(stream);
			Tower1Limit = RecordHelper.ReadInt(stream);
			Tower2Limit = RecordHelper.ReadInt(stream);
			Tower3Limit = RecordHelper.ReadInt(stream);
			Tower4Limit = RecordHelper.ReadInt(stream);
			Tower5Limit = RecordHelper.ReadInt(stream);
			Tower6Limit = RecordHelper.ReadInt(stream);
			Tower7Limit = RecordHelper.ReadInt(stream);
			TrapLimit = RecordHelper.ReadInt(stream);
			HeavyTrapLimit = RecordHelper.ReadInt(stream);
			FogTrapLimit = RecordHelper.ReadInt(stream);
			FrostTrapLimit = RecordHelper.ReadInt(stream);
			WorkerShackLimit = RecordHelper.ReadInt(stream);
			LuckyHouseLimit = RecordHelper.ReadInt(stream);
			ArenaLimit = RecordHelper.ReadInt(stream);
		}
	}
}
