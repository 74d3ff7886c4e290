/*
 * Captures a battle's starting state and the player's operations into a compressed byte blob, and
 * rebuilds a replay from such a blob. Saving goes through SaveRoleInfo, which fills the defender's
 * building, adorning and sundry records, the op queue and a Troops built from the report.
 * GetOpDatas then writes a version short and two time floats, followed by sections that each hold
 * a type byte, an int length and a body, and zips the result. Loading runs FillOpDatas to parse
 * the same layout back into these fields, and Load then pushes them into the scene. For every
 * section, the writer and the reader must keep the same field order.
 */
namespace MelnoRel.Replays
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 战斗录像的序列化与反序列化.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once SuggestBaseTypeForParameter
    internal class ReplaySaveLoad
    {
        // version 
        // 2 开始有录像版本
        // 3 增加 Zip 压缩
        // 4 改变录像文件存储方式
        // 5 增加录像场景暗夜/正常
        private const short _version = 5;

        /// <summary>
        /// Holds the scene read from the TimeScene section. FillOpDatas first sets it to the
        /// current scene, so a file without that section, or with the wrong version, keeps the
        /// scene unchanged. Saving ignores this field and writes ConfigManager.Instance.NowScene
        /// instead.
        /// </summary>
        public ConfigManager.TimeScene timeScene;
        
        /// <summary>
        /// OpQueue的开始时间
        /// </summary>
        public float beginTime;

        /// <summary>
        /// OpQueue的结束时间
        /// </summary>
        public float endTime;

        /// <summary>
        /// Replaced by SaveRoleInfo and by FillOpDatas. ResetReplay and GetOpDatas dereference it,
        /// so one of those two must run first.
        /// </summary>
        private Troops _troops;
        /// <summary>
        /// The three record lists are cleared and refilled on save. FillOpDatas replaces a list
        /// with a new one only when that list's section is present in the file.
        /// </summary>
        private List<Message.RecordBuildingInfoMacro> _buildingRecords = new List<Message.RecordBuildingInfoMacro>();
        private List<Message.RecordAdorningMacro> _adorningRecords = new List<Message.RecordAdorningMacro>();
        private List<Message.RecordSundryMacro> _sundryRecords = new List<Message.RecordSundryMacro>();
        private readonly Role _attackRole;
        private readonly Role _defendRole;
        /// <summary>
        /// On save this holds the caller's own queue object, not a copy. On load, a version
        /// mismatch leaves it holding whatever it held before.
        /// </summary>
        private Queue<ReplayOp> _opQueue;

        /// <summary>
        /// 读取之后确认是否版本错误
        /// </summary>
        public bool IsVersionWrong;
        /// <summary>
        /// Offset of the placeholder length int for the section being written. StartWriteBody and
        /// EndWriteBody share it, so sections must be written one at a time and never nested.
        /// </summary>
        private int _sizePos;

        /// <summary>
        /// The attacking role supplies troops on save and receives them on load. The defending role
        /// supplies the recorded scene objects and is reset by ResetReplay.
        /// </summary>
        public ReplaySaveLoad(Role attackRole, Role defendRole)
        {
            _attackRole = attackRole;
            _defendRole = defendRole;
        }

        /// <summary>
        /// 保存某次战斗的录像
        /// </summary>
        public void SaveRoleInfo(Queue<ReplayOp> newOpQueue, float st, float et, BattleReport battleReport,
            HeroInfo heroInfo, EquipmentInfo equipmentInfo)
        {
            // Stores the times, the op queue and the defender's scene objects before the
            // attacker's troops are built from the report.
            SaveBuildingInfo(newOpQueue, st, et);

            _troops = _attackRole.CreateTroops(_attackRole.CurActiveHeroInfo(), _attackRole.CollectTroopInfos());

            // 录像要保存真实的上阵英雄与部队情况
            _troops = new Troops(_attackRole);

            // 用战报来填充原来的stituation数据
            _troops.InitTroops(battleReport, Level.Instance.PlayerRole.ClanManager.soldierInfoList);
            // Without a hero, InitHeroInfo is skipped. Whenever GetHeroInfo returns null,
            // GetOpDatas writes the AttackHero section with length 0.
            if (heroInfo != null)
            {
                _troops.InitHeroInfo(heroInfo, equipmentInfo);
            }
        }
        
        /// <summary>
        /// 保存某次战斗的录像
        /// </summary>
        public void SaveRoleInfo(Queue<ReplayOp> newOpQueue, float st, float et, ChallengeReport battleReport, 
            HeroInfo heroInfo, EquipmentInfo equipmentInfo)
        {
            // Same steps as the BattleReport overload; only the report type passed to InitTroops
            // differs.
            SaveBuildingInfo(newOpQueue, st, et);

            _troops = _attackRole.CreateTroops(_attackRole.CurActiveHeroInfo(), _attackRole.CollectTroopInfos());

            // 录像要保存真实的上阵英雄与部队情况
            _troops = new Troops(_attackRole);

            //用战报来填充原来的stituation数据
            _troops.InitTroops(battleReport, Level.Instance.PlayerRole.ClanManager.soldierInfoList);
            if (heroInfo != null)
            {
                _troops.InitHeroInfo(heroInfo, equipmentInfo);
            }
        }

        /// <summary>
        /// 记录部队及建筑初始信息 
        /// </summary>
        private void SaveBuildingInfo(Queue<ReplayOp> newOpQueue, float st, float et)
        {
            // st and et are kept as given and written as the two header floats that follow the
            // version.
            beginTime = st;
            endTime = et;
            _opQueue = newOpQueue;

            // 只记录防守方建筑，攻击方建筑不能影响战斗
            _buildingRecords.Clear();
            // Each list is cleared before it is filled, so saving twice does not duplicate
            // records.
            var buildingList = _defendRole.BuildingList;
            for (int i = 0; i < buildingList.Count; i++)
            {
                _buildingRecords.Add(buildingList[i].GetBuildingInfoMacro());
            }

            // 记录装饰物及相关信息
            _adorningRecords.Clear();
            for (int i = 0; i < _defendRole.AdorningManager.AdorningList.Count; i++)
            {
                _adorningRecords.Add(_defendRole.AdorningManager.AdorningList[i].GetAdorningInfoMacro());
            }

            // 记录杂物及相关信息
            _sundryRecords.Clear();
            for (int i = 0; i < _defendRole.SundriesManager.SundryList.Count; i++)
            {
                _sundryRecords.Add(_defendRole.SundriesManager.SundryList[i].GetSundryRecord());
            }
        }

        /// <summary>
        /// 载入、重播录像
        /// </summary>
        public void Load(SceneReplay sceneReplay, byte[] datas)
        {

            // 读取序列化的信息
            FillOpDatas(datas);

            // Must run after FillOpDatas, which sets timeScene, _troops and the record lists. With
            // a wrong version these still hold their defaults, so callers should check
            // IsVersionWrong.
            ConfigManager.Instance.NowScene = timeScene;

            // The attacker receives the Troops rebuilt from the file before the defender's objects
            // are created.
            _attackRole.InitTroops(_troops);

            // 生成相关建筑
            sceneReplay.CreateBuildings(_buildingRecords);
            sceneReplay.CreateAdornings(_adorningRecords);
            sceneReplay.CreateSundrys(_sundryRecords);
        }

        /// <summary>
        /// Clears all units and resets the troops and the defender's buildings, so the loaded
        /// replay can run again without parsing the data anew. _troops must already be set.
        /// </summary>
        public void ResetReplay()
        {
            Level.Instance.unitManager.Clear();
            _troops.Reset();
            _defendRole.ResetAllBuilding();
        }

        #region writing

        public Queue<ReplayOp> opQueue
        {
            get { return _opQueue; }
        }

        public Troops troops
        {
            get { return _troops; }
        }

        /// <summary>
        /// Sections are written in the order TimeScene, DefendBuilding, DefendAdorning,
        /// DefendSundry, AttackSolider, ClanTroop, AttackHero, Op. The reader dispatches on the
        /// type byte, so it does not depend on this order.
        /// </summary>
        public byte[] GetOpDatas()
        {
            var stream = new MemoryStream();
            try
            {
                RecordHelper.WriteShort(stream, _version);
                RecordHelper.WriteFloat(stream, beginTime);//opqueue开始时间
                RecordHelper.WriteFloat(stream, endTime);//opqueue结束时间
                StartWriteBody(stream, ReplaySaveBodyType.TimeScene);
                RecordHelper.WriteInt32(stream, (int)ConfigManager.Instance.NowScene);
                EndWriteBody(stream);
                //================================建筑==================================
                StartWriteBody(stream, ReplaySaveBodyType.DefendBuilding);
                foreach (var rcd in _buildingRecords)
                    SerializeBuildingRecord(stream, rcd);
                EndWriteBody(stream);
                //==============================装饰物=====================================
                StartWriteBody(stream, ReplaySaveBodyType.DefendAdorning);
                foreach (var rcd in _adorningRecords)
                    SerializeAdorningRecord(stream, rcd);
                EndWriteBody(stream);
                //===============================杂物=====================================
                StartWriteBody(stream, ReplaySaveBodyType.DefendSundry);
                foreach (var rcd in _sundryRecords)
                    SerializeSundryRecord(stream, rcd);
                EndWriteBody(stream);
                //=============================战士==========================================
                StartWriteBody(stream, ReplaySaveBodyType.AttackSolider);
                // Each troop entry is written as a byte type, a short number and a byte lv, the
                // same order FillOpDatas reads back.
                var l = _troops.GetTroopInfos();
                for (int i = 0, len = l.Count; i < len; i++)
                {
                    RecordHelper.WriteByte(stream, l[i].type);
                    RecordHelper.WriteShort(stream, l[i].number);
                    RecordHelper.WriteByte(stream, l[i].lv);
                }
                EndWriteBody(stream);
                //============================支援军队======================================
                StartWriteBody(stream, ReplaySaveBodyType.ClanTroop);
                // A null clan list still writes the section header with length 0, and the reader
                // skips that section.
                var cl = _troops.GetClanTroopInfos();
                if (cl != null)
                {
                    for (int i = 0; i < cl.Count; i++)
                    {
                        RecordHelper.WriteByte(stream, cl[i].type);
                        RecordHelper.WriteShort(stream, cl[i].number);
                        RecordHelper.WriteByte(stream, cl[i].lv);
                    }
                }
                EndWriteBody(stream);
                //=============================勇士=========================================
                StartWriteBody(stream, ReplaySaveBodyType.AttackHero);
                var h = _troops.GetHeroInfo();
                if (h != null)
                    h.CopyToStream(stream);
                EndWriteBody(stream);
                //===============================操作============================
                StartWriteBody(stream, ReplaySaveBodyType.Op);
                // Each op is written as int op, three position floats, a time float, int subType
                // and int param. The queue is enumerated rather than dequeued, so the caller's
                // queue keeps its items.
                foreach (var op in _opQueue)
                {
                    RecordHelper.WriteInt(stream, (int)op.op);
                    RecordHelper.WriteFloat(stream, op.pos.x);
                    RecordHelper.WriteFloat(stream, op.pos.y);
                    RecordHelper.WriteFloat(stream, op.pos.z);
                    RecordHelper.WriteFloat(stream, op.time);
                    RecordHelper.WriteInt(stream, op.subType);
                    RecordHelper.WriteInt(stream, op.param);
                }
                EndWriteBody(stream);

                // The whole stream is copied out from position 0 and compressed under the label
                // "OPS". FillOpDatas passes the same label to UnZipBytes.
                var r = new byte[stream.Length];
                stream.Position = 0;
                stream.Read(r, 0, r.Length);
                stream.Close();
                return FillZipTool.ZipBytes(r, "OPS");
            }
            catch (System.Exception e)
            {
                // On any exception only e.Data is logged and the method returns null, so callers
                // must handle a null result.
                DebugLog.LogError(e.Data);
            }
            return null;
        }
        #endregion

        #region reading

        /// <summary>
        /// Resets the fields to defaults, unzips the data and reads the version short; sections are
        /// read only when the version matches. Each section's length gives its end position, and
        /// the stream is moved there after every case. Afterwards _troops is always rebuilt from
        /// the soldier lists, which are still null for any section that was absent.
        /// </summary>
        public void FillOpDatas(byte[] datas)
        {
            beginTime = 0;
            endTime = 0;
            timeScene = ConfigManager.Instance.NowScene;
            datas = FillZipTool.UnZipBytes(datas, "OPS");
            using (MemoryStream stream = new MemoryStream(datas))
            {
                List<DropedTroopInfo> tl = null;
                HeroInfo h = null;
                EquipmentInfo eq = null;
                List<DropedTroopInfo> cl = null;
                int streamLength = (int)stream.Length;
                //必须先处理版本
                short version = RecordHelper.ReadShort(stream);
                // A version that differs in either direction is rejected. beginTime and endTime
                // then stay 0, and the record lists and op queue keep their previous contents.
                IsVersionWrong = _version != version;
                if (!IsVersionWrong)
                {
                    // 版本正确时才读取录像数据
                    beginTime = RecordHelper.ReadFloat(stream);
                    endTime = RecordHelper.ReadFloat(stream);
                    while (stream.Position < streamLength)
                    {
                        try
                        {
                            ReplaySaveBodyType type;
                            var len = StartReadBody(stream, out type);

                            // A length of 0 marks an empty section, such as one with no hero or no
                            // clan list. Its body is skipped, and no Seek is needed because
                            // nothing follows the header.
                            if (len > 0)
                            {
                                // Marks the end of this body; the list cases read records until
                                // they reach it. Example: a stream position of 19 with len 40
                                // gives lastPos 59.
                                var lastPos = stream.Position + len;
                                switch (type)
                                {
                                    case ReplaySaveBodyType.TimeScene:
                                        timeScene = (ConfigManager.TimeScene)RecordHelper.ReadInt32(stream);
                                        break;
                                    case ReplaySaveBodyType.DefendBuilding:
                                        _buildingRecords = new List<Message.RecordBuildingInfoMacro>();
                                        while (stream.Position < lastPos)
                                        {
                                            var rcd = new Message.RecordBuildingInfoMacro();
                                            DeSerializeBuildingRecord(stream, rcd);
                                            _buildingRecords.Add(rcd);
                                        }
                                        break;
                                    case ReplaySaveBodyType.DefendAdorning:
                                        _adorningRecords = new List<Message.RecordAdorningMacro>();
                                        while (stream.Position < lastPos)
                                        {
                                            var rcd = new Message.RecordAdorningMacro();
                                            DeSerializeAdorningRecord(stream, rcd);
                                            _adorningRecords.Add(rcd);
                                        }
                                        break;
                                    case ReplaySaveBodyType.DefendSundry:
                                        _sundryRecords = new List<Message.RecordSundryMacro>();
                                        while (stream.Position < lastPos)
                                        {
                                            var rcd = new Message.RecordSundryMacro();
                                            DeSerializeSundryRecord(stream, rcd);
                                            _sundryRecords.Add(rcd);
                                        }
                                        break;
                                    case ReplaySaveBodyType.AttackSolider:
                                        tl = new List<DropedTroopInfo>();
                                        while (stream.Position < lastPos)
                                        {
                                            // C# evaluates arguments left to right, so these reads
                                            // follow the written order: type byte, number short,
                                            // lv byte.
                                            var s = new DropedTroopInfo(RecordHelper.ReadByte(stream), RecordHelper.ReadShort(stream), RecordHelper.ReadByte(stream));
                                            tl.Add(s);
                                        }
                                        break;
                                    case ReplaySaveBodyType.ClanTroop:
                                        cl = new List<DropedTroopInfo>();
                                        while (stream.Position < lastPos)
                                        {
                                            var s = new DropedTroopInfo(RecordHelper.ReadByte(stream), RecordHelper.ReadShort(stream), RecordHelper.ReadByte(stream));
                                            cl.Add(s);
                                        }
                                        break;
                                    case ReplaySaveBodyType.AttackHero:
                                        h = new HeroInfo();
                                        // HeroInfo.Fill reads its own layout. The Seek after the
                                        // switch still aligns the stream to the end of the
                                        // section.
                                        h.Fill(stream);
                                        break;
                                    case ReplaySaveBodyType.EpuipInfo:
                                        eq = new EquipmentInfo();
                                        eq.Fill(stream);
                                        break;
                                    case ReplaySaveBodyType.Op:
                                        _opQueue = new Queue<ReplayOp>();
                                        while (stream.Position < lastPos)
                                        {
                                            var op = new ReplayOp();
                                            op.op = (OpType)RecordHelper.ReadInt(stream);
                                            op.pos.x = RecordHelper.ReadFloat(stream);
                                            op.pos.y = RecordHelper.ReadFloat(stream);
                                            op.pos.z = RecordHelper.ReadFloat(stream);
                                            op.time = RecordHelper.ReadFloat(stream);
                                            op.subType = RecordHelper.ReadInt(stream);
                                            op.param = RecordHelper.ReadInt(stream);
                                            _opQueue.Enqueue(op);
                                        }
                                        break;
                                }
                                // Realigns to the end of the section however many bytes the case
                                // consumed, so unknown type values, and bodies that were not fully
                                // read, are skipped.
                                stream.Seek(lastPos, SeekOrigin.Begin);
                            }
                        }
                        catch (System.Exception e)
                        {
                            // A failing section is logged and stops all further parsing; the
                            // sections read before it are kept.
                            DebugLog.LogError(e);
                            break;
                        }
                    }
                }
                stream.Close();
                // Runs for every version. After a mismatch or a missing section, tl and cl are
                // passed in as null.
                _troops = new Troops(_attackRole);
                _troops.InitSoldierTroops(tl, cl);

                if (h != null)
                {
                    // 战报里包含了slotinfo的信息，必须使用来自战报里的刷新
                    h.heroSlotInfoList.Clear();

                    // Slot infos and equipment come from BattleLogManager, not from the file. The
                    // hero's slot list from the file is cleared first and stays empty if no slot
                    // infos are returned.
                    var slotinfos = BattleLogManager.Instance.GetBattleOpHeroSlotInfos();
                    if (slotinfos != null)
                    {
                        foreach (var i in slotinfos)
                        {
                            h.heroSlotInfoList.Add(new Message.HeroSlotInfoMarco(i.SlotId, i.Unlocked, i.RuneIdEquiped));
                        }
                    }

                    _troops.InitHeroInfo(h, BattleLogManager.Instance.GetBattleOpEquipmentInfo());
                }
            }

        }
        #endregion

        #region BuildingInfo io
        /// <summary>
        /// Layout: int32 Uid, byte BuildingType, int16 Level, float x, float z, int32 Hp, two int64
        /// upgrade times, then int32 RuneIdEquiped. Records carry no field tags, so any change to
        /// this order must also change _version, because the reader only accepts files with its own
        /// version.
        /// </summary>
        private void SerializeBuildingRecord(MemoryStream stream, Message.RecordBuildingInfoMacro rcd)
        {
            RecordHelper.WriteInt32(stream, rcd.Uid);
            RecordHelper.WriteByte(stream, rcd.BuildingType);
            RecordHelper.WriteInt16(stream, rcd.Level);
            RecordHelper.WriteFloat(stream, rcd.Position_x);
            RecordHelper.WriteFloat(stream, rcd.Position_z);
            RecordHelper.WriteInt32(stream, rcd.Hp);
            RecordHelper.WriteInt64(stream, rcd.UpgradeStartTime);//新增加
            RecordHelper.WriteInt64(stream, rcd.UpgradeEndTime);//新增加
            RecordHelper.WriteInt32(stream, rcd.RuneIdEquiped);
        }

        /// <summary>
        /// Fills the passed record in place, reading fields in exactly the order
        /// SerializeBuildingRecord writes them.
        /// </summary>
        private void DeSerializeBuildingRecord(MemoryStream stream, Message.RecordBuildingInfoMacro rcd)
        {
            rcd.Uid = RecordHelper.ReadInt32(stream);
            rcd.BuildingType = RecordHelper.ReadByte(stream);
            rcd.Level = RecordHelper.ReadInt16(stream);
            rcd.Position_x = RecordHelper.ReadFloat(stream);
            rcd.Position_z = RecordHelper.ReadFloat(stream);
            rcd.Hp = RecordHelper.ReadInt32(stream);
            rcd.UpgradeStartTime = RecordHelper.ReadInt64(stream);//新增加
            rcd.UpgradeEndTime = RecordHelper.ReadInt64(stream);//新增加
            rcd.RuneIdEquiped = RecordHelper.ReadInt32(stream);
        }
        #endregion

        #region AdorningInfo io
        /// <summary>
        /// Adorning and sundry records share one layout: int32 Uid, int32 type, float x, float z.
        /// No y coordinate is stored.
        /// </summary>
        private void SerializeAdorningRecord(MemoryStream stream, Message.RecordAdorningMacro rcd)
        {
            RecordHelper.WriteInt32(stream, rcd.Uid);
            RecordHelper.WriteInt32(stream, rcd.AdorningType);
            RecordHelper.WriteFloat(stream, rcd.Position_x);
            RecordHelper.WriteFloat(stream, rcd.Position_z);
        }

        private void DeSerializeAdorningRecord(MemoryStream stream, Message.RecordAdorningMacro rcd)
        {
            rcd.Uid = RecordHelper.ReadInt32(stream);
            rcd.AdorningType = RecordHelper.ReadInt32(stream);
            rcd.Position_x = RecordHelper.ReadFloat(stream);
            rcd.Position_z = RecordHelper.ReadFloat(stream);
        }
        #endregion

        #region SundryInfo io
        private void SerializeSundryRecord(MemoryStream stream, Message.RecordSundryMacro rcd)
        {
            RecordHelper.WriteInt32(stream, rcd.Uid);
            RecordHelper.WriteInt32(stream, rcd.SundryType);
            RecordHelper.WriteFloat(stream, rcd.Position_x);
            RecordHelper.WriteFloat(stream, rcd.Position_z);
        }

        private void DeSerializeSundryRecord(MemoryStream stream, Message.RecordSundryMacro rcd)
        {
            rcd.Uid = RecordHelper.ReadInt32(stream);
            rcd.SundryType = RecordHelper.ReadInt32(stream);
            rcd.Position_x = RecordHelper.ReadFloat(stream);
            rcd.Position_z = RecordHelper.ReadFloat(stream);
        }
        #endregion

        #region stream io
        /// <summary>
        /// Writes the type byte, remembers where the length goes, and writes 0 as a placeholder
        /// that EndWriteBody overwrites later.
        /// </summary>
        private void StartWriteBody(MemoryStream stream, ReplaySaveBodyType bodyType)
        {
            RecordHelper.WriteByte(stream, (byte)bodyType);
            _sizePos = (int)stream.Position;
            RecordHelper.WriteInt(stream, 0);
        }
        /// <summary>
        /// Backpatches the length as the bytes written since the placeholder, minus the 4-byte
        /// placeholder itself, then seeks back to the end. Example: with _sizePos 11 and an end
        /// position of 19, size = 19 - 11 - 4 = 4.
        /// </summary>
        private void EndWriteBody(MemoryStream stream)
        {
            var endPos = (int)stream.Position;
            var size = (int)stream.Position - _sizePos - 4;

            stream.Seek(_sizePos, SeekOrigin.Begin);
            RecordHelper.WriteInt(stream, size);
            stream.Seek(endPos, SeekOrigin.Begin);
        }
        /// <summary>
        /// Reads the header written by StartWriteBody. The type byte is cast without any check, so
        /// an unknown value simply matches no case in the switch.
        /// </summary>
        private int StartReadBody(MemoryStream stream, out ReplaySaveBodyType bodyType)
        {
            bodyType = (ReplaySaveBodyType)RecordHelper.ReadByte(stream);
            var size = RecordHelper.ReadInt(stream);
            return size;
        }
        #endregion

        #region define
        /// <summary>
        /// Each value is written as a single byte and numbered by its position, so new types must
        /// be appended at the end. Reordering would change the codes that existing files already
        /// contain.
        /// </summary>
        enum ReplaySaveBodyType
        {
            DefendBuilding = 0,
            AttackSolider,
            AttackHero,
            Op,
            EpuipInfo,//装备信息
            ClanTroop,//支援军队中的士兵
            DefendAdorning,//战场防守方的装饰物
            DefendSundry,//战场防守方的杂物
            TimeScene,//战场环境未来可能要加的环境变量
        }
        #endregion
    }
}
