/*
 * Boots a game scene, drives its per-frame game updates and tears it down when switching scenes.
 * Awake runs Init, which starts CheckLoadComplete; that coroutine waits for an account and the
 * interface view, runs Login outside Editor mode, then InitGame, loads and initializes gameScene,
 * preloads effects and finally sets _bInit. Update and LateUpdate skip roles, scene and units
 * until _bInit is true. Scene switches go through the static On... methods, which store a
 * _DelGotoLevel callback and start UnLoad; UnLoad saves, waits for network replies, cleans
 * managers, destroys this object and then runs the callback to choose the next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Message;
using SolroVel.Agent;

/// <summary>
/// Awake destroys a second Level while one is registered. Static fields here (_playerRoleCopy,
/// _delGotoLevel, bNeedLogin and the cached records) outlive each Level and carry state from one
/// scene load to the next.
/// </summary>
class Level : MonoBehaviour
{
    /// <summary>
    /// When true, Update returns right after the message box and quest steps, so roles, the tile
    /// map, changeset sending, the scene, units and events stop updating; LateUpdate still runs.
    /// </summary>
    public bool StopAiUpdate { get; set; }

    /// <summary>
    /// Declared volatile so the double-checked lock in Instance reads the latest value written by
    /// another thread.
    /// </summary>
    static volatile Level _instance;
    static readonly object Lock = new object();

    // indicate whether is back from home after login handshake, forced player relogin
    public static bool bNeedLogin = true;

    /// <summary>
    /// Lazily finds the Level in the loaded scene under a lock and caches it until OnDestroy or
    /// UnLoad clears it; returns null while no Level exists.
    /// </summary>
    public static Level Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        // If no Level is found, _instance stays null and the next call searches
                        // again.
                        Level instance = FindObjectOfType(typeof(Level)) as Level;
                        if (instance != null)
                        {
                            _instance = instance;
                        }
                    }
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// ProcessRequest and ProcessDropUnitEvent run every LateUpdate once the level is initialised;
    /// UnLoad clears its pending requests.
    /// </summary>
    public ControllerManager controllerManager = new ControllerManager();

    /// <summary>
    /// StartWork is called only at the end of CheckLoadComplete and EndWork during UnLoad; Update
    /// feeds it levelDt in between.
    /// </summary>
    public UnitManager unitManager = new UnitManager();

    /// <summary>
    /// Seconds-of-day time of the last pause, used on resume to work out how long a PvP attack was
    /// paused; -1 means no pause has been recorded.
    /// </summary>
    private long _pauseTime = -1;
    /// <summary>
    /// Millisecond time of the last pause, compared by CheckAndReloadFromPauseTimeOut; the check
    /// only applies while it is above zero.
    /// </summary>
    private long _lastPauseTime = -1;

    /// <summary>
    /// Filled in Init from the scene colour, each 0–1 channel scaled to 0–255 and truncated, so 0.5
    /// becomes 127.
    /// </summary>
    int _r;
    int _g;
    int _b;

    /// <summary>
    /// LoadComplete waits until UIManager holds a view of this type, and CheckLoadComplete opens it
    /// once the scene is ready.
    /// </summary>
    public ViewBase interfaceView = null;
    public SceneBase gameScene = null;
    public MenuBuild menuBuild = null;
    public LeUIRoot gameUIRoot = null;
    public RangeViewer rangeViewer = null;
    public CameraShake CameraShake = null;

    // data need to keep
    static SettingData _settingData = null;
    /// <summary>
    /// Loaded from RMS on first access to MailEventData and then kept for the life of the process.
    /// </summary>
    static MailAndEventData _mailAndEventData = null;
    /// <summary>
    /// Lazy static cache: the first read loads the Setting record from RMS; if the record is not a
    /// SettingData the `as` cast yields null and the next read tries the load again.
    /// </summary>
    public static SettingData SettingData
    {
        get
        {
            return _settingData ?? (_settingData = RMS.Instance.LoadRecord(RecordDataType.Setting) as SettingData);
        }
    }

    public static MailAndEventData MailEventData
    {
        get
        {
            return _mailAndEventData ?? (_mailAndEventData = RMS.Instance.LoadRecord(RecordDataType.MailEvent) as MailAndEventData);
        }
    }

    /// <summary>
    /// Static, so the player Role survives level reloads; InitPlayer creates it only when null, and
    /// DelGotoBackHomeLevel cleans and nulls it on relogin so a fresh one is built.
    /// </summary>
    static Role _playerRoleCopy = null;
    /// <summary>
    /// Points at _playerRoleCopy after InitPlayer; Update drives it and GetTargetRole pairs it with
    /// its opponent.
    /// </summary>
    Role _playerRole = null;

    /// <summary>
    /// Created anew after every scene load in CheckLoadComplete and ticked from Update while
    /// non-null.
    /// </summary>
    TileMap _protectRangeTileMap = null;

    /// <summary>
    /// Becomes true only as the last step of CheckLoadComplete and false in Init and UnLoad; it
    /// gates Update, LateUpdate, OnPause and the actual saving in LevelSave2Server.
    /// </summary>
    bool _bInit = false;
    /// <summary>
    /// Limits LevelSave2Server to one run per frame; LateUpdate clears it at the end of each
    /// initialised frame.
    /// </summary>
    bool _thisFrameHasSaved = false;

    /// <summary>
    /// Set by Login when it reaches its end; CheckLoadComplete polls it every 0.01 s before
    /// continuing.
    /// </summary>
    bool _loginComplete = false;

    /// <summary>
    /// Time.deltaTime of the current frame, captured in Update and passed to gameScene.Run and
    /// unitManager.Update.
    /// </summary>
    public float levelDt;
    /// <summary>
    /// Accumulates levelDt only on frames where Update gets past the _bInit and StopAiUpdate
    /// checks.
    /// </summary>
    float _levelTime;

    /// <summary>
    /// Set by each On... method before UnLoad starts; UnLoad invokes it after destroying the Level
    /// and then clears it, so it can hold only one pending destination.
    /// </summary>
    static _DelGotoLevel _delGotoLevel;

    private Level()
    {
    }

    /// <summary>
    /// Caps the frame rate at 30 and initialises only when no Level has been registered. Init does
    /// not assign _instance; the Instance getter fills it on first use, which CheckLoadComplete
    /// does in its first step.
    /// </summary>
    public void Awake()
    {
        Application.targetFrameRate = 30;

        if (_instance == null)
        {
            Init();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Clearing _instance lets the Level of the next scene pass the check in Awake and run Init.
    /// </summary>
    void OnDestroy()
    {
        StopAllCoroutines();
        _instance = null;
    }



    /// <summary>
    /// Resets time scale, load state and audio, starts the load sequence and initialises the
    /// singleton managers, then reads the scene colour.
    /// </summary>
    void Init()
    {
        Time.timeScale = 1.0f;
        _bInit = false;
        _levelTime = 0;
        levelDt = 0.0f;
        _thisFrameHasSaved = false;
        UICamera.EnableUICamera(true);

        AudioManager.Instance.ClearClip();

        RMS.Instance.LoadRecord(RecordDataType.MapLocalData);

		// StartCoroutine runs CheckLoadComplete at once up to its first yield, so its opening
		// steps (resetting Unit.curId and any new-account registration) happen before the rest of
		// Init.
		StartCoroutine(CheckLoadComplete());

        // Outside Editor mode a bad network only logs a warning here; Login and CheckLoadComplete
        // decide later whether loading can go on. The net state is reset in every non-Editor mode.
        if (gameScene.GameMode != SceneBase.GameModeType.Editor)
        {
            NetMessageCenter gameNetwork = NetMessageCenter.Instance;
            if (!(gameNetwork.IsOK()))
            {
                DebugLog.LogWarning("network is not ok");
            }
            PlayerNetStateManager.getInstance().ResetNetState();
        }
        //音效
        AudioManager.Instance.SetMusicOn(SettingData.MusicOn);
        // The environment sound channel follows the MusicOn setting, not a flag of its own.
        AudioManager.Instance.SetEnvmOn(SettingData.MusicOn);
        AudioManager.Instance.SetSfxOn(SettingData.SfxOn);
        // Writes the settings back after applying them, so a freshly created SettingData is
        // persisted.
        SettingData.SaveRecord();

        GameServerNoticeManager.Instance.Init();
        NoticeDataManager.Instance.RefreshNoticeButton(true);

        IAPChecker.Instance.Init();
        RankManager.Instance.Init();
        QuestManager.Instance.Init();
        GameBuffManager.Instance.Init();
        ConfigManager.Instance.CheckTimeScene();
        VipManager.Instance.Init();
        PlayerStatusManager.Instance.RegisterListener();

        SpecialActivity.Instance.Init();
        TitleManager.Instance.Init();
        AutoPopNoticeManager.Instance.Init();

        // Channels are truncated, not rounded: a channel of 0.999 gives 254.
        _r = (int)(ConfigManager.Instance.NowSceneColor.r * 255.0f);
        _g = (int)(ConfigManager.Instance.NowSceneColor.g * 255.0f);
        _b = (int)(ConfigManager.Instance.NowSceneColor.b * 255.0f);
    }



    /// <summary>
    /// Does nothing when no menuBuild is assigned; otherwise hands the building to the menu with
    /// the true flag.
    /// </summary>
    public void ShowMenuBuild(ActorBase building)
    {
        if (menuBuild)
        {
            menuBuild.SetBuilding(building, true);
        }
    }

    public void HideMenuBuild()
    {
        if (menuBuild)
        {
            menuBuild.DeActive();
        }
    }

    /// <summary>
    /// Does nothing without a gameUIRoot. Position and scale are set before reparenting; assigning
    /// Transform.parent keeps the world transform, so the UI stays at the root's world position.
    /// </summary>
    public void AttachGameUI(Transform ui)
    {
        if (gameUIRoot == null)
        {
            return;
        }

        ui.position = gameUIRoot.transform.position;
        ui.localScale = gameUIRoot.transform.localScale;
        ui.parent = gameUIRoot.transform;
    }

    public Role PlayerRole
    {
        get { return _playerRole; }
        set { _playerRole = value; }
    }

    public Role DefendRole
    {
        get;
        set;
    }

    public Role AttackRole
    {
        get;
        set;
    }

    /// <summary>
    /// Maps the attacker to the defender and back; any other role gives null. When AttackRole and
    /// DefendRole are the same object, or role and both sides are null, the first check wins and
    /// DefendRole is returned.
    /// </summary>
    public Role GetTargetRole(Role role)
    {
        if (role == AttackRole)
        {
            return DefendRole;
        }

        if (role == DefendRole)
        {
            return AttackRole;
        }

        return null;
    }

    public TileMap ProtectRangeTileMap
    {
        get { return _protectRangeTileMap; }
    }

    /// <summary>
    /// Saves the scene record, achievements and quest data at most once per frame. The frame flag
    /// is set even when nothing is saved, so before init or during the tutorial a second call in
    /// the same frame is also skipped.
    /// </summary>
    public void LevelSave2Server()
    {
        // has save before, can't save twice this frame
        if (_thisFrameHasSaved)
        {
            return;
        }

        _thisFrameHasSaved = true;

        if (_bInit)
        {
			if ( !EventManage.Instance.IsTutorial )
			{
				gameScene.SaveRecord();
				AchievementManager.Instance.Save2Server();
                QuestManager.Instance.SyncCommonQuestData();
                QuestManager.Instance.SyncActivityQuestData();
			}
        }
    }

    /// <summary>
    /// Tears the level down in a fixed order: stop input and UI, save unless restarting, clear
    /// pools and managers, mark the level uninitialised, flush and wait for all network replies,
    /// then clean roles, scene and navigation, destroy the Level and finally run the stored
    /// _delGotoLevel callback.
    /// </summary>
    IEnumerator UnLoad( bool IsRestartLevel )
    {
        if( gameScene.sceneMap != null )
        {
            gameScene.sceneMap.screenDrag.EnableTouch( false );
        }
		
		MsgTools.Instance.StopWaite();
		
		UIManager.Instance.CleanViews();

		// 卸载 EquipmentDropRule2nd 的内容
		EquipmentDropRule2nd.Instance.Clean();

        NoticeDataManager.Instance.Clear();
        PlatformManager.Instance.GetCurrentPlatform().Clean();
        LoginHelper.Instance.Clean();

        // paused game need to set time scale back before unload the scene and the Level will be destroyed
        Time.timeScale = 1.0f;

        // save status before unload data
        if (!IsRestartLevel)
        {
            LevelSave2Server();
        }
        else
        {
            SpecialActivity.Instance.Reset();
        }

        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Dismantle));

        ObjectPoolManager.Instance.Clear();
        VillagerManager.Instance.Clean();
        WorkerManage.Instance.Clean();
        HeroManager.Clear();
        MapChangesetCollection.Instance().Clean();

        // Cleared before the network wait so Update and LateUpdate stop driving roles, scene and
        // units while the coroutine yields.
        _bInit = false;

        //发送。。。。 
        NetMessageCenter.Instance.Flush();

        LoadManager.Instance.PlayLoadingAnim();

        //p2 必须等发出去的所有消息都被回应后再unload 
        while (NetMessageCenter.Instance.IsOK() && (!(NetMessageCenter.Instance.IsAllMsgReceived())))
        {
            yield return new WaitForSeconds(0.01f);
        }

        unitManager.EndWork();
        unitManager.ClearUnitAinmationEventDel();
        EventButtonManage.Instance.ClearList();

        MsgCenter.GUICenter.ClearListener();

        UICamera.EnableUICamera(false);
        FxPool.Instance.ClearPool();

        // Each role is cleaned here but _playerRoleCopy itself is kept; only DelGotoBackHomeLevel
        // drops it on relogin.
        if (_playerRoleCopy != null)
        {
            _playerRoleCopy.Clean();
        }
        if (DefendRole != null)
        {
            DefendRole.Clean();
        }
        if (AttackRole != null)
        {
            AttackRole.Clean();
        }

        gameScene.Clean();

        NavAgent.Clean();

        controllerManager.ClearProcessRequest();
        Unit.ClearAttackTargetCatches(true);
        MsgCenter.ClearAllListener();

        MessageBoxManager.Instance.Reset();

        // Destroy is deferred to the end of the frame, so the lines below still run; clearing
        // _instance now makes the next Instance lookup search again.
        Destroy(Level.Instance.gameObject);
        _instance = null;

        // The callback sets the next level and starts the load; clearing it afterwards makes
        // IsGotoLevel report false again.
        if (_delGotoLevel != null)
        {
            _delGotoLevel();
            _delGotoLevel = null;
        }

        //隐藏Loadinng
        LoadManager.Instance.StopLoadingAnim();

        // Stops every coroutine on this object, including this one and any CheckMessageCanBeShown
        // still polling.
        StopAllCoroutines();
    }

    delegate void _DelGotoLevel();

    /// <summary>
    /// True from the moment an On... method stores its callback until UnLoad has run it.
    /// </summary>
    public bool IsGotoLevel()
    {
        return !(_delGotoLevel == null);
    }

    // -------------------------------GAME INITIALIZED-------------------------
    bool LoadComplete()
    {
        // The initial value is replaced on the next line: true when no interface view is set,
        // otherwise true only once UIManager holds a view of the same runtime type.
        bool eventLoadComplete = true;

        eventLoadComplete = interfaceView == null ? true : UIManager.Instance.GetViewByType(interfaceView.GetType()) != null;
        return eventLoadComplete;
    }

    /// <summary>
    /// Builds the static role and registers its listeners only when none exists, then always
    /// reapplies InitDebugCheat and makes it the current player role.
    /// </summary>
    void InitPlayer()
    {
        if (_playerRoleCopy == null)
        {
            _playerRoleCopy = new Role();
            _playerRoleCopy.RegisterListener();
        }

        _playerRoleCopy.InitDebugCheat();
        _playerRole = _playerRoleCopy;
    }

    /// <summary>
    /// Prepares the player and game-wide tables after login. In Building mode the clan's donated
    /// soldiers are rebuilt from scratch from the current map data's allianceTroop list, so
    /// repeated loads do not add them twice.
    /// </summary>
    void InitGame()
    {
        if (gameScene.GameMode == SceneBase.GameModeType.Building)
        {
            _playerRole.ClanManager.CleanDonatedSoldiers();
            foreach (AllianceTroopMacro macro in RecordManager.Instance().CurrentMapData.allianceTroop)
            {
                _playerRole.ClanManager.AddSoldierByMail(macro);
            }
        }

        _playerRole.RegisterListener();

        LevelStageConfig.InitFromTable();
        Store.Instance.Init();
        EventManage.Instance.Init();
        EquipmentDropRule2nd.Instance.Init();
        QuestManager.Instance.RegisterMsg();

        // IAB items are refreshed only on platforms that report Google IAB support.
        if (PlatformManager.Instance.GetCurrentPlatform().SupportGoogleIAB())
        {
            PlatformManager.Instance.GetCurrentPlatform().UpdateIABItems();
        }
    }

    /// <summary>
    /// Main load sequence, started from Init and polled in 0.01 s steps; each stage waits for the
    /// one before it. If the network is not OK after login, it ends early and _bInit stays false,
    /// so the level never starts updating.
    /// </summary>
    IEnumerator CheckLoadComplete()
    {
        // Unit.curId is 0 while the scene loads and is set to 1000 only after loading has
        // finished.
        Unit.curId = 0;

        bool HasLocalRecord = false;
        // HasLocalRecord is computed here, before any registration, and is passed to ShowLoginView
        // at the end.
        if (Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
        {
            // A new player who went to the tutorial first has a record by now, and is still new.
            HasLocalRecord = LoginHelper.Instance.HasLocalRecord() && !RecordManager.IsNewPlayerData();
            // With no local record a new platform account is registered, and loading only goes on
            // once a positive Pgid has arrived.
            if (gameScene.GameMode != SceneBase.GameModeType.Editor && !LoginHelper.Instance.HasLocalRecord())
            {
                LoginHelper.Instance.RegisterNewPlatformAccount();
                while (LoginHelper.UserLoginData.Pgid <= 0)
                {
                    yield return new WaitForSeconds(0.01f);
                }
            }
        }

        while (!LoadComplete())
        {
            yield return new WaitForSeconds(0.01f);
        }
        
        // The range viewer prefab is loaded once, hidden and placed 25 units along the main
        // camera's forward direction.
        if (rangeViewer == null)
        {
            GameObject obj = Resources.Load("plat/tkData/Sprite/RangerViewer") as GameObject;
            obj = Instantiate(obj) as GameObject;
            rangeViewer = obj.GetComponent<RangeViewer>();
            rangeViewer.Hide();
            rangeViewer.transform.position = Camera.mainCamera.transform.forward * 25.0f;
        }

        // Reuses a CameraShake already on the main camera and adds one only when none exists.
        if (CameraShake == null)
        {
            CameraShake = Camera.mainCamera.GetComponent<CameraShake>();

            if (CameraShake == null)
            {
                CameraShake = Camera.mainCamera.gameObject.AddComponent<CameraShake>();
            }
        }

        UtilityEx.StartCount();

        if (gameScene.GameMode == SceneBase.GameModeType.Editor)
        {
            PlayerNetStateManager.SetNetStateCheckEnable(false);
        }
        else
        {
            PlayerNetStateManager.SetNetStateCheckEnable(true);
        }

        // Login runs as a separate coroutine; this one yields once and then waits for
        // _loginComplete, which Login sets only on its successful path.
        if (gameScene.GameMode != SceneBase.GameModeType.Editor)
        {
            // login logic
            StartCoroutine(Login());

            yield return new WaitForSeconds(0.01f);

            while(!_loginComplete)
            {
                    yield return new WaitForSeconds(0.01f);
            }
        }
        else
        {
            // Editor mode skips the network entirely: only character data is loaded and the player
            // role is built locally.
            StartCoroutine(CharacterDefineData.Instance.LoadData());
            while (!CharacterDefineData.Instance.IsLoadComplete())
            {
                    yield return new WaitForSeconds(0.01f);
            }
            InitPlayer();
        }

        if(!(NetMessageCenter.Instance.IsOK()))
        {
            yield break;
        }

        InitGame();

        Debug.Log("playerId " + MapDataCollection.PlayerId);

        // Outside Editor mode the player role is filled from the map data the server sent during
        // login.
        if (gameScene.GameMode != SceneBase.GameModeType.Editor)
        {
            _playerRole.FillDataByRoleRecordMacro(RecordManager.Instance().CurrentMapData);
        }

        // Initiative events are started only in Building, Attack and Event modes.
        if (Instance.gameScene.GameMode == SceneBase.GameModeType.Building 
            || gameScene.GameMode == SceneBase.GameModeType.Attack 
            || gameScene.GameMode == SceneBase.GameModeType.Event)
        {
            EventManage.Instance.InitiativeEvent();
        }

        // gameScene.Load runs as its own coroutine; its LoadComplete flag is polled before the
        // scene is initialised.
        StartCoroutine(gameScene.Load());

        while (!gameScene.LoadComplete)
        {
            yield return new WaitForSeconds(0.01f);
        }

        UtilityEx.EndCount("gameScene.Load");

        _protectRangeTileMap = new TileMap();
        _protectRangeTileMap.InitRangeMap();

        UtilityEx.StartCount();

        gameScene.Init();

        UtilityEx.EndCount("gameScene.Init");

        AchievementManager.Instance.ResetTriggerAchievement();

        // The player's buildings are always refreshed; Defend and Attack roles are refreshed only
        // when they are not the player role, so no role is refreshed twice.
        _playerRole.RefreshBuilding();

        if (Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
        {
            _playerRole.GetHeroSummonManager().OnStartWork();
        }

        if (DefendRole != null && DefendRole != _playerRole)
        {
            DefendRole.RefreshBuilding();
        }

        if (AttackRole != null && AttackRole != _playerRole)
        {
            AttackRole.RefreshBuilding();
        }

        // Any level with a defender sets bUpdateWallLinkedBuilding on the scene.
        if (DefendRole != null)
        {
            gameScene.bUpdateWallLinkedBuilding = true;
        }

        Unit.ClearCatch();

        UtilityEx.StartCount();

        AddPreloadFx();

        UtilityEx.EndCount("AddPreloadFx");

        // Attack mode plays only the pre-fight music; every other mode plays the main music plus
        // the looping ambient sound.
        if (gameScene.GameMode == SceneBase.GameModeType.Attack)
        {
            AudioManager.Instance.PlayClip("bg_pre_fight", AudioManager.AudioType.bg, true);
        }
        else
        {
            AudioManager.Instance.PlayClip("bg_main", AudioManager.AudioType.bg, true);
            AudioManager.Instance.PlayClip("sfx_ambient_all", AudioManager.AudioType.envm, true);
        }

        if (Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
        {
            RecordManager.OnInitGameFinish();
        }

        if (gameScene.sceneMap != null)
        {
            gameScene.sceneMap.screenDrag.EnableTouch(true);
        }

        // Opens the interface view and, for attack interfaces, refreshes troop selection with
        // index -1.
        if (interfaceView != null)
        {
            UIManager.Instance.GotoView(interfaceView, true);

            AttackViewInterfaceBase view = interfaceView as AttackViewInterfaceBase;
            if (view != null)
            {
                view.RefreshData(UnitManager.SelType.Troop, -1, true);
            }
        }

        // Login set the progress to 0.2; it jumps to 1.0 once the scene is ready.
        LoadManager.Instance.SetLoadingProcess (1.0f);

        if (gameScene.sceneMap != null)
        {
            gameScene.sceneMap.screenDrag.PlayGotoNormalCameraAnim();
        }

        // The short wait before the player info message gives the camera animation a frame to
        // start; then the loading screen runs for one more second.
        yield return new WaitForSeconds(0.1f);            

        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangePlayerInfo));

        LoadManager.Instance.StartLoading();

        yield return new WaitForSeconds(1.0f);

        LoadManager.Instance.EndLoading();

        // The login view and popup checks appear only in Building mode, using the record state
        // read at the start.
        if( Instance.gameScene.GameMode == SceneBase.GameModeType.Building && gameScene.GameMode != SceneBase.GameModeType.Editor )
        {
            LoginManager.Instance.ShowLoginView(HasLocalRecord);
            ((SceneBuilding)gameScene).StartCheckPopupViews();
        }

        Unit.curId = 1000;

        unitManager.StartWork();

        // Set last, so Update and LateUpdate begin driving the level only after all setup above
        // has finished.
        _bInit = true;
    }

    public bool IsInited()
    {
        return _bInit;
    }

    /// <summary>
    /// Backs up the layout only in Building mode with a player role set.
    /// </summary>
    public void BackupBuildLayout()
    {
        if (PlayerRole != null && gameScene.GameMode == SceneBase.GameModeType.Building)
        {
            PlayerRole.BackupBuildLayout();
        }
    }

    /// <summary>
    /// Same conditions as BackupBuildLayout, plus the level must have finished initialising.
    /// </summary>
    public void ChangeBuildLayout()
    {
        if (IsInited())
        {
            if (PlayerRole != null && gameScene.GameMode == SceneBase.GameModeType.Building)
            {
                PlayerRole.ChangeBuildLayout();
            }
        }
    }

    /// <summary>
    /// Returns false outside Building mode or without a player role.
    /// </summary>
    public bool IsBuildLayoutChanged()
    {
        if (PlayerRole != null && gameScene.GameMode == SceneBase.GameModeType.Building)
        {
            return PlayerRole.IsBuildLayoutChanged();
        }

        return false;
    }

    /// <summary>
    /// Used as the OK callback of connection and maintenance dialogs; the button index is ignored
    /// and the game always goes home with a full relogin.
    /// </summary>
    public static void ShutDownCallBack(int num)
    {
        OnBackHome(true);
    }

    /// <summary>
    /// Fetches the maintenance text for the current server version. A failed request or empty text
    /// shows the wrong-version dialog that leads to the download page; otherwise the text is shown
    /// with an OK that triggers ShutDownCallBack.
    /// </summary>
    IEnumerator ShowServerMaintainNotice()
    {
        // 先获取下地址
        // The server picked from the list (ConfigManager keeps it; GAME_SERVER where set): the list
        // of a server in maintenance may be empty.
        string urlRes = string.Format("http://{0}:{1}/res/{2}/{3}",
            ConfigManager.Instance.ServerIp,
            ConfigManager.Instance.ServerPort,
            ConfigManager.VersionNumber,
            "server_notice.txt");
        Debug.Log("Get Server Notice from:" + urlRes);

        WWW www = new WWW(urlRes);
        yield return www;
        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
        {
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_WRONG_VERSION_TITLE"),
                Localization.instance.Get("HINT_SERVER_WRONG_VERSION_CONTENT"), Localization.instance.Get("REMINDER_OK"), string.Empty,
                PlayerNetStateManager.getInstance().JumpToNewVersionDownloadPage, 1, MessageBoxManager.MessageBoxType.OkCancel);
        }
        else
        {
            Debug.Log("read maintain notice:" + www.text);
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("UPGRADE_NOTE"),
                www.text, Localization.instance.Get("REMINDER_OK"), string.Empty, ShutDownCallBack, 1,
                MessageBoxManager.MessageBoxType.ServerMaintainNotice);
        }
    }

    /// <summary>
    /// Logs in or reloads player data. With bNeedLogin set it picks a server, loads character data
    /// with failover and sends a token login; otherwise it reuses the session and, in Building
    /// mode, requests all player info. Every failure path ends without setting _loginComplete.
    /// </summary>
    IEnumerator Login()
    {
        _loginComplete = false;

        // The Pgid is read once here and later sent as a string in the login message.
        long pgid = LoginHelper.UserLoginData.Pgid;
        Debug.Log("pgID " + pgid);

        PlayerNetStateManager.getInstance().ResetNetState();
        BattleLogManager.Instance.battleDropedManager.Clean();

        if ( bNeedLogin )
        {
            if( ConfigManager.Instance.bUseServerList )
            {
                UtilityEx.StartCount();
                
                ServerUrlHelp.Instance.LoadBackUpUrl();
                ServerUrlHelp.Instance.RequestNewUrlList( this );

                while(!ServerUrlHelp.Instance.IsRequestComplete())
                {
                    yield return new WaitForSeconds( 0.01f );
                }
                UtilityEx.EndCount("Load ServerUrlHelp");
                // A 404 from the server list means the client version is not served and leads to
                // the download page; any other error shows the connection-lost dialog. Both stop
                // the load.
                if (ServerUrlHelp.Instance.GetLastError() != ServerUrlHelp.EnumResultError.NOERROR)
                {
                    if (ServerUrlHelp.Instance.GetLastError() == ServerUrlHelp.EnumResultError.NOTFIND_404)
                    {
                        MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_WRONG_VERSION_TITLE"),
                                Localization.instance.Get("HINT_SERVER_WRONG_VERSION_CONTENT"), Localization.instance.Get("REMINDER_OK"), string.Empty,
                                PlayerNetStateManager.getInstance().JumpToNewVersionDownloadPage, 1, MessageBoxManager.MessageBoxType.OkCancel);
                    }
                    else
                    {
                        MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_CONNECTION_LOST_TITLE"),
                            Localization.instance.Get("HINT_SERVER_CONNECTION_LOST_CONTENT"), Localization.instance.Get("REMINDER_OK"), string.Empty, ShutDownCallBack);                            
                    }

                    StopCoroutine("CheckLoadComplete");
                    yield break;
                }

                // 如果serverUrlHelp的结果里面 最后一个server有效
                if (!ServerUrlHelp.Instance.IsCurrentServerAlive())
                {
                    // A server that is not alive gets the maintenance notice instead of a login
                    // attempt.
                    StartCoroutine(ShowServerMaintainNotice());
                    StopCoroutine("CheckLoadComplete");
                    yield break;
                }

                PlatformManager.Instance.GetCurrentPlatform().UpdateConfig();
                bool bLoadSucess = false;
                // Tries each server in turn: character data is loaded from the current URL, and on
                // failure MoveToNextServerUrl advances. With three servers where only the third
                // answers, the data is loaded three times and bLoadSucess ends true.
                while ( true )
                {
                    Debug.LogWarning("try to connect sever: " + ServerUrlHelp.Instance.lastLoginServerUrl.url
                                + ":" + ServerUrlHelp.Instance.lastLoginServerUrl.port);

                    StartCoroutine(CharacterDefineData.Instance.LoadData(this));
                    while (!CharacterDefineData.Instance.IsLoadComplete())
                    {
                        yield return new WaitForSeconds(0.01f);
                    }


                    if (CharacterDefineData.Instance.IsLoadSucess())
                    {
                        bLoadSucess = true;
                        break;
                    }

                    if (!ServerUrlHelp.Instance.MoveToNextServerUrl())
                    {
                        break;
                    }
                }

                if (!bLoadSucess)
                {
                    MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_CONNECTION_LOST_TITLE"),
                        Localization.instance.Get("HINT_SERVER_CONNECTION_LOST_CONTENT"), "OK", string.Empty, ShutDownCallBack);
                    StopCoroutine("CheckLoadComplete");
                    yield break;
                }

                // The server that answered becomes the selected server for the rest of the
                // session.
                ConfigManager.Instance.SelServerIp = ServerUrlHelp.Instance.GetCurrentUrlIp();
                ConfigManager.Instance.SelServerPort = ServerUrlHelp.Instance.GetCurrentUrlPort();
            }
            else
            {
                // Without a server list, character data is loaded once from the configured server,
                // with no failover.
                StartCoroutine(CharacterDefineData.Instance.LoadData());
                while (!CharacterDefineData.Instance.IsLoadComplete())
                {
                    yield return new WaitForSeconds(0.01f);
                }
            }

            //重设玩家数据
            InitPlayer();

            GameBuffManager.Instance.Clear();

            // login
            bNeedLogin = false;
            RecordManager.Instance().CurrentMapData.Clear();

            CgLoginByToken login = MessageFactory.NewMessage(MessageType.CG_LOGIN_BY_TOKEN) as CgLoginByToken;
            login.PgId = pgid + string.Empty;
            // The name is a random number from 0 to 999999 as text, and is also stored as the
            // nickname in the current map data.
            login.Name = Random.Range(0, 1000000).ToString();

            login.Version = ConfigManager.VersionNumber;
            login.Token = LoginHelper.Instance.DeviceToken;
            login.Platform = (int)PlatformManager.GetPlatformDefinedInServer();

            // Sent at once and then waited on until every pending message has a reply or the
            // network fails.
            NetMessageCenter.Instance.SendMessageImmediately( login );
            Debug.Log("Try To Login :" + login );
            RecordManager.Instance().CurrentMapData.NickName = login.Name;

            while (NetMessageCenter.Instance.IsOK() && (!(NetMessageCenter.Instance.IsAllMsgReceived())))
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (!(NetMessageCenter.Instance.IsOK()))
            {
                DebugLog.Log(" can't login should quit game or notice player here");
                StopCoroutine("CheckLoadComplete");
                MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_CONNECTION_LOST_TITLE"), 
                    Localization.instance.Get("HINT_SERVER_CONNECTION_LOST_CONTENT"), "OK", string.Empty, ShutDownCallBack );
                yield break;
            }

            // Being attacked ends login here without marking it complete or opening a dialog.
            if (PlayerNetStateManager.getInstance().IsBeAttacking())
            {
                yield break ;
            }

            // A rejected login stops loading without a dialog.
            if (!PlayerNetStateManager.getInstance().IsLoginInSuccess )
            {
                Instance.StopCoroutine("CheckLoadComplete");
                yield break;
            }

            //发送。。。。 
            NetMessageCenter.Instance.Flush();
            LoadManager.Instance.SetLoadingProcess (0.2f);
            IAPChecker.Instance.Reset();
            GoogleIabChecker.Instance.Reset();
        }
        else
        {
            //重设玩家数据
            InitPlayer();

            // Reuses the existing session: in Building mode the map data is cleared and refilled
            // from a request-all-info reply; other modes reuse the data already held.
            if (Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
            {
                // get all info
                RecordManager.Instance().CurrentMapData.Clear();
                DebugLog.Log("Get data from server");
                CgRequestAllInfo requestAllInfo = MessageFactory.NewMessage(MessageType.CG_REQUEST_ALL_INFO) as CgRequestAllInfo;
                requestAllInfo.PlayerId = MapDataCollection.PlayerId;
                NetMessageCenter.Instance.SendMessageImmediately(requestAllInfo);
                // Marks the record data as not ready until the server's reply arrives.
                RecordManager.Instance().SetDataNotPrepare();
                if (!(NetMessageCenter.Instance.IsOK()))
                {
                    DebugLog.LogError("should quit game or notice player here");
                    StopCoroutine("CheckLoadComplete");
                    MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_CONNECTION_LOST_TITLE"), 
                        Localization.instance.Get("HINT_SERVER_CONNECTION_LOST_CONTENT"), "OK", string.Empty, ShutDownCallBack);
                    yield break ;
                }
                while (NetMessageCenter.Instance.IsOK() && (!NetMessageCenter.Instance.IsAllMsgReceived()))
                {
                    yield return new WaitForSeconds(0.01f) ;
                }
            }
        }

        // When an event level should start, login hands over to OnEvent, which unloads this level
        // instead of completing the load.
        if ( Instance.gameScene.GameMode == SceneBase.GameModeType.Building && EventManage.Instance.GetStartEventLevel )
        {
            StopCoroutine( "CheckLoadComplete" );
            OnEvent();
            yield break;
        }

        // Marks login done for CheckLoadComplete and starts waiting to show queued server notices.
        _loginComplete = true;
        StartCheckNoticeAndShow(true);
    }

    /// <summary>
    /// Colours the scene plane and pre-fills FxPool for the coming level. Nothing happens without a
    /// scene map or in Editor mode. In Attack mode counts follow the defender's building numbers
    /// and the attacker's hero and troops, mostly capped at 5.
    /// </summary>
    public void AddPreloadFx()
    {
        if (gameScene.sceneMap == null || gameScene.GameMode == SceneBase.GameModeType.Editor)
        {
            return;
        }

        AudioManager.Instance.ResetSoundCount();
        gameScene.sceneMap.ScenePlane.renderer.material.SetColor("_Color", ConfigManager.Instance.NowSceneColor);

        FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Collect_gold, 2);
        FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Collect_mana, 2);

        //因白天夜晚地圖顏色在外面 所以客製化是否放雲飄特效
        if ( !EventManage.Instance.GetEventRun )
            PlayCloudAnimation();

        if (Instance.gameScene.GameMode == SceneBase.GameModeType.Building) //home scene
        {
            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.dust, 1);
            GameObject obj;
            // High quality loads the full scene effect prefab; every other quality level loads the
            // low variant.
            if (ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.High)
            {
                obj = Resources.Load("Building/Fx/sceneFX") as GameObject;
            }
            else
            {
                obj = Resources.Load("Building/Fx/sceneFX_low") as GameObject;
            }
            if (obj != null)
            {
                obj = Instantiate(obj) as GameObject;
            }
            obj.transform.position = new Vector3(0, 0, 0);

            obj = Resources.Load("Building/Fx/cloud_" + ConfigManager.Instance.nowSceneTime) as GameObject;
            if (obj != null)
            {
                obj = Instantiate(obj) as GameObject;
            }
            // The cloud is placed 2300 units from the origin opposite the camera's forward
            // direction, and its particle renderer is handed to FxPool.
            obj.transform.position = new Vector3(0, 0, 0) - Camera.mainCamera.transform.forward * 2300;
            ParticleSystem colud = obj.GetComponentInChildren<ParticleSystem>();
            FxPool.Instance.Cloud = colud.renderer;
        }

        if (gameScene.GameMode == SceneBase.GameModeType.Attack)
        {
            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Rune_selfexplode, 2);
            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Rune_freeze, 2);
            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.HeroCriticalHit, 1);
            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.TowerCriticalHit, 3);
            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Drop_item, 2);
            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.LastHit, 1);

            // Some building types only need a fixed number of effects when present; for others the
            // count equals the number of buildings, so a defender with 3 buildings of type 15 gets
            // 3 of each cannon effect.
            if (DefendRole.GetBuildingNumber(19) > 0)
            {
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.destroyed_trap, 2);
            }
            if (DefendRole.GetBuildingNumber(20) > 0)
            {
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.destroyed_heavytrap, 1);
            }
            if (DefendRole.GetBuildingNumber(24) > 0)
            {
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.destroyed_frosttrap, 1);
            }

            if (DefendRole.GetBuildingNumber(11) > 0)
            {
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.destroyed_wall, 3);
            }

            int num = DefendRole.GetBuildingNumber(15);
            if (num > 0)
            {
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.canon_start, num);
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.cannonBullet_hit, num);
            }
            num = DefendRole.GetBuildingNumber(12);
            if (num > 0)
            {
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.arrow_start, num);
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.arrowBullet_hit, num);
            }
            num = DefendRole.GetBuildingNumber(13);
            if (num > 0)
            {
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.bowBullet_hit, num);
            }
            num = DefendRole.GetBuildingNumber(14);
            if (num > 0)
            {
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.aABullet_hit, num);
            }
            num = DefendRole.GetBuildingNumber(18);
            if (num > 0)
            {
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.frostBullet_hit, num);
            }

            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.hit, 5);
            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Target, 2);
            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.destroyed, 5);

            // Only the effects of the attacking hero's type are preloaded, one each.
            if (AttackRole.Troops.GetHeroInfo() != null)
            {
                int heroType = AttackRole.Troops.GetHeroInfo().HeroName;
                if (heroType == 3)
                {
                    //特效不主動Release 所以根據攻擊者 關卡 第幾關卡 都會影響特效的數量
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.mage_hit, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Blizzard, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Blizzard_ground,1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Blizzard_start, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Frost_start, 1);
                }
                else if (heroType == 4)
                {
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.ninjia_hit, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Wrap_end, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Wrap_start, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Refraction_end, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Refraction_start, 1, true);
                }
                else if (heroType == 2)
                {
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.prist_hit, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Teleport_start, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Gaurdian_end, 1, true);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Gaurdian_start, 1);
                }
                else if (heroType == 1)
                {
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.swordman_hit, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Energywave, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Command_start, 1);
                }
                else if (heroType == 5)
                {
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.hunter_hit, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Wild_start, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Wild_end, 1, true);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Petboar_wild, 1, true);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.petboar_hit, 1);
                }
                else if (heroType == 6)
                {
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.wizzard_hit, 1);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Icearmor_start, 1, true);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.Icearmor_end, 1, true);
                    FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.petwater_hit, 1);
                }
            }
           
            if (AttackRole.Troops.HasSoldier(5))
            {
                // One bomb effect per two soldiers plus one, capped at 5: 3 soldiers give 2, 9
                // give 5, 10 give 6 which is cut to 5.
                int boomAmount = (AttackRole.Troops.GetSoldierNum(5) / 2) + 1;
                if (boomAmount > 5)
                {
                    boomAmount = 5;
                }
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.bomb_boom, boomAmount); //炸彈兵，用2（5之前的版本） 2次特效(特效爆炸時最多2次) 兵1 // 會因兵的數量影響
            }
            if (AttackRole.Troops.HasSoldier(1) || AttackRole.Troops.HasSoldier(2) || AttackRole.Troops.HasSoldier(3))
            {
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.soldier_death, 5); //ㄧ般士兵
            }
            
            FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.dropSoldier, 3);
            
            if (AttackRole.Troops.HasSoldier(6) || AttackRole.Troops.HasSoldier(7))
            {
                // When both types 6 and 7 are present, only the count of type 6 is used.
                int type = AttackRole.Troops.HasSoldier(6) ? 6 : 7;
                // Integer halves are added twice, so odd counts lose one: 3 soldiers give 1+1+1 =
                // 3, 4 give 5, 6 give 7 which is cut to 5.
                int atValue = (AttackRole.Troops.GetSoldierNum(type) / 2) + (AttackRole.Troops.GetSoldierNum(type) / 2) + 1;
                if (atValue > 5)
                {
                    atValue = 5;
                }
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.tank_death, atValue);   //坦克兵 2次特效(特效爆炸時最多2次) 兵1	//受兵力數量影響
            }
            if (AttackRole.Troops.HasSoldier(4))
            {
                int atValue = (AttackRole.Troops.GetSoldierNum(4) / 2) + (AttackRole.Troops.GetSoldierNum(4) / 2) + 1;
                if (atValue > 5)
                {
                    atValue = 5;
                }
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.golem_death, atValue);   //巨人兵爆炸兵力影響    所兵種ㄏ全部用Soldiers 2次 2次特效(特效爆炸時最多2次) 兵1	//受兵力數量影響
            }
            // Here the effect count is the soldier count itself, capped at 5.
            if (AttackRole.Troops.HasSoldier( 7 ) )
            {
                int atValue = AttackRole.Troops.GetSoldierNum(7);
                if (atValue > 5)
                {
                    atValue = 5;
                }
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.hit_aircraft, atValue);   //飛機兵    
            }
            if (AttackRole.Troops.HasSoldier(8))
            {
                int atValue = AttackRole.Troops.GetSoldierNum(8);
                if (atValue > 5)
                {
                    atValue = 5;
                }
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.hit_dragon, atValue);   //火龍兵
            }
            if (AttackRole.Troops.HasSoldier(6))
            {
                int atValue = AttackRole.Troops.GetSoldierNum(6);
                if (atValue > 5)
                {
                    atValue = 5;
                }
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.hit_tank, atValue);   //坦克受擊
                FxPool.Instance.AddPreloadFx(FxPool.PreLoadFxName.tank_start, atValue);   //坦克吶喊
            }
        }
    }

    /// <summary>
    /// Loads the cloud screen prefab for the current scene time, puts it at the origin and
    /// registers it with FxPool.
    /// </summary>
    public void PlayCloudAnimation()
    {
        //與PVP有關的決定事件場景   白天和黑夜
        GameObject obj = Resources.Load("Building/Fx/cloud_screen_" + ConfigManager.Instance.nowSceneTime) as GameObject;
        if (obj != null)
        {
            obj = Instantiate(obj) as GameObject;
        }
        obj.transform.position = new Vector3(0, 0, 0);
        FxPool.Instance.AddFx(obj);
    }

    /// <summary>
    /// Starts or stops the notice coroutine by name; the string form is what lets the StopCoroutine
    /// call find it.
    /// </summary>
    public void StartCheckNoticeAndShow(bool start)
    {
        if (start)
        {
            StartCoroutine("CheckMessageCanBeShown");
        }
        else
        {
            StopCoroutine("CheckMessageCanBeShown");
        }
    }

    /// <summary>
    /// Checks once a second until the game is in Building mode with no loading screen, then shows
    /// all queued server notices once.
    /// </summary>
    IEnumerator CheckMessageCanBeShown()
    {
        while (Instance.gameScene.GameMode != SceneBase.GameModeType.Building || LoadManager.Instance.IsLoadingScreenShown())
        {
            yield return new WaitForSeconds(1);
        }
        GameServerNoticeManager.Instance.ShowAllQueueNotify();
    }


    public float levelTime
    {
        get { return _levelTime; }
    }

    /// <summary>
    /// Called only from Update; levelTime therefore counts only frames where the level is running.
    /// </summary>
    public void UpdateLevelTime(float dt)
    {
        _levelTime += dt;
    }


    /// <summary>
    /// Per-frame driver. Message boxes and quests run even before init; after that the player role
    /// and its opponent, the tile map, changeset sending and net state, scene, units and events
    /// update in that order.
    /// </summary>
    void Update ()
    {
		// 測試用 強制 CRASH
        if (ConfigManager.EnableFakeRobot && Input.GetKeyUp(KeyCode.F12))
        {
            // Only with EnableFakeRobot: runs the quit save logic, then registers a fresh account
            // as a fake building and shows the loading animation.
            OnApplicationQuit();

            LoginHelper.IsFakeBuilding = true;
            LoginHelper.Instance.RegisterNewPlatformAccount();

            LoadManager.Instance.PlayLoadingAnim();
        }

        // On Android the back key asks to quit, except while a level is loading.
        if (!Application.isLoadingLevel && Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(string.Empty, Localization.instance.Get("QUIT_GAME_CONFIRM"),
            Localization.instance.Get("REMINDER_OK"), Localization.instance.Get("REMINDER_CANCEL"),
            OnQuitGameConfirm);
        }

        MessageBoxManager.Instance.Update();

        // 任务管理器
        QuestManager.Instance.Run();
		
        if (!_bInit)
		{
			return ;
		}

        if (StopAiUpdate)
        {
            return;
        }

		if (_playerRole != null)
		{
			_playerRole.Update();
		}
		
		// The opponent of the player role is updated too, so both sides of an attack advance each
		// frame.
		Role targetRole = GetTargetRole(_playerRole);
		
		if (targetRole != null)
		{
			targetRole.Update();
		}

        if (_protectRangeTileMap != null)
        {
            _protectRangeTileMap.Update();
        }

		if (gameScene.GameMode != SceneBase.GameModeType.Editor)
		{
            // Outside Editor mode, map changes are batched and sent when their timer fires, unless
            // an event is running or the player is inactive.
            MapChangesetCollection.Instance().Update();

            if ( MapChangesetCollection.Instance().IsTimeToSend()
                && !EventManage.Instance.GetEventRun
                && !(PlayerNetStateManager.getInstance().IsInactive())
                && gameScene.GameMode != SceneBase.GameModeType.Editor ) // for extended inactive state
			{
                MapChangesetCollection.Instance().OnStartRefeshAndAddMsg();

				// Attack mode saves only the scene record, after init and outside the tutorial;
				// other modes run the full save and flush at once.
				if (gameScene.GameMode == SceneBase.GameModeType.Attack)
				{
					if ( _bInit && !EventManage.Instance.IsTutorial)
					{
						gameScene.SaveRecord();
					}
				}
				else
				{
					LevelSave2Server();
                    NetMessageCenter.Instance.Flush();
				}
			}

            PlayerNetStateManager.getInstance().Update();
		}
		
		// Game time comes from Time.deltaTime, so the time scale set in Init and UnLoad affects
		// it.
		levelDt = Time.deltaTime;
		UpdateLevelTime(levelDt);

		gameScene.Run(levelDt);
        unitManager.Update(levelDt);

        if (gameScene.GameMode != SceneBase.GameModeType.Editor && EventManage.Instance != null)
        {
            EventManage.Instance.Update();
        }
    }

    /// <summary>
    /// Quits whatever index the message box passes.
    /// </summary>
    void OnQuitGameConfirm(int idx)
    {
        Application.Quit();
    }


    /// <summary>
    /// Runs after all Update calls: mesh updates, controller requests, drop events, effects and
    /// camera shake, then clears the per-frame save flag so the next frame can save again.
    /// </summary>
    void LateUpdate()
    {
        if (!_bInit)
        {
            return;
        }

        // NO.1
        gameScene.MeshUpdate();
        controllerManager.ProcessRequest();

        controllerManager.ProcessDropUnitEvent();

        // Update Effect Fx
        if (FxPool.Instance != null)
        {
            FxPool.Instance.Update();
        }

        if (CameraShakeManager.Instance != null)
        {
            CameraShakeManager.Instance.Update();
        }
        
        unitManager.CheckPosOver() ;

        // Reset last, so any save requested earlier in this frame still counts as this frame's one
        // save.
        _thisFrameHasSaved = false;
    }

    public bool IsReplay()
    {
        return (gameScene is SceneReplay);
    }


    /// <summary>
    /// With a player logged in, saves event building info while an event runs, saves the level,
    /// queues a quit message unless the debug delete flag is set, and flushes.
    /// </summary>
    void OnApplicationQuit()
    {
        if (MapDataCollection.PlayerId != 0)
        {
            if (EventManage.Instance.GetEventRun)
            {
                EventManage.Instance.SaveBuildingCginfo();
            }

            LevelSave2Server();

            if (!(MapDataCollection.debug_will_delete_rms))
            {
                CgPlayerQuit playQuit = new CgPlayerQuit(MapDataCollection.PlayerId);
                NetMessageCenter.Instance.AddMessage(playQuit);
            }

            NetMessageCenter.Instance.Flush();
        }
    }

    void OnApplicationPause(bool pause)
    {
        OnPause(pause);
    }

    /// <summary>
    /// Skipped before init and in replay or edit scenes. On pause it stores both pause times, saves
    /// and flushes, and in the home scene schedules the camp-full notification. On resume it may
    /// reload after a long pause or catch up PvP attack time.
    /// </summary>
    void OnPause(bool pause)
    {
        Debug.Log("OnApplicationPause:" + pause);

        if (!_bInit || (gameScene is SceneReplay || gameScene is SceneEdit))
        {
            return;
        }

        // 暂时当作没断线就好
        if (pause)
        {
            _lastPauseTime = TimerManager.GetMillisecondFromNow();
            _pauseTime = TimerManager.GetSecondFromTodayDateTime();

            if (MapDataCollection.PlayerId != 0)
            {
                if ( EventManage.Instance.GetEventRun )
                {
                    EventManage.Instance.SaveBuildingCginfo();
                }

                LevelSave2Server();
                NetMessageCenter.Instance.Flush();
            }

            if (gameScene is SceneBuilding)
            {
                CheckCampFullForNotify();
                NotificationManager.Instance.CommitAllNotification();
            }
        }
        else
        {
            if (!(EventManage.Instance.GetEventRun))
            {
				// While a purchase result from Apple is pending, the timeout check is skipped so
				// the game is not reloaded mid-purchase.
				if ( Store.IsWaitingBuyResultFromApple )
				{
					// wait for iap result, don't check pause time out and re-enter game
				}
                else
                {
                    if (MapDataCollection.PlayerId != 0)
                    {
                        // reload from time out for pvp is checked elsewhere (related with generating buildings.)
                        if (!( gameScene is SceneAttack ) || !LevelStageConfig.Pvp )
                        {
                            if ( CheckAndReloadFromPauseTimeOut() )
                            {
                                return;
                            }
                        }
                    }
                }

                // update attack time
                if (LevelStageConfig.Pvp && (gameScene is SceneAttack) && unitManager.IsStart() )
                {
                    // PvP attack time is caught up by the seconds spent paused; pausing at 36000
                    // and resuming at 36045 seconds of the day passes 45 to UpdateTime.
                    PlayerNetStateManager.RecordTime();

                    if (_pauseTime <= 0)
                    {
                        return;
                    }

                    long pauseEndTime = TimerManager.GetSecondFromTodayDateTime();
                    StartCoroutine(unitManager.UpdateTime(pauseEndTime - _pauseTime, gameScene as SceneAttack));
                }
            }
        }

        //此dll會影響ios錯誤 (2015/08/20) 
        if (PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.NineOne)
        {
            // The pause is forwarded to the platform only on the NineOne platform.
            PlatformManager.Instance.OnPause(pause);
        }
    }

    /// <summary>
    /// Reloads when the last pause lasted longer than the limit or the net state is inactive.
    /// Pausing at T ms and checking at T+75000 reloads with the 60000 limit but not with the 120000
    /// IAP limit, unless the player is inactive.
    /// </summary>
    public bool CheckAndReloadFromPauseTimeOut( bool isIap = false )
    {
        long normalTimeOut = 60000; // 60 seconds
        long iapTimeOut = 120000; // 120 seconds
        long checkTimeOut = isIap ? iapTimeOut : normalTimeOut;

        // the last pause state livs more than a minute, check if reload the game to handle the issues about data reset use server latest data
        if ((_lastPauseTime > 0 && TimerManager.GetMillisecondFromNow() - _lastPauseTime > checkTimeOut)
            || PlayerNetStateManager.IsInactiveState())
        {
            ReloadFromPauseTimeOut();
            return true;
            
            // or if the player is in inactive state, also reload
        }

        return false;
    }

    // This would be call when the data in RAM is intendedly reset to latest data from server due to pause time out
    public void ReloadFromPauseTimeOut()
    {
        Debug.Log("ReloadFromPauseTimeOut, InCenter:" + PlatformManager.Instance.GetCurrentPlatform().IsInPlatformCenter());
        if (PlatformManager.Instance.GetCurrentPlatform().IsInPlatformCenter())
        {
            return;
        }
        EventManage.Instance.SaveBuildingCginfo();
        PlayerNetStateManager.ResetNetStateManager();
        MessageBoxManager.Instance.ClearEvent();
        OnBackHome(true);
    }

    //計算軍營滿的時候的時間
    public void CheckCampFullForNotify()
    {
        if (PlayerRole == null)
        {
            return;
        }
        bool print = false;
        List<BuildingBase> barracks = new List<BuildingBase>();
        // Takes all buildings of type 8; the loops treat each as a BuildingBarracks.
        PlayerRole.GetAllBuildingByType(8, barracks, false);
        if ( barracks.Count == 0 )
        {
            return;
        }
        int allLeftSpace = PlayerRole.CampManager.GetLeftHouseSpace();
        if (allLeftSpace <= 0)
        {
            return;
        }
        // pre-check state
        bool hasProducing = false;
        foreach (BuildingBarracks barrack in barracks)
        {
            barrack.ResetForCheckClampFull();
            if (barrack.IsProducingForClampCheck)
            {
				hasProducing = true;
			}
		}
		// With nothing in production no notification is set or updated.
		if ( !hasProducing )
        {
            if (print)
            {
                Debug.Log("Start CheckCampFullForNotify Done.");
            }
			return;
		}

        // full sim
        if (print)
        {
            Debug.Log("Start CheckCampFullForNotify ...");
        }
		int allNextProductTime = 0;
		while( hasProducing )
        {
			// find first
			int perNeedSpace = 0;
			int nextProductTime = int.MaxValue;
			BuildingBarracks foundBarrack = null;
            foreach (BuildingBarracks barrack in barracks)
            {
                if (barrack.IsProducingForClampCheck)
                {
					int productTime;
					int needSpace;
					barrack.GetNextStepInfoForCheckClampFull( out productTime, out needSpace );
                    if (print)
                    {
                        Debug.Log("precheck id:" + barrack.id + ",nextProductTime:" + productTime + ", space:" + needSpace);
                    }
					if( productTime < nextProductTime )
					{
						foundBarrack = barrack;
						nextProductTime = productTime;
						perNeedSpace = needSpace;
                    }
                }
			}
			// sim to next production
			if( foundBarrack != null && nextProductTime != int.MaxValue )
			{
                if (print)
                {
                    Debug.Log("check nextProductTime:" + nextProductTime + ", space:" + perNeedSpace);
                }
				// With 10 free space and steps of 30 then 20, each needing 5, the total reaches 50
				// when space hits 0 and the loop ends; if production stops first, the total covers
				// only the simulated steps.
				allNextProductTime += nextProductTime;
				
				allLeftSpace -= perNeedSpace;

				// While space remains, every barracks is advanced by the chosen step so the next
				// pass compares their remaining times.
				if( allLeftSpace > 0 )
				{
					hasProducing = false;
					foreach (BuildingBarracks barrack in barracks)
					{
						barrack.SimToTime(nextProductTime);
						if (barrack.IsProducingForClampCheck)
						{
							hasProducing = true;
						}
					}
				}
				else
				{
					hasProducing = false;
				}
			}
			else
			{
				hasProducing = false;
			}
        }      

		// set time
		NotificationManager.Instance.SetOrUpdateNotifySameType(LeNotification.NotifyType.CampFull, allNextProductTime, Localization.instance.Get("NOFITY_ARMYREADY"), string.Empty);
	}


    /// <summary>
    /// Cycles forward through the player's constructed type-8 buildings by id. Returns null when
    /// there are none or the current one is not in the list, the first when current is null, and
    /// wraps from the last to the first; with 3 entries and current at index 2 it returns index 0.
    /// </summary>
    public BuildingBarracks GetNextBarrack(BuildingBarracks current)
    {
        List<BuildingBase> barrackList = new List<BuildingBase>();
        PlayerRole.GetAllBuildingConstructedByType(8, barrackList);

        if (barrackList.Count <= 0)
        {
            return null;
        }

        if (current != null)
        {
            int i = 0;
            for (; i < barrackList.Count; i++)
            {
                if (barrackList[i].id == current.id)
                    break;
            }

            DebugLog.Assert(i == barrackList.Count, "the barrack refference can not be found in the player's building list");

            if (i < barrackList.Count)
            {
                if (i == barrackList.Count - 1)
                {
                    return (BuildingBarracks)barrackList[0];
                }
                return (BuildingBarracks)barrackList[i + 1];
            }
            else
            {
                return null;
            }
        }
        return (BuildingBarracks)barrackList[0];
    }

    /// <summary>
    /// Mirror of GetNextBarrack: steps back and wraps from the first to the last, but a null
    /// current still gives the first entry.
    /// </summary>
    public BuildingBarracks GetPreviousBarrack(BuildingBarracks current)
    {
        List<BuildingBase> barrackList = new List<BuildingBase>();
        PlayerRole.GetAllBuildingConstructedByType(8, barrackList);

        if (barrackList.Count <= 0)
        {
            return null;
        }

        if (current != null)
        {
            int i = 0;
            for (; i < barrackList.Count; i++)
            {
                if (barrackList[i].id == current.id)
                    break;
            }

            DebugLog.Assert(i == barrackList.Count, "the barrack refference can not be found in the player's building list");

            if (i < barrackList.Count)
            {
                if (i == 0)
                {
                    return (BuildingBarracks)barrackList[barrackList.Count - 1];
                }
                return (BuildingBarracks)barrackList[i - 1];
            }
            else
            {
                return null;
            }
        }
        return (BuildingBarracks)barrackList[0];
    }

    /// <summary>
    /// Stores the pause times, saves and always queues the quit message before flushing, then quits
    /// the application.
    /// </summary>
    public void SaveGameAndQuit()
    {
        _lastPauseTime = TimerManager.GetMillisecondFromNow();
        _pauseTime = TimerManager.GetSecondFromTodayDateTime();

        if (MapDataCollection.PlayerId != 0)
        {
            if (EventManage.Instance.GetEventRun)
            {
                EventManage.Instance.SaveBuildingCginfo();
            }

            LevelSave2Server();

            CgPlayerQuit fight = new CgPlayerQuit(MapDataCollection.PlayerId);
            NetMessageCenter.Instance.AddMessage(fight);
            NetMessageCenter.Instance.Flush();
        }

        Application.Quit();
    }

    /// <summary>
    /// Goes to the challenge scene in PvP challenge mode and to ui_002 otherwise; UnLoad(false)
    /// saves before leaving.
    /// </summary>
    static public void OnAttack()
    {
        _delGotoLevel = new _DelGotoLevel(DelGotoAttackLevel);
        Instance.StartCoroutine(Instance.UnLoad(false));
    }

    static void DelGotoAttackLevel()
    {
        if ( LevelStageConfig.Pvp && LevelStageConfig.pvpMode == LevelStageConfig.PvpMode.Challenge )
        {
            LevelLoading.nextLevel = "ui_challenge";
        }
        else
        {
            LevelLoading.nextLevel = "ui_002";
        }

        LoadManager.Instance.StartUnLoading();
    }

    /// <summary>
    /// Opens the player view scene with layout viewing off.
    /// </summary>
    static public void OnViewPlayer()
    {
        _delGotoLevel = new _DelGotoLevel(DelGotoViewPlayerLevel);
        Instance.StartCoroutine(Instance.UnLoad(false));
    }
    
    static void DelGotoViewPlayerLevel()
    {
        LevelLoading.nextLevel = "ui_005";
		LevelStageConfig.bIsViewLayout = false;
        LoadManager.Instance.StartUnLoading ();
    }

    /// <summary>
    /// Same scene as OnViewPlayer but with layout viewing on.
    /// </summary>
    static public void OnViewPlayerLayout()
    {
        _delGotoLevel = new _DelGotoLevel(DelGotoViewPlayerLayoutLevel);
        Instance.StartCoroutine(Instance.UnLoad(false));
    }

    static void DelGotoViewPlayerLayoutLevel()
    {
        LevelLoading.nextLevel = "ui_005";
        LevelStageConfig.bIsViewLayout = true;
        LoadManager.Instance.StartUnLoading();
    }

    /// <summary>
    /// UnLoad saves first, then the callback goes to the replay scene.
    /// </summary>
    static public void OnReplay()
    {
        _delGotoLevel = new _DelGotoLevel(DelGotoReplayLevel);
        Instance.StartCoroutine(Instance.UnLoad(false));
    }

    static void DelGotoReplayLevel()
    {
        LevelLoading.nextLevel = "ui_003";
        LoadManager.Instance.StartUnLoading();
    }

    /// <summary>
    /// Unloads and then either enters the event scene or, when the card event is skipped, starts
    /// the TutorialStart attack map; unlike the other destinations it loads ui_loading directly.
    /// </summary>
    static public void OnEvent()
    {
        _delGotoLevel = new _DelGotoLevel(DelGotoEventLevel);
        Instance.StartCoroutine(Instance.UnLoad(false));
    }

    static void DelGotoEventLevel()
    {
        //如果是跳過畫面事件的話 轉到玩家事件場景 否則是出現cardEvent場景轉到目前狀態場景
        if ( !ConfigManager.Instance.JumpCardEvent() )
        {
            PlatformManager.Instance.GetCurrentPlatform().NeedRelogin = false;
            LevelLoading.nextLevel = "ui_006_Event";
        }
        else
        {
            LevelStageConfig.AttackMapName = "TutorialStart";
            LevelLoading.nextLevel = "ui_002";
            EventState.Instance.SetCardEventFinish = false;
        }

        Application.LoadLevel("ui_loading");
    }

    /// <summary>
    /// Logs and returns when no Level exists. bReLogin is stored in bNeedLogin, which decides both
    /// whether UnLoad saves and whether the next Login does a full server login.
    /// </summary>
    static public void OnBackHome(bool bReLogin = false)
    {
        if (Instance == null)
        {
            Debug.Log("OnBackHome:" + bReLogin + ", Level Instance is NULL!");
            return;
        }

        bNeedLogin = bReLogin;

        _delGotoLevel = new _DelGotoLevel(DelGotoBackHomeLevel);
        Instance.StartCoroutine(Instance.UnLoad(bReLogin));
    }

    /// <summary>
    /// On relogin restarts the network, resets login and event activation state, drops the static
    /// player role with its listeners and clears running events. Then it saves map data to disk
    /// unless an event was cleared, and either starts a platform relogin or returns to ui_001.
    /// </summary>
    static void DelGotoBackHomeLevel()
    {
        Debug.Log("DelGotoBackHomeLevel, PlatformManager.Instance.GetCurrentPlatform().NeedRelogin:" + PlatformManager.Instance.GetCurrentPlatform().NeedRelogin);

        bool beEventRun = false;

        if (bNeedLogin)
        {
            NetMessageCenter.Instance.Restart();
            
            //能讓事件能夠正常 先 reset 此值 
            EventManage.Instance.IsActivation = false;

            PlayerNetStateManager.getInstance().IsLoginInSuccess = false;

            if (_playerRoleCopy != null)
            {
                _playerRoleCopy.Clean();
                _playerRoleCopy.UnRegisterListener();
                NoticeDataManager.Instance.UnRegisterListener();
                _playerRoleCopy = null;
            }

            beEventRun = EventManage.Instance.GetEventRun ;

            if ( EventManage.Instance.GetEventRun )
            {
                EventManage.Clear();
                EventState.Clear();
            }
        }
		
		// beEventRun can only be true on the relogin path, so otherwise the save depends only on a
		// positive build uid.
		if ( UidTool.UIDInfo.buildUid > 0 && !beEventRun)
		{
			RecordManager.Instance().CurrentMapData.SaveRms();
			RMS.Instance.SaveToDisk();
		}
		
        if (PlatformManager.Instance.GetCurrentPlatform().NeedRelogin)
        {
            //處理回到大廳 清除事件資訊
            EventManage.Clear();
            EventState.Clear();
            ConfigManager.Instance.DebugEvent = true;
            LoadManager.Instance.StartRelogin();
        }
        else
        {
            LevelLoading.nextLevel = "ui_001";
            LoadManager.Instance.StartUnLoading();
        }
    }
}
