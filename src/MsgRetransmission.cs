/*
 * Routes each incoming server message to its handler by its short type code. Every message is
 * first logged and passed to MsgTools.ChechWaitResponse, then a switch casts it to the class that
 * the code implies and updates shared static state (MapDataCollection, LoginHelper, TimerManager),
 * hands it to RecordManager, or opens message boxes. A login result goes one of two ways: normally
 * it checks the error code and stores account data; when LoginHelper.IsFakeBuilding is set it
 * uploads the current map and then offers to quit. Types with no case go to the mailbox if they
 * fall between 301 and 399, and otherwise to the network message center.
 */
using Message;

public class MsgRetransmission
{
    public MsgRetransmission()
    {
    }

    /// <summary>
    /// The caller must pair type with the matching message class. Cases 102, 124 and 126 use direct
    /// casts, so a mismatched object throws InvalidCastException, while cases 160 and 414 use "as"
    /// and do nothing when the object has the wrong class.
    /// </summary>
    public void SendMsg(short type, IInGameMessage msg)
    {
        if (NetMessageCenter.EnableLog)
        {
            UnityEngine.Debug.Log("on msg " + type);
        }
        // This runs for every type before the switch, so the wait-for-response tracking sees the
        // message even if a handler below throws.
        MsgTools.Instance.ChechWaitResponse(type, msg);
        switch (type)
        {
            case 102:
                NativeBridges.LogEvent(UserLogEventDefine.LOGIN);
                GcLoginResult gcLoginResult = (GcLoginResult)msg;
                // PlayerId and SessionId are stored before the result is checked, so they are set
                // even when the login fails.
                MapDataCollection.PlayerId = gcLoginResult.PlayerId;
                MapDataCollection.SessionId = gcLoginResult.SessionId;
                UnityEngine.Debug.Log("PlayerId:" + gcLoginResult.PlayerId);
                if (!LoginHelper.IsFakeBuilding)
                {
                    PlayerNetStateManager.getInstance().IsLoginInSuccess = gcLoginResult.Result;
                    int errorCode = gcLoginResult.ErrorCode;
                    // Only error codes 0 and 2 count as success, and code 2 also takes the
                    // new-player branch below. For example, code 2 saves the account data and then
                    // calls SetIsNewPlayerData, while code 1 goes to the failure switch.
                    bool isSuccess = errorCode == 2 || errorCode == 0;
                    if (isSuccess)
                    {
                        // The binding flags and platform list are copied first and then persisted
                        // by SaveAccountData. AccountName is replaced only when the passport
                        // binding flag is true, so an unbound login keeps the stored name.
                        LoginHelper.UserLoginData.BindToBraleriaAccount = gcLoginResult.IsBindEvlevexPassport;
                        LoginHelper.UserLoginData.SetBindedPlatforms(gcLoginResult.PlatformTypeArray);
                        if (gcLoginResult.IsBindEvlevexPassport)
                        {
                            LoginHelper.UserLoginData.AccountName = gcLoginResult.EvlevexPassport;
                        }
                        LoginHelper.UserLoginData.SaveAccountData();
                        MapDataCollection.LastOnLineTime = gcLoginResult.LastOpTime;
                        TimerManager.LoginTimeFromServer = gcLoginResult.ServerCurTime;
                        if (errorCode == 2)
                        {
                            RecordManager.SetIsNewPlayerData();
                            UnityEngine.Debug.LogWarning("------------------------------------New player, will create blank map in clint");
                            // For a new player, the tutorial debug flags are forced on unless the
                            // config allows skipping the tutorial when events are off.
                            if (!ConfigManager.Instance.CanSkipTutorialIfEventIsOff)
                            {
                                ConfigManager.Instance.DebugGameEventHelp = true;
                                ConfigManager.Instance.DebugEvent = true;
                            }
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogWarning("login failed, errorcode: " + errorCode);
                        // The raw code is cast to the enum. A value with no case below shows no
                        // message box and only gets the warning log above.
                        GcLoginResultEnum ecode = (GcLoginResultEnum)errorCode;
                        switch (ecode)
                        {
                            case GcLoginResultEnum.WrongVersion:
                                // Pressing the button runs JumpToNewVersionDownloadPage. Most
                                // other failures use BeAttackBtnCallBack instead.
                                MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_WRONG_VERSION_TITLE"), Localization.instance.Get("HINT_SERVER_WRONG_VERSION_CONTENT"), Localization.instance.Get("REMINDER_OK"), string.Empty, new ItemButton.OnButtonIdxPressedDelegate(PlayerNetStateManager.getInstance().JumpToNewVersionDownloadPage), 1, MessageBoxManager.MessageBoxType.OkCancel);
                                break;
                            case GcLoginResultEnum.AlreadyLogin:
                                MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("UPGRADE_NOTE"), Localization.instance.Get("HINT_SERVER_ALREADY_LOG_IN"), Localization.instance.Get("REMINDER_OK"), string.Empty, new ItemButton.OnButtonIdxPressedDelegate(PlayerNetStateManager.getInstance().BeAttackBtnCallBack), 1, MessageBoxManager.MessageBoxType.OkCancel);
                                break;
                            case GcLoginResultEnum.GmLocked:
                                // A locked player gets no callback and the box type that cannot be
                                // closed.
                                MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("UPGRADE_NOTE"), Localization.instance.Get("HINT_PLAYER_BE_LOCKED"), Localization.instance.Get("REMINDER_OK"), string.Empty, null, 1, MessageBoxManager.MessageBoxType.OkCancleCantClose);
                                break;
                            case GcLoginResultEnum.ErrorDetail:
                                // Here the body text comes from the server's ErrorDetail string
                                // rather than from a localization key.
                                MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("UPGRADE_NOTE"), gcLoginResult.ErrorDetail, Localization.instance.Get("REMINDER_OK"), string.Empty, new ItemButton.OnButtonIdxPressedDelegate(PlayerNetStateManager.getInstance().BeAttackBtnCallBack), 1, MessageBoxManager.MessageBoxType.OkCancel);
                                break;
                            case GcLoginResultEnum.PgidNotFound:
                            case GcLoginResultEnum.PlatformError:
                                MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("UPGRADE_NOTE"), Localization.instance.Get("PLATFORM_BINDED_ACCOUNT_PLATFORM_NOT_DEFINE"), Localization.instance.Get("REMINDER_OK"), string.Empty, new ItemButton.OnButtonIdxPressedDelegate(PlayerNetStateManager.getInstance().BeAttackBtnCallBack), 1, MessageBoxManager.MessageBoxType.OkCancel);
                                break;
                        }
                    }
                }
                else
                {
                    // In fake-building mode the local map is turned into a CgAllInfo and sent
                    // immediately, in place of the normal login handling. Then the loading
                    // animation stops, and a fixed-text box is shown whose button calls OnShutDown
                    // to quit.
                    CgAllInfo cgAllInfo = RecordManager.Instance().CurrentMapData.ToNetMessage();
                    NetMessageCenter.Instance.SendMessageImmediately(cgAllInfo);
                    UnityEngine.Debug.Log("send data to server, playerId:" + gcLoginResult.PlayerId);
                    LoadManager.Instance.StopLoadingAnim();
                    MessageBoxManager.Instance.OpenMessageBoxOkCancel("新数据已经上传！", "大侠请重新开始。", "OK", string.Empty, new ItemButton.OnButtonIdxPressedDelegate(this.OnShutDown), 1, MessageBoxManager.MessageBoxType.OkCancel);
                }
                break;
            case 104:
                // The message is passed on without a cast, so RecordManager must accept whatever
                // object arrives under this type.
                RecordManager.Instance().OnReceiveWholeMapMessage(msg);
                break;
            case 124:
                GcPlayerBeAttacked gcPlayerBeAttacked = (GcPlayerBeAttacked)msg;
                long serverTime = gcPlayerBeAttacked.BattleTime;
                PlayerNetStateManager.getInstance().OnBeAttacked(serverTime);
                break;
            case 126:
                {
                    // The steps on a kick-out run in order: mark the record data as not prepared,
                    // drop pending message-box events, restart the network, and only then return
                    // to the home level.
                    GcKickOut gcKickOut = (GcKickOut)msg;
                    RecordManager.Instance().SetDataNotPrepare();
                    MessageBoxManager.Instance.ClearEvent();
                    NetMessageCenter.Instance.CleanAndRestartNetwork();
                    Level.OnBackHome(true);
                }
                break;
            case 128:
                RecordManager.Instance().OnReceiveHeroInfo(msg);
                break;
            case 130:
                RecordManager.Instance().OnReceiveResourceInfo(msg);
                break;
            case 244:
                RecordManager.Instance().OnReceiveChallengeCount(msg);
                break;
            case 129:
                RecordManager.Instance().OnReceiveTroopInfo(msg);
                break;
            case 160:
                // The shield times are updated only when the object really is a GcShiledUpdate.
                // Anything else is ignored.
                GcShiledUpdate gcShiledUpdate = msg as GcShiledUpdate;
                if (gcShiledUpdate != null)
                {
                    MapDataCollection.UpdateShieldTime(gcShiledUpdate.ShieldBuyCdLeftTime, gcShiledUpdate.ShieldLeftTime);
                }
                break;
            case 414:
                GcChargeCount gcChargeCount = msg as GcChargeCount;
                if (gcChargeCount != null)
                {
                    // The count is stored before the UI event is sent, so listeners that read
                    // PlayerBuyGemCount see the new value.
                    MapDataCollection.PlayerBuyGemCount = gcChargeCount.Count;
                    MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onBuyIapCountChanges));
                }
                break;
            default:
                if (NetMessageCenter.EnableLog)
                {
                    UnityEngine.Debug.Log("Resive msg " + type);
                }
                if (type == 121)
                {
                    GcSimpleMessage simpleMsg = msg as GcSimpleMessage;

                    // The id range 301–399 is exclusive at both ends. If the id falls outside it,
                    // a non-zero error code is recorded as a failed message and posted to the UI
                    // along with the id. A zero code outside the range triggers nothing here.
                    if (simpleMsg.CgMessageId > 300 && simpleMsg.CgMessageId < 400)
                    {
                        MailBoxManager.Instance.OnReceivedMsg(type, msg);
                    }
                    else if (simpleMsg.Erroecode != 0)
                    {
                        if (NetMessageCenter.EnableLog)
                        {
                            UnityEngine.Debug.Log("simpleMessage for cg: " + simpleMsg.CgMessageId + " errorcode: " + simpleMsg.Erroecode);
                        }

                        NetMessageCenter.Instance.RecodeFailedMessage(simpleMsg);
                        MsgCenter.GUICenter.SendMsg(new MsgUIOperationResult(MsgUIDefine.onNetOperationResult, (int)simpleMsg.CgMessageId, (int)simpleMsg.Erroecode));
                    }
                }
                // A message of type 121 also reaches this routing. Because 121 lies outside
                // 301–399, it is always forwarded to the network center as well. For example, a
                // simple message with CgMessageId 350 goes to MailBoxManager at the check above
                // and is then broadcast here as a MsgNetwork with 6.
                if (type > 300 && type < 400)
                {
                    MailBoxManager.Instance.OnReceivedMsg(type, msg);
                }
                else
                {
                    MsgCenter.NetworkCenter.SendMsg(new MsgNetwork(6, msg));
                }
                break;
        }
    }

    /// <summary>
    /// This is the button callback for the fake-building upload box. It ignores idx, so any button
    /// quits the application.
    /// </summary>
    private void OnShutDown(int idx)
    {
        UnityEngine.Debug.Log("OnShutDown");
        UnityEngine.Application.Quit();
    }
}
