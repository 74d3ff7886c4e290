/*
 * Holds per-level stats for six hero classes that share one layout: Level and HeroTitle are plain
 * fields, and the other six stats are kept only as byte arrays built by BufferBite and decoded
 * again on every read. A stat that was never assigned reads as zero. FillByDb copies a matching db
 * record into the object, passing each stat through its setter so it is encoded as it arrives.
 * Serialize and DeSerialize, overrides of PropertyBase, write and read the same eight values
 * through RecordHelper in one fixed order, so the two methods of a class must always change
 * together.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	/// <summary>
	/// Hunter stats for one level. The mage, ninja, priest, swordman and wizzard classes below
	/// repeat this exact field list and stream order, so a layout change made here has to be
	/// repeated in all six.
	/// </summary>
	[System.Serializable]
	public class HeroHunterProperty : PropertyBase
	{
		/// <summary>
		/// Level and HeroTitle are ordinary fields, unlike the stats below, so they are stored and
		/// streamed as they are.
		/// </summary>
		public int Level;
		
		/// <summary>
		/// HeroTitle travels through the stream as an int and is cast back on read, so renumbering
		/// the enum changes what previously written streams decode to.
		/// </summary>
		public AutoGenerate.Type.HeroTitle HeroTitle;

		// 生命
		private byte[] _LifeBytes;
		/// <summary>
		/// The life value exists only inside _LifeBytes, and each read decodes the array again with
		/// BufferBite.DebiteInt, so there is no separate int copy to keep in step.
		/// </summary>
		public int Life
		{
			get
			{
			// A null array means the property was never assigned, and it reads as 0. An explicit
			// assignment of 0 also reads as 0, so callers cannot tell the two cases apart.
			if (_LifeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_LifeBytes);
			}
			}
			set
			{
				// The int is widened to Int64 before it is passed to BufferBite.Bite. The field
				// then holds whatever array Bite returns, replacing the previous reference.
				_LifeBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每次攻击伤害
		private byte[] _DamagePerAttackBytes;
		public int DamagePerAttack
		{
			get
			{
			if (_DamagePerAttackBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_DamagePerAttackBytes);
			}
			}
			set
			{
				_DamagePerAttackBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每秒攻击次数
		private byte[] _AttackPerSecondBytes;
		/// <summary>
		/// Float stats pass the value to BufferBite.Bite without a widening cast and decode with
		/// DebiteFloat. An unset value reads as 0.0F.
		/// </summary>
		public float AttackPerSecond
		{
			get
			{
			if (_AttackPerSecondBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_AttackPerSecondBytes);
			}
			}
			set
			{
				_AttackPerSecondBytes = BufferBite.Bite(value);
			}
		}
		// 击杀怪物获得经验
		private byte[] _ExpBytes;
		public int Exp
		{
			get
			{
			if (_ExpBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_ExpBytes);
			}
			}
			set
			{
				_ExpBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 速度
		private byte[] _SpeedBytes;
		public int Speed
		{
			get
			{
			if (_SpeedBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_SpeedBytes);
			}
			}
			set
			{
				_SpeedBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 治疗速度
		private byte[] _CuringSpeedBytes;
		public float CuringSpeed
		{
			get
			{
			if (_CuringSpeedBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_CuringSpeedBytes);
			}
			}
			set
			{
				_CuringSpeedBytes = BufferBite.Bite(value);
			}
		}
		
		/// <summary>
		/// Copies one db_hero_hunter row into this object. The as cast yields null for null input
		/// or any other db_base type, so the very next line throws a NullReferenceException before
		/// any field is assigned.
		/// </summary>
		public void FillByDb(db_base data)
		{
			db_hero_hunter sourceData = data as db_hero_hunter;
			Level = sourceData.Level;
			HeroTitle = sourceData.HeroTitle;
			// From here on the values go through the property setters, so each one is encoded into
			// its byte array as it is copied.
			Life = sourceData.Life;
			DamagePerAttack = sourceData.DamagePerAttack;
			AttackPerSecond = sourceData.AttackPerSecond;
			Exp = sourceData.Exp;
			Speed = sourceData.Speed;
			CuringSpeed = sourceData.CuringSpeed;
		}

		/// <summary>
		/// Writes Level, HeroTitle, Life, DamagePerAttack, AttackPerSecond, Exp, Speed and
		/// CuringSpeed in that order. Nothing in the stream marks which value is which, so moving a
		/// call here without moving its match in DeSerialize misreads that value and every later
		/// one.
		/// </summary>
		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, (int)HeroTitle);
			// The getters decode the byte arrays, so a stat never assigned is written as 0 rather
			// than skipped.
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			// AttackPerSecond and CuringSpeed are the only float slots. DeSerialize reads them
			// with ReadFloat at the same fifth and eighth positions.
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, Exp);
			RecordHelper.WriteInt(stream, Speed);
			RecordHelper.WriteFloat(stream, CuringSpeed);
		}
		
		/// <summary>
		/// Reads values back in the order Serialize wrote them, each read taking the next value.
		/// Stats are assigned through their setters, so afterwards every stat holds a byte array
		/// and none reads from the null path.
		/// </summary>
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			Level = RecordHelper.ReadInt(stream);
			// The int is cast to HeroTitle without a range check, so a number that names no enum
			// member is kept as it is.
			HeroTitle = (AutoGenerate.Type.HeroTitle)RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			Exp = RecordHelper.ReadInt(stream);
			Speed = RecordHelper.ReadInt(stream);
			CuringSpeed = RecordHelper.ReadFloat(stream);
		}
	}
	
	/// <summary>
	/// Mage stats for one level, with the same fields, encoding and stream layout as
	/// HeroHunterProperty.
	/// </summary>
	[System.Serializable]
	public class HeroMageProperty : PropertyBase
	{
		public int Level;
		
		public AutoGenerate.Type.HeroTitle HeroTitle;

		// 生命
		private byte[] _LifeBytes;
		public int Life
		{
			get
			{
			if (_LifeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_LifeBytes);
			}
			}
			set
			{
				_LifeBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每次攻击伤害
		private byte[] _DamagePerAttackBytes;
		public int DamagePerAttack
		{
			get
			{
			if (_DamagePerAttackBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_DamagePerAttackBytes);
			}
			}
			set
			{
				_DamagePerAttackBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每秒攻击次数
		private byte[] _AttackPerSecondBytes;
		public float AttackPerSecond
		{
			get
			{
			if (_AttackPerSecondBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_AttackPerSecondBytes);
			}
			}
			set
			{
				_AttackPerSecondBytes = BufferBite.Bite(value);
			}
		}
		// 击杀怪物获得经验
		private byte[] _ExpBytes;
		public int Exp
		{
			get
			{
			if (_ExpBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_ExpBytes);
			}
			}
			set
			{
				_ExpBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 速度
		private byte[] _SpeedBytes;
		public int Speed
		{
			get
			{
			if (_SpeedBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_SpeedBytes);
			}
			}
			set
			{
				_SpeedBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 治疗速度
		private byte[] _CuringSpeedBytes;
		public float CuringSpeed
		{
			get
			{
			if (_CuringSpeedBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_CuringSpeedBytes);
			}
			}
			set
			{
				_CuringSpeedBytes = BufferBite.Bite(value);
			}
		}
		
		/// <summary>
		/// Expects a db_hero_mage. Null input or a different db_base type makes the cast yield
		/// null, and the first copy throws.
		/// </summary>
		public void FillByDb(db_base data)
		{
			db_hero_mage sourceData = data as db_hero_mage;
			Level = sourceData.Level;
			HeroTitle = sourceData.HeroTitle;
			Life = sourceData.Life;
			DamagePerAttack = sourceData.DamagePerAttack;
			AttackPerSecond = sourceData.AttackPerSecond;
			Exp = sourceData.Exp;
			Speed = sourceData.Speed;
			CuringSpeed = sourceData.CuringSpeed;
		}

		/// <summary>
		/// Uses the same eight-value order as every hero class, so the stream carries no hint of
		/// which hero class wrote it. The reader must choose the matching class.
		/// </summary>
		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, (int)HeroTitle);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, Exp);
			RecordHelper.WriteInt(stream, Speed);
			RecordHelper.WriteFloat(stream, CuringSpeed);
		}
		
		/// <summary>
		/// This must mirror Serialize above. A value added to one method and not the other shifts
		/// every read that follows it.
		/// </summary>
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			Level = RecordHelper.ReadInt(stream);
			HeroTitle = (AutoGenerate.Type.HeroTitle)RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			Exp = RecordHelper.ReadInt(stream);
			Speed = RecordHelper.ReadInt(stream);
			CuringSpeed = RecordHelper.ReadFloat(stream);
		}
	}
	
	/// <summary>
	/// Ninja stats for one level, sharing the hero layout and stream order defined for the hunter.
	/// </summary>
	[System.Serializable]
	public class HeroNinjaProperty : PropertyBase
	{
		public int Level;
		
		public AutoGenerate.Type.HeroTitle HeroTitle;

		// 生命
		private byte[] _LifeBytes;
		/// <summary>
		/// For example, after Life = 250 the getter returns
		/// BufferBite.DebiteInt(BufferBite.Bite(250L)). Reading before any assignment returns 0
		/// without calling BufferBite.
		/// </summary>
		public int Life
		{
			get
			{
			if (_LifeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_LifeBytes);
			}
			}
			set
			{
				_LifeBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每次攻击伤害
		private byte[] _DamagePerAttackBytes;
		public int DamagePerAttack
		{
			get
			{
			if (_DamagePerAttackBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_DamagePerAttackBytes);
			}
			}
			set
			{
				_DamagePerAttackBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每秒攻击次数
		private byte[] _AttackPerSecondBytes;
		public float AttackPerSecond
		{
			get
			{
			if (_AttackPerSecondBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_AttackPerSecondBytes);
			}
			}
			set
			{
				_AttackPerSecondBytes = BufferBite.Bite(value);
			}
		}
		// 击杀怪物获得经验
		private byte[] _ExpBytes;
		public int Exp
		{
			get
			{
			if (_ExpBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_ExpBytes);
			}
			}
			set
			{
				_ExpBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 速度
		private byte[] _SpeedBytes;
		public int Speed
		{
			get
			{
			if (_SpeedBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_SpeedBytes);
			}
			}
			set
			{
				_SpeedBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 治疗速度
		private byte[] _CuringSpeedBytes;
		public float CuringSpeed
		{
			get
			{
			if (_CuringSpeedBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_CuringSpeedBytes);
			}
			}
			set
			{
				_CuringSpeedBytes = BufferBite.Bite(value);
			}
		}
		
		/// <summary>
		/// Accepts only a db_hero_ninja. Any other record type or null throws at the first field
		/// copy.
		/// </summary>
		public void FillByDb(db_base data)
		{
			db_hero_ninja sourceData = data as db_hero_ninja;
			Level = sourceData.Level;
			HeroTitle = sourceData.HeroTitle;
			Life = sourceData.Life;
			DamagePerAttack = sourceData.DamagePerAttack;
			AttackPerSecond = sourceData.AttackPerSecond;
			Exp = sourceData.Exp;
			Speed = sourceData.Speed;
			CuringSpeed = sourceData.CuringSpeed;
		}

		/// <summary>
		/// Unset stats are written as 0 here, because each getter falls back to zero when its byte
		/// array is null.
		/// </summary>
		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, (int)HeroTitle);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, Exp);
			RecordHelper.WriteInt(stream, Speed);
			RecordHelper.WriteFloat(stream, CuringSpeed);
		}
		
		/// <summary>
		/// Positions five and eight are floats, and the other six are ints, matching Serialize.
		/// </summary>
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			Level = RecordHelper.ReadInt(stream);
			HeroTitle = (AutoGenerate.Type.HeroTitle)RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			Exp = RecordHelper.ReadInt(stream);
			Speed = RecordHelper.ReadInt(stream);
			CuringSpeed = RecordHelper.ReadFloat(stream);
		}
	}
	
	/// <summary>
	/// Priest stats for one level, using the same fields and stream order as the other hero
	/// classes.
	/// </summary>
	[System.Serializable]
	public class HeroPriestProperty : PropertyBase
	{
		public int Level;
		
		public AutoGenerate.Type.HeroTitle HeroTitle;

		// 生命
		private byte[] _LifeBytes;
		public int Life
		{
			get
			{
			if (_LifeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_LifeBytes);
			}
			}
			set
			{
				_LifeBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每次攻击伤害
		private byte[] _DamagePerAttackBytes;
		public int DamagePerAttack
		{
			get
			{
			if (_DamagePerAttackBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_DamagePerAttackBytes);
			}
			}
			set
			{
				_DamagePerAttackBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每秒攻击次数
		private byte[] _AttackPerSecondBytes;
		public float AttackPerSecond
		{
			get
			{
			if (_AttackPerSecondBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_AttackPerSecondBytes);
			}
			}
			set
			{
				_AttackPerSecondBytes = BufferBite.Bite(value);
			}
		}
		// 击杀怪物获得经验
		private byte[] _ExpBytes;
		public int Exp
		{
			get
			{
			if (_ExpBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_ExpBytes);
			}
			}
			set
			{
				_ExpBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 速度
		private byte[] _SpeedBytes;
		public int Speed
		{
			get
			{
			if (_SpeedBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_SpeedBytes);
			}
			}
			set
			{
				_SpeedBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 治疗速度
		private byte[] _CuringSpeedBytes;
		public float CuringSpeed
		{
			get
			{
			if (_CuringSpeedBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_CuringSpeedBytes);
			}
			}
			set
			{
				_CuringSpeedBytes = BufferBite.Bite(value);
			}
		}
		
		/// <summary>
		/// Copies a db_hero_priest row. The as cast means a mismatched record fails with a
		/// NullReferenceException rather than a cast exception.
		/// </summary>
		public void FillByDb(db_base data)
		{
			db_hero_priest sourceData = data as db_hero_priest;
			Level = sourceData.Level;
			HeroTitle = sourceData.HeroTitle;
			Life = sourceData.Life;
			DamagePerAttack = sourceData.DamagePerAttack;
			AttackPerSecond = sourceData.AttackPerSecond;
			Exp = sourceData.Exp;
			Speed = sourceData.Speed;
			CuringSpeed = sourceData.CuringSpeed;
		}

		/// <summary>
		/// Eight values in the shared hero order, with ints everywhere except the two float stats.
		/// </summary>
		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, (int)HeroTitle);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, Exp);
			RecordHelper.WriteInt(stream, Speed);
			RecordHelper.WriteFloat(stream, CuringSpeed);
		}
		
		/// <summary>
		/// Reassigning through the setters replaces every stat's byte array, so values held before
		/// this call are gone.
		/// </summary>
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			Level = RecordHelper.ReadInt(stream);
			HeroTitle = (AutoGenerate.Type.HeroTitle)RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			Exp = RecordHelper.ReadInt(stream);
			Speed = RecordHelper.ReadInt(stream);
			CuringSpeed = RecordHelper.ReadFloat(stream);
		}
	}
	
	/// <summary>
	/// Swordman stats for one level, with the hero layout unchanged.
	/// </summary>
	[System.Serializable]
	public class HeroSwordmanProperty : PropertyBase
	{
		public int Level;
		
		public AutoGenerate.Type.HeroTitle HeroTitle;

		// 生命
		private byte[] _LifeBytes;
		public int Life
		{
			get
			{
			if (_LifeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_LifeBytes);
			}
			}
			set
			{
				_LifeBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每次攻击伤害
		private byte[] _DamagePerAttackBytes;
		public int DamagePerAttack
		{
			get
			{
			if (_DamagePerAttackBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_DamagePerAttackBytes);
			}
			}
			set
			{
				_DamagePerAttackBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每秒攻击次数
		private byte[] _AttackPerSecondBytes;
		public float AttackPerSecond
		{
			get
			{
			if (_AttackPerSecondBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_AttackPerSecondBytes);
			}
			}
			set
			{
				_AttackPerSecondBytes = BufferBite.Bite(value);
			}
		}
		// 击杀怪物获得经验
		private byte[] _ExpBytes;
		public int Exp
		{
			get
			{
			if (_ExpBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_ExpBytes);
			}
			}
			set
			{
				_ExpBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 速度
		private byte[] _SpeedBytes;
		public int Speed
		{
			get
			{
			if (_SpeedBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_SpeedBytes);
			}
			}
			set
			{
				_SpeedBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 治疗速度
		private byte[] _CuringSpeedBytes;
		public float CuringSpeed
		{
			get
			{
			if (_CuringSpeedBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_CuringSpeedBytes);
			}
			}
			set
			{
				_CuringSpeedBytes = BufferBite.Bite(value);
			}
		}
		
		/// <summary>
		/// Expects a db_hero_swordman. Null or another db_base type throws on the first copy.
		/// </summary>
		public void FillByDb(db_base data)
		{
			db_hero_swordman sourceData = data as db_hero_swordman;
			Level = sourceData.Level;
			HeroTitle = sourceData.HeroTitle;
			Life = sourceData.Life;
			DamagePerAttack = sourceData.DamagePerAttack;
			AttackPerSecond = sourceData.AttackPerSecond;
			Exp = sourceData.Exp;
			Speed = sourceData.Speed;
			CuringSpeed = sourceData.CuringSpeed;
		}

		/// <summary>
		/// Any change to this order must be matched in DeSerialize below and in each sibling class
		/// that is meant to stay compatible.
		/// </summary>
		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, (int)HeroTitle);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, Exp);
			RecordHelper.WriteInt(stream, Speed);
			RecordHelper.WriteFloat(stream, CuringSpeed);
		}
		
		/// <summary>
		/// Reads back in Serialize's order, casting the second int to HeroTitle without validation.
		/// </summary>
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			Level = RecordHelper.ReadInt(stream);
			HeroTitle = (AutoGenerate.Type.HeroTitle)RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			Exp = RecordHelper.ReadInt(stream);
			Speed = RecordHelper.ReadInt(stream);
			CuringSpeed = RecordHelper.ReadFloat(stream);
		}
	}
	
	/// <summary>
	/// Wizzard stats for one level, repeating the hero layout and stream order.
	/// </summary>
	[System.Serializable]
	public class HeroWizzardProperty : PropertyBase
	{
		public int Level;
		
		public AutoGenerate.Type.HeroTitle HeroTitle;

		// 生命
		private byte[] _LifeBytes;
		public int Life
		{
			get
			{
			if (_LifeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_LifeBytes);
			}
			}
			set
			{
				_LifeBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每次攻击伤害
		private byte[] _DamagePerAttackBytes;
		public int DamagePerAttack
		{
			get
			{
			if (_DamagePerAttackBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_DamagePerAttackBytes);
			}
			}
			set
			{
				_DamagePerAttackBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 每秒攻击次数
		private byte[] _AttackPerSecondBytes;
		public float AttackPerSecond
		{
			get
			{
			if (_AttackPerSecondBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_AttackPerSecondBytes);
			}
			}
			set
			{
				_AttackPerSecondBytes = BufferBite.Bite(value);
			}
		}
		// 击杀怪物获得经验
		private byte[] _ExpBytes;
		public int Exp
		{
			get
			{
			if (_ExpBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_ExpBytes);
			}
			}
			set
			{
				_ExpBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 速度
		private byte[] _SpeedBytes;
		public int Speed
		{
			get
			{
			if (_SpeedBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_SpeedBytes);
			}
			}
			set
			{
				_SpeedBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 治疗速度
		private byte[] _CuringSpeedBytes;
		public float CuringSpeed
		{
			get
			{
			if (_CuringSpeedBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_CuringSpeedBytes);
			}
			}
			set
			{
				_CuringSpeedBytes = BufferBite.Bite(value);
			}
		}
		
		/// <summary>
		/// Copies a db_hero_wizzard row. A mismatched or null record makes the as cast return null,
		/// and the next line throws.
		/// </summary>
		public void FillByDb(db_base data)
		{
			db_hero_wizzard sourceData = data as db_hero_wizzard;
			Level = sourceData.Level;
			HeroTitle = sourceData.HeroTitle;
			Life = sourceData.Life;
			DamagePerAttack = sourceData.DamagePerAttack;
			AttackPerSecond = sourceData.AttackPerSecond;
			Exp = sourceData.Exp;
			Speed = sourceData.Speed;
			CuringSpeed = sourceData.CuringSpeed;
		}

		/// <summary>
		/// Level and HeroTitle are written directly, while the six stats are decoded from their
		/// byte arrays before writing.
		/// </summary>
		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, (int)HeroTitle);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, Exp);
			RecordHelper.WriteInt(stream, Speed);
			RecordHelper.WriteFloat(stream, CuringSpeed);
		}
		
		/// <summary>
		/// Mirrors Serialize exactly, and it depends on the stream being positioned at the start of
		/// this record.
		/// </summary>
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			Level = RecordHelper.ReadInt(stream);
			HeroTitle = (AutoGenerate.Type.HeroTitle)RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			Exp = RecordHelper.ReadInt(stream);
			Speed = RecordHelper.ReadInt(stream);
			CuringSpeed = RecordHelper.ReadFloat(stream);
		}
	}
}
