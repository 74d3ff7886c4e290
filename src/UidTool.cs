/*
 * Tracks the highest uid used for each of two kinds of placed object and hands out the next one.
 * The counters are static fields of UIDInfo, so both UIDInfo instances held by the singleton share
 * them and differ only in which counter they touch. SetUid loads the server maxima, UseBuildingUid
 * raises a counter and RemoveBuildingUid lowers it. The Uid record saves and restores all three
 * counters.
 */
using System.IO;

/// <summary>
/// Hands out the uids of new adornings and sundries: one above the largest the server reported or
/// this client used. Kept in the local Uid record.
/// </summary>
public class UidTool : IRecordData
{
    public enum UIDType
    {
        adorning,
        sundry,
    }

    public class UIDInfo
    {
        //服务器下发的最大uid
        public static int buildUid;
        public static int sundryUid;
        public static int adorningUid;

        /// <summary>
        /// Picks the counter the instance methods read and write; any value but adorning means the
        /// sundry counter.
        /// </summary>
        private readonly UIDType _type;

        public UIDInfo(UIDType type)
        {
            _type = type;
        }

        public static void SetUid(int buildingMaxUid, int sundryMaxUid, int adorningMaxUid)
        {
            buildUid = buildingMaxUid;
            sundryUid = sundryMaxUid;
            adorningUid = adorningMaxUid;
        }

        public int curadorningUidUid
        {
            // The next uid is only computed here, not reserved: with adorningUid 40 this gives 41
            // until UseBuildingUid(41) lifts the counter.
            get { return adorningUid + 1; }
        }

        public int cursundryUidUid
        {
            get { return sundryUid + 1; }
        }

        public void UseBuildingUid(int uid)
        {
            if (_type == UIDType.adorning)
            {
                // Only raises the counter, so marking a lower uid leaves the next uid unchanged.
                if (uid > adorningUid)
                {
                    adorningUid = uid;
                }
            }
            else if (uid > sundryUid)
            {
                sundryUid = uid;
            }
        }

        /// <summary>
        /// Only the newest uid can be given back, so a uid is never handed out twice.
        /// </summary>
        public void RemoveBuildingUid(int uid)
        {
            if (_type == UIDType.adorning)
            {
                // Example: with the counter at 41, removing 41 gives 40, while removing 39 changes
                // nothing.
                if (uid == adorningUid)
                {
                    adorningUid--;
                }
            }
            else if (uid == sundryUid)
            {
                sundryUid--;
            }
        }
    }

    private static UidTool _instance;

    public static UidTool Instance
    {
        get { return _instance ?? (_instance = new UidTool()); }
    }

    private readonly UIDInfo _adorningInfo = new UIDInfo(UIDType.adorning);
    private readonly UIDInfo _sundryInfo = new UIDInfo(UIDType.sundry);

    private UidTool() { }

    public UIDInfo GetUIDInfo(UIDType type)
    {
        return type == UIDType.adorning ? _adorningInfo : _sundryInfo;
    }

    #region IRecordData
    public RecordDataType GetRecordDataType()
    {
        return RecordDataType.Uid;
    }

    public short GetRecordVersion()
    {
        return 1;
    }

    public string GetDataSubfix()
    {
        return "";
    }

    public void WriteToStream(MemoryStream stream)
    {
        // ReadFromStream reads the three ints back in this same order: build, sundry, adorning.
        RecordHelper.WriteInt(stream, UIDInfo.buildUid);
        RecordHelper.WriteInt(stream, UIDInfo.sundryUid);
        RecordHelper.WriteInt(stream, UIDInfo.adorningUid);
    }

    public void ReadFromStream(MemoryStream stream)
    {
        UIDInfo.buildUid = RecordHelper.ReadInt(stream);
        UIDInfo.sundryUid = RecordHelper.ReadInt(stream);
        UIDInfo.adorningUid = RecordHelper.ReadInt(stream);
    }
    #endregion
}
