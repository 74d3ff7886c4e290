/*
 * Each class is a PropertyBase record for one kind of configuration row: FillByDb copies fields
 * from the matching DbClass row, Serialize writes them to a MemoryStream through RecordHelper, and
 * DeSerialize reads them back. The stream carries no field names or positions. Each record's
 * Serialize and DeSerialize must therefore list the same fields, in the same order, with the same
 * Write/Read type, or every later field decodes from the wrong bytes. Hitpoints, Exp and Capacity
 * are stored only as BufferBite byte arrays behind int properties. Enums travel as ints, and
 * arrays as a short count followed by their items.
 */
using System;
using System.IO;

#region Auto Generate
namespace AutoGenerate.Data
{
	/// <summary>
	/// One arena level row of seven ints. Hitpoints, Exp and Capacity are held in byte-array fields
	/// rather than int fields.
	/// </summary>
	[Serializable]
	public class ArenaProperty : PropertyBase
	{    
		public int Level;
		/// <summary>
		/// Stays null until Hitpoints is first set, and the getter maps null to 0. A freshly
		/// created object therefore serializes 0 here.
		/// </summary>
		private byte[] _HitpointsBytes=null;
		public int UpgradingCostMana;
		public int UpgradingTime;
		public int MainBuildingLv;
		private byte[] _ExpBytes=null;
		private byte[] _CapacityBytes=null;

		/// <summary>
		/// Callers only see an int. Each get decodes the stored bytes again through
		/// BufferBite.DebiteInt, and each set replaces the field with what BufferBite.Bite returns
		/// for the new value.
		/// </summary>
		public int Hitpoints
		{
			get
			{
				// An unset field reads as 0 instead of being handed to DebiteInt as null.
				if(_HitpointsBytes==null)
					return 0;
				return BufferBite.DebiteInt(_HitpointsBytes);
			}
			set
			{			
					 _HitpointsBytes=BufferBite.Bite(value);
			}
		}

		/// <summary>
		/// Same pattern as Hitpoints: null reads as 0 and each set stores the BufferBite.Bite form.
		/// </summary>
		public int Exp
		{
			get
			{
				if(_ExpBytes==null)
					return 0;
				return BufferBite.DebiteInt(_ExpBytes);
			}
			set
			{			
					 _ExpBytes=BufferBite.Bite(value);
			}
		}

		/// <summary>
		/// Same pattern as Hitpoints, for the third byte-array field of this record.
		/// </summary>
		public int Capacity
		{
			get
			{
				if(_CapacityBytes==null)
					return 0;
				return BufferBite.DebiteInt(_CapacityBytes);
			}
			set
			{			
					 _CapacityBytes=BufferBite.Bite(value);
			}
		}

		#region IProperty Members
		/// <summary>
		/// data must be a DbClass.db_arena. For any other type, or null, the as cast gives null and
		/// the next line throws NullReferenceException before any field is assigned.
		/// </summary>
		public void FillByDb(DbClass.db_base data)
		{
			DbClass.db_arena item = data as DbClass.db_arena;
			this.Level = item.Level;
			// Assigns through the property, not the byte-array field, so the row value is stored
			// in its BufferBite form.
			Hitpoints = item.Hitpoints;
			UpgradingCostMana = item.UpgradingCostMana;
			UpgradingTime = item.UpgradingTime;
			MainBuildingLv = item.MainBuildingLv;
			Exp = item.Exp;
			Capacity = item.Capacity;
		}
		
		/// <summary>
		/// Writes seven ints in the fixed order Level, Hitpoints, UpgradingCostMana, UpgradingTime,
		/// MainBuildingLv, Exp, Capacity. DeSerialize must read exactly this sequence.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			// Reads through the getter, so an unset Hitpoints goes out as 0.
			RecordHelper.WriteInt(stream, Hitpoints);
			RecordHelper.WriteInt(stream, UpgradingCostMana);
			RecordHelper.WriteInt(stream, UpgradingTime);
			RecordHelper.WriteInt(stream, MainBuildingLv);
			RecordHelper.WriteInt(stream, Exp);
			RecordHelper.WriteInt(stream, Capacity);
		}
		
		/// <summary>
		/// Reads the seven ints in the Serialize order. Nothing here checks that the bytes were
		/// written by ArenaProperty, so a record of another layout would land in the wrong fields.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			// The decoded value goes back through the setter, so it is re-encoded with
			// BufferBite.Bite just as a value from FillByDb is.
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostMana = RecordHelper.ReadInt(stream);
			UpgradingTime = RecordHelper.ReadInt(stream);
			MainBuildingLv = RecordHelper.ReadInt(stream);
			Exp = RecordHelper.ReadInt(stream);
			Capacity = RecordHelper.ReadInt(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// Placement data for one arena level: a Level int followed by ten floats for scale, shadow
	/// scale, shadow position and position.
	/// </summary>
	[Serializable]
	public class ArenaSizeProperty : PropertyBase
	{    
		public int Level;
		public float ScaleX;
		public float ScaleY;
		public float ShadowScaleX;
		public float ShadowScaleY;
		public float ShadowPosX;
		public float ShadowPosY;
		public float ShadowPosZ;
		public float PosX;
		public float PosY;
		public float PosZ;

		#region IProperty Members
		/// <summary>
		/// data must be a DbClass.db_arenaSize. Any other type makes the as cast return null, and
		/// item.Level then throws.
		/// </summary>
		public void FillByDb(DbClass.db_base data)
		{
			DbClass.db_arenaSize item = data as DbClass.db_arenaSize;
			this.Level = item.Level;
			ScaleX = item.ScaleX;
			ScaleY = item.ScaleY;
			ShadowScaleX = item.ShadowScaleX;
			ShadowScaleY = item.ShadowScaleY;
			ShadowPosX = item.ShadowPosX;
			ShadowPosY = item.ShadowPosY;
			ShadowPosZ = item.ShadowPosZ;
			PosX = item.PosX;
			PosY = item.PosY;
			PosZ = item.PosZ;
		}
		
		/// <summary>
		/// Level is the only int; the ten floats follow through WriteFloat. Each field's Write call
		/// here must use the same type as its Read call in DeSerialize.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteFloat(stream, ScaleX);
			RecordHelper.WriteFloat(stream, ScaleY);
			RecordHelper.WriteFloat(stream, ShadowScaleX);
			RecordHelper.WriteFloat(stream, ShadowScaleY);
			RecordHelper.WriteFloat(stream, ShadowPosX);
			RecordHelper.WriteFloat(stream, ShadowPosY);
			RecordHelper.WriteFloat(stream, ShadowPosZ);
			RecordHelper.WriteFloat(stream, PosX);
			RecordHelper.WriteFloat(stream, PosY);
			RecordHelper.WriteFloat(stream, PosZ);
		}
		
		/// <summary>
		/// Mirrors Serialize: one ReadInt, then ten ReadFloat calls in the same field order.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			ScaleX = RecordHelper.ReadFloat(stream);
			ScaleY = RecordHelper.ReadFloat(stream);
			ShadowScaleX = RecordHelper.ReadFloat(stream);
			ShadowScaleY = RecordHelper.ReadFloat(stream);
			ShadowPosX = RecordHelper.ReadFloat(stream);
			ShadowPosY = RecordHelper.ReadFloat(stream);
			ShadowPosZ = RecordHelper.ReadFloat(stream);
			PosX = RecordHelper.ReadFloat(stream);
			PosY = RecordHelper.ReadFloat(stream);
			PosZ = RecordHelper.ReadFloat(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// Barracks level row. It resembles ArenaProperty, but QueueLength sits between UpgradingTime
	/// and MainBuildingLv and there is no Capacity, so the two layouts are not interchangeable in a
	/// stream.
	/// </summary>
	[Serializable]
	public class BarracksProperty : PropertyBase
	{    
		public int Level;
		private byte[] _HitpointsBytes=null;
		public int UpgradingCostMana;
		public int UpgradingTime;
		public int QueueLength;
		public int MainBuildingLv;
		private byte[] _ExpBytes=null;

		/// <summary>
		/// Encoded like ArenaProperty.Hitpoints: null reads as 0, and a set stores the
		/// BufferBite.Bite result.
		/// </summary>
		public int Hitpoints
		{
			get
			{
				if(_HitpointsBytes==null)
					return 0;
				return BufferBite.DebiteInt(_HitpointsBytes);
			}
			set
			{			
					 _HitpointsBytes=BufferBite.Bite(value);
			}
		}

		/// <summary>
		/// Same null-means-0 and encode-on-set pattern as Hitpoints.
		/// </summary>
		public int Exp
		{
			get
			{
				if(_ExpBytes==null)
					return 0;
				return BufferBite.DebiteInt(_ExpBytes);
			}
			set
			{			
					 _ExpBytes=BufferBite.Bite(value);
			}
		}

		#region IProperty Members
		/// <summary>
		/// data must be a DbClass.db_barracks, or the null result of the as cast throws on
		/// item.Level.
		/// </summary>
		public void FillByDb(DbClass.db_base data)
		{
			DbClass.db_barracks item = data as DbClass.db_barracks;
			this.Level = item.Level;
			Hitpoints = item.Hitpoints;
			UpgradingCostMana = item.UpgradingCostMana;
			UpgradingTime = item.UpgradingTime;
			QueueLength = item.QueueLength;
			MainBuildingLv = item.MainBuildingLv;
			Exp = item.Exp;
		}
		
		/// <summary>
		/// Seven ints, with QueueLength as the fifth. DeSerialize reads them in this same order.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Hitpoints);
			RecordHelper.WriteInt(stream, UpgradingCostMana);
			RecordHelper.WriteInt(stream, UpgradingTime);
			RecordHelper.WriteInt(stream, QueueLength);
			RecordHelper.WriteInt(stream, MainBuildingLv);
			RecordHelper.WriteInt(stream, Exp);
		}
		
		/// <summary>
		/// Reads back the Serialize order; Hitpoints and Exp are re-encoded through their setters.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostMana = RecordHelper.ReadInt(stream);
			UpgradingTime = RecordHelper.ReadInt(stream);
			QueueLength = RecordHelper.ReadInt(stream);
			MainBuildingLv = RecordHelper.ReadInt(stream);
			Exp = RecordHelper.ReadInt(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// Same eleven-field layout as ArenaSizeProperty (one int, then ten floats), for barracks.
	/// </summary>
	[Serializable]
	public class BarracksSizeProperty : PropertyBase
	{    
		public int Level;
		public float ScaleX;
		public float ScaleY;
		public float ShadowScaleX;
		public float ShadowScaleY;
		public float ShadowPosX;
		public float ShadowPosY;
		public float ShadowPosZ;
		public float PosX;
		public float PosY;
		public float PosZ;

		#region IProperty Members
		/// <summary>
		/// data must be a DbClass.db_barracksSize; any other type leaves item null and the first
		/// access throws.
		/// </summary>
		public void FillByDb(DbClass.db_base data)
		{
			DbClass.db_barracksSize item = data as DbClass.db_barracksSize;
			this.Level = item.Level;
			ScaleX = item.ScaleX;
			ScaleY = item.ScaleY;
			ShadowScaleX = item.ShadowScaleX;
			ShadowScaleY = item.ShadowScaleY;
			ShadowPosX = item.ShadowPosX;
			ShadowPosY = item.ShadowPosY;
			ShadowPosZ = item.ShadowPosZ;
			PosX = item.PosX;
			PosY = item.PosY;
			PosZ = item.PosZ;
		}
		
		/// <summary>
		/// Int then ten floats, in the field order DeSerialize expects.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteFloat(stream, ScaleX);
			RecordHelper.WriteFloat(stream, ScaleY);
			RecordHelper.WriteFloat(stream, ShadowScaleX);
			RecordHelper.WriteFloat(stream, ShadowScaleY);
			RecordHelper.WriteFloat(stream, ShadowPosX);
			RecordHelper.WriteFloat(stream, ShadowPosY);
			RecordHelper.WriteFloat(stream, ShadowPosZ);
			RecordHelper.WriteFloat(stream, PosX);
			RecordHelper.WriteFloat(stream, PosY);
			RecordHelper.WriteFloat(stream, PosZ);
		}
		
		/// <summary>
		/// One ReadInt, then ten ReadFloat calls, matching Serialize field for field.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			ScaleX = RecordHelper.ReadFloat(stream);
			ScaleY = RecordHelper.ReadFloat(stream);
			ShadowScaleX = RecordHelper.ReadFloat(stream);
			ShadowScaleY = RecordHelper.ReadFloat(stream);
			ShadowPosX = RecordHelper.ReadFloat(stream);
			ShadowPosY = RecordHelper.ReadFloat(stream);
			ShadowPosZ = RecordHelper.ReadFloat(stream);
			PosX = RecordHelper.ReadFloat(stream);
			PosY = RecordHelper.ReadFloat(stream);
			PosZ = RecordHelper.ReadFloat(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// Definition of one building kind. Five enum fields travel as their int values, and
	/// AnimationBaseName is the only string.
	/// </summary>
	[Serializable]
	public class BuildingDefines : PropertyBase
	{    
		public AutoGenerate.Type.BuildingType BuildingType;
		public AutoGenerate.Type.BuildingSort Sort;
		public int BuildSize;
		public int BlockSize;
		public string AnimationBaseName;
		public int RepairSpeed;
		public AutoGenerate.Type.Favorite Target;
		public AutoGenerate.Type.BulletName BulletName;
		public int BuildingCost;
		public AutoGenerate.Type.CostType CostType;
		public int BuildingTime;
		public int StoreOrder;
		public int RuneSlotCount;

		#region IProperty Members
		/// <summary>
		/// data must be a DbClass.db_building_defines. Unlike the level rows, this record has no
		/// Level field.
		/// </summary>
		public void FillByDb(DbClass.db_base data)
		{
			DbClass.db_building_defines item = data as DbClass.db_building_defines;
			BuildingType = item.BuildingType;
			Sort = item.Sort;
			BuildSize = item.BuildSize;
			BlockSize = item.BlockSize;
			AnimationBaseName = item.AnimationBaseName;
			RepairSpeed = item.RepairSpeed;
			Target = item.Target;
			BulletName = item.BulletName;
			BuildingCost = item.BuildingCost;
			CostType = item.CostType;
			BuildingTime = item.BuildingTime;
			StoreOrder = item.StoreOrder;
			RuneSlotCount = item.RuneSlotCount;
		}
		
		/// <summary>
		/// Each enum is cast to int before writing. Renumbering an enum's members therefore changes
		/// what an existing stream decodes to.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, (int)BuildingType);
			RecordHelper.WriteInt(stream, (int)Sort);
			RecordHelper.WriteInt(stream, BuildSize);
			RecordHelper.WriteInt(stream, BlockSize);
			// The one variable-length field. Every field after it depends on WriteString and
			// ReadString agreeing on how much of the stream it takes.
			RecordHelper.WriteString(stream, AnimationBaseName);
			RecordHelper.WriteInt(stream, RepairSpeed);
			RecordHelper.WriteInt(stream, (int)Target);
			RecordHelper.WriteInt(stream, (int)BulletName);
			RecordHelper.WriteInt(stream, BuildingCost);
			RecordHelper.WriteInt(stream, (int)CostType);
			RecordHelper.WriteInt(stream, BuildingTime);
			RecordHelper.WriteInt(stream, StoreOrder);
			RecordHelper.WriteInt(stream, RuneSlotCount);
		}
		
		/// <summary>
		/// Casts each int back to its enum with no range check. An int with no named member still
		/// becomes that enum value; for example, 99 yields (BuildingType)99.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			BuildingType = (AutoGenerate.Type.BuildingType)RecordHelper.ReadInt(stream);
			Sort = (AutoGenerate.Type.BuildingSort)RecordHelper.ReadInt(stream);
			BuildSize = RecordHelper.ReadInt(stream);
			BlockSize = RecordHelper.ReadInt(stream);
			AnimationBaseName = RecordHelper.ReadString(stream);
			RepairSpeed = RecordHelper.ReadInt(stream);
			Target = (AutoGenerate.Type.Favorite)RecordHelper.ReadInt(stream);
			BulletName = (AutoGenerate.Type.BulletName)RecordHelper.ReadInt(stream);
			BuildingCost = RecordHelper.ReadInt(stream);
			CostType = (AutoGenerate.Type.CostType)RecordHelper.ReadInt(stream);
			BuildingTime = RecordHelper.ReadInt(stream);
			StoreOrder = RecordHelper.ReadInt(stream);
			RuneSlotCount = RecordHelper.ReadInt(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// Settings for one bullet kind: a BulletName key, two floats and a BulletType.
	/// </summary>
	[Serializable]
	public class BulletProperty : PropertyBase
	{    
		public AutoGenerate.Type.BulletName BulletName;
		public float BulletSpeed;
		public float AirResistance;
		public AutoGenerate.Type.BulletType BulletType;

		#region IProperty Members
		/// <summary>
		/// data must be a DbClass.db_bullet_settings; a mismatched type makes item null and
		/// item.BulletName throws.
		/// </summary>
		public void FillByDb(DbClass.db_base data)
		{
			DbClass.db_bullet_settings item = data as DbClass.db_bullet_settings;
			BulletName = item.BulletName;
			BulletSpeed = item.BulletSpeed;
			AirResistance = item.AirResistance;
			BulletType = item.BulletType;
		}
		
		/// <summary>
		/// Order is int, float, float, int. DeSerialize uses ReadInt and ReadFloat in that same
		/// pattern.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, (int)BulletName);
			RecordHelper.WriteFloat(stream, BulletSpeed);
			RecordHelper.WriteFloat(stream, AirResistance);
			RecordHelper.WriteInt(stream, (int)BulletType);
		}
		
		/// <summary>
		/// Both enums are restored by casting the read int, with no range check.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			BulletName = (AutoGenerate.Type.BulletName)RecordHelper.ReadInt(stream);
			BulletSpeed = RecordHelper.ReadFloat(stream);
			AirResistance = RecordHelper.ReadFloat(stream);
			BulletType = (AutoGenerate.Type.BulletType)RecordHelper.ReadInt(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// Camp level row. It has the same shape as BarracksProperty, with TroopCapacity in the slot
	/// where barracks has QueueLength.
	/// </summary>
	[Serializable]
	public class CampProperty : PropertyBase
	{    
		public int Level;
		private byte[] _HitpointsBytes=null;
		public int UpgradingCostMana;
		public int UpgradingTime;
		public int TroopCapacity;
		public int MainBuildingLv;
		private byte[] _ExpBytes=null;

		/// <summary>
		/// Encoded like the other Hitpoints properties: null reads as 0, and a set stores the
		/// BufferBite.Bite form.
		/// </summary>
		public int Hitpoints
		{
			get
			{
				if(_HitpointsBytes==null)
					return 0;
				return BufferBite.DebiteInt(_HitpointsBytes);
			}
			set
			{			
					 _HitpointsBytes=BufferBite.Bite(value);
			}
		}

		/// <summary>
		/// Same null-means-0 and encode-on-set pattern as Hitpoints.
		/// </summary>
		public int Exp
		{
			get
			{
				if(_ExpBytes==null)
					return 0;
				return BufferBite.DebiteInt(_ExpBytes);
			}
			set
			{			
					 _ExpBytes=BufferBite.Bite(value);
			}
		}

		#region IProperty Members
		/// <summary>
		/// data must be a DbClass.db_camp, or the as cast yields null and item.Level throws.
		/// </summary>
		public void FillByDb(DbClass.db_base data)
		{
			DbClass.db_camp item = data as DbClass.db_camp;
			this.Level = item.Level;
			Hitpoints = item.Hitpoints;
			UpgradingCostMana = item.UpgradingCostMana;
			UpgradingTime = item.UpgradingTime;
			TroopCapacity = item.TroopCapacity;
			MainBuildingLv = item.MainBuildingLv;
			Exp = item.Exp;
		}
		
		/// <summary>
		/// Seven ints, with TroopCapacity as the fifth.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Hitpoints);
			RecordHelper.WriteInt(stream, UpgradingCostMana);
			RecordHelper.WriteInt(stream, UpgradingTime);
			RecordHelper.WriteInt(stream, TroopCapacity);
			RecordHelper.WriteInt(stream, MainBuildingLv);
			RecordHelper.WriteInt(stream, Exp);
		}
		
		/// <summary>
		/// Reads the Serialize order back; Hitpoints and Exp pass through their encoding setters.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostMana = RecordHelper.ReadInt(stream);
			UpgradingTime = RecordHelper.ReadInt(stream);
			TroopCapacity = RecordHelper.ReadInt(stream);
			MainBuildingLv = RecordHelper.ReadInt(stream);
			Exp = RecordHelper.ReadInt(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// Same one-int-then-ten-floats layout as the other size records, for camps.
	/// </summary>
	[Serializable]
	public class CampSizeProperty : PropertyBase
	{    
		public int Level;
		public float ScaleX;
		public float ScaleY;
		public float ShadowScaleX;
		public float ShadowScaleY;
		public float ShadowPosX;
		public float ShadowPosY;
		public float ShadowPosZ;
		public float PosX;
		public float PosY;
		public float PosZ;

		#region IProperty Members
		/// <summary>
		/// data must be a DbClass.db_campSize; any other type leaves item null.
		/// </summary>
		public void FillByDb(DbClass.db_base data)
		{
			DbClass.db_campSize item = data as DbClass.db_campSize;
			this.Level = item.Level;
			ScaleX = item.ScaleX;
			ScaleY = item.ScaleY;
			ShadowScaleX = item.ShadowScaleX;
			ShadowScaleY = item.ShadowScaleY;
			ShadowPosX = item.ShadowPosX;
			ShadowPosY = item.ShadowPosY;
			ShadowPosZ = item.ShadowPosZ;
			PosX = item.PosX;
			PosY = item.PosY;
			PosZ = item.PosZ;
		}
		
		/// <summary>
		/// Int then ten floats, matching DeSerialize.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteFloat(stream, ScaleX);
			RecordHelper.WriteFloat(stream, ScaleY);
			RecordHelper.WriteFloat(stream, ShadowScaleX);
			RecordHelper.WriteFloat(stream, ShadowScaleY);
			RecordHelper.WriteFloat(stream, ShadowPosX);
			RecordHelper.WriteFloat(stream, ShadowPosY);
			RecordHelper.WriteFloat(stream, ShadowPosZ);
			RecordHelper.WriteFloat(stream, PosX);
			RecordHelper.WriteFloat(stream, PosY);
			RecordHelper.WriteFloat(stream, PosZ);
		}
		
		/// <summary>
		/// One ReadInt, then ten ReadFloat calls, in Serialize order.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			ScaleX = RecordHelper.ReadFloat(stream);
			ScaleY = RecordHelper.ReadFloat(stream);
			ShadowScaleX = RecordHelper.ReadFloat(stream);
			ShadowScaleY = RecordHelper.ReadFloat(stream);
			ShadowPosX = RecordHelper.ReadFloat(stream);
			ShadowPosY = RecordHelper.ReadFloat(stream);
			ShadowPosZ = RecordHelper.ReadFloat(stream);
			PosX = RecordHelper.ReadFloat(stream);
			PosY = RecordHelper.ReadFloat(stream);
			PosZ = RecordHelper.ReadFloat(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// Five plain ints, all written and read with the int helpers.
	/// </summary>
	[Serializable]
	public class ChallengeBaseConfigProperty : PropertyBase
	{    
		public int ID;
		public int MaxCount;
		public int RecoverMinute;
		public int CrystalCost;
		public int AttackTime;

		#region IProperty Members
		/// <summary>
		/// data must be a DbClass.db_ChallengeBaseConfig, or the null from the as cast throws on
		/// item.ID.
		/// </summary>
		public void FillByDb(DbClass.db_base data)
		{
			DbClass.db_ChallengeBaseConfig item = data as DbClass.db_ChallengeBaseConfig;
			ID = item.ID;
			MaxCount = item.MaxCount;
			RecoverMinute = item.RecoverMinute;
			CrystalCost = item.CrystalCost;
			AttackTime = item.AttackTime;
		}
		
		/// <summary>
		/// Order is ID, MaxCount, RecoverMinute, CrystalCost, AttackTime.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteInt(stream, MaxCount);
			RecordHelper.WriteInt(stream, RecoverMinute);
			RecordHelper.WriteInt(stream, CrystalCost);
			RecordHelper.WriteInt(stream, AttackTime);
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			MaxCount = RecordHelper.ReadInt(stream);
			RecoverMinute = RecordHelper.ReadInt(stream);
			CrystalCost = RecordHelper.ReadInt(stream);
			AttackTime = RecordHelper.ReadInt(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// Mixes types in the order int, float, int, float. The Write and Read calls must follow that
	/// pattern field by field.
	/// </summary>
	[Serializable]
	public class ChallengeFameSetting : PropertyBase
	{    
		public int ID;
		public float DestoryTarget;
		public int FameChangeMin;
		public float DestoryUpperLimit;

		#region IProperty Members
		/// <summary>
		/// data must be a DbClass.db_challenge_fame; a mismatch leaves item null.
		/// </summary>
		public void FillByDb(DbClass.db_base data)
		{
			DbClass.db_challenge_fame item = data as DbClass.db_challenge_fame;
			ID = item.ID;
			DestoryTarget = item.DestoryTarget;
			FameChangeMin = item.FameChangeMin;
			DestoryUpperLimit = item.DestoryUpperLimit;
		}
		
		/// <summary>
		/// FameChangeMin is the one int between the two floats. Writing it with WriteFloat, or
		/// reading it with ReadFloat, would shift the final field.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteFloat(stream, DestoryTarget);
			RecordHelper.WriteInt(stream, FameChangeMin);
			RecordHelper.WriteFloat(stream, DestoryUpperLimit);
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			DestoryTarget = RecordHelper.ReadFloat(stream);
			FameChangeMin = RecordHelper.ReadInt(stream);
			DestoryUpperLimit = RecordHelper.ReadFloat(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// An ID int followed by three floats.
	/// </summary>
	[Serializable]
	public class ChallengePlayersSettings : PropertyBase
	{    
		public int ID;
		public float FameAttacker;
		public float FameFloor;
		public float FameCeiling;

		#region IProperty Members
		public void FillByDb(DbClass.db_base data)
		{
			// data must be a DbClass.db_ChallengePlayers; any other type leaves item null and
			// item.ID throws.
			DbClass.db_ChallengePlayers item = data as DbClass.db_ChallengePlayers;
			ID = item.ID;
			FameAttacker = item.FameAttacker;
			FameFloor = item.FameFloor;
			FameCeiling = item.FameCeiling;
		}
		
		/// <summary>
		/// One int, then three floats, in the order DeSerialize reads them.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteFloat(stream, FameAttacker);
			RecordHelper.WriteFloat(stream, FameFloor);
			RecordHelper.WriteFloat(stream, FameCeiling);
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			FameAttacker = RecordHelper.ReadFloat(stream);
			FameFloor = RecordHelper.ReadFloat(stream);
			FameCeiling = RecordHelper.ReadFloat(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// One section row: OrderId comes first, then SectionType as an int, then four ints.
	/// </summary>
	[Serializable]
	public class ChallengeSectionRuleProperty : PropertyBase
	{    
		public int OrderId;
		public AutoGenerate.Type.ChallengeSectionType SectionType;
		public int LimitFameFloor;
		public int LimitFameCeiling;
		public int BonusSoulLose;
		public int BonusSoulWin;

		#region IProperty Members
		public void FillByDb(DbClass.db_base data)
		{
			// data must be a DbClass.db_ChallengeSectionRule, or item is null and the first access
			// throws.
			DbClass.db_ChallengeSectionRule item = data as DbClass.db_ChallengeSectionRule;
			OrderId = item.OrderId;
			SectionType = item.SectionType;
			LimitFameFloor = item.LimitFameFloor;
			LimitFameCeiling = item.LimitFameCeiling;
			BonusSoulLose = item.BonusSoulLose;
			BonusSoulWin = item.BonusSoulWin;
		}
		
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, OrderId);
			// The enum goes out as its int value, as in the other records.
			RecordHelper.WriteInt(stream, (int)SectionType);
			RecordHelper.WriteInt(stream, LimitFameFloor);
			RecordHelper.WriteInt(stream, LimitFameCeiling);
			RecordHelper.WriteInt(stream, BonusSoulLose);
			RecordHelper.WriteInt(stream, BonusSoulWin);
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			OrderId = RecordHelper.ReadInt(stream);
			// Restored by a plain cast, so an int with no matching ChallengeSectionType member is
			// kept as is.
			SectionType = (AutoGenerate.Type.ChallengeSectionType)RecordHelper.ReadInt(stream);
			LimitFameFloor = RecordHelper.ReadInt(stream);
			LimitFameCeiling = RecordHelper.ReadInt(stream);
			BonusSoulLose = RecordHelper.ReadInt(stream);
			BonusSoulWin = RecordHelper.ReadInt(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// An ID int followed by seven floats, kept under the names as given.
	/// </summary>
	[Serializable]
	public class CoefSettings : PropertyBase
	{    
		public int ID;
		public float Wwin;
		public float Wdefeat;
		public float a;
		public float Uattack;
		public float Udefense;
		public float C1;
		public float C2;

		#region IProperty Members
		public void FillByDb(DbClass.db_base data)
		{
			// data must be a DbClass.db_Coef; a mismatch leaves item null.
			DbClass.db_Coef item = data as DbClass.db_Coef;
			ID = item.ID;
			Wwin = item.Wwin;
			Wdefeat = item.Wdefeat;
			a = item.a;
			Uattack = item.Uattack;
			Udefense = item.Udefense;
			C1 = item.C1;
			C2 = item.C2;
		}
		
		/// <summary>
		/// One WriteInt, then seven WriteFloat calls; DeSerialize mirrors this order.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteFloat(stream, Wwin);
			RecordHelper.WriteFloat(stream, Wdefeat);
			RecordHelper.WriteFloat(stream, a);
			RecordHelper.WriteFloat(stream, Uattack);
			RecordHelper.WriteFloat(stream, Udefense);
			RecordHelper.WriteFloat(stream, C1);
			RecordHelper.WriteFloat(stream, C2);
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			Wwin = RecordHelper.ReadFloat(stream);
			Wdefeat = RecordHelper.ReadFloat(stream);
			a = RecordHelper.ReadFloat(stream);
			Uattack = RecordHelper.ReadFloat(stream);
			Udefense = RecordHelper.ReadFloat(stream);
			C1 = RecordHelper.ReadFloat(stream);
			C2 = RecordHelper.ReadFloat(stream);
		}
		#endregion
	}
}


namespace AutoGenerate.Data
{
	/// <summary>
	/// The only record here with arrays. Four int arrays each go to the stream as a short count
	/// followed by that many ints, with bools, ints and strings around them.
	/// </summary>
	[Serializable]
	public class CommonQuestDefine : PropertyBase
	{    
		public int Id;
		public bool Activation;
		public bool Skip;
		public AutoGenerate.Type.QuestSortType QuestSortType;
		public int[] Targets;
		public int[] NextQuests;
		public int BonusGold;
		public int BonusEnergy;
		public int BonusCrystal;
		public int[] BonusSoldierTypes;
		public int[] BonusSoldierNums;
		public string TitleId;
		public string DescriptionId;

		#region IProperty Members
		public void FillByDb(DbClass.db_base data)
		{
			// data must be a DbClass.db_commonQuest_define, or the as cast gives null and item.Id
			// throws.
			DbClass.db_commonQuest_define item = data as DbClass.db_commonQuest_define;
			Id = item.Id;
			Activation = item.Activation;
			Skip = item.Skip;
			QuestSortType = item.QuestSortType;
			Targets = item.Targets;
			NextQuests = item.NextQuests;
			BonusGold = item.BonusGold;
			BonusEnergy = item.BonusEnergy;
			BonusCrystal = item.BonusCrystal;
			BonusSoldierTypes = item.BonusSoldierTypes;
			BonusSoldierNums = item.BonusSoldierNums;
			TitleId = item.TitleId;
			DescriptionId = item.DescriptionId;
		}
		
		/// <summary>
		/// Needs Targets, NextQuests, BonusSoldierTypes and BonusSoldierNums to be non-null, since
		/// .Length is read on each. An empty array writes a count of 0 and no items.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Id);
			RecordHelper.WriteBool(stream, Activation);
			RecordHelper.WriteBool(stream, Skip);
			RecordHelper.WriteInt(stream, (int)QuestSortType);
			// The length is cast to short, so it round-trips only for arrays of at most 32767
			// entries. For Targets = {101, 102}, this writes 2, then 101, then 102.
			RecordHelper.WriteShort(stream, (short)Targets.Length);
			foreach(var item in Targets)
			{
				RecordHelper.WriteInt(stream, item);
			}
			// Each array's count goes right before its items, so the reader can size the array
			// before filling it.
			RecordHelper.WriteShort(stream, (short)NextQuests.Length);
			foreach(var item in NextQuests)
			{
				RecordHelper.WriteInt(stream, item);
			}
			RecordHelper.WriteInt(stream, BonusGold);
			RecordHelper.WriteInt(stream, BonusEnergy);
			RecordHelper.WriteInt(stream, BonusCrystal);
			// BonusSoldierTypes and BonusSoldierNums are written as separate length-prefixed
			// arrays, and this code does not tie their lengths together.
			RecordHelper.WriteShort(stream, (short)BonusSoldierTypes.Length);
			foreach(var item in BonusSoldierTypes)
			{
				RecordHelper.WriteInt(stream, item);
			}
			RecordHelper.WriteShort(stream, (short)BonusSoldierNums.Length);
			foreach(var item in BonusSoldierNums)
			{
				RecordHelper.WriteInt(stream, item);
			}
			// Both strings come last, after all four arrays.
			RecordHelper.WriteString(stream, TitleId);
			RecordHelper.WriteString(stream, DescriptionId);
		}
		
		/// <summary>
		/// Reads fields in Serialize order. Each array is rebuilt by reading a short count,
		/// allocating an int array of that size and filling it item by item.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			Id = RecordHelper.ReadInt(stream);
			Activation = RecordHelper.ReadBool(stream);
			Skip = RecordHelper.ReadBool(stream);
			QuestSortType = (AutoGenerate.Type.QuestSortType)RecordHelper.ReadInt(stream);
			// TargetsCount is reused as the count for all four arrays, not just Targets. A
			// negative value read here makes the array allocation throw OverflowException.
			int TargetsCount = RecordHelper.ReadShort(stream);
			Targets = new int[TargetsCount];
			// A count of 0 gives an empty array rather than null, so after DeSerialize all four
			// arrays are non-null.
			for(int i = 0;i<TargetsCount;i++)
			{
				Targets[i] = RecordHelper.ReadInt(stream);
			}
			// The NextQuests count must come right after the last Targets item for this read to
			// line up.
			TargetsCount = RecordHelper.ReadShort(stream);
			NextQuests = new int[TargetsCount];
			for(int i = 0;i<TargetsCount;i++)
			{
				NextQuests[i] = RecordHelper.ReadInt(stream);
			}
			BonusGold = RecordHelper.ReadInt(stream);
			BonusEnergy = RecordHelper.ReadInt(stream);
			BonusCrystal = RecordHelper.ReadInt(stream);
			// Third array count, read after the three bonus ints just as Serialize wrote them.
			TargetsCount = RecordHelper.ReadShort(stream);
			BonusSoldierTypes = new int[TargetsCount];
			for(int i = 0;i<TargetsCount;i++)
			{
				BonusSoldierTypes[i] = RecordHelper.ReadInt(stream);
			}
			// Last array count, for BonusSoldierNums.
			TargetsCount = RecordHelper.ReadShort(stream);
			BonusSoldierNums = new int[TargetsCount];
			for(int i = 0;i<TargetsCount;i++)
			{
				BonusSoldierNums[i] = RecordHelper.ReadInt(stream);
			}
			// The two strings are read last, matching their place in Serialize.
			TitleId = RecordHelper.ReadString(stream);
			DescriptionId = RecordHelper.ReadString(stream);
		}
		#endregion
	}
}
#endregion
