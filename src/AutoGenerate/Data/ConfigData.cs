/*
 * Eight classes derived from PropertyBase hold troop stats: seven carry nine values each, and
 * TroopWorkerProperty carries only Level and Life. Each class moves data along one path: FillByDb
 * copies values from its matching db_ record, Serialize writes them to a MemoryStream, and
 * DeSerialize reads them back in the same order. In the seven larger classes, Level and Dps are
 * plain public fields. The other seven values are properties whose state is a private byte array
 * produced by BufferBite.Bite and decoded with DebiteInt or DebiteFloat. A getter returns 0 while
 * its array is still null, so a new instance reads as all zeros.
 */
namespace AutoGenerate.Data
{
	using System;
	using System.IO;
    using UnityEngine;
	using AutoGenerate.DbClass;
	

        /// <summary>
        /// TroopBombProperty holds the stats copied from a db_troop_bomb record. Level and Dps are
        /// ordinary fields. The remaining seven values live only in the private byte arrays below
        /// and are reached through their properties.
        /// </summary>
        [Serializable]
        public class TroopBombProperty : PropertyBase
        {
	        
	        #region 字段定义
	        /// <summary>
	        /// Level
	        /// </summary>
	        public int Level;

	        /// <summary>
	        /// Stays null until the Life setter first runs. Until then the getter never calls
	        /// BufferBite and simply yields 0, which matches the default of the plain int fields.
	        /// </summary>
	        private byte[] _LifeBytes;
	        /// <summary>
	        /// Life
	        /// </summary>
	        public int Life
	        {
		        get
		        {
			        // A null array means the value was never assigned. Returning 0 here keeps
			        // DebiteInt from ever receiving a null array.
			        if(null == _LifeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LifeBytes);
		        }
		        // The int is widened to long before encoding, which selects the long overload of
		        // BufferBite.Bite. For Life = 250 the array holds the encoding of 250L, and the
		        // getter turns it back into an int with DebiteInt. Each assignment replaces the
		        // whole array rather than editing it.
		        set { _LifeBytes = BufferBite.Bite((long)value); }
	        }
	        /// <summary>
	        /// Dps
	        /// </summary>
	        public int Dps;

	        private byte[] _DamagePerAttackBytes;
	        /// <summary>
	        /// DamagePerAttack
	        /// </summary>
	        public int DamagePerAttack
	        {
		        get
		        {
			        if(null == _DamagePerAttackBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_DamagePerAttackBytes);
		        }
		        set { _DamagePerAttackBytes = BufferBite.Bite((long)value); }
	        }

	        /// <summary>
	        /// AttackPerSecond is the only float in the class. Its array must be decoded with
	        /// DebiteFloat, never DebiteInt, because it is filled through the float overload of
	        /// Bite.
	        /// </summary>
	        private byte[] _AttackPerSecondBytes;
	        /// <summary>
	        /// AttackPerSecond
	        /// </summary>
	        public float AttackPerSecond
	        {
		        get
		        {
			        if(null == _AttackPerSecondBytes)
				        return (float)0f;
			        return BufferBite.DebiteFloat(_AttackPerSecondBytes);
		        }
		        // There is no cast here, so the float itself picks its Bite overload, unlike the
		        // int properties, which all go through long.
		        set { _AttackPerSecondBytes = BufferBite.Bite(value); }
	        }

	        private byte[] _TrainingCostBytes;
	        /// <summary>
	        /// TrainingCost
	        /// </summary>
	        public int TrainingCost
	        {
		        get
		        {
			        if(null == _TrainingCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_TrainingCostBytes);
		        }
		        set { _TrainingCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchCostBytes;
	        /// <summary>
	        /// ResearchCost
	        /// </summary>
	        public int ResearchCost
	        {
		        get
		        {
			        if(null == _ResearchCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchCostBytes);
		        }
		        set { _ResearchCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _LaboratoryLevelRequiredBytes;
	        /// <summary>
	        /// LaboratoryLevelRequired
	        /// </summary>
	        public int LaboratoryLevelRequired
	        {
		        get
		        {
			        if(null == _LaboratoryLevelRequiredBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LaboratoryLevelRequiredBytes);
		        }
		        set { _LaboratoryLevelRequiredBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchTimeBytes;
	        /// <summary>
	        /// ResearchTime
	        /// </summary>
	        public int ResearchTime
	        {
		        get
		        {
			        if(null == _ResearchTimeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchTimeBytes);
		        }
		        set { _ResearchTimeBytes = BufferBite.Bite((long)value); }
	        }
	        #endregion
	        
	        #region 填充数据
         
            /// <summary>
            /// Copies all nine values from the database row. The byte-backed ones go through their
            /// setters, so each is re-encoded by BufferBite as it is copied. The order of these
            /// assignments does not matter because the values are independent.
            /// </summary>
            public void FillByDb(db_base data)
            {
                // The as cast yields null when data is not a db_troop_bomb, and the next line then
                // throws NullReferenceException. Callers must pass a record of the matching type.
                db_troop_bomb info = data as db_troop_bomb;
                Level = info.Level;
                Life = info.Life;
                Dps = info.Dps;
                DamagePerAttack = info.DamagePerAttack;
                AttackPerSecond = info.AttackPerSecond;
                TrainingCost = info.TrainingCost;
                ResearchCost = info.ResearchCost;
                LaboratoryLevelRequired = info.LaboratoryLevelRequired;
                ResearchTime = info.ResearchTime;
            }
            #endregion
            
            #region 序列化/反序列化
	/// <summary>
	/// Writes the nine values in a fixed order: four ints, AttackPerSecond as a float in fifth
	/// place, then four more ints. DeSerialize reads the same sequence, so adding, removing or
	/// reordering a value in one method without the other would shift every value after that point.
	/// </summary>
	public override void Serialize(MemoryStream stream)
		{
			// The values are read through the getters, so an unset byte-backed value is written as
			// 0 instead of failing.
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, Dps);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, TrainingCost);
			RecordHelper.WriteInt(stream, ResearchCost);
			RecordHelper.WriteInt(stream, LaboratoryLevelRequired);
			RecordHelper.WriteInt(stream, ResearchTime);
		}
		/// <summary>
		/// 属性反序列化
		///</summary>
		public override void DeSerialize(MemoryStream stream)
		{
			// Reads in exactly the order Serialize writes. Because each value is assigned through
			// its setter, every backing array is non-null afterwards, even when the stored number
			// was 0.
			Level = RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			Dps = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			// The fifth slot is read as a float to mirror WriteFloat in Serialize. Reading it as
			// an int would misalign the four values that follow it.
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			TrainingCost = RecordHelper.ReadInt(stream);
			ResearchCost = RecordHelper.ReadInt(stream);
			LaboratoryLevelRequired = RecordHelper.ReadInt(stream);
			ResearchTime = RecordHelper.ReadInt(stream);
			
		}
		#endregion
        }

        /// <summary>
        /// TroopDragonProperty has the same nine members, the same encoding and the same record
        /// layout as the bomb class. Its FillByDb accepts only a db_troop_dragon.
        /// </summary>
        [Serializable]
        public class TroopDragonProperty : PropertyBase
        {
	        
	        #region 字段定义
	        /// <summary>
	        /// Level
	        /// </summary>
	        public int Level;

	        /// <summary>
	        /// Life is a property over this private array. Any tool that looks only at public
	        /// fields sees Level and Dps but not Life; its value travels through Serialize and
	        /// DeSerialize instead.
	        /// </summary>
	        private byte[] _LifeBytes;
	        /// <summary>
	        /// Life
	        /// </summary>
	        public int Life
	        {
		        get
		        {
			        // The array is null only before the first assignment. After that, every read
			        // decodes whatever the last setter stored.
			        if(null == _LifeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LifeBytes);
		        }
		        set { _LifeBytes = BufferBite.Bite((long)value); }
	        }
	        /// <summary>
	        /// Dps
	        /// </summary>
	        public int Dps;

	        private byte[] _DamagePerAttackBytes;
	        /// <summary>
	        /// DamagePerAttack
	        /// </summary>
	        public int DamagePerAttack
	        {
		        get
		        {
			        if(null == _DamagePerAttackBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_DamagePerAttackBytes);
		        }
		        // Assigning 0 still stores an encoded array, so after any assignment the getter no
		        // longer takes its null branch.
		        set { _DamagePerAttackBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _AttackPerSecondBytes;
	        /// <summary>
	        /// AttackPerSecond
	        /// </summary>
	        public float AttackPerSecond
	        {
		        get
		        {
			        if(null == _AttackPerSecondBytes)
				        return (float)0f;
			        return BufferBite.DebiteFloat(_AttackPerSecondBytes);
		        }
		        // The float is encoded directly, while every other byte-backed value in this class
		        // is widened to long first.
		        set { _AttackPerSecondBytes = BufferBite.Bite(value); }
	        }

	        private byte[] _TrainingCostBytes;
	        /// <summary>
	        /// TrainingCost
	        /// </summary>
	        public int TrainingCost
	        {
		        get
		        {
			        if(null == _TrainingCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_TrainingCostBytes);
		        }
		        set { _TrainingCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchCostBytes;
	        /// <summary>
	        /// ResearchCost
	        /// </summary>
	        public int ResearchCost
	        {
		        get
		        {
			        if(null == _ResearchCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchCostBytes);
		        }
		        set { _ResearchCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _LaboratoryLevelRequiredBytes;
	        /// <summary>
	        /// LaboratoryLevelRequired
	        /// </summary>
	        public int LaboratoryLevelRequired
	        {
		        get
		        {
			        if(null == _LaboratoryLevelRequiredBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LaboratoryLevelRequiredBytes);
		        }
		        set { _LaboratoryLevelRequiredBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchTimeBytes;
	        /// <summary>
	        /// ResearchTime
	        /// </summary>
	        public int ResearchTime
	        {
		        get
		        {
			        if(null == _ResearchTimeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchTimeBytes);
		        }
		        set { _ResearchTimeBytes = BufferBite.Bite((long)value); }
	        }
	        #endregion
	        
	        #region 填充数据
         
            public void FillByDb(db_base data)
            {
                // If data is some other db_base type, the cast gives null, and reading info.Level
                // on the next line throws before any field of this object changes.
                db_troop_dragon info = data as db_troop_dragon;
                // Level and Dps are copied straight into fields. The other seven pass through
                // setters that call BufferBite.Bite.
                Level = info.Level;
                Life = info.Life;
                Dps = info.Dps;
                DamagePerAttack = info.DamagePerAttack;
                AttackPerSecond = info.AttackPerSecond;
                TrainingCost = info.TrainingCost;
                ResearchCost = info.ResearchCost;
                LaboratoryLevelRequired = info.LaboratoryLevelRequired;
                ResearchTime = info.ResearchTime;
            }
            #endregion
            
            #region 序列化/反序列化
	/// <summary>
	/// Produces the same nine-value layout as the other troop classes. A stream written here can
	/// only be read back correctly by a reader that expects that same sequence.
	/// </summary>
	public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, Dps);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			// AttackPerSecond is the only value written with WriteFloat. Keeping it in fifth place
			// is what DeSerialize relies on.
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, TrainingCost);
			RecordHelper.WriteInt(stream, ResearchCost);
			RecordHelper.WriteInt(stream, LaboratoryLevelRequired);
			RecordHelper.WriteInt(stream, ResearchTime);
		}
		/// <summary>
		/// 属性反序列化
		///</summary>
		public override void DeSerialize(MemoryStream stream)
		{
			// Each read takes the next value in the order Serialize wrote them. A stream with
			// fewer values than expected leaves the outcome to RecordHelper.
			Level = RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			Dps = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			TrainingCost = RecordHelper.ReadInt(stream);
			ResearchCost = RecordHelper.ReadInt(stream);
			LaboratoryLevelRequired = RecordHelper.ReadInt(stream);
			ResearchTime = RecordHelper.ReadInt(stream);
			
		}
		#endregion
        }

        /// <summary>
        /// TroopFootmanProperty stores the footman stats copied from a db_troop_footman. It uses
        /// the same two plain fields and seven byte-backed properties as the other nine-value
        /// classes.
        /// </summary>
        [Serializable]
        public class TroopFootmanProperty : PropertyBase
        {
	        
	        #region 字段定义
	        /// <summary>
	        /// Level
	        /// </summary>
	        public int Level;

	        private byte[] _LifeBytes;
	        /// <summary>
	        /// Life
	        /// </summary>
	        public int Life
	        {
		        get
		        {
			        // The getter only reads state; it never creates the array, so reading Life on
			        // a new instance leaves _LifeBytes null.
			        if(null == _LifeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LifeBytes);
		        }
		        set { _LifeBytes = BufferBite.Bite((long)value); }
	        }
	        /// <summary>
	        /// Dps
	        /// </summary>
	        public int Dps;

	        private byte[] _DamagePerAttackBytes;
	        /// <summary>
	        /// DamagePerAttack
	        /// </summary>
	        public int DamagePerAttack
	        {
		        get
		        {
			        if(null == _DamagePerAttackBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_DamagePerAttackBytes);
		        }
		        // The setter stores the encoding of the widened value. For DamagePerAttack = 40 it
		        // keeps Bite(40L) and later returns DebiteInt of that array.
		        set { _DamagePerAttackBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _AttackPerSecondBytes;
	        /// <summary>
	        /// AttackPerSecond
	        /// </summary>
	        public float AttackPerSecond
	        {
		        get
		        {
			        if(null == _AttackPerSecondBytes)
				        return (float)0f;
			        return BufferBite.DebiteFloat(_AttackPerSecondBytes);
		        }
		        // Floats bypass the long cast, so values such as 1.5f are handed to Bite
		        // unchanged.
		        set { _AttackPerSecondBytes = BufferBite.Bite(value); }
	        }

	        private byte[] _TrainingCostBytes;
	        /// <summary>
	        /// TrainingCost
	        /// </summary>
	        public int TrainingCost
	        {
		        get
		        {
			        if(null == _TrainingCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_TrainingCostBytes);
		        }
		        set { _TrainingCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchCostBytes;
	        /// <summary>
	        /// ResearchCost
	        /// </summary>
	        public int ResearchCost
	        {
		        get
		        {
			        if(null == _ResearchCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchCostBytes);
		        }
		        set { _ResearchCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _LaboratoryLevelRequiredBytes;
	        /// <summary>
	        /// LaboratoryLevelRequired
	        /// </summary>
	        public int LaboratoryLevelRequired
	        {
		        get
		        {
			        if(null == _LaboratoryLevelRequiredBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LaboratoryLevelRequiredBytes);
		        }
		        set { _LaboratoryLevelRequiredBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchTimeBytes;
	        /// <summary>
	        /// ResearchTime
	        /// </summary>
	        public int ResearchTime
	        {
		        get
		        {
			        if(null == _ResearchTimeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchTimeBytes);
		        }
		        set { _ResearchTimeBytes = BufferBite.Bite((long)value); }
	        }
	        #endregion
	        
	        #region 填充数据
         
            public void FillByDb(db_base data)
            {
                // The cast accepts only a db_troop_footman; any other type makes info null and the
                // following line throws NullReferenceException.
                db_troop_footman info = data as db_troop_footman;
                Level = info.Level;
                Life = info.Life;
                Dps = info.Dps;
                DamagePerAttack = info.DamagePerAttack;
                AttackPerSecond = info.AttackPerSecond;
                TrainingCost = info.TrainingCost;
                ResearchCost = info.ResearchCost;
                LaboratoryLevelRequired = info.LaboratoryLevelRequired;
                // ResearchTime is the last of the nine copies, matching its last place in the
                // stream layout below.
                ResearchTime = info.ResearchTime;
            }
            #endregion
            
            #region 序列化/反序列化
	/// <summary>
	/// Serialize and DeSerialize share a positional layout with no field names or markers in it.
	/// The only thing that identifies a value is where it sits in the sequence.
	/// </summary>
	public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, Dps);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			// The fifth value is written as a float. The four int values written after it depend
			// on this position staying fixed.
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, TrainingCost);
			RecordHelper.WriteInt(stream, ResearchCost);
			RecordHelper.WriteInt(stream, LaboratoryLevelRequired);
			RecordHelper.WriteInt(stream, ResearchTime);
		}
		/// <summary>
		/// 属性反序列化
		///</summary>
		public override void DeSerialize(MemoryStream stream)
		{
			// The values are restored through the setters, so the arrays are rebuilt from the
			// stream rather than copied in from it.
			Level = RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			Dps = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			TrainingCost = RecordHelper.ReadInt(stream);
			ResearchCost = RecordHelper.ReadInt(stream);
			LaboratoryLevelRequired = RecordHelper.ReadInt(stream);
			ResearchTime = RecordHelper.ReadInt(stream);
			
		}
		#endregion
        }

        /// <summary>
        /// TroopGolemProperty follows the same member list and record layout as the other
        /// nine-value troop classes and is filled from a db_troop_golem.
        /// </summary>
        [Serializable]
        public class TroopGolemProperty : PropertyBase
        {
	        
	        #region 字段定义
	        /// <summary>
	        /// Level
	        /// </summary>
	        public int Level;

	        /// <summary>
	        /// Holds Life in encoded form. Only the Life property reads or writes it, and this
	        /// class keeps no other copy of the value.
	        /// </summary>
	        private byte[] _LifeBytes;
	        /// <summary>
	        /// Life
	        /// </summary>
	        public int Life
	        {
		        get
		        {
			        // A null array here stands for 0, so an instance that was never filled still
			        // reports Life as 0.
			        if(null == _LifeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LifeBytes);
		        }
		        set { _LifeBytes = BufferBite.Bite((long)value); }
	        }
	        /// <summary>
	        /// Dps
	        /// </summary>
	        public int Dps;

	        private byte[] _DamagePerAttackBytes;
	        /// <summary>
	        /// DamagePerAttack
	        /// </summary>
	        public int DamagePerAttack
	        {
		        get
		        {
			        if(null == _DamagePerAttackBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_DamagePerAttackBytes);
		        }
		        set { _DamagePerAttackBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _AttackPerSecondBytes;
	        /// <summary>
	        /// AttackPerSecond
	        /// </summary>
	        public float AttackPerSecond
	        {
		        get
		        {
			        if(null == _AttackPerSecondBytes)
				        return (float)0f;
			        return BufferBite.DebiteFloat(_AttackPerSecondBytes);
		        }
		        set { _AttackPerSecondBytes = BufferBite.Bite(value); }
	        }

	        private byte[] _TrainingCostBytes;
	        /// <summary>
	        /// TrainingCost
	        /// </summary>
	        public int TrainingCost
	        {
		        get
		        {
			        if(null == _TrainingCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_TrainingCostBytes);
		        }
		        // TrainingCost is widened to long before encoding. The getter's DebiteInt turns
		        // the stored bytes back into an int.
		        set { _TrainingCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchCostBytes;
	        /// <summary>
	        /// ResearchCost
	        /// </summary>
	        public int ResearchCost
	        {
		        get
		        {
			        if(null == _ResearchCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchCostBytes);
		        }
		        set { _ResearchCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _LaboratoryLevelRequiredBytes;
	        /// <summary>
	        /// LaboratoryLevelRequired
	        /// </summary>
	        public int LaboratoryLevelRequired
	        {
		        get
		        {
			        if(null == _LaboratoryLevelRequiredBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LaboratoryLevelRequiredBytes);
		        }
		        // Same encode-on-set, decode-on-get pattern: each read of LaboratoryLevelRequired
		        // decodes the array again and does not keep the int it produced.
		        set { _LaboratoryLevelRequiredBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchTimeBytes;
	        /// <summary>
	        /// ResearchTime
	        /// </summary>
	        public int ResearchTime
	        {
		        get
		        {
			        if(null == _ResearchTimeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchTimeBytes);
		        }
		        set { _ResearchTimeBytes = BufferBite.Bite((long)value); }
	        }
	        #endregion
	        
	        #region 填充数据
         
            public void FillByDb(db_base data)
            {
                // A null data argument, or one of another db_base type, makes info null, and the
                // first member access below throws.
                db_troop_golem info = data as db_troop_golem;
                Level = info.Level;
                Life = info.Life;
                Dps = info.Dps;
                DamagePerAttack = info.DamagePerAttack;
                AttackPerSecond = info.AttackPerSecond;
                TrainingCost = info.TrainingCost;
                ResearchCost = info.ResearchCost;
                LaboratoryLevelRequired = info.LaboratoryLevelRequired;
                ResearchTime = info.ResearchTime;
            }
            #endregion
            
            #region 序列化/反序列化
	/// <summary>
	/// Writes Level first and ResearchTime ninth. With this order, LaboratoryLevelRequired is the
	/// eighth value and TrainingCost the sixth.
	/// </summary>
	public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, Dps);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, TrainingCost);
			RecordHelper.WriteInt(stream, ResearchCost);
			RecordHelper.WriteInt(stream, LaboratoryLevelRequired);
			// ResearchTime closes the record, so the stream position after this call marks where a
			// following record would begin.
			RecordHelper.WriteInt(stream, ResearchTime);
		}
		/// <summary>
		/// 属性反序列化
		///</summary>
		public override void DeSerialize(MemoryStream stream)
		{
			// The read order must track Serialize line for line. Here the sixth read goes to
			// TrainingCost and the eighth to LaboratoryLevelRequired.
			Level = RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			Dps = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			// This is the one ReadFloat in the sequence, paired with the one WriteFloat in
			// Serialize.
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			TrainingCost = RecordHelper.ReadInt(stream);
			ResearchCost = RecordHelper.ReadInt(stream);
			LaboratoryLevelRequired = RecordHelper.ReadInt(stream);
			ResearchTime = RecordHelper.ReadInt(stream);
			
		}
		#endregion
        }

        /// <summary>
        /// TroopGreedProperty uses the same nine-value layout and byte-array encoding as the other
        /// troop classes, taking its source data from a db_troop_greed.
        /// </summary>
        [Serializable]
        public class TroopGreedProperty : PropertyBase
        {
	        
	        #region 字段定义
	        /// <summary>
	        /// Level
	        /// </summary>
	        public int Level;

	        private byte[] _LifeBytes;
	        /// <summary>
	        /// Life
	        /// </summary>
	        public int Life
	        {
		        get
		        {
			        // The null test is the only default handling. Once set, the value is decoded
			        // from whatever array Bite returned.
			        if(null == _LifeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LifeBytes);
		        }
		        set { _LifeBytes = BufferBite.Bite((long)value); }
	        }
	        /// <summary>
	        /// Dps
	        /// </summary>
	        public int Dps;

	        private byte[] _DamagePerAttackBytes;
	        /// <summary>
	        /// DamagePerAttack
	        /// </summary>
	        public int DamagePerAttack
	        {
		        get
		        {
			        if(null == _DamagePerAttackBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_DamagePerAttackBytes);
		        }
		        // Every assignment allocates a new array from Bite. Setting the same number twice
		        // still replaces the array.
		        set { _DamagePerAttackBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _AttackPerSecondBytes;
	        /// <summary>
	        /// AttackPerSecond
	        /// </summary>
	        public float AttackPerSecond
	        {
		        get
		        {
			        if(null == _AttackPerSecondBytes)
				        return (float)0f;
			        return BufferBite.DebiteFloat(_AttackPerSecondBytes);
		        }
		        set { _AttackPerSecondBytes = BufferBite.Bite(value); }
	        }

	        private byte[] _TrainingCostBytes;
	        /// <summary>
	        /// TrainingCost
	        /// </summary>
	        public int TrainingCost
	        {
		        get
		        {
			        if(null == _TrainingCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_TrainingCostBytes);
		        }
		        // Costs are stored like the other ints: widened to long, encoded, and decoded as
		        // int on read.
		        set { _TrainingCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchCostBytes;
	        /// <summary>
	        /// ResearchCost
	        /// </summary>
	        public int ResearchCost
	        {
		        get
		        {
			        if(null == _ResearchCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchCostBytes);
		        }
		        set { _ResearchCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _LaboratoryLevelRequiredBytes;
	        /// <summary>
	        /// LaboratoryLevelRequired
	        /// </summary>
	        public int LaboratoryLevelRequired
	        {
		        get
		        {
			        if(null == _LaboratoryLevelRequiredBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LaboratoryLevelRequiredBytes);
		        }
		        set { _LaboratoryLevelRequiredBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchTimeBytes;
	        /// <summary>
	        /// ResearchTime
	        /// </summary>
	        public int ResearchTime
	        {
		        get
		        {
			        if(null == _ResearchTimeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchTimeBytes);
		        }
		        set { _ResearchTimeBytes = BufferBite.Bite((long)value); }
	        }
	        #endregion
	        
	        #region 填充数据
         
            public void FillByDb(db_base data)
            {
                // Expects a db_troop_greed. Passing a record for another troop makes the cast
                // yield null and the next line throw.
                db_troop_greed info = data as db_troop_greed;
                Level = info.Level;
                Life = info.Life;
                Dps = info.Dps;
                DamagePerAttack = info.DamagePerAttack;
                AttackPerSecond = info.AttackPerSecond;
                TrainingCost = info.TrainingCost;
                ResearchCost = info.ResearchCost;
                LaboratoryLevelRequired = info.LaboratoryLevelRequired;
                // After these nine assignments, every byte-backed property holds a non-null array,
                // so none of the getters takes its zero branch any more.
                ResearchTime = info.ResearchTime;
            }
            #endregion
            
            #region 序列化/反序列化
	/// <summary>
	/// The nine writes follow the same order as FillByDb's copies, which keeps the three methods
	/// easy to compare when a value is added.
	/// </summary>
	public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, Dps);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, TrainingCost);
			RecordHelper.WriteInt(stream, ResearchCost);
			RecordHelper.WriteInt(stream, LaboratoryLevelRequired);
			// Nothing marks the end of the record; the reader knows where it ends only from the
			// fixed count of nine values.
			RecordHelper.WriteInt(stream, ResearchTime);
		}
		/// <summary>
		/// 属性反序列化
		///</summary>
		public override void DeSerialize(MemoryStream stream)
		{
			// Overwrites both the plain fields and the byte-backed properties, replacing any
			// values set earlier by FillByDb.
			Level = RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			Dps = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			// Reads the float slot. An int read here would consume the wrong kind of value and
			// misalign TrainingCost and everything after it.
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			TrainingCost = RecordHelper.ReadInt(stream);
			ResearchCost = RecordHelper.ReadInt(stream);
			LaboratoryLevelRequired = RecordHelper.ReadInt(stream);
			ResearchTime = RecordHelper.ReadInt(stream);
			
		}
		#endregion
        }

        /// <summary>
        /// TroopSniperProperty repeats the nine-value member set and stream layout of the other
        /// troop classes, with FillByDb reading from a db_troop_sniper.
        /// </summary>
        [Serializable]
        public class TroopSniperProperty : PropertyBase
        {
	        
	        #region 字段定义
	        /// <summary>
	        /// Level
	        /// </summary>
	        public int Level;

	        private byte[] _LifeBytes;
	        /// <summary>
	        /// Life
	        /// </summary>
	        public int Life
	        {
		        get
		        {
			        // A fresh sniper instance reads Life as 0 here without ever calling
			        // BufferBite.
			        if(null == _LifeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LifeBytes);
		        }
		        set { _LifeBytes = BufferBite.Bite((long)value); }
	        }
	        /// <summary>
	        /// Dps
	        /// </summary>
	        public int Dps;

	        private byte[] _DamagePerAttackBytes;
	        /// <summary>
	        /// DamagePerAttack
	        /// </summary>
	        public int DamagePerAttack
	        {
		        get
		        {
			        if(null == _DamagePerAttackBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_DamagePerAttackBytes);
		        }
		        // DamagePerAttack is encoded through the long overload like Life, so both use the
		        // same BufferBite path.
		        set { _DamagePerAttackBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _AttackPerSecondBytes;
	        /// <summary>
	        /// AttackPerSecond
	        /// </summary>
	        public float AttackPerSecond
	        {
		        get
		        {
			        if(null == _AttackPerSecondBytes)
				        return (float)0f;
			        return BufferBite.DebiteFloat(_AttackPerSecondBytes);
		        }
		        // AttackPerSecond alone uses the float overload. Changing its property type to int
		        // would also require switching the getter to DebiteInt and the stream calls to
		        // int.
		        set { _AttackPerSecondBytes = BufferBite.Bite(value); }
	        }

	        private byte[] _TrainingCostBytes;
	        /// <summary>
	        /// TrainingCost
	        /// </summary>
	        public int TrainingCost
	        {
		        get
		        {
			        if(null == _TrainingCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_TrainingCostBytes);
		        }
		        set { _TrainingCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchCostBytes;
	        /// <summary>
	        /// ResearchCost
	        /// </summary>
	        public int ResearchCost
	        {
		        get
		        {
			        if(null == _ResearchCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchCostBytes);
		        }
		        set { _ResearchCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _LaboratoryLevelRequiredBytes;
	        /// <summary>
	        /// LaboratoryLevelRequired
	        /// </summary>
	        public int LaboratoryLevelRequired
	        {
		        get
		        {
			        if(null == _LaboratoryLevelRequiredBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LaboratoryLevelRequiredBytes);
		        }
		        set { _LaboratoryLevelRequiredBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchTimeBytes;
	        /// <summary>
	        /// ResearchTime
	        /// </summary>
	        public int ResearchTime
	        {
		        get
		        {
			        if(null == _ResearchTimeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchTimeBytes);
		        }
		        set { _ResearchTimeBytes = BufferBite.Bite((long)value); }
	        }
	        #endregion
	        
	        #region 填充数据
         
            public void FillByDb(db_base data)
            {
                // The cast must succeed for the copies to run. A mismatched db_base subtype gives
                // null and an immediate NullReferenceException on the next line.
                db_troop_sniper info = data as db_troop_sniper;
                Level = info.Level;
                Life = info.Life;
                Dps = info.Dps;
                DamagePerAttack = info.DamagePerAttack;
                AttackPerSecond = info.AttackPerSecond;
                TrainingCost = info.TrainingCost;
                ResearchCost = info.ResearchCost;
                LaboratoryLevelRequired = info.LaboratoryLevelRequired;
                ResearchTime = info.ResearchTime;
            }
            #endregion
            
            #region 序列化/反序列化
	/// <summary>
	/// Uses the getters for the byte-backed values, so the stream carries decoded numbers rather
	/// than the raw arrays.
	/// </summary>
	public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, Dps);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			// Fifth position, float type: this is the same slot and type that every nine-value
			// troop class uses.
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, TrainingCost);
			RecordHelper.WriteInt(stream, ResearchCost);
			RecordHelper.WriteInt(stream, LaboratoryLevelRequired);
			RecordHelper.WriteInt(stream, ResearchTime);
		}
		/// <summary>
		/// 属性反序列化
		///</summary>
		public override void DeSerialize(MemoryStream stream)
		{
			// Restores the nine values in write order. Afterwards, Level and Dps are plain fields
			// again, and the other seven are freshly encoded arrays.
			Level = RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			Dps = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			TrainingCost = RecordHelper.ReadInt(stream);
			ResearchCost = RecordHelper.ReadInt(stream);
			LaboratoryLevelRequired = RecordHelper.ReadInt(stream);
			// The last read fills ResearchTime, matching the ninth write in Serialize.
			ResearchTime = RecordHelper.ReadInt(stream);
			
		}
		#endregion
        }

        /// <summary>
        /// TroopTankProperty mirrors the other nine-value classes in members, encoding and record
        /// layout and is filled from a db_troop_tank.
        /// </summary>
        [Serializable]
        public class TroopTankProperty : PropertyBase
        {
	        
	        #region 字段定义
	        /// <summary>
	        /// Level
	        /// </summary>
	        public int Level;

	        private byte[] _LifeBytes;
	        /// <summary>
	        /// Life
	        /// </summary>
	        public int Life
	        {
		        get
		        {
			        // As with every byte-backed property here, an unassigned value reads as 0
			        // rather than decoding a null array.
			        if(null == _LifeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LifeBytes);
		        }
		        set { _LifeBytes = BufferBite.Bite((long)value); }
	        }
	        /// <summary>
	        /// Dps
	        /// </summary>
	        public int Dps;

	        private byte[] _DamagePerAttackBytes;
	        /// <summary>
	        /// DamagePerAttack
	        /// </summary>
	        public int DamagePerAttack
	        {
		        get
		        {
			        if(null == _DamagePerAttackBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_DamagePerAttackBytes);
		        }
		        set { _DamagePerAttackBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _AttackPerSecondBytes;
	        /// <summary>
	        /// AttackPerSecond
	        /// </summary>
	        public float AttackPerSecond
	        {
		        get
		        {
			        if(null == _AttackPerSecondBytes)
				        return (float)0f;
			        return BufferBite.DebiteFloat(_AttackPerSecondBytes);
		        }
		        // The float reaches Bite without widening, unlike the int properties in this
		        // class.
		        set { _AttackPerSecondBytes = BufferBite.Bite(value); }
	        }

	        private byte[] _TrainingCostBytes;
	        /// <summary>
	        /// TrainingCost
	        /// </summary>
	        public int TrainingCost
	        {
		        get
		        {
			        if(null == _TrainingCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_TrainingCostBytes);
		        }
		        set { _TrainingCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchCostBytes;
	        /// <summary>
	        /// ResearchCost
	        /// </summary>
	        public int ResearchCost
	        {
		        get
		        {
			        if(null == _ResearchCostBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchCostBytes);
		        }
		        // ResearchCost is encoded through the long overload. A value such as 500 is stored
		        // as Bite(500L) and read back with DebiteInt.
		        set { _ResearchCostBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _LaboratoryLevelRequiredBytes;
	        /// <summary>
	        /// LaboratoryLevelRequired
	        /// </summary>
	        public int LaboratoryLevelRequired
	        {
		        get
		        {
			        if(null == _LaboratoryLevelRequiredBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_LaboratoryLevelRequiredBytes);
		        }
		        set { _LaboratoryLevelRequiredBytes = BufferBite.Bite((long)value); }
	        }

	        private byte[] _ResearchTimeBytes;
	        /// <summary>
	        /// ResearchTime
	        /// </summary>
	        public int ResearchTime
	        {
		        get
		        {
			        if(null == _ResearchTimeBytes)
				        return (int)0;
			        return BufferBite.DebiteInt(_ResearchTimeBytes);
		        }
		        set { _ResearchTimeBytes = BufferBite.Bite((long)value); }
	        }
	        #endregion
	        
	        #region 填充数据
         
            public void FillByDb(db_base data)
            {
                // Only a db_troop_tank works here. Any other input leaves info null, and the
                // following member access throws.
                db_troop_tank info = data as db_troop_tank;
                Level = info.Level;
                Life = info.Life;
                Dps = info.Dps;
                DamagePerAttack = info.DamagePerAttack;
                AttackPerSecond = info.AttackPerSecond;
                TrainingCost = info.TrainingCost;
                ResearchCost = info.ResearchCost;
                LaboratoryLevelRequired = info.LaboratoryLevelRequired;
                ResearchTime = info.ResearchTime;
            }
            #endregion
            
            #region 序列化/反序列化
	/// <summary>
	/// Writes the same nine-value sequence as the other troop classes, so the layout does not
	/// identify which troop class wrote it.
	/// </summary>
	public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Life);
			RecordHelper.WriteInt(stream, Dps);
			RecordHelper.WriteInt(stream, DamagePerAttack);
			RecordHelper.WriteFloat(stream, AttackPerSecond);
			RecordHelper.WriteInt(stream, TrainingCost);
			RecordHelper.WriteInt(stream, ResearchCost);
			RecordHelper.WriteInt(stream, LaboratoryLevelRequired);
			// ResearchTime is the ninth and final value of the tank record.
			RecordHelper.WriteInt(stream, ResearchTime);
		}
		/// <summary>
		/// 属性反序列化
		///</summary>
		public override void DeSerialize(MemoryStream stream)
		{
			// Expects exactly the sequence Serialize produced, starting at the stream's current
			// position.
			Level = RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			Dps = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			// Float slot, matching WriteFloat in Serialize.
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			TrainingCost = RecordHelper.ReadInt(stream);
			ResearchCost = RecordHelper.ReadInt(stream);
			LaboratoryLevelRequired = RecordHelper.ReadInt(stream);
			ResearchTime = RecordHelper.ReadInt(stream);
			
		}
		#endregion
        }

        /// <summary>
        /// TroopWorkerProperty stores only Level and Life, both as plain public int fields with no
        /// byte-array backing. A fresh instance reads 0 for both through the int default, with no
        /// null branch involved.
        /// </summary>
        [Serializable]
        public class TroopWorkerProperty : PropertyBase
        {
	        
	        #region 字段定义
	        /// <summary>
	        /// Level
	        /// </summary>
	        public int Level;

	        /// <summary>
	        /// Life
	        /// </summary>
	        public int Life;
	        #endregion
	        
	        #region 填充数据
         
            /// <summary>
            /// Copies just the two values the class holds.
            /// </summary>
            public void FillByDb(db_base data)
            {
                // The cast yields null for anything but a db_troop_worker, and the next line then
                // throws NullReferenceException.
                db_troop_worker info = data as db_troop_worker;
                Level = info.Level;
                Life = info.Life;
            }
            #endregion
            
            #region 序列化/反序列化
	/// <summary>
	/// Writes only two ints, so a worker record is shorter than the nine-value troop records. A
	/// stream must be read back by the class that wrote it.
	/// </summary>
	public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Life);
		}
		/// <summary>
		/// 属性反序列化
		///</summary>
		public override void DeSerialize(MemoryStream stream)
		{
			// Reads Level and then Life, in the same order Serialize writes them.
			Level = RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			
		}
		#endregion
        }
    


}
