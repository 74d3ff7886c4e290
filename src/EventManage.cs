using System;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;

/// <summary>
/// 线性引导 (tutorial): runs the events of the GameEventEditor tables. An event starts at its start
/// action; each action (GameEventEditorAction) is carried out by the step whose ActionType it names
/// in one of the step tables (dialog, NPC, operation, rewards, loosen, init troops), then goes on to
/// StartNextAction; the last action ends the event, which starts StartNextEvent. The progress (event
/// and SaveActionID) is kept by the server (GcAllInfo.CurrentEvent, CgPlayerEventRecord 133), so a
/// new login resumes there. The tutorial runs for a new player (ConfigManager.DebugGameEventHelp).
/// </summary>
public class EventManage
{
    private enum StepType
    {
        None,
        Dialog,
        NPC,
        Operation,
        Rewards,
        Loosen,
        InitTroops,
    }

    private static EventManage _instance;

    public static EventManage Instance
    {
        get { return _instance ?? (_instance = new EventManage()); }
    }

    /// <summary>
    /// Leaves the tutorial: the next Instance starts from nothing.
    /// </summary>
    public static void Clear()
    {
        _instance = null;
    }

    private EventManage() { }

    //服务器保存的进度
    private int _firstPlayGame;
    private int _eventId;
    private int _actionId;
    private int _finishEvent;
    private int _renameCount;

    private GameEventEditorEvent _curEvent;
    private GameEventEditorAction _curAction;
    private StepType _stepType;
    private object _step;
    private bool _stepStarted;
    private float _stepTime;

    //教学关卡的英雄和士兵
    private HeroInfo _heroInfo;
    private List<DropedTroopInfo> _soliderList = new List<DropedTroopInfo>();

    /// <summary>
    /// The tutorial is switched on for this run.
    /// </summary>
    public bool IsActivation { get; set; }

    /// <summary>
    /// Whether a PVE stage switch still has to be saved with the event.
    /// </summary>
    public bool SwitchStageSave { get; set; }

    public bool GetEventRun
    {
        get { return IsActivation && _curEvent != null && _curAction != null; }
    }

    public bool IsTutorial
    {
        get { return GetEventRun; }
    }

    public bool IsLoadTeachingAttackInfo
    {
        get { return EventState.Instance.IsLoadTeachingAttackInfo; }
    }

    public HeroInfo GetHeroInfo
    {
        get { return _heroInfo; }
    }

    public List<DropedTroopInfo> GetSoliderList
    {
        get { return _soliderList; }
    }

    /// <summary>
    /// Asked at login, before the tutorial runs: a player who has not begun it (first play, or no
    /// saved event), with the tutorial and its event level switched on (ConfigManager), goes to
    /// the event level once instead of the village.
    /// </summary>
    public bool GetStartEventLevel
    {
        get
        {
            if (_finishEvent != 0 || (_firstPlayGame == 0 && _eventId != 0)
                || !ConfigManager.Instance.DebugGameEventHelp || !ConfigManager.Instance.DebugEvent)
            {
                return false;
            }
            ConfigManager.Instance.DebugEvent = false;
            _firstPlayGame = 0;
            return true;
        }
    }

    /// <summary>
    /// The equipment rewards (one, two, three stars) of the PVE stage being fought.
    /// </summary>
    public EquipName[] GetStageLevelinfos
    {
        get
        {
            PVEConfigs config = CharacterDefineData.Instance.Manager.PVEConfigsData.GetPropertyByKeyName(LevelStageConfig.AttackMapID + 1);
            if (config == null)
            {
                return null;
            }
            return new[] { ParseEquip(config.RewardOne), ParseEquip(config.RewardTwo), ParseEquip(config.RewardThree) };
        }
    }

    /// <summary>
    /// The stage belongs to an event and its equipment was not given yet.
    /// </summary>
    public bool GetIsStageLevelEquip
    {
        get
        {
            PVEConfigs config = CharacterDefineData.Instance.Manager.PVEConfigsData.GetPropertyByKeyName(LevelStageConfig.AttackMapID + 1);
            return config != null && config.EventID > 0
                && StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).LevelEventIsGetEquip != 3;
        }
    }

    #region 进度
    /// <summary>
    /// The progress the server keeps (GcAllInfo.CurrentEvent).
    /// </summary>
    public void LoadEventData(int firstPlayGame, int eventId, int actionId, int finishEvent, int renameCount)
    {
        _firstPlayGame = firstPlayGame;
        _eventId = eventId;
        _actionId = actionId;
        _finishEvent = finishEvent;
        _renameCount = renameCount;
    }

    /// <summary>
    /// Queues the progress for the server, sending at once when flush is set.
    /// </summary>
    public void SaveEventData(bool flush)
    {
        EventMacro macro = new EventMacro(_firstPlayGame, _eventId, _actionId, _finishEvent, _renameCount);
        NetMessageCenter.Instance.AddMessage(new CgPlayerEventRecord(MapDataCollection.PlayerId, macro));
        if (flush)
        {
            NetMessageCenter.Instance.Flush();
        }
    }

    /// <summary>
    /// Before the game stops or leaves: the crystals spent in the event and the progress are queued.
    /// </summary>
    public void SaveBuildingCginfo()
    {
        if (!GetEventRun)
        {
            return;
        }
        if (Level.Instance != null && Level.Instance.PlayerRole != null)
        {
            Level.Instance.PlayerRole.ResourceManager.AddSyncEventCostCrystalMsg();
        }
        SaveEventData(false);
    }
    #endregion

    #region 运行
    /// <summary>
    /// A new scene: the running step is started again in it.
    /// </summary>
    public void Init()
    {
        _stepStarted = false;
        _stepTime = 0;
    }

    /// <summary>
    /// Starts the tutorial where the server left it, when it is switched on and not finished; a
    /// running one goes on.
    /// </summary>
    public void InitiativeEvent()
    {
        if (GetEventRun || _finishEvent != 0 || !ConfigManager.Instance.DebugGameEventHelp)
        {
            return;
        }

        List<GameEventEditorEvent> events = CharacterDefineData.Instance.Manager.GameEventEditorEventData.GameEventEditorEventList;
        GameEventEditorEvent startEvent = null;
        if (_eventId > 0)
        {
            startEvent = events.Find(item => item.EventID == _eventId);
        }
        if (startEvent == null)
        {
            foreach (GameEventEditorEvent item in events)
            {
                if (item.EventStart == EventStartCondition.Login && (startEvent == null || item.EventID < startEvent.EventID))
                {
                    startEvent = item;
                }
            }
        }
        if (startEvent == null)
        {
            return;
        }

        IsActivation = true;
        int actionId = _eventId == startEvent.EventID && _actionId > 0 ? _actionId : startEvent.EventStartActionID;
        StartEvent(startEvent, actionId);
    }

    /// <summary>
    /// Debug: runs the tutorial now, from where it stands.
    /// </summary>
    public void LoadEventRun()
    {
        if (!GetEventRun)
        {
            _finishEvent = 0;
            InitiativeEvent();
        }
        Init();
    }

    public void Update()
    {
        if (!GetEventRun)
        {
            return;
        }

        EventState state = EventState.Instance;
        if (state.HideTipText)
        {
            state.HideTipText = false;
            if (GameEventViewManage.Instance != null)
            {
                GameEventViewManage.Instance.HideTipText();
            }
        }

        if (!_stepStarted)
        {
            if (!IsInStepScene())
            {
                GotoTeachingBattleFromEventScene();
                return;
            }
            StartStep();
            return;
        }

        _stepTime += UnityEngine.Time.deltaTime;
        switch (_stepType)
        {
            case StepType.Operation:
                {
                    GameEventEditorOperationAction operation = (GameEventEditorOperationAction)_step;
                    if (operation.CompleteConditions == CompleteConditionsType.Time)
                    {
                        if (_stepTime >= operation.DelayTimeNumber)
                        {
                            CompleteAction();
                        }
                    }
                    else if (state.IsClickPause)
                    {
                        // 战斗中的点击 (SceneAttack.DropUnit)
                        state.IsClickPause = false;
                        CompleteAction();
                    }
                }
                break;
            case StepType.Loosen:
                {
                    GameEventEditorLoosenAction loosen = (GameEventEditorLoosenAction)_step;
                    if (loosen.FinishCondition == FinishConditionType.Click && state.IsClickPause)
                    {
                        state.IsClickPause = false;
                        CompleteAction();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The player pressed a tutorial button; it ends an operation step that points at it, or a
    /// loosen step that ends on a click.
    /// </summary>
    public void OnTipButtonClick(TipButtonType type)
    {
        if (!GetEventRun || !_stepStarted)
        {
            return;
        }
        if (_stepType == StepType.Operation)
        {
            GameEventEditorOperationAction operation = (GameEventEditorOperationAction)_step;
            if (operation.CompleteConditions == CompleteConditionsType.Click && (operation.TipButton == type || operation.TipButton == TipButtonType.None))
            {
                CompleteAction();
            }
        }
        else if (_stepType == StepType.Loosen && ((GameEventEditorLoosenAction)_step).FinishCondition == FinishConditionType.Click)
        {
            CompleteAction();
        }
    }

    /// <summary>
    /// The player read the last text of the dialog step.
    /// </summary>
    public void OnDialogFinish()
    {
        if (GetEventRun && _stepStarted && _stepType == StepType.Dialog)
        {
            EventState.Instance.IsEventDialoging = false;
            CompleteAction();
        }
    }

    /// <summary>
    /// The battle is over: a step waiting for it ends and the progress is sent.
    /// </summary>
    public void AttackEndSaveEvent()
    {
        if (!GetEventRun)
        {
            return;
        }
        if (_stepStarted && _stepType == StepType.Loosen && ((GameEventEditorLoosenAction)_step).FinishCondition == FinishConditionType.Win)
        {
            CompleteAction();
        }
        SaveEventData(true);
    }

    /// <summary>
    /// A stage result of the tutorial is kept: the progress is queued, and sent when flush is set.
    /// </summary>
    public void SwitchStageSaveEvent(bool flush)
    {
        SwitchStageSave = true;
        SaveEventData(flush);
    }

    /// <summary>
    /// A finished stage that belongs to an event makes that event the next one to run.
    /// </summary>
    public void EventAttackSwitchStage()
    {
        PVEConfigs config = CharacterDefineData.Instance.Manager.PVEConfigsData.GetPropertyByKeyName(LevelStageConfig.AttackMapID + 1);
        if (config == null || config.EventID <= 0 || config.EventID == _eventId)
        {
            return;
        }
        GameEventEditorEvent stageEvent = CharacterDefineData.Instance.Manager.GameEventEditorEventData.GameEventEditorEventList.Find(item => item.EventID == config.EventID);
        if (stageEvent != null)
        {
            StartEvent(stageEvent, stageEvent.EventStartActionID);
            SaveEventData(false);
        }
    }

    /// <summary>
    /// While a step holds the player to one thing, a building menu opens only for a step that
    /// points at a button or lets the player loose.
    /// </summary>
    public bool SelectBuildingIsEventBuilding()
    {
        if (!GetEventRun)
        {
            return true;
        }
        EventState state = EventState.Instance;
        return state.IsLoosen || state.NowTipButtonType != TipButtonType.None;
    }
    #endregion

    #region 事件与行为
    private void StartEvent(GameEventEditorEvent gameEvent, int actionId)
    {
        _curEvent = gameEvent;
        _eventId = gameEvent.EventID;
        StartAction(actionId);
    }

    private void StartAction(int actionId)
    {
        _curAction = CharacterDefineData.Instance.Manager.GameEventEditorActionData.GameEventEditorActionList.Find(item => item.ActionID == actionId);
        if (_curAction == null)
        {
            FinishEvent();
            return;
        }
        _stepType = FindStep(_curAction.ActionType, out _step);
        _stepStarted = false;
        _stepTime = 0;
        if (IsInStepScene())
        {
            StartStep();
        }
    }

    /// <summary>
    /// Operation and loosen steps belong to the village or to a battle; they wait for their scene.
    /// </summary>
    private bool IsInStepScene()
    {
        GameRuningStateType running;
        if (_stepType == StepType.Operation)
        {
            running = ((GameEventEditorOperationAction)_step).GameRuningState;
        }
        else if (_stepType == StepType.Loosen)
        {
            running = ((GameEventEditorLoosenAction)_step).GameRuningState;
        }
        else
        {
            return true;
        }
        if (Level.Instance == null || Level.Instance.gameScene == null)
        {
            return true;
        }
        SceneBase.GameModeType mode = Level.Instance.gameScene.GameMode;
        return running == GameRuningStateType.Attack ? mode == SceneBase.GameModeType.Attack : mode != SceneBase.GameModeType.Attack;
    }

    /// <summary>
    /// The card event scene has told its story when a step asks for a battle: the teaching battle
    /// (map TutorialStart, stage -1) is loaded.
    /// </summary>
    private void GotoTeachingBattleFromEventScene()
    {
        if (Level.Instance == null || Level.Instance.gameScene == null
            || Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Event || Level.Instance.IsGotoLevel())
        {
            return;
        }
        EventState.Instance.SetCardEventFinish = true;
        LevelStageConfig.Pvp = false;
        LevelStageConfig.AttackMapID = -1;
        LevelStageConfig.AttackMapName = "TutorialStart";
        Level.OnAttack();
    }

    private void StartStep()
    {
        _stepStarted = true;
        _stepTime = 0;

        EventState state = EventState.Instance;
        ResetStepState();

        GameEventViewManage view = GameEventViewManage.Instance;
        if (view != null && !string.IsNullOrEmpty(_curAction.TipTextID))
        {
            view.ShowTipText(Localization.instance.Get(_curAction.TipTextID));
        }

        switch (_stepType)
        {
            case StepType.Dialog:
                state.IsEventDialoging = true;
                if (view != null)
                {
                    view.ShowDialog((GameEventEditorDialogAction)_step);
                }
                else
                {
                    OnDialogFinish();
                }
                break;
            case StepType.Operation:
                {
                    GameEventEditorOperationAction operation = (GameEventEditorOperationAction)_step;
                    state.NowTipButtonType = operation.TipButton;
                    state.ClickRange = operation.TipPostion;
                    state.BuildingCreatPos = operation.BuildingCreatPos;
                    state.IsNotShowArrow = operation.TipArrowType == 0;
                    if (view != null)
                    {
                        view.ShowArrow(operation.TipButton);
                    }
                }
                break;
            case StepType.Loosen:
                state.IsLoosen = true;
                break;
            case StepType.Rewards:
                GiveReward((GameEventEditorRewardsAction)_step);
                CompleteAction();
                break;
            case StepType.InitTroops:
                LoadTeachingTroops((GameEventEditorInitTroops)_step);
                CompleteAction();
                break;
            default:
                // NPC steps and actions without a step go on at once.
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Forgets what the last step asked for; what the player was given (equipment) stays.
    /// </summary>
    private static void ResetStepState()
    {
        EventState state = EventState.Instance;
        state.NowTipButtonType = TipButtonType.None;
        state.ClickRange = null;
        state.BuildingCreatPos = null;
        state.IsEventDialoging = false;
        state.IsLoosen = false;
        state.IsClickPause = false;
    }

    private void CompleteAction()
    {
        GameEventEditorAction action = _curAction;
        if (action.SaveActionID > 0)
        {
            _actionId = action.SaveActionID;
            SaveEventData(false);
        }
        if (GameEventViewManage.Instance != null)
        {
            GameEventViewManage.Instance.HideTipText();
        }
        if (action.StartNextAction > 0)
        {
            StartAction(action.StartNextAction);
        }
        else
        {
            FinishEvent();
        }
    }

    /// <summary>
    /// The next event starts at once when it follows this one (EventStart Finish); one that starts
    /// at login waits for it. With no next event the tutorial is over.
    /// </summary>
    private void FinishEvent()
    {
        int nextId = _curEvent.StartNextEvent;
        GameEventEditorEvent next = nextId > 0
            ? CharacterDefineData.Instance.Manager.GameEventEditorEventData.GameEventEditorEventList.Find(item => item.EventID == nextId)
            : null;
        _curAction = null;
        if (next != null)
        {
            _eventId = next.EventID;
            _actionId = next.EventStartActionID;
            if (next.EventStart == EventStartCondition.Finish)
            {
                StartEvent(next, next.EventStartActionID);
            }
            else
            {
                _curEvent = null;
                SaveEventData(true);
            }
            return;
        }

        _curEvent = null;
        _finishEvent = 1;
        IsActivation = false;
        ResetStepState();
        if (GameEventViewManage.Instance != null)
        {
            GameEventViewManage.Instance.HideTipText();
        }
        SaveEventData(true);
        // What the tutorial held back: a new player's first-start dialogs.
        LoginManager.Instance.ShowFirstStart();
    }

    private StepType FindStep(int actionType, out object step)
    {
        var tables = CharacterDefineData.Instance.Manager;
        step = tables.GameEventEditorDialogActionData.GameEventEditorDialogActionList.Find(item => item.ActionType == actionType);
        if (step != null)
        {
            return StepType.Dialog;
        }
        step = tables.GameEventEditorOperationActionData.GameEventEditorOperationActionList.Find(item => item.ActionType == actionType);
        if (step != null)
        {
            return StepType.Operation;
        }
        step = tables.GameEventEditorLoosenActionData.GameEventEditorLoosenActionList.Find(item => item.ActionType == actionType);
        if (step != null)
        {
            return StepType.Loosen;
        }
        step = tables.GameEventEditorRewardsActionData.GameEventEditorRewardsActionList.Find(item => item.ActionType == actionType);
        if (step != null)
        {
            return StepType.Rewards;
        }
        step = tables.GameEventEditorInitTroopsData.GameEventEditorInitTroopsList.Find(item => item.ActionType == actionType);
        if (step != null)
        {
            return StepType.InitTroops;
        }
        step = tables.GameEventEditorNPCActionData.GameEventEditorNPCActionList.Find(item => item.ActionType == actionType);
        return step != null ? StepType.NPC : StepType.None;
    }

    /// <summary>
    /// Resources go to the player at once; equipment is fetched by the battle report view.
    /// </summary>
    private void GiveReward(GameEventEditorRewardsAction reward)
    {
        if (reward.RewardActionType == RewardType.Equipment)
        {
            EventState.Instance.IsGetEquipment = true;
            EventState.Instance.HaveEquipName = reward.EquipmentName;
            return;
        }
        if (Level.Instance == null || Level.Instance.PlayerRole == null)
        {
            return;
        }
        ResourceManager resource = Level.Instance.PlayerRole.ResourceManager;
        switch (reward.RewardActionType)
        {
            case RewardType.Gold:
                resource.AddGold(reward.RewardNumber);
                break;
            case RewardType.Mana:
                resource.AddMana(reward.RewardNumber);
                break;
            case RewardType.Soul:
                resource.AddSoul(reward.RewardNumber);
                break;
            case RewardType.Crystal:
                resource.AddCrystal(reward.RewardNumber);
                break;
        }
    }

    /// <summary>
    /// The army of the teaching battle, which SceneAttack takes instead of the player's camps.
    /// </summary>
    private void LoadTeachingTroops(GameEventEditorInitTroops troops)
    {
        _soliderList = new List<DropedTroopInfo>();
        for (int i = 0; i < troops.TroopsType.Length; i++)
        {
            TroopName name;
            if (!Enum.TryParse(troops.TroopsType[i], out name))
            {
                DebugLog.LogError("tutorial troop unknown: " + troops.TroopsType[i]);
                continue;
            }
            byte level = (byte)(i < troops.TroopsLV.Length ? troops.TroopsLV[i] : 1);
            short number = (short)(i < troops.TroopsNumber.Length ? troops.TroopsNumber[i] : 0);
            _soliderList.Add(new DropedTroopInfo((byte)name, number, level));
        }

        _heroInfo = new HeroInfo();
        _heroInfo.HeroName = (int)troops.HeroType;
        _heroInfo.Level = troops.HeroLV;
        HeroBase hero = Level.Instance != null && Level.Instance.PlayerRole != null
            ? Level.Instance.PlayerRole.GetHeroSummonManager().GetHeroByType(troops.HeroType)
            : null;
        if (hero != null)
        {
            _heroInfo.HP = hero.GetLife(troops.HeroLV);
        }
        for (int i = 0; i < troops.HeroSkillsNumber.Length; i++)
        {
            _heroInfo.skillInfoList.Add(new HeroSkillInfoMacro((int)SkillInfo.GetHeroSkill(troops.HeroType, i), troops.HeroSkillsNumber[i], 0));
        }
        EventState.Instance.IsLoadTeachingAttackInfo = true;
    }

    private static EquipName ParseEquip(string name)
    {
        EquipName equip;
        return !string.IsNullOrEmpty(name) && Enum.TryParse(name, out equip) ? equip : 0;
    }
    #endregion
}
