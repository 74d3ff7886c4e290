/*
 * Tracks whether the local player counts as active, idle, or under attack, and reacts to each. A
 * lazily created singleton holds the state, while the timestamps of the last player input and the
 * last heartbeat are static. A static enable flag gates all recording and heartbeat sending.
 * Update turns more than 300 s of inactivity into a message box and moves to WatiForConfirmBox, so
 * the box opens only once. The box callbacks reset the state to Alive and send the player home.
 * OnPlayerOperation saves the level and sends a heartbeat once 160 s have passed since the last
 * heartbeat was recorded.
 */
using UnityEngine;

public class PlayerNetStateManager
{
    //class  level values
    private bool isLoginInSuccess;
    /// <summary>
    /// Created on first getInstance call; ResetNetStateManager replaces it, which also resets the
    /// login flag.
    /// </summary>
    private static PlayerNetStateManager instance;
    public static long LastGameOperationiTime;
    public static long LastSendingMsgTimeForHeartbeat;
	private static bool netStateCheckEnable = false;
    private PlayerNetState state = PlayerNetState.Alive;

    private bool _ForbidNextLongTimeNoOperationCheck = false;
    /// <summary>
    /// Absolute millisecond time at which the current attack ends, set by OnBeAttacked.
    /// </summary>
    long TimeToAttackEnd;
    public delegate void DelegateQueryNewVersionURL(bool success, string url);

    public enum PlayerNetState
    {
        Alive = 1,
        Inactive = 2,
        Quite = 3,
        BeAttacking = 4,
        WatiForConfirmBox = 5,
    }

    #region Interface

    public PlayerNetStateManager()
    {

    }
    public bool IsLoginInSuccess
    {
        get
        {
            return isLoginInSuccess;
        }
        set
        {
            isLoginInSuccess = value;
        }
    }

    public static PlayerNetStateManager getInstance()
    {
        if (instance == null)
        {
            instance = new PlayerNetStateManager();
        }
        return instance;
    }
    /// <summary>
    /// Also disables checks, so nothing is recorded again until SetNetStateCheckEnable(true) is
    /// called.
    /// </summary>
    public static void ResetNetStateManager()
    {
        instance = new PlayerNetStateManager();
        LastSendingMsgTimeForHeartbeat = 0;
        LastGameOperationiTime = 0;
        netStateCheckEnable = false;
    }

	public static void SetNetStateCheckEnable(bool enalbe)
	{
		netStateCheckEnable = enalbe;
	}

    public static void RecordTime()
    {
        if (netStateCheckEnable == false)
	        return;
        
        LastGameOperationiTime = TimerManager.GetMillisecondFromNow();
    }

    public static void RecordToServerHeartBeatTime()
    {
        if (netStateCheckEnable == false)
	        return;
        
        LastSendingMsgTimeForHeartbeat = TimerManager.GetMillisecondFromNow();
    }

    /// <summary>
    /// Reads the singleton's state, not the state of whichever instance calls it.
    /// </summary>
    public static bool IsInactiveState()
    {
        return instance.state == PlayerNetState.Inactive;
    }

    public static bool OnPlayerOperation()
    {
        if (netStateCheckEnable == false)
	        return true;


        // Zero means no heartbeat has been recorded yet, so this branch never fires before the
        // first RecordToServerHeartBeatTime.
        if (LastSendingMsgTimeForHeartbeat != 0 && TimerManager.GetMillisecondFromNow() - LastSendingMsgTimeForHeartbeat > 160 * 1000)
        {
            // This is the only path that returns false: a stale heartbeat with no valid player id.
            if (MapDataCollection.PlayerId <= 0)
            {
                Debug.LogWarning("Faild PlayerId.");
                return false;

            }
            if (Level.Instance)
            {
                // Skipped only while in Attack mode with PvP on; in every other mode the level is
                // saved first and then the heartbeat is sent.
                if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack || !LevelStageConfig.Pvp)
                {
                    Level.Instance.LevelSave2Server();
                    Message.CgHeartbeat msg = new Message.CgHeartbeat();
                    msg.PlayerId = MapDataCollection.PlayerId;
                    NetMessageCenter.Instance.SendMessageImmediately(msg);
                }
            }
        }
        return true;
    }

    public void ForbidNextLongTimeNoOperationCheck()
    {
        _ForbidNextLongTimeNoOperationCheck = true;
    }

	/// <summary>
	/// 发送
	/// </summary>
	public static void ForceRefreshByHeartbeat()
	{
		if (netStateCheckEnable == false)
	        return;

		// Both timestamps are refreshed after sending, so the idle and 160 s heartbeat windows
		// restart from now.
		Message.CgHeartbeat msg = new Message.CgHeartbeat(MapDataCollection.PlayerId);
		NetMessageCenter.Instance.SendMessageImmediately (msg);
		Debug.LogWarning ("force beat:" + msg);
		RecordTime ();
		RecordToServerHeartBeatTime ();
	}

    public bool IsBeAttacking()
    {
        return state == PlayerNetState.BeAttacking;
    }

    public bool IsInactive()
    {
        return state == PlayerNetState.Inactive;
    }

    public void ResetNetState()
    {
        LastGameOperationiTime = TimerManager.GetMillisecondFromNow();
        state = PlayerNetState.Alive;
    }

    /// <summary>
    /// Server-Client Message
    /// </summary>
    /// <param name="differToEndSecond"></param>
    public void OnBeAttacked(long differToEndSecond)
    {
        // Converts the seconds to an absolute time in milliseconds; for example, 30 gives now plus
        // 30000.
        TimeToAttackEnd = differToEndSecond * 1000 + TimerManager.GetMillisecondFromNow();
        state = PlayerNetState.BeAttacking;
        // The text shows the negated value, so passing -45 shows 45.
        MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_MESSAGE_BE_ATTACKED_TITLE"), UtilityEx.TranTextBySymbol(Localization.instance.Get("HINT_SERVER_MESSAGE_BE_ATTACKED_CONTENT"), "&n&", (-differToEndSecond) + ""),
            Localization.instance.Get("REMINDER_OK"), string.Empty, getInstance().BeAttackBtnCallBack, 1, MessageBoxManager.MessageBoxType.OkCancel);
    }

    #endregion
    /// <summary>
    /// 返回true--表示处于活跃状态
    /// </summary>
    /// <returns></returns>
    public bool CheckAlive()
    {
        // Reports not alive once 300000 ms have passed since the last input, even if Update has
        // not yet switched the state to Inactive.
        if (state == PlayerNetState.Alive && TimerManager.GetPassedTimeByMillisecondSafe(LastGameOperationiTime) > 300 * 1000) //5分钟
        {
            return false; ;
        }
        return state == PlayerNetState.Alive;
    }
    public void Update()
    {
        // Nothing is tracked until a player id is set.
        if (MapDataCollection.PlayerId == 0)
            return;

		// Starts the idle clock on the first update after login, so an unset time never counts as
		// 300 s of inactivity.
		if(LastGameOperationiTime == 0)
		{
			LastGameOperationiTime = TimerManager.GetMillisecondFromNow();
		}

		if (state == PlayerNetState.Alive && TimerManager.GetPassedTimeByMillisecondSafe(LastGameOperationiTime) > 300 * 1000 && 
			Store.IsWaitingBuyResultFromApple == false) //5分钟
        {
            state = PlayerNetState.Inactive;
        }

        if (IsInactiveState())
        {
            //超过5分钟，设置为shuDown 状态
            EventManage.Instance.SaveBuildingCginfo();
            MsgCenter.GUICenter.SendMsg(new MsgUnit(MsgUnitDefine.onPlayerLongTimeNoOperation));

            if (getInstance()._ForbidNextLongTimeNoOperationCheck)
            {
                getInstance()._ForbidNextLongTimeNoOperationCheck = false;
            }

            Level.Instance.StopAiUpdate = true;
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("UPGRADE_NOTE"), Localization.instance.Get("INFO_AFK"),
                Localization.instance.Get("I_KNOW"), string.Empty, instance.ShrtDownCallBack, 0, MessageBoxManager.MessageBoxType.OkCancel);
            // Leaving Inactive here keeps later Update calls from opening the box again until a
            // callback calls ResetNetState.
            instance.state = PlayerNetState.WatiForConfirmBox;
        }
    }

    public void ShrtDownCallBack(int num)
    {
        if (this == null)
        {
            return;
        }
        MessageBoxManager.Instance.ClearEvent();
        LastGameOperationiTime = TimerManager.GetMillisecondFromNow();
        ResetNetState();
        // Restarts the idle clock and sets the state back to Alive before returning home, so the
        // next Update does not time out at once.
        Level.OnBackHome(true);
    }

    public void BeAttackBtnCallBack(int num)
    {
        if (this == null)
        {
            return;
        }
        LastGameOperationiTime = TimerManager.GetMillisecondFromNow();
        MessageBoxManager.Instance.ClearEvent();
        //it means notAttacking
        ResetNetState();
        Level.OnBackHome(true);
    }

    void OnQueryNewVersionURL(bool success, string url)
    {
        // Opens the URL and quits only when the query succeeds with a non-empty URL; otherwise the
        // player is sent home as if the attack box had been confirmed.
        if (success && !string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
            Application.Quit();
        }
        else
        {
            BeAttackBtnCallBack(0);
        }
    }

    public void JumpToNewVersionDownloadPage(int num)
    {
        // The button index num is not used; the result arrives through OnQueryNewVersionURL.
        NoticeDataManager.Instance.GetDownloadUrlByPlatform(PlatformManager.CurrentPlatform, OnQueryNewVersionURL);
    }
}
