/*
 * Carries a player's full first-login state and serializes it as message 105: the role record plus
 * five record arrays for buildings, resource production, troop production, produced troops and
 * sundry records. WriteImpl writes PlayerId and the RoleRecord macro, then each array in turn as
 * an int32 length followed by its macros. ReadImpl reads them back in exactly that sequence. Every
 * array uses -1 for null, so the reader leaves that property untouched instead of creating an
 * empty array. The field order is the whole contract: moving a block in only one of the two
 * methods shifts every later read.
 */
namespace Message
{

    /// <summary>
    /// 【客户端发送】（105）（CG_ALL_INFO）上传第一次登陆的数据
    /// </summary>
    /// <param name="PlayerId">玩家的id</param>
    /// <param name="RoleRecord">角色记录信息</param>
    /// <param name="BuildingRecords">建筑记录数组</param>
    /// <param name="ResourceProducingRecords">产出记录数组</param>
    /// <param name="TroopProducingRecords">部队制造记录数组</param>
    /// <param name="TroopProducedRecords">部队生产记录数组</param>
    public class CgAllInfo : AbstractNetMessage
    {

        public CgAllInfo()
        {

        }

        /// <summary>
        /// Takes all seven values by position and keeps the array references as given. SundryRecord
        /// is last here and also last on the wire.
        /// </summary>
        public CgAllInfo(long PlayerId, RoleRecordMacro RoleRecord, RecordBuildingInfoMacro[] BuildingRecords, RecordResourceProducingMacro[] ResourceProducingRecords, RecordTroopProducingMacro[] TroopProducingRecords, RecordTroopProducedMacro[] TroopProducedRecords, RecordSundryMacro[] SundryRecord)
        {
            this.PlayerId = PlayerId;
            this.RoleRecord = RoleRecord;
            this.BuildingRecords = BuildingRecords;
            this.ResourceProducingRecords = ResourceProducingRecords;
            this.TroopProducingRecords = TroopProducingRecords;
            this.TroopProducedRecords = TroopProducedRecords;
            this.SundryRecord = SundryRecord;
        }

        #region 成员变量

        /// <summary>
        /// 玩家的id 
        /// </summary>
        public long PlayerId { get; set; }

        /// <summary>
        /// 角色记录信息 
        /// </summary>
        public RoleRecordMacro RoleRecord { get; set; }

        /// <summary>
        /// 建筑记录数组 
        /// </summary>
        public RecordBuildingInfoMacro[] BuildingRecords { get; set; }

        /// <summary>
        /// 产出记录数组 
        /// </summary>
        public RecordResourceProducingMacro[] ResourceProducingRecords { get; set; }

        /// <summary>
        /// 部队制造记录数组 
        /// </summary>
        public RecordTroopProducingMacro[] TroopProducingRecords { get; set; }

        /// <summary>
        /// 部队生产记录数组 
        /// </summary>
        public RecordTroopProducedMacro[] TroopProducedRecords { get; set; }

        /// <summary>
        /// Written and read as the fifth and final array, after TroopProducedRecords.
        /// </summary>
        public RecordSundryMacro[] SundryRecord { get; set; }

        #endregion

        #region 接口属性

        public override short Type
        {
            get
            {
                return 105;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_ALL_INFO";
            }
        }

        #endregion

        /// <summary>
        /// Every call throws ArgumentException, so no local macro is ever built from a type code
        /// here.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            // PlayerId is written first with no marker, and every read starts from it.
            MessageUtil.WriteInt64(buffer, this.PlayerId);
            // RoleRecord has no length prefix: it is a single macro, written as -1 when null.
            MessageUtil.WriteMacro(buffer, this.RoleRecord);
            
            // Example: with three building records and the other four arrays null, the stream
            // after RoleRecord holds 3, then three macros, then -1 four times.
            if (this.BuildingRecords == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, this.BuildingRecords.Length);
                foreach (RecordBuildingInfoMacro item in this.BuildingRecords)
                {
                    // Each element goes through WriteMacro with its own MacroType, so a null slot
                    // becomes -1 and reads back as null.
                    MessageUtil.WriteMacro(buffer, item); 
                }
            }
            
            if (this.ResourceProducingRecords == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                // The count is the full array length with null slots included, since nulls are
                // written as -1 macros and still take a position.
                MessageUtil.WriteInt32(buffer, this.ResourceProducingRecords.Length);
                foreach (RecordResourceProducingMacro item in this.ResourceProducingRecords)
                {
                    MessageUtil.WriteMacro(buffer, item); 
                }
            }
            
            if (this.TroopProducingRecords == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, this.TroopProducingRecords.Length);
                foreach (RecordTroopProducingMacro item in this.TroopProducingRecords)
                {
                    MessageUtil.WriteMacro(buffer, item); 
                }
            }
            
            if (this.TroopProducedRecords == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, this.TroopProducedRecords.Length);
                foreach (RecordTroopProducedMacro item in this.TroopProducedRecords)
                {
                    MessageUtil.WriteMacro(buffer, item); 
                }
            }

            // This last block must stay last in ReadImpl too, because the stream has no field tags
            // that would let the reader find it anywhere else.
            if (this.SundryRecord == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, this.SundryRecord.Length);
                foreach (RecordSundryMacro item in this.SundryRecord)
                {
                    MessageUtil.WriteMacro(buffer, item);
                }
            }

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            this.PlayerId = MessageUtil.ReadInt64(buffer);
            // The cast throws InvalidCastException if the stream holds a macro of another class; a
            // -1 marker gives null.
            this.RoleRecord = (RoleRecordMacro)MessageUtil.ReadMacro(buffer);
            
            int BuildingRecordsLength = MessageUtil.ReadInt32(buffer);
            // A negative length skips both allocation and reading, so BuildingRecords keeps
            // whatever it held before.
            if (BuildingRecordsLength >= 0)
            {
                this.BuildingRecords = new RecordBuildingInfoMacro[BuildingRecordsLength];
                for (int i=0;i<BuildingRecordsLength;i++)
                {
                    // Each ReadMacro call reads one element's type and fields. That leaves the
                    // buffer at the next element or, after the last one, at the next array's
                    // length.
                    this.BuildingRecords[i] = (RecordBuildingInfoMacro)MessageUtil.ReadMacro(buffer);
                }
            }
             
            // Same layout as the building block; if an element here is of the wrong type, the cast
            // below throws InvalidCastException.
            int ResourceProducingRecordsLength = MessageUtil.ReadInt32(buffer);
            if (ResourceProducingRecordsLength >= 0)
            {
                this.ResourceProducingRecords = new RecordResourceProducingMacro[ResourceProducingRecordsLength];
                for (int i=0;i<ResourceProducingRecordsLength;i++)
                {
                    this.ResourceProducingRecords[i] = (RecordResourceProducingMacro)MessageUtil.ReadMacro(buffer);
                }
            }
             
            // TroopProducingRecords and TroopProducedRecords are separate arrays of different
            // macro classes and must not be swapped. Both use the same -1 marker.
            int TroopProducingRecordsLength = MessageUtil.ReadInt32(buffer);
            if (TroopProducingRecordsLength >= 0)
            {
                this.TroopProducingRecords = new RecordTroopProducingMacro[TroopProducingRecordsLength];
                for (int i=0;i<TroopProducingRecordsLength;i++)
                {
                    this.TroopProducingRecords[i] = (RecordTroopProducingMacro)MessageUtil.ReadMacro(buffer);
                }
            }
             
            int TroopProducedRecordsLength = MessageUtil.ReadInt32(buffer);
            if (TroopProducedRecordsLength >= 0)
            {
                this.TroopProducedRecords = new RecordTroopProducedMacro[TroopProducedRecordsLength];
                for (int i=0;i<TroopProducedRecordsLength;i++)
                {
                    this.TroopProducedRecords[i] = (RecordTroopProducedMacro)MessageUtil.ReadMacro(buffer);
                }
            }

            // Read last, matching its place in WriteImpl; an array sent as null stays null on this
            // side.
            int SundryRecordLength = MessageUtil.ReadInt32(buffer);
            if (SundryRecordLength >= 0)
            {
                this.SundryRecord = new RecordSundryMacro[SundryRecordLength];
                for (int i = 0; i < SundryRecordLength; i++)
                {
                    this.SundryRecord[i] = (RecordSundryMacro)MessageUtil.ReadMacro(buffer);
                }
            } 

        }

        public override bool Equals(object obj)
        {
            CgAllInfo other = obj as CgAllInfo;
            if (other == null)
            {
                return false;
            }

            EqualsBuilder _equalsBuilder = new EqualsBuilder();
            return _equalsBuilder.IsEquals;
        }

        public override int GetHashCode()
        {
            HashCodeBuilder _hashCodeBuider = new HashCodeBuilder();
            return _hashCodeBuider.HashCode;
        }

        /// <summary>
        /// Each array is passed to StringBuilder.Append, which appends the array object's own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder _result = new System.Text.StringBuilder();
            _result.Append("CgAllInfo [");
            _result.Append("PlayerId = ");
            _result.Append(this.PlayerId);
            _result.Append(", ");
            _result.Append("RoleRecord = ");
            _result.Append(this.RoleRecord);
            _result.Append(", ");
            _result.Append("BuildingRecords = ");
            _result.Append(this.BuildingRecords);
            _result.Append(", ");
            _result.Append("ResourceProducingRecords = ");
            _result.Append(this.ResourceProducingRecords);
            _result.Append(", ");
            _result.Append("TroopProducingRecords = ");
            _result.Append(this.TroopProducingRecords);
            _result.Append(", ");
            _result.Append("TroopProducedRecords = ");
            _result.Append(this.TroopProducedRecords);
            _result.Append(", ");
            _result.Append("SundryRecord = ");
            _result.Append(this.SundryRecord);
            _result.Append("]");
            return _result.ToString();
        }

    }
}
