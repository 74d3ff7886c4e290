/*
 * Tracks one server-driven special activity and the player's VIP status through lazily created,
 * lock-guarded singletons, each filled by network messages once its Init registers OnResiveNetMsg
 * with MsgCenter.NetworkCenter. SpecialActivity stores the deadline, popup flag, claim flag and
 * description from an update message, clears availability on a remove message or a successful
 * claim, and reports claim outcomes to MsgCenter.GUICenter. VipManager copies level, points,
 * remaining time and returned crystals from a VIP info message and looks up per-level daily bonus
 * and penalty points. VipBuff reads the VIP-caused effects of three buffs from GameBuffManager.
 */
using Message;
using UnityEngine;

public class SpecialActivity
{
    private static volatile SpecialActivity _instance;
    /// <summary>
    /// Created in the static constructor, so it exists before Instance first locks on it.
    /// </summary>
    private static readonly object Lock;

    // member var

    // from network
    bool _couldClaim = false;
    /// <summary>
    /// Compared with TimerManager.GetSecondFromTodayDateTime in GetRemainSeconds, so it stays on
    /// that same seconds scale.
    /// </summary>
    long _deadLine = 0;
    bool _isAutoPopup = false;
    bool _avalible = false;
    TimerManager.Timer _timer;

    string _descString;


    private SpecialActivity()
    {
    }
    static SpecialActivity()
    {
        Lock = new object();
    }

    /// <summary>
    /// Double-checked locking: the volatile field lets the unlocked test skip the lock once the
    /// instance exists, and the second test inside the lock stops two threads from both
    /// constructing one.
    /// </summary>
    public static SpecialActivity Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new SpecialActivity();
                    }
                }
            }
            return _instance;
        }
    }
    public bool CanClaim { get { return _couldClaim; } }
    public bool AutoPopup { get { return _isAutoPopup; } }
    /// <summary>
    /// for menu ui flag to show
    /// </summary>
    public bool IsAvalible
    {
        get
        {
            return _avalible && GetRemainSeconds() > 0;
        }
    }

    /// <summary>
    /// State changes only through network messages, so nothing is filled until this has run.
    /// </summary>
    public void Init()
    {
        MsgCenter.NetworkCenter.AddListener(OnResiveNetMsg, MsgInternalDefine.Network);

    }

    /// <summary>
    /// Clears availability and the deadline but keeps the claim, popup and description values from
    /// the last update.
    /// </summary>
    public void Reset()
    {
        _avalible = false;
        _deadLine = 0;

    }
    void OnResiveNetMsg(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }

        var data = msg.msgBody as AbstractNetMessage;
        if (data == null)
        {
            return;
        }

        switch (data.Type)
        {
            case MessageType.GC_UPDATE_SPECIAL_ACTIVITY1:
                FillSpecialActivity(data as GcUpdateSpecialActivity1);
                break;
            case MessageType.GC_REMOVE_SPECIAL_ACTIVITY1:
                // Clears only availability; the deadline and the other fields stay as last
                // received.
                _avalible = false;
                break;
            case MessageType.GC_CLAIM_SPECIAL_ACTIVITY1_RESULT:
                {
                    var temp = data as GcClaimSpecialActivity1Result;

                    // A missing or failed result only reports ClaimFailed and leaves the activity
                    // available.
                    if (temp != null && temp.Succ)
                    {
                        _avalible = false;
                        MsgCenter.GUICenter.SendMsg(new MsgSpecialActivity(SpecialActivityDefine.ClaimSuccess));
                    }
                    else
                    {
                        MsgCenter.GUICenter.SendMsg(new MsgSpecialActivity(SpecialActivityDefine.ClaimFailed));
                    }
                    break;
                }
            default:
                break;
        }
    }


    void FillSpecialActivity(GcUpdateSpecialActivity1 msg)
    {
        // Overwrites every field, so the latest update replaces the whole state and makes the
        // activity available again.
        _deadLine = msg.OverTime;
        _avalible = true;
        _isAutoPopup = msg.CanPopup;
        _couldClaim = msg.CanClaim;
        _descString = msg.Description;

        DebugLog.LogWarning("recieve the special activity 1 message!!");
    }

    public string GetDescString()
    {
        return _descString;
    }

    #region tools

    /// <summary>
    /// Splits the seconds into hours, minutes and seconds and joins only the nonzero parts; e.g.
    /// 3725 gives 1 hour, 2 minutes and 5 seconds with a line break after the hours, and 60 gives
    /// the minutes part alone.
    /// </summary>
    public static string GetRemainTimeStr(long seconds)
    {
        // Zero or negative input still yields a zero-seconds label rather than an empty string.
        if (seconds <= 0)
        {
            return "0 " + Localization.instance.Get("INFO_LOGINTIME_SECONDS");
        }

        string str = string.Empty;
        long tempHour = seconds / 3600;
        seconds = seconds % 3600;
        long tempMin = seconds / 60;
        seconds = seconds % 60;
        int showNum = 0;
        if (tempHour > 0)
        {
            if (str != string.Empty) str += " ";
            str += tempHour + Localization.instance.Get("INFO_LOGINTIME_HOURS") + "\n";
            showNum = showNum + 1;
        }
        if (tempMin > 0)
        {
            if (str != string.Empty) str += " ";
            str += tempMin + Localization.instance.Get("INFO_LOGINTIME_MINUTES");
            showNum = showNum + 1;
        }
        if (seconds > 0)
        {
            if (str != string.Empty) str += " ";
            str += seconds + Localization.instance.Get("INFO_LOGINTIME_SECONDS");
        }
        return str;
    }



    /// <summary>
    /// Negative once the deadline has passed, which makes IsAvalible false.
    /// </summary>
    public long GetRemainSeconds()
    {
        return _deadLine - TimerManager.GetSecondFromTodayDateTime();
    }
    #endregion





    #region method
    /// <summary>
    /// Starts the loading animation, then sends the request; the GC_CLAIM_SPECIAL_ACTIVITY1_RESULT
    /// branch of OnResiveNetMsg handles the reply.
    /// </summary>
    public void Claim()
    {
        CgClaimSpecialActivity1 msg = new CgClaimSpecialActivity1(MapDataCollection.PlayerId);
        LoadManager.Instance.PlayLoadingAnim();
        MsgTools.Instance.SendMsgAndWaitResponse(msg);

    }


    #endregion
}

/// <summary>
/// Each property returns null when the buff is absent or when its VIP-caused effect is not a
/// GameCountLimitBuffEffect.
/// </summary>
public class VipBuff
{
    public GameCountLimitBuffEffect HeroPvpExpEnhanceBuff
    {
        get
        {
            var buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.HeroPvpExpEnhance);
            if (buff == null)
                return null;
            return buff.GetEffect(AffectReason.vip) as GameCountLimitBuffEffect;

        }

    }

    public GameCountLimitBuffEffect LuckyEnhanceBuff
    {
        get
        {
            var buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.LuckyEnhance);
            if (buff == null)
                return null;
            return buff.GetEffect(AffectReason.vip) as GameCountLimitBuffEffect;

        }

    }
    public GameCountLimitBuffEffect LootAmountEnhanceBuff
    {
        get
        {
            var buff = GameBuffManager.Instance.GetBuff(AutoGenerate.Type.BufType.LootAmountEnhance);
            if (buff == null)
                return null;
            return buff.GetEffect(AffectReason.vip) as GameCountLimitBuffEffect;

        }

    }
}

public class VipManager
{
    private static volatile VipManager _instance;
    private static readonly object Lock;

    public int vipLevel;
    public int vipPoints;
    private int _curItemType;
    private long _remainTime;
    private int _canClaimCrystal;
    private int _bonusPointsForLoginPerDay;
    private int _penaltyPointsForExpirePerDay;
    /// <summary>
    /// Holds no state of its own; each property read queries GameBuffManager again.
    /// </summary>
    private readonly VipBuff _vipBuff = new VipBuff();
    private TimerManager.Timer _timer;

    private VipManager()
    {
    }
    static VipManager()
    {
        Lock = new object();
    }

    public static VipManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new VipManager();
                    }
                }
            }

            return _instance;
        }
    }
    public void Init()
    {
        MsgCenter.NetworkCenter.AddListener(OnResiveNetMsg, MsgInternalDefine.Network);
    }

    void OnResiveNetMsg(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }

        var data = msg.msgBody as AbstractNetMessage;
        if (data == null)
        {
            return;
        }

        switch (data.Type)
        {
            case MessageType.GC_VIP_INFO:
                FillVip(data as GcVipInfo);
                break;
            default:
                break;
        }
    }

    private void FillVip(GcVipInfo msg)
    {
        _curItemType = msg.VipType;
        vipLevel = msg.Level;
        vipPoints = msg.MtPoint;
        _remainTime = msg.RemainingTime;
        // RemainingTime is divided by 1000 and truncated before the timer is built, e.g. 90500
        // becomes 90; each message replaces the previous timer.
        _timer = new TimerManager.Timer((int)(_remainTime / 1000));
        _canClaimCrystal = msg.ReturnCrystal;
        // Only a positive level is looked up in VipAffectContentData; otherwise both daily values
        // are set to 0.
        if (vipLevel > 0)
        {
            _bonusPointsForLoginPerDay = CharacterDefineData.Instance.Manager.VipAffectContentData.GetPropertyByKeyName(vipLevel).BonusPointsForLoginPerDay;
            _penaltyPointsForExpirePerDay = CharacterDefineData.Instance.Manager.VipAffectContentData.GetPropertyByKeyName(vipLevel).PenaltyPointsForExpirePerDay;
        }
        else
        {
            _bonusPointsForLoginPerDay = 0;
            _penaltyPointsForExpirePerDay = 0;
        }
    }

    public string GetRemainTimeStr()
    {
        return TimerManager.SecondFormatToString(GetRemainSeconds());
    }

    /// <summary>
    /// Returns 0 until the first VIP info message creates the timer.
    /// </summary>
    public long GetRemainSeconds()
    {
        if (_timer != null)
        {
            return _timer.RealTimeLeft;
        }

        return 0;
    }

    public bool CanClaimBonus()
    {
        // True when the last VIP info message reported a positive crystal amount.
        return _canClaimCrystal > 0;

    }


    public bool HasClaimedBonus()
    {
        return false;
    }

    #region getData
    public System.Collections.Generic.List<AutoGenerate.Data.VipAffectContent> GetAllVipAffectContent()
    {
        return CharacterDefineData.Instance.Manager.VipAffectContentData.VipAffectContentList;
    }

    public VipBuff VipBuff { get { return _vipBuff; } }

    #endregion


    #region extracter

    public AutoGenerate.Data.VipItem GetCurVipItem()
    {
        return CharacterDefineData.Instance.Manager.VipItemData.GetPropertyByKeyName(_curItemType);
    }

    /// <summary>
    /// Gets the penalize points for expire per day.
    /// </summary>
    /// <returns>The penalize points for expire per day.</returns>
    public int GetPenaltyPointsForExpirePerDay()
    {
        // Returned negated, e.g. a stored penalty of 5 comes back as -5.
        return -_penaltyPointsForExpirePerDay;
    }

    public int GetBonusPointsForLoginPerDay()
    {
        return _bonusPointsForLoginPerDay;
    }

    /// <summary>
    /// Linear scan that returns the first entry with a matching Level, or null if none matches.
    /// </summary>
    public AutoGenerate.Data.VipAffectContent GetVipAffectContentByLevel(int lv)
    {
        foreach (var t in CharacterDefineData.Instance.Manager.VipAffectContentData.VipAffectContentList)
        {
            if (t.Level != lv)
                continue;
            return t;
        }
        return null;
    }

    /// <summary>
    /// A negative argument means the current vipLevel; levels at or above MaxLevel are clamped to
    /// MaxLevel - 1, so with MaxLevel 10 both 9 and 10 look up level 10. Returns -1 when the next
    /// level has no row.
    /// </summary>
    public int GetNextVipPoints(int currLevel = -1)
    {
        if (currLevel < 0)
        {
            currLevel = vipLevel;
        }

        if (currLevel >= MaxLevel)
        {
            currLevel = MaxLevel - 1;
        }
        var temp = CharacterDefineData.Instance.Manager.VipAffectContentData.GetPropertyByKeyName(currLevel + 1);
        if (temp != null)
        {
            return temp.Points;
        }
        return -1;
    }


    /// <summary>
    /// Taken from the last list entry, so the list must be non-empty and must end with its highest
    /// level; an empty list gives index -1 and throws.
    /// </summary>
    public int MaxLevel
    {
        get
        {
            var count =
                CharacterDefineData.Instance.Manager.VipAffectContentData.VipAffectContentList.Count;
            return
                CharacterDefineData.Instance.Manager.VipAffectContentData.VipAffectContentList[count - 1].Level;
        }
    }

    #endregion

}
