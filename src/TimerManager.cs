/*
 * Provides server-synchronised time, countdowns and localized duration strings. Setting
 * LoginTimeFromServer stores the millisecond and second differences between the server clock and
 * local UTC. Every current-time helper adds those differences to DateTime.UtcNow measured from the
 * Unix epoch. Timer takes its end times from those helpers or from Unity's Time.time. The
 * singleton MonoBehaviour is created lazily and kept across scene loads, while the formatting
 * methods only read Localization strings.
 */
using System;
using UnityEngine;

/// <summary>
/// 时间管理类
/// Note:从1970开始的有符号整数为2147483647秒 == 67.87年
/// </summary>
public class TimerManager : MonoBehaviour
{
    public const int HourInSeconds = 3600;
    public const int DayInSeconds = 86400;
    /// <summary>
    /// Countdown that stores two end seconds, one server-based and one based on Time.time, and
    /// reads whichever one SetTimer selected. The constructor always selects server time.
    /// </summary>
    public class Timer
    {
        private long _endTimeServerInSecond;
        private long _endTimeSinceUnityStart;
        private bool _useUnityTime;

        public Timer(int timeLeft)
        {
            SetTimer(timeLeft);
        }
        /// <summary>
        /// Whole seconds remaining, clamped at 0. Example: SetTimer(60) at adjusted second 1000
        /// ends at 1060; a read at 1030 returns 30, and a read at 1075 returns 0.
        /// </summary>
        public long RealTimeLeft
        {
            get
            {
                if (_useUnityTime)
                {
                    var left = _endTimeSinceUnityStart - Mathf.FloorToInt(Time.time);
                    return left < 0 ? 0 : left;
                }

                var left2 = _endTimeServerInSecond - TimerManager.GetSecondFromTodayDateTime();
                return left2 < 0 ? 0 : left2;
            }
        }
        public void SetTimer(int timeLeft, bool useUnityTime = false)
        {
            _useUnityTime = useUnityTime;
            _endTimeServerInSecond = TimerManager.GetSecondFromTodayDateTime() + timeLeft;
            // Both end times are recorded on every call, but only the flag decides which one is
            // read. Time.time is scaled game time, so that mode follows Time.timeScale.
            _endTimeSinceUnityStart = Mathf.FloorToInt(Time.time) + timeLeft;
        }
    }

    #region 数据成员区
    private const int _startYear = 1970;
    /// <summary>
    /// 和服务器的差（service = local + diff）
    /// </summary>
    public static long DiffSecondWithServer;

    /// <summary>
    /// Milliseconds to add to local UTC time to get server time; the LoginTimeFromServer setter
    /// assigns it.
    /// </summary>
    public static long DiffMillisecondWithServer;
    #endregion

    #region 属性访问区
    private static long _loginTimeFromServer = 0;
    public static long LoginTimeFromServer
    {
        get { return _loginTimeFromServer; }
        // The value is server milliseconds since the Unix epoch. The seconds difference uses
        // integer division, which truncates toward zero: 2500 ms gives 2 s and -2500 ms gives -2
        // s, so the two differences can disagree by up to a second.
        set
        {
            _loginTimeFromServer = value;
            //计算服务器与本地时间的差
            var ts = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0));
            long timeLocalNow = (long)Math.Floor(ts.TotalMilliseconds);

            DiffMillisecondWithServer = _loginTimeFromServer - timeLocalNow;
            DiffSecondWithServer = DiffMillisecondWithServer / 1000;
            NetMessageCenter.Instance.RecordCurrentSeverTime();
        }
    }
    #endregion

    /// <summary>
    /// 获取当前时间（秒）
    /// 根据本地时间和服务器时间的误差计算
    /// </summary>
    public static long GetSecondFromTodayDateTime()
    {
        var ts = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0));
        // Adds the whole-second difference before flooring, so the result is server Unix seconds
        // at one-second precision.
        var time = (long)Math.Floor(ts.TotalSeconds + DiffSecondWithServer);
        return time;
    }

    /// <summary>
    /// 获取当前时间（毫秒）
    /// </summary>
    public static long GetMillisecondFromNow()
    {
        var ts = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0));
        var time = (long)Math.Floor(ts.TotalMilliseconds + DiffMillisecondWithServer);
        return time;
    }

    /// <summary>
    /// 获取同步服务器误差之后的DateTime
    /// </summary>
    public static DateTime GetDateTimeAdjustWithServer()
    {
        // The result has DateTimeKind.Unspecified but holds server UTC time.
        var ms = GetMillisecondFromNow();
        var dt = new DateTime(1970, 1, 1, 0, 0, 0);
        dt = dt.AddMilliseconds(ms);
        return dt;
    }

    /// <summary>
    /// 获取从固定时间流逝的时间（秒）
    /// </summary>
    public static long GetSecondFromDateTime(DateTime d)
    {
        // d is measured against the Unix epoch without converting its Kind or time zone, so a
        // local DateTime yields seconds of local wall-clock time.
        return (long)Math.Floor(d.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
    }

    /// <summary>
    /// 获取已流逝的时间（毫秒）
    /// 如果已流逝时间为负（小于0），被认为服务器网络连接中断，将会强制清空现有数据并返回到主场景
    /// </summary>
    public static long GetPassedTimeByMillisecondSafe(long lastTime)
    {
        // A negative difference means lastTime lies after the server-adjusted present. The data is
        // then marked not prepared, message box events are cleared and the game returns home, yet
        // the negative value is still returned.
        var tNow = GetMillisecondFromNow();
        var timeLeft = tNow - lastTime;
        if (timeLeft < 0)
        {
            RecordManager.Instance().SetDataNotPrepare();
            MessageBoxManager.Instance.ClearEvent();
            Level.OnBackHome(true);
        }
        return timeLeft;
    }

    #region Instance 实现

    // 程序启动时构造
    private static TimerManager instance;

    /// <summary>
    /// Lazily creates a GameObject carrying the component. AddComponent runs OnEnable, which
    /// registers the new component through SetInstance before this assignment happens.
    /// </summary>
    public static TimerManager Instance
    {
        get
        {
            if (instance == null)
            {
                var go = new GameObject("__TimerManager");
                instance = go.AddComponent<TimerManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 设置instance，并且判断是否要关掉自己
    /// </summary>
    /// <returns>成功返回true，如果该instance已存在返回false</returns>
    private static bool SetInstance(TimerManager inst)
    {
        //不为null且和该脚本本身不为同一个对象
        if (instance != null && instance != inst)
        {
            return false;
        }
        instance = inst;
        return true;
    }

    /// <summary>
    /// 唤醒时将本对象设置为instance
    /// </summary>
    private void OnEnable()
    {
        // If another instance is already registered, this component removes only itself with
        // DestroyImmediate; its GameObject stays.
        if (false == SetInstance(this))
        {
            DestroyImmediate(this);
            return;
        }
        // Keeps the registered object alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Reading Instance forces the singleton to exist.
    /// </summary>
    public static void Init()
    {
        if (Instance == null)
        {
            DebugLog.Log("WTF!");
        }
    }

    #endregion

    /// <summary>
    /// 取得时间描述
    /// </summary>
    public static string GetTimePassedDesc(long seconds)
    {
        // Reports only the largest whole unit, each computed from the full second count. Example:
        // 7300 gives hours 2, shown with the hours text and the ago text. Under 60 seconds it
        // returns the just-now text without the ago suffix.
        var desc = string.Empty;

        var minutes = seconds / 60;
        var hours = seconds / 3600;
        var days = seconds / 86400;
        if (days > 0)
        {
            desc = days + " " + Localization.instance.Get("INFO_LOGINTIME_DAYS");
        }
        else if (hours > 0)
        {
            desc = hours + " " + Localization.instance.Get("INFO_LOGINTIME_HOURS");
        }
        else if (minutes > 0)
        {
            desc = minutes + " " + Localization.instance.Get("INFO_LOGINTIME_MINUTES");
        }
        else
        {
            desc = Localization.instance.Get("INFO_LOGINTIME_JUSTNOW");
            return desc;
        }

        return desc + Localization.instance.Get("MESSAGE_TIME_AGO");
    }

    /// <summary>
    /// 取得剩余时间的描述
    /// </summary>
    public static string GetTimeLeftBySecond(long seconds, int totalDescCount = 2)
    {
        // Appends nonzero units from days down to seconds, at most totalDescCount of them, with no
        // separators; zero units are skipped and not counted. Example: 3601 with the default count
        // gives 1 hour followed by 1 second, and 0 gives an empty string.
        var ts = TimeSpan.FromSeconds(seconds);
        string desc = string.Empty;
        if (ts.Days > 0 && totalDescCount > 0)
        {
            desc += ts.Days + Localization.instance.Get("INFO_LOGINTIME_DAYS");
            totalDescCount--;
        }

        if (ts.Hours > 0 && totalDescCount > 0)
        {
            desc += ts.Hours + Localization.instance.Get("INFO_LOGINTIME_HOURS");
            totalDescCount--;
        }

        if (ts.Minutes > 0 && totalDescCount > 0)
        {
            desc += ts.Minutes + Localization.instance.Get("INFO_LOGINTIME_MINUTES");
            totalDescCount--;
        }

        if (ts.Seconds > 0 && totalDescCount > 0)
        {
            desc += ts.Seconds + Localization.instance.Get("INFO_LOGINTIME_SECONDS");
            totalDescCount--;
        }

        return desc;
    }

    /// <summary>
    /// 秒转换成字符串 
    /// xx天xx小时xx分xx秒(>=1)
    /// xx小时xx分xx秒(<1天)
    /// xx分xx秒(<1小时)
    /// xx秒(<1分钟)
    /// displayLength 表示最多显示的单位数量
    /// showZeroTail 最小单位是秒的时候也可显示零头
    /// </summary>
    public static string SecondFormatToString(long second, int displayLength = 2, bool showZeroTail = false)
    {
        // A displayLength below 1 is treated as 1, and input of 0 or less returns the zero-seconds
        // text before any splitting.
        int displayLength_ = Mathf.Max(1, displayLength);
        if (second <= 0)
        {
            return "0 " + Localization.instance.Get("INFO_LOGINTIME_SECONDS");
        }

        string str = string.Empty;
        // Splits the total into days, hours, minutes and seconds through remainders. Example:
        // 90061 gives 1, 1, 1 and 1, and with displayLength 2 the result shows days then hours.
        long day = second / DayInSeconds;
        second %= DayInSeconds;
        long hour = second / HourInSeconds;
        second %= HourInSeconds;
        long minute = second / 60;
        second %= 60;

        // Counts the units added so far. Zero units are skipped and do not count, so 3601 with
        // displayLength 2 shows hours then seconds.
        int n = 0;
        if (day > 0)
        {
            if (displayLength_ == 1)
            {
                // With a single unit the value is rounded up when a remainder is left. For example,
                // 90 s gives "2" minutes, and 60 s gives 1.
                return (hour > 0 || minute > 0 || second > 0 ? day + 1 : day) + Localization.instance.Get("INFO_LOGINTIME_DAYS");
            }
            str += day + Localization.instance.Get("INFO_LOGINTIME_DAYS");
            n++;
            if (n >= displayLength_)
            {
                return str;
            }
        }

        if (hour > 0)
        {
            if (displayLength_ == 1)
            {
                return (minute > 0 || second > 0 ? hour + 1 : hour) + Localization.instance.Get("INFO_LOGINTIME_HOURS");
            }
            if (str != string.Empty)
            {
                str += " ";
            }
            str += hour + Localization.instance.Get("INFO_LOGINTIME_HOURS");
            n++;
            if (n >= displayLength_)
            {
                return str;
            }
        }

        if (minute > 0)
        {
            if (displayLength_ == 1)
            {
                return (second > 0 ? minute + 1 : minute) + Localization.instance.Get("INFO_LOGINTIME_MINUTES");
            }
            if (str != string.Empty)
            {
                str += " ";
            }
            str += minute + Localization.instance.Get("INFO_LOGINTIME_MINUTES");
            n++;
            if (n >= displayLength_)
            {
                return str;
            }
        }

        if (second > 0)
        {
            if (displayLength_ == 1)
            {
                return second + Localization.instance.Get("INFO_LOGINTIME_SECONDS");
            }
            if (str != string.Empty)
            {
                str += " ";
            }
            str += second + Localization.instance.Get("INFO_LOGINTIME_SECONDS");
        }
        else
        {
            // The 00 tail is added only when seconds are 0 and the unit limit was not reached
            // first. Example: 120 s with showZeroTail gives 2 minutes followed by 00 seconds.
            if (showZeroTail)
            {
                str = str + "00" + Localization.instance.Get("INFO_LOGINTIME_SECONDS");
            }
        }

        return str;
    }
}
