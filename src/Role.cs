/*
 * Holds one side's city: the master building list with typed sub-lists and quick references,
 * tracked bullets, hero and troop data, player level, experience, fame and crystal, and the
 * managers it builds or creates on first access. Load code feeds saved data in through
 * FillDataByRoleRecordMacro and then ReadFuncRecord, while FillRoleHeroMacord writes hero,
 * equipment and player values back into a record. Several setters and requests act only in
 * Building mode when this instance is Level.Instance.PlayerRole; otherwise the role acts as a
 * defender. Update animates buildings on every call but runs their logic only while buildingRun is
 * true and production is not paused. Layout backup and layout viewing are server round trips
 * through MsgTools that finish in the DelOn handlers.
 */
#region Usings

using System;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using SolroVel.Agent;
using Message;
using UnityEngine;

#endregion

public class Role
{
	/// <summary>
	/// The research center manager, the hero summon manager and the first Troops are given this
	/// role here; the other managers take no arguments. The inventory, item bag, rune message and
	/// clan managers are not built here but created by their properties on first access.
	/// </summary>
	public Role()
	{
		ResourceManager = new ResourceManager();
		CampManager = new CampManager();
		ResearchCenterManager = new ResearchCenterManager(this);
		heroSummonManager = new HeroSummonManager(this);
		SundriesManager = new SundriesManager();
		AdorningManager = new AdorningManager();
		trainingEventManager = new TrainingEventManager();

		_troops = new Troops(this);

		// Production starts unpaused and rune markers start visible outside Building mode; Clean
		// restores the same rune default.
		_producePause = false;
		_bDisplayBuildingRuneInfo = true;
	}

	#region Build & Data

	/// <summary>
	/// The building most recently placed through CreateBuilding; it stays set after commit, and
	/// HasBuildingWaitingCommitCreate tells whether it is still uncommitted (IsCreated false).
	/// </summary>
	private BuildingBase _curCreateBuilding;
	private Troops _troops;
	/// <summary>
	/// When false, Update still animates buildings but skips their Run step and the manager
	/// updates.
	/// </summary>
	public bool buildingRun = true;

	/// <summary>
	/// Dirty flag for the city layout: set by ChangeBuildLayout, cleared by a successful backup
	/// reply or ResetBuildLayout, and overwritten on load from the saved buildLayoutChanged value.
	/// </summary>
	private bool _buildLayoutChanged;

	public void ResetBuildLayout()
	{
		_buildLayoutChanged = false;
	}

	//备份build layout
	public void BackupBuildLayout()
	{
		// 不在编辑模式不需要备份，普通玩家
		if((SceneBase.GameModeType.Building != Level.Instance.gameScene.GameMode) || (this != Level.Instance.PlayerRole))
		{
			// 如果在pvp或者pve模式下这个就是防守方
			return;
		}
		
		// Only one awaited request at a time: if MsgTools is still waiting on a reply, this backup
		// request is dropped rather than queued, and the layout stays flagged as changed.
		if(MsgTools.Instance.IsWait())
		{
			return;
		}
			
		//发到服务器备份
		Level.Instance.LevelSave2Server();

		// The level is pushed to the server just before this copy request, so the backup follows
		// the save in send order. The loading animation plays while the reply is awaited, and
		// DelOnSaveBuildLayoutResult handles GC_BACKUP_COPY_RESULT.
		var msg = new Message.CgBackupCopy(MapDataCollection.PlayerId);
			
		LoadManager.Instance.PlayLoadingAnim();
		MsgTools.Instance.SendMsgAndWaitResponse(msg, null, Message.MessageType.GC_BACKUP_COPY_RESULT, DelOnSaveBuildLayoutResult);
	}

	/// <summary>
	/// Returns MsgTools.FALSE when the reply is of another type or reports failure, leaving the
	/// changed flag set so a later backup can run again; on success it shows the localized success
	/// text and clears the flag.
	/// </summary>
	private int DelOnSaveBuildLayoutResult(IInGameMessage msg)
	{
		if(null == this)
		{
			return MsgTools.FALSE;
		}
		
		GcBackupCopyResult priMsg = msg as GcBackupCopyResult;
		if((null == priMsg) || (!priMsg.Result))
		{
			return MsgTools.FALSE;
		}

		LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("BACKUP_CITY_LAYOUT_SUCCESS"),
													Color.white, offsetY: 0f);
		ResetBuildLayout();
		
		return MsgTools.TRUE;
	}
	
	// 标记build layout改变
	public void ChangeBuildLayout()
	{
		// 副本中不记录build layout更改标记
		if(EventManage.Instance.GetEventRun)
		{
			// While an event stage runs, layout edits are not flagged, so changes made there never
			// lead to a backup.
			return;
		}

		_buildLayoutChanged = true;
	}

	// 检查build layout是否改变
	public bool IsBuildLayoutChanged()
	{
		return _buildLayoutChanged;
	}
	
	/// <summary>
	/// Requests the saved copy of the local player's own layout; the player id is passed both as
	/// requester and as target.
	/// </summary>
	public void ViewBackupBuildLayout()
	{
		if(MsgTools.Instance.IsWait())
		{
			return;
		}

		Message.CgGetPlayerCopyInfo msg;
		msg = new Message.CgGetPlayerCopyInfo(MapDataCollection.PlayerId, MapDataCollection.PlayerId);
		LoadManager.Instance.PlayLoadingAnim();
		MsgTools.Instance.SendMsgAndWaitResponse(msg, null, Message.MessageType.GC_GET_PLAYER_COPY_INFO, DelOnViewBackupBuildLayoutResult);
	}

	/// <summary>
	/// Builds a MapDataCollection from the reply, hands it and the alliance info to
	/// BattleLogManager as the defender's details, switches the stage config to PvP, and only then
	/// opens the layout view through Level.OnViewPlayerLayout.
	/// </summary>
	private int DelOnViewBackupBuildLayoutResult(IInGameMessage msg)
	{
		if(null == this)
		{
			return MsgTools.FALSE;
		}
		
		GcGetPlayerCopyInfo priMsg = msg as GcGetPlayerCopyInfo;
		if(null == priMsg)
		{
			return MsgTools.FALSE;
		}

		// 搜索被攻击方的信息
		var playerDetails = new MapDataCollection();
		playerDetails.ReadFromNetMessage(priMsg);

		BattleLogManager.Instance.PlayerDetails = playerDetails;
		BattleLogManager.Instance.SetDefenderAlliance(priMsg.AllianceId, priMsg.AllianceIconType, priMsg.AllianceName);
		
		LevelStageConfig.Pvp = true;
		
		Level.OnViewPlayerLayout();
		return MsgTools.TRUE;
	}
	#endregion

	/// <summary>
	/// Rune marker visibility used outside Building mode; in Building mode the saved ShowRune
	/// setting decides instead.
	/// </summary>
	private bool _bDisplayBuildingRuneInfo;

	public bool IsDisplayBuildingRuneInfo
	{
		get
		{
			// 主菜单特殊对待
			if(SceneBase.GameModeType.Building == Level.Instance.gameScene.GameMode)
			{
				return Level.SettingData.ShowRune;
			}
			else
			{
				return _bDisplayBuildingRuneInfo;
			}
		}
	}

	/// <summary>
	/// Only the field is toggled, so in Building mode the value pushed to buildings still comes
	/// from the setting and nothing visibly changes until the mode does.
	/// </summary>
	public void SwitchBuildingsRuneInfoDisplayStatus()
	{
		_bDisplayBuildingRuneInfo = !_bDisplayBuildingRuneInfo;
		ChangeShowRuneInfoStatus();
	}

	/// <summary>
	/// Pushes the effective visibility from IsDisplayBuildingRuneInfo to every building in the
	/// list, including a placement not yet committed.
	/// </summary>
	public void ChangeShowRuneInfoStatus()
	{
		for(int i = 0; i < _buildingList.Count; ++i)
		{
			_buildingList[i].ChangeShowRuneInfoStatus(IsDisplayBuildingRuneInfo);
		}
	}

	// 是主角的状态
	public ChallengeSectionType PlayerChallengeSectionType
	{
		get; set;
	}

	// 检查是否能够挑战,只有竞技场的标准
	public bool CanChallenge()
	{
		// Checks the arena of Level.Instance.PlayerRole, not of this role, plus ChallengeCount;
		// true only if that arena exists, its level is above 0 and at least one challenge remains.
		// Example: an arena at level 2 with a count of 0 gives false.
		return (!((null == Level.Instance.PlayerRole.BuildingArena) || (Level.Instance.PlayerRole.BuildingArena.BuildingLevel <= 0) || (ChallengeCount <= 0)));
	}

	/// <summary>
	/// Stored in RecordManager's current map data rather than on the role, so every Role instance
	/// reads and writes the same counter, as does ChallengeCheckTime.
	/// </summary>
	public int ChallengeCount
	{
		get
		{
			return RecordManager.Instance().CurrentMapData.challengeCount;
		}
		set
		{
			RecordManager.Instance().CurrentMapData.challengeCount = value;
		}
	}

	public long ChallengeCheckTime
	{
		get
		{
			return RecordManager.Instance().CurrentMapData.challengeCheckTime;
		}
		set
		{
			RecordManager.Instance().CurrentMapData.challengeCheckTime = value;
		}
	}

	/// <summary>
	/// This and the next three properties forward to the arena building and fall back to 0 or false
	/// when the role has no arena.
	/// </summary>
	public int MaxChallengCount
	{
		get
		{
			if(null != _buildingArena)
			{
				return _buildingArena.MaxChallengCount;
			}

			return 0;
		}
	}

	public bool IsChallengCountRecovering
	{
		get
		{
			if(null != _buildingArena)
			{
				return _buildingArena.IsChallengCountRecovering;
			}
			
			return false;
		}
	}
	
	public long LeftRecoverChallengeTime
	{
		get
		{
			if(null != _buildingArena)
			{
				return _buildingArena.LeftRecoverChallengeTime;
			}
			
			return 0L;
		}
	}

	public long TotalLeftRecoverChallengeTime
	{
		get
		{
			if(null != _buildingArena)
			{
				return _buildingArena.TotalLeftRecoverChallengeTime;
			}
			
			return 0L;
		}
	}

	/// <summary>
	/// Ignored outside Building mode or for a defender role; otherwise forwarded to the arena, and
	/// nothing happens if there is none.
	/// </summary>
	public void BuyChallengeCount(int num)
	{
		if((SceneBase.GameModeType.Building != Level.Instance.gameScene.GameMode) || (this != Level.Instance.PlayerRole))
		{
			// 如果在pvp或者pve模式下这个就是防守方
			return;
		}

		if(null != _buildingArena)
		{
			_buildingArena.BuyChallengeCount(num);
		}
	}

	/// <summary>
	/// Returns 0 outside Building mode, for a defender role, or without an arena; otherwise the
	/// arena's cost for buying num challenges.
	/// </summary>
	public int ChallengeCountCost(int num)
	{
		if((SceneBase.GameModeType.Building != Level.Instance.gameScene.GameMode) || (this != Level.Instance.PlayerRole))
		{
			// 如果在pvp或者pve模式下这个就是防守方
			return 0;
		}

		if(null != _buildingArena)
		{
			return _buildingArena.ChallengeCountCost(num);
		}
		
		return 0;
	}
	
	#region InventoryManager

	private InventoryManager _inventoryManager;

	/// <summary>
	/// Created on first access, so Clean, RegisterListener and the load path instantiate it if
	/// nothing has touched it yet.
	/// </summary>
	public InventoryManager InvetoryManager
	{
		get{
			if (_inventoryManager == null) {
				_inventoryManager = new InventoryManager ();
			}

			return _inventoryManager;
		}
	}
	
	#endregion

	#region ItemBagManager

	private ItemBagManager _itemBagManager;

	public ItemBagManager ItemBagManager
	{
		get{
			if (_itemBagManager == null) {
				_itemBagManager = new ItemBagManager ();
			}
			
			return _itemBagManager;
		}
	}
	#endregion

	#region RuneMessageManager
	
	private RuneMessageManager _runeMessageManager;
	
	public RuneMessageManager RuneMessageManager
	{
		// Created on first access with a reference to this role, like the item bag manager above
		// but with the role passed in.
		get{
			if (_runeMessageManager == null) {
				_runeMessageManager = new RuneMessageManager (this);
			}
			
			return _runeMessageManager;
		}
	}
	
	#endregion

	/// <summary>
	/// Hero type number of the active hero, cast to HeroName for lookups; values of 0 or below are
	/// treated as no active hero by CurActiveHero and HasArmy.
	/// </summary>
	private int _currentActiveHeroName;

	public int currentActiveHeroName
	{
		get{ return _currentActiveHeroName; }
		set{
			// When switching away from a previously set hero, that hero's troop buffs are removed
			// and its pet buffs refreshed before the new hero's equipment buffs are applied.
			// Setting the same value again skips the removal but still reapplies the equipment
			// buffs.
			if(_currentActiveHeroName > 0 && _currentActiveHeroName != value)
			{
				HeroBase oldHero = GetHeroSummonManager().GetHeroByType((HeroName)_currentActiveHeroName);
				if(oldHero != null)
				{
					oldHero.EquipmentPackage.RemoveTroopsBuff();
					oldHero.EquipmentPackage.RefeshPetsBuff();
				}
			}

			_currentActiveHeroName = value;
			HeroBase heroData = GetHeroSummonManager().GetHeroByType((HeroName)_currentActiveHeroName);

			if(heroData != null)
			{
				heroData.EquipmentPackage.RefeshBuffByEquipment();
			}

			// 不在编辑模式不需要保存，普通玩家
			if ((SceneBase.GameModeType.Building == Level.Instance.gameScene.GameMode) && (this == Level.Instance.PlayerRole))
			{
				// 修改当前英雄
				MapChangesetCollection.Instance().SetChangeValueInt(MapChangesetCollection.ChangestValueType.currentActiveHero, 0, _currentActiveHeroName);
			}
		}
	}
	
	/// <summary>
	/// Created once in the constructor; Clean clears these managers but never replaces them.
	/// </summary>
	public readonly HeroSummonManager heroSummonManager;
	public readonly TrainingEventManager trainingEventManager;

	#region 注册监听
	/// <summary>
	/// Registers the clan, inventory, item bag and rune message managers and the global notice
	/// manager; reading the lazy properties here creates those managers if needed.
	/// UnRegisterListener undoes the same set in the same order.
	/// </summary>
	public void RegisterListener()
	{
		UnityEngine.Debug.Log("Role.RegisterListener------------------->>");
		ClanManager.RegisterListener();
		InvetoryManager.RegisterListener();
		ItemBagManager.RegisterListener();
		RuneMessageManager.RegisterListener();
		NoticeDataManager.Instance.RegisterListener();
	}
	
	public void UnRegisterListener()
	{
		UnityEngine.Debug.Log("Role.UnRegisterListener------------------->>");
		ClanManager.UnRegisterListener();
		InvetoryManager.UnRegisterListener();
		ItemBagManager.UnRegisterListener();
		RuneMessageManager.UnRegisterListener();
		NoticeDataManager.Instance.UnRegisterListener();
	}

	#endregion
	
	#region map data

	

	/// <summary>
	/// Master list of all buildings, committed or not; the wall, trap and worker shack lists and
	/// the alliance center, research center and arena fields are filled from additions only through
	/// AddBuilding.
	/// </summary>
	private readonly List<BuildingBase> _buildingList = new List<BuildingBase>();
	private readonly List<BuildingSort> _buildingSortlist = new List<BuildingSort>();

	/// <summary>
	/// Resets the role for reuse: lists emptied, quick references nulled, managers cleaned and
	/// _troops set to null, so Troops returns null until InitTroops is called again.
	/// </summary>
	public void Clean()
	{
		_buildingList.Clear();
		_bulletList.Clear();
		_curCreateBuilding = null;
		HeroInfoList.Clear();
		_troops = null;

		ResourceManager.Clean();
		CampManager.Clean();
		heroSummonManager.Clean();
		SundriesManager.Clean();
		InvetoryManager.Clean();
		_levelupObj = null;
		_wallList.Clear();
		_trapList.Clear();
		_buildingAllianceCenter = null;
		_buildingResearchCenter = null;
		_buildingArena = null;
		_workerShackList.Clear();
		trainingEventManager.Clear();
		AdorningManager.RemoveAllAdorning();
		_bDisplayBuildingRuneInfo = true;
	}

	#endregion

	#region manager
	public ResourceManager ResourceManager
	{
		get; private set;
	}

	public CampManager CampManager
	{
		get; private set;
	}

	public ResearchCenterManager ResearchCenterManager
	{
		get; private set;
	}

	public SundriesManager SundriesManager
	{
		get; private set;
	}

	public AdorningManager AdorningManager
	{
		get; private set;
	}

	private ClanManager _clanManager;

	public ClanManager ClanManager
	{
		// Created on first access by the null-coalescing assignment.
		get { return _clanManager ?? (_clanManager = new ClanManager()); }
	}
	#endregion

	public string RoleName { get; set; }

	/// <summary>
	/// Starts at 1; the PlayerExp setter advances it directly, and load code assigns it before
	/// setting experience.
	/// </summary>
	private int _playerLevel = 1;
	public int PlayerLevel
	{
		get{ return _playerLevel; }
		set{ _playerLevel = value; }
	}

	/// <summary>
	/// Fame, crystal and experience are kept as byte arrays made by BufferBite.Bite and read back
	/// with BufferBite.DebiteInt; an array that was never set reads as 0.
	/// </summary>
	private byte[] _playerFameBytes;

	public int PlayerFame
	{
		get
		{
			if (_playerFameBytes == null)
			{
				return 0;
			}
			return BufferBite.DebiteInt(_playerFameBytes);
		}
		set
		{
			// The achievement trigger receives the raw new value on every set, including the
			// assignment made while loading a role record.
			AchievementManager.Instance.TriggerAchievement(TriggerType.Gain, value, "Fame");
			_playerFameBytes = BufferBite.Bite(value);

			if ((SceneBase.GameModeType.Building == Level.Instance.gameScene.GameMode) && (this == Level.Instance.PlayerRole))
			{
				// 通知玩家信息改变
				MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangePlayerInfo));

				Dictionary<string, string> logEvent = new Dictionary<string, string>();
				int fameLevel = 0;

				// Bands for the analytics event: below 250 is 1, each further 250 up to 1000 adds
				// one, and 1000 or more is 5. Example: 600 lies in the 500 to 749 band, so
				// FameLevel is 3.
				if (value < 250)
					fameLevel = 1;
				else if (value < 500)
					fameLevel = 2;
				else if (value < 750)
					fameLevel = 3;
				else if (value < 1000)
					fameLevel = 4;
				else
					fameLevel = 5;

				logEvent["FameLevel"] = fameLevel.ToString();
				NativeBridges.LogEventWithParam(UserLogEventDefine.FAME_CHANGE, logEvent);
			}
		}
	}

	private byte[] _crystalBytes;

	public int Crystal
	{
		get
		{
			if (_crystalBytes == null)
			{
				return 0;
			}
			return BufferBite.DebiteInt(_crystalBytes);
		}
		// Setting crystal sends no GUI message and no analytics, unlike fame and experience.
		set{ _crystalBytes = BufferBite.Bite(value); }
	}

	private byte[] _playerExpBytes;

	public int PlayerExp
	{
		get
		{

			if (_playerExpBytes == null)
			{
				return 0;
			}
			return BufferBite.DebiteInt(_playerExpBytes);

		}
		set
		{
			// The value is taken as experience within the current level. If it reaches that
			// level's Exp threshold, the level rises and the threshold is subtracted, repeating
			// with each next level's threshold until the remainder is below it or no row exists.
			// Example with thresholds 100 for level 1 and 200 for level 2: setting 350 gives level
			// 2 with 250, then level 3 with 50, and 50 is stored.
			var levelInfo = CharacterDefineData.Instance.Manager.PlayerLevelInfoData.GetPropertyByKeyName(_playerLevel);
			if (levelInfo != null && value >= levelInfo.Exp)
			{
				_playerLevel++;
				var playExp = value - levelInfo.Exp;
				levelInfo = CharacterDefineData.Instance.Manager.PlayerLevelInfoData.GetPropertyByKeyName(_playerLevel);
				while (levelInfo != null && playExp >= levelInfo.Exp)
				{
					_playerLevel++;

					playExp -= levelInfo.Exp;
					levelInfo = CharacterDefineData.Instance.Manager.PlayerLevelInfoData.GetPropertyByKeyName(_playerLevel);
				}
				_playerExpBytes = BufferBite.Bite(playExp);

				// The effect and the level analytics fire once per set, however many levels were
				// gained.
				LevelupEffect();

				if ((SceneBase.GameModeType.Building == Level.Instance.gameScene.GameMode) && (this == Level.Instance.PlayerRole))
				{
					Dictionary<string, string> logEvent = new Dictionary<string, string>();
					logEvent["Level"] = _playerLevel.ToString();
					NativeBridges.LogEventWithParam(UserLogEventDefine.PLAYER_LEVEL, logEvent);
				}
			}
			else
			{
				// Below the threshold, or with no table row for the current level, the value is
				// stored unchanged and the level stays.
				_playerExpBytes = BufferBite.Bite(value);
			}

			// The info-change message goes out in both branches, but only for the player role in
			// Building mode.
			if ((SceneBase.GameModeType.Building == Level.Instance.gameScene.GameMode) && (this == Level.Instance.PlayerRole))
			{
				// 通知玩家信息改变
				MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangePlayerInfo));
			}
		}
	}

	public int PlayerCurMaxExp
	{
		get
		{
			// Threshold of the current level, the same table row the PlayerExp setter compares
			// against.
			var levelInfo = CharacterDefineData.Instance.Manager.PlayerLevelInfoData.GetPropertyByKeyName(_playerLevel);
			return levelInfo.Exp;
		}
	}

	GameObject _levelupObj;

	/// <summary>
	/// The first call loads the LevelUp prefab from Resources, instantiates it under the UI camera
	/// and places it at the viewport's top-left corner (0, 1) with a local offset and mirrored X
	/// scale; later calls only replay its Animation. If the prefab fails to load, the field stays
	/// null and the next call tries again.
	/// </summary>
	void LevelupEffect()
	{
		if (_levelupObj == null)
		{
			_levelupObj = Resources.Load("Plat/Fx/LevelUp") as GameObject;
			if (_levelupObj)
			{
				_levelupObj = UnityEngine.Object.Instantiate(_levelupObj) as GameObject;
				_levelupObj.transform.parent = UIManager.Instance.uiCamera.transform;
				Vector3 pos = UIManager.Instance.uiCamera.ViewportToWorldPoint(new Vector3(0, 1, 0));
				_levelupObj.transform.position = pos;
				_levelupObj.transform.localPosition += new Vector3(0, -30f, -100);
				_levelupObj.transform.localScale = new Vector3(-40, 40, 1);
			}
		}
		else
		{
			Animation ani = _levelupObj.GetComponent<Animation>();
			ani.Play();
		}
	}

	/// <summary>
	/// Every set, even to the same name, notifies the GUI in any game mode and logs the new value.
	/// </summary>
	private string nickName = string.Empty;
	public string NickName { 
		get{ 
			return nickName;
		}
		set{ 
			nickName = value;

			MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangePlayerInfo));
			UnityEngine.Debug.Log ("set name to:" + value);
		}
	}

	public int CurrTitle {
		get;
		set;
	}

	#region building

	private readonly List<BuildingWall> _wallList = new List<BuildingWall>();
	private readonly List<BuildingBase> _trapList = new List<BuildingBase>();
	private readonly List<BuildingWorkerShack> _workerShackList = new List<BuildingWorkerShack>();

	//创建建筑
	public BuildingBase CreateBuilding(TileMap tileMap, int type, Vector3 pos, bool loadResource = true, bool force = false)
	{

		// A new placement first dismantles any earlier one that was never committed, so at most
		// one uncommitted placement exists at a time; decorations flagged as not built are cleared
		// too.
		if (_curCreateBuilding != null && !_curCreateBuilding.IsCreated()) {
			_curCreateBuilding.Dismantle();
		}

		AdorningManager.ClearNoBuildAdorning();

		_curCreateBuilding = null;
		// GetBuildingNumber counts only committed buildings of this type, so the cap from
		// BuildingFactory.LimitNum(type, 0) applies to finished ones, and force skips the cap.
		// Example: with a cap of 3 and three committed, nothing is created and null is returned.
		int num = GetBuildingNumber(type);
		if (force || num < BuildingFactory.LimitNum(type,0))
		{
			//查询数据库获得  建筑类型，建筑样式，城里建筑最大数量，拆除消耗资源数量
			_curCreateBuilding = BuildingFactory.CreateBuilding(this, tileMap, type, pos);
			if (_curCreateBuilding != null)
			{
				// With loadResource false the building is still added to the lists and shown in
				// the build menu, only its resources are not loaded here.
				if(loadResource)
				{
					_curCreateBuilding.LoadResource();
				}
				AddBuilding(_curCreateBuilding);
				Level.Instance.ShowMenuBuild(_curCreateBuilding);
			}
		}
		return _curCreateBuilding;
	}

	/// <summary>
	/// Dismantles a pending placement but does not itself clear _curCreateBuilding; RemoveBuilding
	/// is what nulls it when called for that building.
	/// </summary>
	public void ClearNoBuildBuilding()
	{
		if (_curCreateBuilding != null)
		{
			if (!_curCreateBuilding.IsCreated()) 
				_curCreateBuilding.Dismantle();
		}
	}
	/// <summary>
	/// Applies saved function records in a fixed order: resource producing, troops produced, troops
	/// producing, research tech, then trap info. Buildings must already be in the list, because
	/// each record finds its building by Uid.
	/// </summary>
	public void ReadFuncRecord(MapDataCollection dataCollection){
		ReadResourceProducingRecord(dataCollection.resourceProducingRecords);
		ReadTroopProducedRecord(dataCollection.troopProducedRecords);
		ReadTroopProducingRecord(dataCollection.troopProducingRecords);
		ResearchCenterManager.ReadFuncRecord (dataCollection.troopTechnologyRecord);
		ReadTrapInfoRecord(dataCollection.trapInfoRecords);
	}

	public void ReadResourceProducingRecord(List<RecordResourceProducingMacro> rcds)
	{
		foreach(var rcd in rcds)
		{
			ReadResourceProducingRecord(rcd);
		}
	}
	
	/// <summary>
	/// Records whose Uid matches no building are skipped. After reading, a building that reports
	/// IsWorking is started again so work resumes from the loaded state; the other single-record
	/// readers below follow the same pattern.
	/// </summary>
	public void ReadResourceProducingRecord(RecordResourceProducingMacro rcd)
	{
		BuildingBase building = GetBuilding(rcd.Uid);
		if (building != null)
		{
			building.ReadFuncRecord(rcd);
			if(building.IsWorking())
				building.StartWork();
		}
	}

	public void ReadTroopProducingRecord(List<RecordTroopProducingMacro> rcds)
	{
		foreach(var rcd in rcds)
		{
			ReadTroopProducingRecord(rcd);
		}
	}
	
	public void ReadTroopProducingRecord(RecordTroopProducingMacro rcd)
	{
		BuildingBase building = GetBuilding(rcd.Uid);
		if (building != null)
		{
			building.ReadFuncRecord(rcd);
			if(building.IsWorking())
				building.StartWork();
		}
	}

	public void ReadTroopProducedRecord(List<RecordTroopProducedMacro> rcds)
	{
		foreach(var rcd in rcds)
		{
			ReadTroopProducedRecord(rcd);
		}
	}

	public void ReadTroopProducedRecord(RecordTroopProducedMacro rcd)
	{
		BuildingBase building = GetBuilding(rcd.Uid);
		if (building != null)
		{
			building.ReadFuncRecord(rcd);
			if(building.IsWorking())
				building.StartWork();
		}
	}
	
	public void ReadTrapInfoRecord(List<RecordTrapInfoMacro> rcds)
	{
		foreach(var rcd in rcds)
		{
			ReadTrapInfoRecord(rcd);
		}
	}
	
	public void ReadTrapInfoRecord(RecordTrapInfoMacro rcd)
	{
		BuildingBase building = GetBuilding(rcd.Uid);
		if (building != null)
		{
			building.ReadFuncRecord(rcd);
			if(building.IsWorking())
				building.StartWork();
		}
	}
	
	public bool HasBuildingWaitingCommitCreate()
	{
		return (_curCreateBuilding != null && !_curCreateBuilding.IsCreated());
	}

	public BuildingBase CurCreateBuilding
	{
		get { return _curCreateBuilding; }
	}

	/// <summary>
	/// Camps go to CampManager in addition to the master list. The typed branches are exclusive and
	/// tested in order, the trap check going by runtime type rather than BuildingType; a second
	/// arena, research center or alliance center replaces the earlier reference.
	/// </summary>
	public void AddBuilding(BuildingBase building)
	{
		if (building.BuildingType == (int)BuildingType.Camp)
		{
			var camp = building as BuildingCamp;
			CampManager.AddCamp(camp);
		}
			
		_buildingList.Add(building);

		if (building.BuildingType == (int)BuildingType.Wall)
		{
			_wallList.Add(building as BuildingWall);  
		}
		else if ((building as BuildingTrap) != null)
		{
			_trapList.Add(building);
		}
		else if (building.BuildingType == (int)BuildingType.AllianceCenter)
		{
			_buildingAllianceCenter = building as BuildingAllianceCenter;
		}
		else if (building.BuildingType == (int)BuildingType.ResearchCenter)
		{
			_buildingResearchCenter = building as BuildingResearchCenter;
		}
		else if (building.BuildingType == (int)BuildingType.Arena)
		{
			_buildingArena = building as BuildingArena;
		}
		else if (building.BuildingType == (int)BuildingType.WorkerShack)
		{
			_workerShackList.Add(building as BuildingWorkerShack);
		}
	}

	/// <summary>
	/// Removes from the master list, clears the pending placement if it is this building, and takes
	/// camps out of CampManager.
	/// </summary>
	public void RemoveBuilding(BuildingBase building)
	{
		_buildingList.Remove(building);
		if (_curCreateBuilding == building)
		{
			_curCreateBuilding = null;
		}

		if (building.BuildingType == (int)BuildingType.Camp)
		{
			var camp = building as BuildingCamp;
			CampManager.Remove(camp);
		}
	}

    public BuildingMain BuildingMain
    {
        get;
        set;
    }

	public void RefreshBuilding()
	{
		foreach (BuildingBase building in _buildingList)
			building.RefreshBuilding();
	}

	private NavAgent _agent;

	/// <summary>
	/// The NavAgent with radius 1 is built once from the scene's nav mesh and reused on later
	/// calls. Link info is cleared on every non-wall building before any wall recomputes, so links
	/// from an earlier layout do not survive.
	/// </summary>
	public void UpdateWallLinkedBuilding()
	{
		if(_agent == null)
		{
			_agent = new NavAgent(Level.Instance.gameScene.GetNavMesh(), 1f);
		}
		
		foreach (BuildingBase building in _buildingList)
		{
			if (building.BuildingType == (int)BuildingType.Wall)
				continue;

			building.ClearLinkedInfos();
		}

		foreach (BuildingWall wall in _wallList)
		{
			wall.UpdateLinkedBuilding(_agent);
		}
	}

	/// <summary>
	/// Ratio of destroyed HpMax to total HpMax, skipping walls, traps and a level-0 alliance
	/// center; sums are ints and the division is done in float. Example: HpMax 100, 200 and 300
	/// with the 200 one destroyed gives 200 / 600 = 0.333. With nothing counted the result is 0.
	/// </summary>
	public float BuildingTotalDamagePercent()
	{
		var total = 0;
		var damage = 0;
		foreach (BuildingBase building in _buildingList)
		{
			if (building.BuildingType == (int)BuildingType.Wall ||
				building is BuildingTrap ||
				(building.BuildingLevel == 0 && building.BuildingType == (int)BuildingType.AllianceCenter))
				continue;
			total = total + building.HpMax;
			if (building.IsDestroyed())
			{
				damage = damage + building.HpMax;
			}
		}
		if (total == 0)
			return 0;
		return damage / (float)total;
	}

	/// <summary>
	/// Divides the given hp by the summed HpMax of all buildings except walls and traps; a level-0
	/// alliance center counts here, unlike in BuildingTotalDamagePercent. Example: hp 300 over a
	/// total of 600 gives 0.5, and an empty total gives 0.
	/// </summary>
	public float BuildingHpPercent(int hp)
	{
		var total = 0;
		foreach (BuildingBase building in _buildingList)
		{
			if (building.BuildingType == (int)BuildingType.Wall ||
				building is BuildingTrap)
				continue;

			total = total + building.HpMax;
		}
		if (total == 0)
			return 0;
		return hp / (float)total;
	}

	#endregion

	/// <summary>
	/// Bullets made here stay tracked until RemoveBullet, which also destroys them.
	/// </summary>
	public Bullet CreateBullet(Vector3 startPos, Vector3 endPos, int type)
	{
		Bullet bullet = BulletFactory.CreateBullet(this, startPos, endPos, type);
		_bulletList.Add(bullet);
		return bullet;
	}

	/// <summary>
	/// Returns the first tracked bullet whose BulletName equals type, or null.
	/// </summary>
	public Bullet GetExistBullet(int type)
	{
		for (int i = 0; i < _bulletList.Count; i++) {
			if (_bulletList [i].BulletName == type) {
				return _bulletList [i];
			}
		}
		return null;
	}

	public void RemoveBullet(Bullet bullet)
	{
		_bulletList.Remove(bullet);
		bullet.Destroy();
	}

	/// <summary>
	/// Fills the caller's list with definitions of the given sort, always leaving out Tower6, then
	/// orders them by StoreOrder ascending.
	/// </summary>
	public void GetBuildingDefineListBySortType(int sort, List<BuildingDefines> list)
	{
		list.Clear();

		BuildingSort buildSort = (BuildingSort)sort;
		
		//获得后排序
		var bulidList = CharacterDefineData.Instance.Manager.BuildingDefinesData.BuildingDefinesList;
		foreach (var tmp in bulidList)
		{
			if(tmp.BuildingType == BuildingType.Tower6)
			{
				continue;
			}
			if (tmp.Sort == buildSort)
			{
				list.Add(tmp);
			}
		}
		list.Sort(CompareBuildingSort);
	}

	/// <summary>
	/// Subtraction comparer: negative when a sorts before b.
	/// </summary>
	private int CompareBuildingSort(BuildingDefines a, BuildingDefines b)
	{
		return a.StoreOrder - b.StoreOrder;
	}

	/// <summary>
	/// Built once from every BuildingSort enum value in declaration order and cached; callers
	/// receive the shared field itself.
	/// </summary>
	public List<BuildingSort> GetBuildingSortList()
	{
		if(_buildingSortlist.Count == 0)
		{
			foreach (BuildingSort sort in Enum.GetValues(typeof(BuildingSort)))
			{
				_buildingSortlist.Add(sort);
			}
		}

		return _buildingSortlist;
	}

	/// <summary>
	/// Uncommitted placements are not counted.
	/// </summary>
	public int GetBuildingNumber(int buildingType)
	{
		int num = 0;
		for (int i = 0; i < _buildingList.Count; i++) {
			var building = _buildingList[i];
			if (!building.IsCreated())
				continue;
			if (building.BuildingType != buildingType)
				continue;
			num++;
		}

		return num;
	}

	/// <summary>
	/// Linear search by id; returns null for an unknown id.
	/// </summary>
	public BuildingBase GetBuilding(int id)
	{
		for (int i = 0; i < _buildingList.Count; i++)
		{
			if (_buildingList [i].id == id) 
			{
				return _buildingList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the highest-level building of the type; on equal levels the first found wins, and
	/// level-0 buildings are never returned, so a type with only level-0 buildings gives null.
	/// </summary>
	public BuildingBase GetBuildingByType(int buildingType)
	{
		int level = 0;
		BuildingBase building = null;
		for (int i = 0; i < _buildingList.Count; i++) {
			var tmp = _buildingList[i];
			if (tmp.BuildingType != buildingType)
				continue;
            if (tmp.BuildingLevel > level)
            {
                level = tmp.BuildingLevel;
                building = tmp;
            }
		}
		return building;
	}

	/// <summary>
	/// Copies references into the caller's list after clearing it; the buildings themselves are
	/// shared.
	/// </summary>
	public void GetAllBuilding(List<BuildingBase> buildingList)
	{
		buildingList.Clear();

		for (int i = 0; i < _buildingList.Count; i++)
		{
			var building = _buildingList[i];
			buildingList.Add(building);
		}
	}

	/// <summary>
	/// Exposes the live master list; anything added straight to it skips the typed lists and
	/// references AddBuilding maintains.
	/// </summary>
	public List<BuildingBase> BuildingList
	{
		get { return _buildingList; }
	}

	private readonly List<Bullet> _bulletList = new List<Bullet>();

	// 得到所有建筑物区域
	public void GetAllBuildingBlockPoly(List<SolroVel.NavPoly> polyList)
	{
		polyList.Clear();

		for (int i = 0; i < _buildingList.Count; i++) {
			var building = _buildingList[i];
			polyList.Add(building.GetBlockPoly());
		}
	}

	/// <summary>
	/// Tests each block polygon against a circle of radius area around targetPos;
	/// GetBuildingsCenterInArea uses only the center distance, so a large building can be found
	/// here yet missed there.
	/// </summary>
	public void GetBuildingsInArea(Vector3 targetPos, float area, out List<BuildingBase> buildingList)
	{
		buildingList = new List<BuildingBase>();
		for (int i = 0; i < _buildingList.Count; i++)
		{
			var building = _buildingList[i];
			if(building.GetBlockPoly().IsIntersectCircularFast(targetPos, area))
				buildingList.Add(building);
		}
	}

	public bool HasBuildingInArea(Vector3 targetPos, float area)
	{
		for (int i = 0; i < _buildingList.Count; i++)
		{
			var building = _buildingList[i];
			if (building.GetBlockPoly().IsIntersectCircularFast(targetPos, area))
			{
				return true;
			}
		}
		return false;
	}

	public void GetBuildingsCenterInArea(Vector3 targetPos, float area, out List<BuildingBase> buildingList)
	{
		buildingList = new List<BuildingBase>();
		for (int i = 0; i < _buildingList.Count; i++)
		{
			var building = _buildingList[i];
			if(Vector3.Distance(building.Position, targetPos) <= area)
				buildingList.Add(building);
		}
	}

	/// <summary>
	/// Calls HideFog on every fog trap, committed or not.
	/// </summary>
	public void HideTrapWhenNeeded()
	{
		List<BuildingBase> buildingList = new List<BuildingBase>();
		GetAllBuildingByType((int)BuildingType.FogTrap, buildingList, false);
		foreach (BuildingBase building in buildingList)
		{
			var trap = building as BuildingFogTrap;
			trap.HideFog();
		}
	}

	/// <summary>
	/// With bOnlyUnselect true, uncommitted and currently selected buildings are skipped.
	/// </summary>
	public void GetAllBuildingByType(int buildingType, List<BuildingBase> buildingList, bool bOnlyUnselect = false)
	{
		buildingList.Clear();

		for (int i = 0; i < _buildingList.Count; i++)
		{
			var building = _buildingList[i];
			if(bOnlyUnselect && (!building.IsCreated() || building.IsSelected()))
			{
				continue;
			}

			if (building.BuildingType == buildingType)
			{
				buildingList.Add(building);
			}
		}
	}

	/// <summary>
	/// Only committed buildings that are not upgrading are returned.
	/// </summary>
	public void GetAllBuildingConstructedByType(int buildingType, List<BuildingBase> buildingList)
	{
		buildingList.Clear();

		for (int i = 0; i < _buildingList.Count; i++)
		{
			var building = _buildingList[i];
			if (!building.IsCreated() || building.IsUpgrading())
			{
				continue;
			}

			if (building.BuildingType == buildingType)
			{
				buildingList.Add(building);
			}
		}
	}
	
	/// <summary>
	/// Returns 0 when no building of the type exists.
	/// </summary>
	public int GetHeightestBuildingLevel(int buildingType)
	{
		int num = 0;
		for (int i = 0; i < _buildingList.Count; i++)
		{
			var building = _buildingList[i];
			if (building.BuildingType == buildingType)
			{
				if(building.BuildingLevel > num)
				{
					num = building.BuildingLevel;
				}
			}
		}

		return num;
	}

    // 使用函数建筑快速索引
    private BuildingAllianceCenter _buildingAllianceCenter;
    /// <summary>
    /// Quick references set by AddBuilding and nulled by Clean.
    /// </summary>
    public BuildingAllianceCenter AllianceCenter
    {
        get { return _buildingAllianceCenter; }
    }

    private BuildingResearchCenter _buildingResearchCenter;
    public BuildingResearchCenter ResearchCenter
    {
        get
        {
            return _buildingResearchCenter;
        }
    }

	private BuildingArena _buildingArena;
    public BuildingArena BuildingArena
    {
        get { return _buildingArena; }
    }

	/// <summary>
	/// These return the live lists, not copies.
	/// </summary>
	public List<BuildingWall> wallList
	{
		get{ return _wallList; }
	}
	public List<BuildingBase> trapList
	{
		get{ return _trapList; }
	}
	public List<BuildingWorkerShack> workerShackList
	{
		get{ return _workerShackList; }
	}

	/// <summary>
	/// The first pass collects standing buildings, skipping a level-0 alliance center, that match
	/// the favorite. If none match and the favorite is not Any, a fallback pass collects every such
	/// building whose target type is not Wall. The result is true only when the first pass found
	/// matches, so callers can tell whether the list holds fallback targets.
	/// </summary>
	public bool GetAllBuildingByFavorite(int favorite, List<BuildingBase> buildingList)
	{
		buildingList.Clear();

		Favorite favoriteType = (Favorite)favorite;
		for (int i = 0; i < _buildingList.Count; i++)
		{
			var building = _buildingList[i];
			if(building.IsDestroyed() || 
				(building.BuildingLevel == 0 && building.BuildingType == (int)BuildingType.AllianceCenter))
			{
				continue;
			}

			if (building.IsMatchFavorite(favorite))
			{
				buildingList.Add(building);
			}
		}

		var hasNoTarget = (buildingList.Count > 0);
		// 优先级处理，如果没找到，从非墙体列表中重新搜索
		if(Favorite.Any != favoriteType && buildingList.Count == 0)
		{
			for (int i = 0; i < _buildingList.Count; i++)
			{
				var building = _buildingList[i];
				if(building.IsDestroyed() || 
					(building.BuildingLevel == 0 && building.BuildingType == (int)BuildingType.AllianceCenter))
				{
					continue;
				}

				var estimateFavorite = (Favorite)building.BuildingTargetType;
				if(Favorite.Wall != estimateFavorite)
				{
					buildingList.Add(building);
				}
			}
		}

		return hasNoTarget;
	}

	/// <summary>
	/// Unlike GetAllBuildingByFavorite, a level-0 alliance center is not excluded here.
	/// </summary>
	public bool HasFavoriteBuilding(int favorite)
	{
		for (int i = 0; i < _buildingList.Count; i++)
		{
			var building = _buildingList[i];
			if(building.IsDestroyed())
			{
				continue;
			}
			
			if (building.IsMatchFavorite(favorite))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the first standing wall whose block polygon contains pt, or null.
	/// </summary>
	public BuildingWall GetWallByPos(Vector3 pt)
	{
		var type = (int)BuildingType.Wall;
		foreach (var building in _buildingList)
		{
			if(building.BuildingType != type || building.IsDestroyed())
			{
				continue;
			}

			if(building.GetBlockPoly().IsInPoly(pt))
			{
				return building as BuildingWall;
			}
		}

		return null;
	}

	/// <summary>
	/// Compares squared distances from each destroyed wall's polygon center, so no square roots are
	/// needed; -1 marks no candidate yet. Example: availableDist 3 gives a limit of 9, so a wall at
	/// squared distance 10 is skipped and one at 4 wins over one at 6.
	/// </summary>
	public BuildingWall GetNearestDestroyedWall(Vector3 pt, float availableDist)
	{
		BuildingWall wall = null;
		var type = (int)BuildingType.Wall;
		float nearestDist = -1.0f;
		float availableDistSqu = availableDist * availableDist;
		foreach (var building in _buildingList)
		{
			if(building.BuildingType != type || !building.IsDestroyed())
			{
				continue;
			}

			float dist = (building.GetBlockPoly().Center - pt).sqrMagnitude;
			if(dist > availableDistSqu)
			{
				continue;
			}

			if(nearestDist < 0 || dist < nearestDist)
			{
				nearestDist = dist;
				wall = building as BuildingWall;
			}
		}

		return wall;
	}

	/// <summary>
	/// True if any camp has capacity above 0 or a hero is active.
	/// </summary>
	public bool HasArmy()
	{
		var campList = new List<BuildingBase>();
		GetAllBuildingByType((int)BuildingType.Camp, campList, false);
		if (campList.Count > 0)
		{
			foreach (BuildingCamp camp in campList)
			{
				if (camp.capacity > 0)
					return true;
			}
		}

		if(currentActiveHeroName > 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Summoned hero for the active type; null when none is set or the summon manager holds no such
	/// hero.
	/// </summary>
	public HeroBase CurActiveHero
	{
		get
		{
			if (currentActiveHeroName > 0)
			{
				return heroSummonManager.GetHeroByType((HeroName)currentActiveHeroName);
			}
			return null;
		}
	}

	/// <summary>
	/// Clears the caller's list and fills it with every troop settings row in table order.
	/// </summary>
	public void GetSoldierInfos(List<AllTroopSettingsProperty> troopSettings)
	{
		troopSettings.Clear();

		var allSoldierData = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.AllTroopSettingsPropertyList;
		foreach (var tmp in allSoldierData)
		{
			troopSettings.Add(tmp);
		}
	}

	public AllTroopSettingsProperty GetSoldierInfo(int troopType)
	{
		return CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName) troopType);
	}

	public void GetHeroInfos(List<AllHeroSettingsProperty> heroSettings)
	{
		heroSettings.Clear();

		var temp = CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.AllHeroSettingsPropertyList;
		foreach (var tmp in temp)
		{
			heroSettings.Add(tmp);
		}
	}

	public AllHeroSettingsProperty GetHeroInfo(int type)
	{
		return CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName((HeroName) type);
	}

	public List<HeroInfo> HeroInfoList = new List<HeroInfo>();

	#region 英雄兵

	public void InitTroops(HeroInfo heroInfo, List<DropedTroopInfo> soliderList)
	{
		_troops = CreateTroops(heroInfo, soliderList);
	}

	public void InitTroops(Troops troops)
	{
		_troops = troops;
	}

	/// <summary>
	/// Gathers the camps of Level.Instance.PlayerRole, not of this role, and merges soldier counts
	/// into one entry per type, with the level taken from this role's research data. The result is
	/// sorted by type ascending. Example: camps holding 5 and 3 of type 2 give one type-2 entry of
	/// 8.
	/// </summary>
	public List<DropedTroopInfo> CollectTroopInfos()
	{
		List<BuildingBase> camps = new List<BuildingBase>();
		Level.Instance.PlayerRole.GetAllBuildingByType((int)BuildingType.Camp, camps, false);
		List<DropedTroopInfo> solderList = new List<DropedTroopInfo>();
		foreach (BuildingCamp camp in camps)
		{
			for (int j = 0; j < camp.SoldierType.Count; j++)
			{
				var type = camp.SoldierType[j];
				int index = solderList.FindIndex(tmp => tmp.type == type);
				if (index >= 0)
				{
					solderList[index].number += (byte)camp.SoldierNum[j];
				}
				else
				{
					var info = new DropedTroopInfo((byte)type,(byte) camp.SoldierNum[j], (byte)ResearchCenterManager.GetTroopData(type).Level);
					solderList.Add(info);
				}
			}
		}

		solderList.Sort(CompareTroopSort);

		return solderList;
	}

	private int CompareTroopSort(DropedTroopInfo a, DropedTroopInfo b)
	{
		return a.type - b.type;
	}

	/// <summary>
	/// Prefers the summoned hero's info; otherwise searches HeroInfoList for the active type,
	/// returning null for a negative type or no match.
	/// </summary>
	public HeroInfo CurActiveHeroInfo()
	{
		var hero = CurActiveHero;
		if(null != hero)
		{
			return hero.Info; 
		}
		
		var heros = HeroInfoList;
		var heroType = currentActiveHeroName;
		if(0 > heroType)
		{
			return null;
		}

		foreach(var tmp in heros)
		{
			if(tmp.HeroName == heroType)
			{
				return tmp;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Builds a new Troops for this role without storing it; InitTroops stores it. Soldiers are set
	/// up before the hero info.
	/// </summary>
	public Troops CreateTroops(HeroInfo heroInfo, List<DropedTroopInfo> soliderList)
	{
		Troops troops = new Troops(this);
		troops.InitSoldierTroops(soliderList, ClanManager.soldierInfoList);
		troops.InitHeroInfo(heroInfo);
		return troops;
	}

	public Troops Troops
	{
		get{ return _troops; }
	}
	#endregion

	private bool _producePause = false;
	/// <summary>
	/// Pausing stops building logic in Update but not animations.
	/// </summary>
	public void ProducePause(bool bPause)
	{
		_producePause = bPause;
	}

	/// <summary>
	/// Animations run on every call; the early returns then skip Run and the manager updates
	/// together when buildingRun is false or production is paused.
	/// </summary>
	public void Update()
	{
		for (int i = 0; i < _buildingList.Count; i++)
		{
			var building = _buildingList[i];
			building.UpdateAnim();
		}
		SundriesManager.UpdateAnim();
		AdorningManager.UpdateAnim();

		
		if(buildingRun == false)
		{
			return;
		}
		
		if (_producePause)
		{
			return;
		}
		for (int i = 0; i < _buildingList.Count; i++) {
			var building = _buildingList[i];
			building.Run();
		}
		SundriesManager.Update();
		AdorningManager.Update();
	}

	/// <summary>
	/// Starts work on every building in the list, whatever its state.
	/// </summary>
	public void StartBuildingWork()
	{
		for (int i = 0; i < _buildingList.Count; i++) {
			var building = _buildingList[i];
			building.StartWork();
		}
	}

	/// <summary>
	/// Each building is dismantled through the NotClearList variant, and the list is cleared once
	/// after the loop.
	/// </summary>
	public void RemoveAllBuilding()
	{
		foreach (BuildingBase building in _buildingList)
		{
			building.DismantleNotClearList();
		}
		_buildingList.Clear();
		_curCreateBuilding = null;
	}

	/// <summary>
	/// Resets each building in place; the list itself is unchanged.
	/// </summary>
	public void ResetAllBuilding()
	{
		foreach (BuildingBase building in _buildingList)
		{
			building.Reset();
		}
	}

	/// <summary>
	/// Only a SceneBuilding has a selection; returns null in other scenes or when the selected
	/// actor is not a building.
	/// </summary>
	public BuildingBase CurSelBuilding()
	{
		var sceneBuilding = Level.Instance.gameScene as SceneBuilding;
		if (sceneBuilding == null)
		{
			return null;
		}
		ActorBase actor = sceneBuilding.GetCurSelActor();
		if (actor != null)
		{
			return actor as BuildingBase;
		}
		return null;
	}

	public ActorBase CurPickActor()
	{
		var sceneBuilding = Level.Instance.gameScene as SceneBuilding;
		if (sceneBuilding == null)
		{
			return null;
		}
		return sceneBuilding.GetCurPickActor();
	}

	/// <summary>
	/// True as soon as any counted building still stands, with the same level-0 alliance center
	/// exclusion as the damage ratio.
	/// </summary>
	public bool TargetBuildingExist()
	{
		foreach (BuildingBase building in _buildingList)
		{
			// Skips non-positive building types, walls and traps.
			if (building.BuildingType <= 0 || building.BuildingType == (int)BuildingType.Wall || building is BuildingTrap)
			{
				continue;
			}
			if(building.BuildingLevel == 0 && building.BuildingType == (int)BuildingType.AllianceCenter)
			{
				continue;
			}
			if (!building.IsDestroyed())
				return true;
		}
		return false;
	}

	/// <summary>
	/// _playerLevel is assigned before PlayerExp because the experience setter checks the current
	/// level's threshold and may raise the level; setting them the other way round would measure
	/// saved experience against the old level. Hero infos, equipment, the active hero and the slot
	/// count load only when the record has a hero list.
	/// </summary>
	public void FillDataByRoleRecordMacro(MapDataCollection dataCollection)
	{
		RoleRecordMacro role = dataCollection.roleRecord;
		_buildLayoutChanged = dataCollection.buildLayoutChanged;
		HeroInfoList.Clear();
		if (role.HeroInfoList != null)
		{
			foreach (RecordHeroInfoMacro info in role.HeroInfoList)
			{
				HeroInfoList.Add(new HeroInfo(info));
			}
			// 将装备放入装备包
			InvetoryManager.AddRangeUnsafe(role.EquipmentInfoList);
			
			// Goes through the setter, so buffs are reapplied and, for the player in Building
			// mode, a changeset entry is recorded.
			currentActiveHeroName = role.CurrentActiveHeroName;
			InvetoryManager.CurrentSlot = role.MaxEquipmentCount;
		}

		_playerLevel = role.PlayerLevel;
		PlayerExp = role.PlayerExp;
		PlayerFame = role.PlayerFame;
		Crystal = role.Crystal;
		if (role.StageLevelInfoList != null)
		{             
			StageLevelSaveData.Instance.LoadStageLeveldata(role.StageLevelInfoList);
		}
	}

	/// <summary>
	/// Every entry with the same hero name is reset from the record, and a new entry is added only
	/// when none matched. The summon manager is then refreshed with the last matched or the new
	/// entry.
	/// </summary>
	public void FillHeroDataByHeroMacro(RecordHeroInfoMacro macro)
	{
		HeroInfo heroInfo = null;
		foreach (HeroInfo hero in HeroInfoList)
		{
			if (hero.HeroName == macro.HeroName)
			{
				hero.Reset(macro);
				heroInfo = hero;
			}
		}
		if (heroInfo == null)
		{
			heroInfo = new HeroInfo(macro);
			HeroInfoList.Add(heroInfo);
		}
		heroSummonManager.RefreshHeroInfo(heroInfo);
	}

	/// <summary>
	/// 保存英雄、装备数据
	/// </summary>
	/// <param name="roleData">Role data.</param>
	public void FillRoleHeroMacord(RoleRecordMacro roleData)
	{
		// In Building mode the info list is rebuilt from the live heroes in HeroManager; elsewhere
		// only the dropped hero's state from the current troops is copied into its matching entry.
		if (SceneBase.GameModeType.Building == Level.Instance.gameScene.GameMode)
		{
			HeroInfoList.Clear();
			foreach (HeroBase hero in HeroManager.getHeroList())
			{
				HeroInfoList.Add(hero.Info);
			}
		}
		else
		{
			if (_troops.dropedHero != null)
			{
				foreach (HeroInfo hero in HeroInfoList) {
					if(hero.HeroName == (int)_troops.dropedHero.HeroName){
						hero.Fill (_troops.dropedHero);
					}
				}
			}
		}
		
		// Fresh record objects are allocated and filled by CopyTo, so the record array holds its
		// own objects rather than the HeroInfo entries.
		roleData.HeroInfoList = new RecordHeroInfoMacro[HeroInfoList.Count];
		for (int i = 0; i < HeroInfoList.Count; i++)
		{
			roleData.HeroInfoList[i] = new RecordHeroInfoMacro();
			HeroInfoList[i].CopyTo(roleData.HeroInfoList[i]);
		}
		
		roleData.EquipmentInfoList = InvetoryManager.GetRecordEquipmentInfoMacro();
		
		roleData.CurrentActiveHeroName = currentActiveHeroName;
		roleData.MaxEquipmentCount = InvetoryManager.CurrentSlot;
		roleData.PlayerLevel = _playerLevel;
		roleData.PlayerExp = PlayerExp;
		roleData.PlayerFame = PlayerFame;
		roleData.Crystal = Crystal;
	}

	#region 英雄

	public HeroSummonManager GetHeroSummonManager()
	{
		return heroSummonManager;
	}

	#endregion

	// 初始化作弊码
	public void InitDebugCheat()
	{
		// Subscribes OnDebugCheat to debug messages on the debug center.
		MsgCenter.DebugCenter.AddListener(OnDebugCheat, MsgInternalDefine.Debug);
	}

	private void OnDebugCheat(MsgBase msg)
	{
		if (null == this)
		{
			return;
		}

		MsgDebug msgDebug = msg as MsgDebug;
		long num = -1;
		// The third argument, if present, is parsed as the numeric parameter; a missing or
		// unparsable value leaves num at -1, which several cases replace with a default.
		string strNum = (msgDebug.args.Length < 3) ? string.Empty : msgDebug.args[2].Trim();
		if (strNum == null || strNum.Equals(string.Empty))
		{
		}
		else
		{
			try
			{
				num = long.Parse(strNum);
			}
			catch (Exception)
			{
			}
		}

		if (msgDebug != null)
		{
			switch (msgDebug.msgType)
			{
			case MsgDebugDefine.ShowDamage:
				ConfigManager.bShowDamage = !ConfigManager.bShowDamage;
				break;
			// Default amount 10000 for mana and gold; crystal takes the same value cast to int.
			case MsgDebugDefine.Rich:
				if (num == -1) num = 10000;
				ResourceManager.AddMana(num);
				ResourceManager.AddGold(num);
				ResourceManager.AddCrystal((int)num);
				break;
			case MsgDebugDefine.equipment:
				Level.Instance.PlayerRole.InvetoryManager.SendAddEquipmentByNameToServer ((int)num,InventoryManager.CreateEquipmentByNameReason.Tutorial,true);
				GMCommands.IsDebugEquipment = true;
				break;
			case MsgDebugDefine.bagitem:
				Message.CgGmCreateItem msg1 = new Message.CgGmCreateItem(MapDataCollection.PlayerId, (int)num);
				NetMessageCenter.Instance.SendMessageImmediately(msg1);
				break;
			case MsgDebugDefine.levelup:
				break;
			case MsgDebugDefine.levelupMax:
				break;
			// Levels every hero num times, default 1, resetting its current experience after each
			// level.
			case MsgDebugDefine.hlevelup:
			{
				if (num == -1) num = 1;
				foreach (HeroBase hero in HeroManager.getHeroList())
				{
					for (int i = 0; i < num; i++)
					{
						hero.LevelUp(true);
						hero.CurrentExp = 0;
					}
				}
			}
				break;
			case MsgDebugDefine.itemRange:
				HeroEquipmentPackage.dbgShowRange = !HeroEquipmentPackage.dbgShowRange;
				break;
			case MsgDebugDefine.killAll:
				List<BuildingBase> list = new List<BuildingBase>();
				GetAllBuildingByType((int)BuildingType.Camp, list, false);
				if (list.Count > 0)
				{
					foreach (BuildingCamp camp in list)
					{
						camp.RemovAllSolider();
					}
				}
				break;
			// Rewrites 15 stage entries, ids 0 to 14, as unfinished with no stars and zeroes both
			// production bonuses; unlocklevel below writes them finished with 3 stars and bonuses
			// of 7.5.
			case MsgDebugDefine.locklevel:
				StageLevelSaveData.Instance.SetStageLevelInfoList.Clear();
				for (int i = 0; i < 15; i++)
				{
					var temp = new StageLevelInfo();
					temp.LevelID = i;
					temp.IsFinish = false;
					temp.StarNumber = 0;
					StageLevelSaveData.Instance.SetStageLevelInfoList.Add(temp);
				}
				StageLevelSaveData.Instance.GoldAdditionProduction = 0f;
				StageLevelSaveData.Instance.EnergyAdditionProduction = 0f;
				break;
			case MsgDebugDefine.unlocklevel:
				StageLevelSaveData.Instance.SetStageLevelInfoList.Clear();
				for (int i = 0; i < 15; i++)
				{
					var temp = new StageLevelInfo();
					temp.LevelID = i;
					temp.IsFinish = true;
					temp.StarNumber = 3;
					StageLevelSaveData.Instance.SetStageLevelInfoList.Add(temp);
				}
				StageLevelSaveData.Instance.GoldAdditionProduction = 7.5f;
				StageLevelSaveData.Instance.EnergyAdditionProduction = 7.5f;
				break;
			case MsgDebugDefine.eventrun:
				ConfigManager.Instance.DebugGameEventHelp = true;
				EventManage.Instance.InitiativeEvent();  
				EventManage.Instance.LoadEventRun();  
				break;
			case MsgDebugDefine.eventstop:
				break;
			// Only chs or eng are accepted; any other text leaves the language unchanged.
			case MsgDebugDefine.lang:
        	{
				if(strNum == "chs" || strNum == "eng")
				{
					Localization.instance.currentLanguage = strNum;
				}
        	}
				break;
			case MsgDebugDefine.level:
				LevelupEffect();
				break;
			case MsgDebugDefine.AttackPlayer:
				BattleLogManager.Instance.AttackPlayer(num);
				break;
			case MsgDebugDefine.ViewPlayer:
				BattleLogManager.Instance.RequestGetPlayerDetails(num);
				break;

			// 切换建筑中的红点显示
			case MsgDebugDefine.DisplayRune:
        	{
				// Toggles the defending role, which may be a different instance from this one.
				Level.Instance.DefendRole.SwitchBuildingsRuneInfoDisplayStatus();
        	}
				break;

			case MsgDebugDefine.TestSkip:
        	{
				Message.CgSkipTutorial msg2 = (Message.CgSkipTutorial)Message.MessageFactory.NewMessage(Message.MessageType.CG_SKIP_TUTORIAL);
				msg2.PlayerId = MapDataCollection.PlayerId;
				NetMessageCenter.Instance.SendMessageImmediately(msg2);
        	}
				break;

			// Acts only on the player role; num is the target player id.
			case MsgDebugDefine.Challenge:
			{
				// 主角
				if(this == Level.Instance.PlayerRole)
				{
					BattleLogManager.Instance.ChallengePlayerById(num);
				}
			}
				break;

			case MsgDebugDefine.BuyChallengeCount:
			{
				// 主角
				if(this == Level.Instance.PlayerRole)
				{
					BuyChallengeCount((int)num);
				}
			}
				break;
				
			// Backs up only when the layout is flagged as changed, and BackupBuildLayout applies
			// its own mode and waiting checks.
			case MsgDebugDefine.Layout:
			{
				// 主角
				if(this == Level.Instance.PlayerRole)
				{
					if(IsBuildLayoutChanged())
					{
						BackupBuildLayout();
					}
				}
			}
				break;
			// Silences the dropped hero for 5 when troops and a dropped hero exist.
			case MsgDebugDefine.Silence:
				if(Troops!=null && Troops.dropedHero!=null)
					Troops.dropedHero.controller.Silence(5);
				break;
			}
		}
	}
}
