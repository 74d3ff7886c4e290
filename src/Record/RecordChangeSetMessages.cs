/*
 * Change-tracked records hold game data fields. Each property setter compares the new value with
 * the stored one and, only when they differ, raises that field's slot in IsFieldChanged and the
 * record-wide isChanged; SetFieldNotChanged clears them all. Several records convert to a cached
 * macro through GetMacro, and some rebuild themselves from one through RefeshFromMacro or
 * FillFromMacro. Some also serialize to a MemoryStream as a length-prefixed list of entries, each
 * a byte id, an int payload length and the payload. Read and the macro refill methods write
 * backing fields directly, so loading data never raises a change flag.
 */
using System;
using System.IO;
using Message;
using Record;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Record
{
    /// <summary>
    /// Building damage values with four tracked fields; it serializes to a stream but has no macro
    /// form.
    /// </summary>
    public class RecordDamagedBuilding : RecordBase
    {
        //-----------------------------------------
        public short version;
        private int buildingUid;
        private float curHp;
        private float damage;
        private float maxHp;

        //-----------------------------------------
        public bool[] IsFieldChanged = new bool[(int)FieldId.fieldCount];

        //-----------------------------------------
        public int BuildingUid
        {
            // An equal value leaves the flags alone. A different value raises this field's flag
            // and isChanged, which stay raised until SetFieldNotChanged, and the value is stored
            // in either case.
            set
            {
                if (this.buildingUid != value)
                {
                    IsFieldChanged[(int)FieldId.buildingUid] = true;
                    isChanged = true;
                }
                this.buildingUid = value;
            }
            get { return buildingUid; }
        }
        public float CurHp
        {
            set
            {
                // float.Epsilon is the smallest positive float, so for ordinary magnitudes value ±
                // float.Epsilon rounds back to value and the test acts as exact equality. For
                // example, 10f to 10f leaves the flag clear, while 10f to 10.001f raises it. A NaN
                // on either side fails both comparisons and always counts as a change.
                if (!(this.curHp >= value - float.Epsilon) || !(this.curHp <= value + float.Epsilon))
                {
                    IsFieldChanged[(int)FieldId.curHp] = true;
                    isChanged = true;
                }
                this.curHp = value;
            }
            get { return curHp; }
        }
        public float Damage
        {
            set
            {
                if (!(this.damage >= value - float.Epsilon) || !(this.damage <= value + float.Epsilon))
                {
                    IsFieldChanged[(int)FieldId.damage] = true;
                    isChanged = true;
                }
                this.damage = value;
            }
            get { return damage; }
        }
        public float MaxHp
        {
            set
            {
                if (!(this.maxHp >= value - float.Epsilon) || !(this.maxHp <= value + float.Epsilon))
                {
                    IsFieldChanged[(int)FieldId.maxHp] = true;
                    isChanged = true;
                }
                this.maxHp = value;
            }
            get { return maxHp; }
        }

        /// <summary>
        /// Each id is both the one-byte tag in front of a serialized entry and the index into
        /// IsFieldChanged. fieldCount sizes that array, so it must stay one past the highest id. Id
        /// 0 tags the version entry, and no setter raises slot 0.
        /// </summary>
        public enum FieldId
        {
            version = 0,

            buildingUid = 1,

            curHp = 2,

            damage = 3,

            maxHp = 4,
                
            fieldCount = 5, //域总数
        }
        
        //-----------------------------------------

        public RecordDamagedBuilding()
            : base()
        {
            // The field initializer has already allocated IsFieldChanged before this body runs, so
            // SetFieldNotChanged below can loop over it.
            this.version = 1;
            this.SetFieldNotChanged();
        }

        /// <summary>
        /// Returns the record to its unchanged state by clearing every per-field flag, isChanged
        /// and changedType.
        /// </summary>
        public override void SetFieldNotChanged()
        {
            for (int i = 0; i < IsFieldChanged.Length; i++)
            {
                IsFieldChanged[i] = false;
            }
            isChanged = false;
            changedType = MsgDataChangedType.unknown;
        }

        public override AbstractMacro GetMacro()
        {
            // This record has no macro form, so any GetMacro call throws.
            throw new NotSupportedException();
        }

        public override RecordType recordType
        {
            get { return RecordType.RecordDamagedBuilding; }
        }

        /// <summary>
        /// These virtual entry points default to Write and Read, so an override can change the
        /// stream format for callers that go through Serialize and DeSerialize.
        /// </summary>
        public virtual void Serialize(MemoryStream stream)
        {
            this.Write(stream);
        }

        public virtual void DeSerialize(MemoryStream stream)
        {
            this.Read(stream);
        }
            
        /// <summary>
        /// The layout is an int total length, then entries made of a byte id, an int payload length
        /// and the payload. The total is a fixed count from GetLocalRmsDatLen rather than a measure
        /// of the bytes written, so it must be changed by hand whenever an entry is added or
        /// resized.
        /// </summary>
        public void Write(MemoryStream stream)
        {
            // The prefix counts only the bytes after itself, which here are the version entry plus
            // four field entries.
            RecordHelper.WriteInt(stream, this.GetLocalRmsDatLen());
            // This is the version entry: tag 0, payload length 2, then the short version.
            RecordHelper.WriteByte(stream, 0);
            RecordHelper.WriteInt(stream, sizeof(Int16));
            RecordHelper.WriteShort(stream, this.version);
            {

                // Each of the four entries below costs 1 + 4 + 4 = 9 bytes.
                RecordHelper.WriteByte(stream, (byte)FieldId.buildingUid);
                RecordHelper.WriteInt(stream, sizeof(int));
                RecordHelper.WriteInt32(stream, this.buildingUid);


                RecordHelper.WriteByte(stream, (byte)FieldId.curHp);
                RecordHelper.WriteInt(stream, sizeof(float));
                RecordHelper.WriteFloat(stream, this.curHp);


                RecordHelper.WriteByte(stream, (byte)FieldId.damage);
                RecordHelper.WriteInt(stream, sizeof(float));
                RecordHelper.WriteFloat(stream, this.damage);


                RecordHelper.WriteByte(stream, (byte)FieldId.maxHp);
                RecordHelper.WriteInt(stream, sizeof(float));
                RecordHelper.WriteFloat(stream, this.maxHp);

            }
        }


        /// <summary>
        /// Walks the entries until haveRead reaches the prefixed length, dispatching on each id.
        /// The stream must be positioned at the start of a Write output.
        /// </summary>
        public void Read(MemoryStream stream)
        {
            int datLen = RecordHelper.ReadInt(stream);
            // Counts the bytes consumed after the prefix, including each entry's 5-byte header.
            int haveRead = 0;
            while (haveRead < datLen)
            {
                //Read Head
                int fieldId = RecordHelper.ReadByte(stream); //1
                // The 1-byte id plus the 4-byte length form the header counted before each
                // payload.
                haveRead += 1;
                int fieldLen = RecordHelper.ReadInt(stream); //4
                haveRead += 4;

                // Known ids read a fixed-size payload and ignore fieldLen, so the written length
                // must equal that size or every later entry is misread.
                switch (fieldId)
                {
                    case (int)FieldId.buildingUid:
                        this.buildingUid = RecordHelper.ReadInt32(stream); 
                        break;
                    case (int)FieldId.curHp:
                        this.curHp = RecordHelper.ReadFloat(stream); 
                        break;
                    case (int)FieldId.damage:
                        this.damage = RecordHelper.ReadFloat(stream); 
                        break;
                    case (int)FieldId.maxHp:
                        this.maxHp = RecordHelper.ReadFloat(stream); 
                        break;


                    // Version (id 0) and any unknown id land here and their payload bytes are
                    // skipped. As a result this.version keeps its constructor value, and data
                    // carrying extra entries still parses.
                    default:
                        //Ignore The data
                        for (int i = 0; i < fieldLen; i++)
                        {
                            RecordHelper.ReadByte(stream);
                        }
                        break;
                }
                // Advances by the declared length, not by what the case actually read. With the
                // 43-byte layout, haveRead goes 7, 16, 25, 34, 43 and the loop ends.
                haveRead+=(int)fieldLen;
            }
        }

        public int GetLocalRmsDatLen()
        {
            // 43 is the version entry (1 + 4 + 2 = 7) plus four entries of 9 bytes each (36); it
            // excludes the 4-byte prefix itself.
            int datLen = 43;
            return datLen;
        }
    }

    /// <summary>
    /// Change-tracked wrapper for a single int that converts to a RecordIntValueMacro and
    /// serializes to a stream.
    /// </summary>
    public class RecordIntValue : RecordBase
    {
        //-----------------------------------------
        public short version;
        private int value;

        /// <summary>
        /// Created on the first GetMacro call and reused after that.
        /// </summary>
        private RecordIntValueMacro _myMacro;

        //-----------------------------------------
        public bool[] IsFieldChanged = new bool[(int)FieldId.fieldCount];

        //-----------------------------------------
        public int Value
        {
            set
            {
                if (this.value != value)
                {
                    IsFieldChanged[(int)FieldId.value] = true;
                    isChanged = true;
                }
                this.value = value;
            }
            get { return value; }
        }

        /// <summary>
        /// Id 1 tags the value entry in the stream, and fieldCount 2 sizes IsFieldChanged.
        /// </summary>
        public enum FieldId
        {
            version = 0,

            value = 1,

            fieldCount = 2, //域总数
        }
        
        //-----------------------------------------

        public RecordIntValue()
            : base()
        {
            this.version = 1;
            this.SetFieldNotChanged();
        }

        public override void SetFieldNotChanged()
        {
            for (int i = 0; i < IsFieldChanged.Length; i++)
            {
                IsFieldChanged[i] = false;
            }
            isChanged = false;
            changedType = MsgDataChangedType.unknown;
        }

        /// <summary>
        /// Every call returns the same cached instance, refreshed with the current value, so a
        /// caller that keeps an earlier result sees it change on the next call.
        /// </summary>
        public override AbstractMacro GetMacro()
        {
            if (_myMacro == null)
                _myMacro = new RecordIntValueMacro(value);
            else
            {
                _myMacro.Value = value;
            }

            return _myMacro;
        }

        /// <summary>
        /// Clears the change flags first and then writes the backing field directly, so the record
        /// reports no changes even though value was replaced. A macro of another type throws
        /// InvalidCastException, and a null one throws NullReferenceException.
        /// </summary>
        public void RefeshFromMacro(AbstractMacro macro)
        {
            this.SetFieldNotChanged();
            this.value = ((RecordIntValueMacro)macro).Value;

        }

        public override RecordType recordType
        {
            get { return RecordType.RecordIntValue; }
        }

        public virtual void Serialize(MemoryStream stream)
        {
            this.Write(stream);
        }

        public virtual void DeSerialize(MemoryStream stream)
        {
            this.Read(stream);
        }
            
        /// <summary>
        /// The layout matches RecordDamagedBuilding.Write: a version entry, then one 9-byte entry
        /// for value.
        /// </summary>
        public void Write(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, this.GetLocalRmsDatLen());
            RecordHelper.WriteByte(stream, 0);
            RecordHelper.WriteInt(stream, sizeof(Int16));
            RecordHelper.WriteShort(stream, this.version);
            {

                RecordHelper.WriteByte(stream, (byte)FieldId.value);
                RecordHelper.WriteInt(stream, sizeof(int));
                RecordHelper.WriteInt32(stream, this.value);
            }
        }


        public void Read(MemoryStream stream)
        {
            int datLen = RecordHelper.ReadInt(stream);
            int haveRead = 0;
            // With the 16-byte layout, haveRead goes 0, then 7 after the skipped version entry,
            // then 16 after value.
            while (haveRead < datLen)
            {
                //Read Head
                int fieldId = RecordHelper.ReadByte(stream); //1
                haveRead += 1;
                int fieldLen = RecordHelper.ReadInt(stream); //4
                haveRead += 4;

                switch (fieldId)
                {
                    case (int)FieldId.value:
                        this.value = RecordHelper.ReadInt32(stream); 
                        break;


                    default:
                        //Ignore The data
                        for (int i = 0; i < fieldLen; i++)
                        {
                            RecordHelper.ReadByte(stream);
                        }
                        break;
                }
                haveRead+=(int)fieldLen;
            }
        }

        public int GetLocalRmsDatLen()
        {
            // 2 + 1 + 4 is the version entry and 1 + 4 + sizeof(int) the value entry, giving 7 + 9
            // = 16.
            int datLen = 2+1+4+  1+4+sizeof(int);
            return datLen;
        }
    }

    /// <summary>
    /// Change-tracked holder for a single long value; it has no macro form and no stream
    /// serialization.
    /// </summary>
    public class RecordNetwork : RecordBase
    {
        //-----------------------------------------
        public short version;
        private long lastRequistClanDonateTime;

        //-----------------------------------------
        public bool[] IsFieldChanged = new bool[(int)FieldId.fieldCount];

        //-----------------------------------------
        public long LastRequistClanDonateTime
        {
            set
            {
                if (this.lastRequistClanDonateTime != value)
                {
                    IsFieldChanged[(int)FieldId.lastRequistClanDonateTime] = true;
                    isChanged = true;
                }
                this.lastRequistClanDonateTime = value;
            }
            get { return lastRequistClanDonateTime; }
        }

        public enum FieldId
        {
            version = 0,

            lastRequistClanDonateTime = 1,
                
            fieldCount = 2, //域总数
        }
        
        //-----------------------------------------

        public RecordNetwork()
            : base()
        {
            this.version = 1;
            this.SetFieldNotChanged();
        }

        public override void SetFieldNotChanged()
        {
            for (int i = 0; i < IsFieldChanged.Length; i++)
            {
                IsFieldChanged[i] = false;
            }
            isChanged = false;
            changedType = MsgDataChangedType.unknown;
        }
        public override AbstractMacro GetMacro()
        {
            // This record has no macro form, so any GetMacro call throws.
            throw new NotSupportedException();
        }

        public override RecordType recordType
        {
            get { return RecordType.RecordNetwork; }
        }
    }

    /// <summary>
    /// Three tracked fields that convert to and from a HeroSkillInfoMacro and serialize to a
    /// stream.
    /// </summary>
    public class RecordSkillInfo : RecordBase
    {
        //-----------------------------------------
        public short version;
        private int skillType;
        private long skillCollDownTimer;
        private int skillCount;

        private HeroSkillInfoMacro _myMacro;

        //-----------------------------------------

        //-----------------------------------------
        public int SkillType
        {
            set
            {
                // This class declares no IsFieldChanged of its own, so this is the array inherited
                // from ChangeSetCollect.
                if (this.skillType != value)
                {
                    IsFieldChanged[(int)FieldId.skillType] = true;
                    isChanged = true;
                }
                this.skillType = value;
            }
            get { return skillType; }
        }
        public long SkillCollDownTimer
        {
            set
            {
                if (this.skillCollDownTimer != value)
                {
                    IsFieldChanged[(int)FieldId.skillCollDownTimer] = true;
                    isChanged = true;
                }
                this.skillCollDownTimer = value;
            }
            get { return skillCollDownTimer; }
        }
        public int SkillCount
        {
            set
            {
                if (this.skillCount != value)
                {
                    IsFieldChanged[(int)FieldId.skillCount] = true;
                    isChanged = true;
                }
                this.skillCount = value;
            }
            get { return skillCount; }
        }

        public enum FieldId
        {
            version = 0,

            skillType = 1,

            skillCollDownTimer = 2,

            skillCount = 3,
                
            fieldCount = 4, //域总数
        }
        
        //-----------------------------------------

        public RecordSkillInfo()
            : base()
        {
            this.version = 1;
            // Because the array is inherited, it must be allocated here before SetFieldNotChanged
            // loops over it; otherwise that loop would dereference a null array.
            IsFieldChanged = new bool[(int)FieldId.fieldCount];
            this.SetFieldNotChanged();
        }

        public override void SetFieldNotChanged()
        {
            for (int i = 0; i < IsFieldChanged.Length; i++)
            {
                IsFieldChanged[i] = false;
            }
            isChanged = false;
            changedType = MsgDataChangedType.unknown;
        }

        public override AbstractMacro GetMacro()
        {
            if (this._myMacro == null)
            {
                // The constructor takes type, count, then timer, an order that differs from the
                // field order.
                this._myMacro = new HeroSkillInfoMacro(skillType, skillCount, skillCollDownTimer);
            }
            else
            {
                // Later calls update the cached macro in place, so earlier holders of it see the
                // new values.
                _myMacro.SkillTypeId = skillType;
                _myMacro.SkillCount = skillCount;
                _myMacro.SkillCollDownTimer = skillCollDownTimer;
            }
            return _myMacro;
        }

        /// <summary>
        /// Copies all three values straight into the backing fields without touching the change
        /// flags. Unlike RefeshFromMacro on the other records, flags raised before this call stay
        /// raised. A macro of another type throws InvalidCastException.
        /// </summary>
        public void FillFromMacro(AbstractMacro macro)
        {
            skillType = ((HeroSkillInfoMacro)macro).SkillTypeId;
            skillCount = ((HeroSkillInfoMacro)macro).SkillCount;
            skillCollDownTimer = ((HeroSkillInfoMacro)macro).SkillCollDownTimer;
        }

        public override RecordType recordType
        {
            get { return RecordType.RecordSkillInfo; }
        }

        public virtual void Serialize(MemoryStream stream)
        {
            this.Write(stream);
        }

        public virtual void DeSerialize(MemoryStream stream)
        {
            this.Read(stream);
        }
            
        /// <summary>
        /// Entries follow the version entry in id order: skillType, then skillCollDownTimer, then
        /// skillCount.
        /// </summary>
        public void Write(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, this.GetLocalRmsDatLen());
            RecordHelper.WriteByte(stream, 0);
            RecordHelper.WriteInt(stream, sizeof(Int16));
            RecordHelper.WriteShort(stream, this.version);
            {

                RecordHelper.WriteByte(stream, (byte)FieldId.skillType);
                RecordHelper.WriteInt(stream, sizeof(int));
                RecordHelper.WriteInt32(stream, this.skillType);


                RecordHelper.WriteByte(stream, (byte)FieldId.skillCollDownTimer);
                // The timer payload is an 8-byte long, so this entry is 13 bytes rather than 9.
                RecordHelper.WriteInt(stream, sizeof(long));
                RecordHelper.WriteInt64(stream, this.skillCollDownTimer);


                RecordHelper.WriteByte(stream, (byte)FieldId.skillCount);
                RecordHelper.WriteInt(stream, sizeof(int));
                RecordHelper.WriteInt32(stream, this.skillCount);

            }
        }


        /// <summary>
        /// With the 38-byte layout, haveRead goes 7, 16, 29, 38.
        /// </summary>
        public void Read(MemoryStream stream)
        {
            int datLen = RecordHelper.ReadInt(stream);
            int haveRead = 0;
            while (haveRead < datLen)
            {
                //Read Head
                int fieldId = RecordHelper.ReadByte(stream); //1
                haveRead += 1;
                int fieldLen = RecordHelper.ReadInt(stream); //4
                haveRead += 4;

                switch (fieldId)
                {
                    case (int)FieldId.skillType:
                        this.skillType = RecordHelper.ReadInt32(stream); 
                        break;
                    case (int)FieldId.skillCollDownTimer:
                        this.skillCollDownTimer = RecordHelper.ReadInt64(stream); 
                        break;
                    case (int)FieldId.skillCount:
                        this.skillCount = RecordHelper.ReadInt32(stream); 
                        break;


                    default:
                        //Ignore The data
                        for (int i = 0; i < fieldLen; i++)
                        {
                            RecordHelper.ReadByte(stream);
                        }
                        break;
                }
                haveRead+=(int)fieldLen;
            }
        }

        public int GetLocalRmsDatLen()
        {
            // The total is 7 (version) + 9 (skillType) + 13 (skillCollDownTimer) + 9 (skillCount)
            // = 38.
            int datLen = 2+1+4+  1+4+sizeof(int)+ 1+4+sizeof(long)+ 1+4+sizeof(int);
            return datLen;
        }
    }

    /// <summary>
    /// Seven tracked fields, including two floats under the epsilon test and two byte flags; it
    /// converts one way to a RecordStageLevelInfoMacro and has no stream serialization.
    /// </summary>
    public class RecordStageLevelInfo : RecordBase
    {
        //-----------------------------------------
        public short version;
        /// <summary>
        /// This is the class's own uid field, separate from the uid property inherited from
        /// ChangeSetCollect; Uid and GetMacro use this one.
        /// </summary>
        private int uid;
        private int starNumber;
        /// <summary>
        /// isFinish and isPlay are bytes, and GetMacro treats any non-zero value as true.
        /// </summary>
        private byte isFinish;
        private float gold;
        private float mana;
        private byte isPlay;
        private int isGetEquip;

        private RecordStageLevelInfoMacro _myMacro;

        //-----------------------------------------
        public bool[] IsFieldChanged = new bool[(int)FieldId.fieldCount];

        //-----------------------------------------
        public int Uid
        {
            set
            {
                if (this.uid != value)
                {
                    IsFieldChanged[(int)FieldId.uid] = true;
                    isChanged = true;
                }
                this.uid = value;
            }
            get { return uid; }
        }
        public int StarNumber
        {
            set
            {
                if (this.starNumber != value)
                {
                    IsFieldChanged[(int)FieldId.starNumber] = true;
                    isChanged = true;
                }
                this.starNumber = value;
            }
            get { return starNumber; }
        }
        public byte IsFinish
        {
            set
            {
                if (this.isFinish != value)
                {
                    IsFieldChanged[(int)FieldId.isFinish] = true;
                    isChanged = true;
                }
                this.isFinish = value;
            }
            get { return isFinish; }
        }
        public float Gold
        {
            set
            {
                if (!(this.gold >= value - float.Epsilon) || !(this.gold <= value + float.Epsilon))
                {
                    IsFieldChanged[(int)FieldId.gold] = true;
                    isChanged = true;
                }
                this.gold = value;
            }
            get { return gold; }
        }
        public float Mana
        {
            set
            {
                if (!(this.mana >= value - float.Epsilon) || !(this.mana <= value + float.Epsilon))
                {
                    IsFieldChanged[(int)FieldId.mana] = true;
                    isChanged = true;
                }
                this.mana = value;
            }
            get { return mana; }
        }
        public byte IsPlay
        {
            set
            {
                if (this.isPlay != value)
                {
                    IsFieldChanged[(int)FieldId.isPlay] = true;
                    isChanged = true;
                }
                this.isPlay = value;
            }
            get { return isPlay; }
        }
        public int IsGetEquip
        {
            set
            {
                if (this.isGetEquip != value)
                {
                    IsFieldChanged[(int)FieldId.isGetEquip] = true;
                    isChanged = true;
                }
                this.isGetEquip = value;
            }
            get { return isGetEquip; }
        }

        public enum FieldId
        {
            version = 0,

            uid = 1,

            starNumber = 2,

            isFinish = 3,

            gold = 4,

            mana = 5,

            isPlay = 6,

            isGetEquip = 7,
                
            fieldCount = 8, //域总数
        }
        
        //-----------------------------------------

        public RecordStageLevelInfo()
            : base()
        {
            this.version = 1;
            this.SetFieldNotChanged();
        }

        public override void SetFieldNotChanged()
        {
            for (int i = 0; i < IsFieldChanged.Length; i++)
            {
                IsFieldChanged[i] = false;
            }
            isChanged = false;
            changedType = MsgDataChangedType.unknown;
        }

        /// <summary>
        /// Unlike the other records, the cached macro is created empty and every field is copied on
        /// each call, so it always reflects the current values. The byte flags become bools, so for
        /// example isFinish 2 gives true and 0 gives false.
        /// </summary>
        public override AbstractMacro GetMacro()
        {
            if (this._myMacro == null)
                this._myMacro = new RecordStageLevelInfoMacro();

            _myMacro.StarNumber = this.StarNumber;
            _myMacro.IsFinish = this.isFinish != 0;
            _myMacro.IsPlay = this.IsPlay != 0;
            _myMacro.Gold = this.Gold;
            _myMacro.Mana = this.Mana;
            _myMacro.Uid = this.Uid;
            _myMacro.IsGetEquip = this.IsGetEquip;

            return _myMacro;
        }

        public override RecordType recordType
        {
            get { return RecordType.RecordStageLevelInfo; }
        }
    }

    /// <summary>
    /// Change-tracked wrapper for one string that converts to and from a RecordStringValueMacro.
    /// </summary>
    public class RecordStringValue : RecordBase
    {
        //-----------------------------------------
        public short version;
        private string str;

        private RecordStringValueMacro _myMacro;

        //-----------------------------------------
        public bool[] IsFieldChanged = new bool[(int)FieldId.fieldCount];

        //-----------------------------------------
        public string Str
        {
            set
            {
                // C# string != compares contents, so assigning an equal string built elsewhere
                // does not raise the flag. Null to null counts as equal, while null to empty
                // counts as a change.
                if (this.str != value)
                {
                    IsFieldChanged[(int)FieldId.str] = true;
                    isChanged = true;
                }
                this.str = value;
            }
            get { return str; }
        }

        public enum FieldId
        {
            version = 0,

            str = 1,
                
            fieldCount = 2, //域总数
        }
        
        //-----------------------------------------

        public RecordStringValue()
            : base()
        {
            this.version = 1;
            this.SetFieldNotChanged();
        }

        public override void SetFieldNotChanged()
        {
            for (int i = 0; i < IsFieldChanged.Length; i++)
            {
                IsFieldChanged[i] = false;
            }
            isChanged = false;
            changedType = MsgDataChangedType.unknown;
        }

        public override AbstractMacro GetMacro()
        {
            // The macro is built on the first call and only its Str is refreshed on later ones.
            if (_myMacro == null)
                _myMacro = new RecordStringValueMacro(str);
            else
            {
                _myMacro.Str = str;
            }

            return _myMacro;
        }

        /// <summary>
        /// Clears the flags before writing str directly, so the record ends with no pending
        /// changes.
        /// </summary>
        public void RefeshFromMacro(AbstractMacro macro)
        {
            this.SetFieldNotChanged();
            this.str = ((RecordStringValueMacro)macro).Str;
        }

        public override RecordType recordType
        {
            get { return RecordType.RecordStringValue; }
        }
    }

    /// <summary>
    /// A byte type and level with change tracking; its macro conversion also carries the inherited
    /// uid.
    /// </summary>
    public class RecordTroopInfo : RecordBase
    {
        //-----------------------------------------
        public short version;
        private byte troopType;
        private byte troopLevel;

        private RecordTroopInfoMacro _myMacro;

        //-----------------------------------------
        public bool[] IsFieldChanged = new bool[(int)FieldId.fieldCount];

        //-----------------------------------------
        public byte TroopType
        {
            set
            {
                if (this.troopType != value)
                {
                    IsFieldChanged[(int)FieldId.troopType] = true;
                    isChanged = true;
                }
                this.troopType = value;
            }
            get { return troopType; }
        }
        public byte TroopLevel
        {
            set
            {
                if (this.troopLevel != value)
                {
                    IsFieldChanged[(int)FieldId.troopLevel] = true;
                    isChanged = true;
                }
                this.troopLevel = value;
            }
            get { return troopLevel; }
        }

        public enum FieldId
        {
            version = 0,

            troopType = 1,

            troopLevel = 2,
                
            fieldCount = 3, //域总数
        }
        
        //-----------------------------------------

        public RecordTroopInfo()
            : base()
        {
            this.version = 1;
            this.SetFieldNotChanged();
        }

        public override void SetFieldNotChanged()
        {
            for (int i = 0; i < IsFieldChanged.Length; i++)
            {
                IsFieldChanged[i] = false;
            }
            isChanged = false;
            changedType = MsgDataChangedType.unknown;
        }

        public override AbstractMacro GetMacro()
        {
            if (_myMacro == null)
                _myMacro = new RecordTroopInfoMacro(uid, troopType, troopLevel);
            else
            {
                _myMacro.TroopType = troopType;
                _myMacro.TroopLevel = troopLevel;
            }

            return _myMacro;
        }

        /// <summary>
        /// Clears the flags, then sets the inherited uid and both byte fields straight from the
        /// macro; none of these writes raises a flag.
        /// </summary>
        public void RefeshFromMacro(AbstractMacro macro)
        {
            this.SetFieldNotChanged();
            this.uid = ((RecordTroopInfoMacro)macro).Uid;
            this.troopType = ((RecordTroopInfoMacro)macro).TroopType;
            this.troopLevel = ((RecordTroopInfoMacro)macro).TroopLevel;

        }

        public override RecordType recordType
        {
            get { return RecordType.RecordTroopInfo; }
        }
    }
}
