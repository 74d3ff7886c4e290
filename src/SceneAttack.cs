/*
 * Sets up and runs an attack battle against a defender base. Load clears the start flags and gives
 * Level a fresh defender role. Init then builds the defender's buildings, either from
 * BattleLogManager records in PvP or from a map text asset otherwise. After that it loads the
 * attacker's troops, creates the Replay and starts the attack view. Touch handlers queue DropUnit
 * events, which deploy soldiers, clan troops, the hero or hero skills and record each action as a
 * replay op. Run and RemoveTileOnNavMesh check for victory and game over, and SaveRecord and the
 * report methods turn damage into stars, loot and saved results. Init must run after Load because
 * it reads _bPvp. The AttackView getter passes _replay to the view only on its first successful
 * lookup, so the view must not be resolved before Init assigns _replay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelnoRel.Replays;
using Message;
using UnityEngine;


public class SceneAttack : SceneBase
{
	public SceneAttack()
		: base()
	{
	}

	/// <summary>
	/// Coroutine that only resets state; Init does the building. _bLoadComplete becomes true before
	/// the 0.1 second wait, so anything polling that flag sees completion while the coroutine is
	/// still suspended.
	/// </summary>
	public override IEnumerator Load()
	{
		_bStart = false;
		_bLoadComplete = false;
		
		// A new Role replaces any defender left from an earlier scene, so Init fills an empty
		// defender.
		Level.Instance.DefendRole = new Role();

		_bPvp = LevelStageConfig.Pvp;
		if(_bPvp)
		{
			// Only PvP initializes BattleLogManager, which Init later queries for the defender's
			// buildings, sundries, adornings and clan.
			BattleLogManager.Instance.Init();
		}
		
		_bLoadComplete = true;
		
		yield return new WaitForSeconds(0.1f);
	}
	
	public override void Init()
	{
		base.Init();
		
		// Builds a polygon wider than the nav mesh by four cells' worth of scale in each
		// dimension; for Row 40 and CellScale 1 it gets 44. CanDropIn uses it to accept taps just
		// outside the nav range and snap them inward.
		_dropCheckPoly = new SolroVel.NavPoly();
		_dropCheckPoly.InitWithStartPos(_navMesh.Center,
			(int)(_navMesh.Row + 4.0f * _navMesh.CellScale),(int)(_navMesh.Col + 4.0f * _navMesh.CellScale),
			_navMesh.CellSize);

		sceneMap.screenDrag.EnableDragCamera(true);

		// Holds the defender's buildings; BuildABuilding cuts the nav mesh only for buildings
		// placed on a non-null tile map, and OnTouchEndEvent picks tapped buildings from this map.
		_buildingTileMap = new TileMap();
		if (_bPvp)
		{
			List<RecordBuildingInfoMacro> defenderRecordBuildingInfoList = BattleLogManager.Instance.GetDefenderRecordBuildingInfoList();
			List<RecordResourceProducingMacro> defenderResourceProducingInfoList = BattleLogManager.Instance.GetDefenderResourceProducingList();
            // The clan state flag passed below is true only for a uid above zero, so a uid of 0 is
            // treated the same as a negative one.
            ClanInfoMacro clanInfo = new ClanInfoMacro(BattleLogManager.Instance.DefenderAllianceUid, BattleLogManager.Instance.DefenderAllianceName, 
                BattleLogManager.Instance.DefenderAllianceIcon,0,0,0,0,0,0,string.Empty);
            //小於0表示離開部族
            Level.Instance.DefendRole.ClanManager.UpdateClanInfo(clanInfo, BattleLogManager.Instance.DefenderAllianceUid > 0);
            if (defenderRecordBuildingInfoList.Count > 0)
			{
				foreach (var buildingRecord in defenderRecordBuildingInfoList)
				{
					// Returns null when the role cannot create the building, and that record is
					// then skipped.
					BuildingBase building = BuildABuilding(buildingRecord, Level.Instance.DefendRole, _buildingTileMap);
					if (building != null)
					{
						// Pairs the building with its resource record by Uid; Find gives null when
						// none matches, and ReadRecord still receives that null while
						// ReadFuncRecord is skipped.
						RecordResourceProducingMacro resourceRecord = defenderResourceProducingInfoList.Find(
								tmp => tmp.Uid == buildingRecord.Uid);
					    building.buildingRecord = new BuildingRecord();
					    building.buildingRecord.ReadRecord(buildingRecord,resourceRecord);
						if (resourceRecord != null)
						{
							building.ReadFuncRecord(resourceRecord);
						}
						//如果防守方建築是部落中心，則載入時，根據建築裡的Alliance(部落ID==0)，切換模型到野蠻人。
						if (building.BuildingType == (int)AutoGenerate.Type.BuildingType.AllianceCenter)
						{
							BuildingAllianceCenter center = building as BuildingAllianceCenter;
							if (center != null)
							{
								center.ChangeAlliance();
							}
						}
					}
				}
			}

			List<RecordSundryMacro> defenderSundriesInfoList = BattleLogManager.Instance.GetDefenderSundry();
            if (defenderSundriesInfoList.Count > 0)
            {
                // Sundries and adornings go onto the same tile map as the buildings, and only when
                // their lists are non-empty.
                Level.Instance.DefendRole.SundriesManager.LoadSundry(Level.Instance.DefendRole, _buildingTileMap, defenderSundriesInfoList);
            }

            List<RecordAdorningMacro> defenderAdorningInfoList = BattleLogManager.Instance.GetDefenderAdorning();
            if (defenderAdorningInfoList.Count > 0)
            {
                Level.Instance.DefendRole.AdorningManager.LoadAdorning(Level.Instance.DefendRole, _buildingTileMap, defenderAdorningInfoList);
            }
		    // Villagers are created only when the defender has at least one building record.
		    if (defenderRecordBuildingInfoList.Count > 0)
		    {
		        VillagerManager.Instance.CreateVillager(Level.Instance.DefendRole);
		    }
			// Runs once after every defender building has added its block polygon through
			// BuildABuilding, so the nav mesh is processed with the full set.
			_navMesh.ProcessCurrentSeparationList(true);
		}
		else
		{
			BuildingMap attackBuildingMap = new BuildingMap();
			// Map names of three characters or fewer fall back to the fixed asset; a two-character
			// name such as "ab" loads "MapData/test_001". A non-TextAsset result becomes null
			// through the as cast.
			List<BuildingRecord> attackBuildingRecords =
				attackBuildingMap.LoadByTextAsset(
					Resources.Load(LevelStageConfig.AttackMapName.Length > 3 ? "MapData/" + LevelStageConfig.AttackMapName : "MapData/test_001") as TextAsset);
			
			// Uids are assigned 0, 1, 2 and so on in list order, overwriting whatever FillRecord
			// produced, so every building in the map gets a distinct id.
			int uid = 0;
			foreach (var buildingRecord in attackBuildingRecords)
			{
				RecordBuildingInfoMacro buildingInfo;
				RecordResourceProducingMacro resourceData;
				buildingRecord.FillRecord(out buildingInfo, out resourceData);
				buildingInfo.Uid = uid++;
				BuildingBase building = BuildABuilding(buildingInfo, Level.Instance.DefendRole, _buildingTileMap);
				if (building != null)
				{
					building.ReadFuncRecord(resourceData);
				    // Keeps the record object loaded from the asset instead of building a new one
				    // as the PvP branch does.
				    building.buildingRecord = buildingRecord;
				}
			}
			
			_navMesh.ProcessCurrentSeparationList(true);

		    StageLevelSaveData.Instance.LoadBuildingRes();
		}

		// Placed after the defender's buildings exist; it shows the protect-range tiles that
		// CanDropIn refuses as drop points.
		RefreshAttackProtectRegion(false);

		//關卡內再載入攻方資訊，保證目標建築已經被建立
		Level.Instance.PlayerRole.RemoveAllBuilding();
		// This path only sets up troops from EventManage data, so the player role gets no
		// buildings here.
		if (EventManage.Instance.IsLoadTeachingAttackInfo)
		{
			LoadPlayerFromTutorial();
		}
		else
		{
			MapDataCollection mapTmp = RecordManager.Instance().CurrentMapData;
			foreach (RecordBuildingInfoMacro info in mapTmp.buildingRecords)
			{
				// Only camps, the two storage types and the main building are rebuilt for the
				// attacker. They are built with a null tile map, so they neither block the nav
				// mesh nor join the defender's tile map.
				if (info.BuildingType == (int)AutoGenerate.Type.BuildingType.Camp
					|| info.BuildingType == (int)AutoGenerate.Type.BuildingType.GoldStorage
					|| info.BuildingType == (int)AutoGenerate.Type.BuildingType.ManaStorage
					|| info.BuildingType == (int)AutoGenerate.Type.BuildingType.Main)
					BuildABuilding(info, Level.Instance.PlayerRole, null);
			}
			// Function records are read before InitTroops, which takes the active hero and the
			// collected troop infos from the same role.
			Level.Instance.PlayerRole.ReadFuncRecord(mapTmp);
			Level.Instance.PlayerRole.InitTroops(Level.Instance.PlayerRole.CurActiveHeroInfo(), Level.Instance.PlayerRole.CollectTroopInfos());
		}
		// Both branches reach PreLoad, so troops are preloaded whichever source filled them.
		Level.Instance.PlayerRole.Troops.PreLoad();

		// AttackRole is the same object as PlayerRole, so later code may use either name for the
		// attacker.
		Level.Instance.AttackRole = Level.Instance.PlayerRole;
		Level.Instance.PlayerRole.buildingRun = false;
		Level.Instance.DefendRole.buildingRun = true;
		//設定最大掉落資源( 假定正式比賽的敵我玩家大本營等級差不會超過5 )
		if (Level.Instance.PlayerRole.BuildingMain != null
			&& Level.Instance.DefendRole.BuildingMain != null)
		{
			// Loot limits depend on the main building level gap, attacker minus defender: with
			// levels 8 and 6 InitLoot gets 2, and with 5 and 7 it gets -2. It is skipped if either
			// side lacks a main building.
			Level.Instance.DefendRole.ResourceManager.InitLoot(Level.Instance.PlayerRole.BuildingMain.BuildingLevel - Level.Instance.DefendRole.BuildingMain.BuildingLevel);
		}
		// The replay must exist before the first AttackView access below, because the getter hands
		// it to the view only once.
		_replay = new Replay(Level.Instance.AttackRole, Level.Instance.DefendRole);
		MelnoRel.Replays.Random.Reset(false, 0);

		// PvE passes 0, while PvP passes today's seconds plus 30; at second 36000 of the day the
		// target is 36030.
		if (!_bPvp)
		{
			AttackView.StartViewTarget(0);
		}
		else
		{
			AttackView.StartViewTarget(TimerManager.GetSecondFromTodayDateTime() + 30);
		}
		// Set last so Run stays idle until the whole scene is built.
		_bStart = true;
	}

	//本地顯示自己的出生點
	public void RefreshAttackProtectRegion(bool bExpectDestroyed)
	{
		Level.Instance.ProtectRangeTileMap.ShowHideProtectTiles(true, new Color(0.388f, 0.204f, 0, 0.169f), new Color(0.82f,0.235f,0.31f,0.506f), 0f, bExpectDestroyed);
	}

    /// <summary>
    /// Tutorial variant of the attacker setup: troops come from EventManage, and the load flag is
    /// cleared through EventState afterwards.
    /// </summary>
    private void LoadPlayerFromTutorial()
    {
        Level.Instance.PlayerRole.InitTroops(EventManage.Instance.GetHeroInfo, EventManage.Instance.GetSoliderList);
        EventState.Instance.SetIsLoadTeachingAttackInfo = false;
    }

	/// <summary>
	/// Null until Init has created the replay.
	/// </summary>
	public override Replay replay
	{
		get { return _replay; }
	}

	public override GameModeType GameMode
	{
		get { return GameModeType.Attack; }
	}

	//********************掉落比例
	//返回damagePercentage * MaxDropRateFromServer, damagePercentage = 1 - (總剩餘生命/總生命)
	public float GetAttackDropRate(float damagePercentage)
	{
		if (Level.Instance.AttackRole == null
			|| Level.Instance.AttackRole.Troops == null
			|| Level.Instance.DefendRole == null)
		{
			return 0;
		}
		return damagePercentage * (float)BattleLogManager.MaxDropRateFromServer;
	}

	public float CurAttackDropRate
	{
		get { return _curAttackDropRate; }
	}

	/// <summary>
	/// A loss always resets the rate to 0, so only a started victory keeps loot.
	/// </summary>
	void RefreshAttackDropRate(bool bVictory, float damagePercentage)
	{
		if (bVictory)
		{
			_curAttackDropRate = GetAttackDropRate(damagePercentage);
		}
		else
		{
			_curAttackDropRate = 0;
		}
	}
	//********************掉落比例

	public override void RemoveTileOnNavMesh(Tile tile)
	{
		base.RemoveTileOnNavMesh(tile);
		
		if (LevelStageConfig.Pvp)
		{
			CheckVictory();
			RefreshAttackDropRate(AttackView.IsStartVictory(), Level.Instance.DefendRole.BuildingTotalDamagePercent());
			AttackView.RefreshDropRate();
		}
	}

	/// <summary>
	/// Per-frame update. It does nothing until Init has finished and the unit manager has started,
	/// and nothing at all once the game is over.
	/// </summary>
	public override void Run(float dt)
	{
		if (!_bStart
			|| _bGameOver
			|| !Level.Instance.unitManager.IsStart())
		{
			return;
		}

		base.Run(dt);
		if (LevelStageConfig.Pvp)
		{
            PlayerNetStateManager.RecordTime();
		}

		if (Level.Instance.PlayerRole != null && Level.Instance.PlayerRole.Troops != null)
		{
			// The game is over when all troops are dead with none left to deploy, when the
			// defender has no target building, or when the view reports the battle ended.
			_bGameOver = (Level.Instance.PlayerRole.Troops.AllTroopsDead()
				&& !Level.Instance.PlayerRole.Troops.HasTroopCanDroop())
				|| !Level.Instance.DefendRole.TargetBuildingExist()
				|| AttackView.IsBattleEnd();
			CheckVictory();
		}

		// Because _bGameOver is never cleared and Run returns early once it is set, this block
		// runs at most once. It is skipped entirely if the view already ended the battle.
		if (_bGameOver && !AttackView.IsBattleEnd())
		{
			EventState.Instance.SetHideTipText = true;
			AttackView.GameEnd();
			//教學引導保存
			if (EventManage.Instance.GetEventRun)
			{
			    EventManage.Instance.AttackEndSaveEvent();

			}
		}
	}

	/// <summary>
	/// Saves only a PvP battle that actually started. Loot mode stores a BattleReport, every other
	/// PvP mode stores a ChallengeReport, and both are written to MapLocalData and then flushed to
	/// disk.
	/// </summary>
	public override void SaveRecord(bool ignoreEventRunCheck=false)
	{
		if (LevelStageConfig.Pvp && AttackView.IsBattleStart())
		{
			if (LevelStageConfig.pvpMode == LevelStageConfig.PvpMode.Loot)
			{
				BattleReport report = CaculateGameReport();
				LocalDataMap mapLocal = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);
				mapLocal.FillRecordBattleLogData(BattleLogManager.Instance.BattleId, report, BattleLogManager.Instance.DefenderUid);
			}
			else
			{
				ChallengeReport report = CaculateChallengeGameReport();
				LocalDataMap mapLocal = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);
				mapLocal.FillRecordChallengeBattleLogData(BattleLogManager.Instance.BattleId, report, BattleLogManager.Instance.DefenderUid);
			}
			RMS.Instance.SaveRecord(RecordDataType.MapLocalData);
			RMS.Instance.SaveToDisk();
		}
	}

	/// <summary>
	/// Evaluated only until victory starts. Damage is floored to a whole percent, so 0.499 counts
	/// as 49 and does not reach the 50 threshold.
	/// </summary>
	void CheckVictory()
	{
		if (AttackView.IsBattleStart() && !AttackView.IsStartVictory())
		{
			int damageextent = (int) Mathf.FloorToInt(Level.Instance.DefendRole.BuildingTotalDamagePercent() * 100);
			// Challenge PvP needs full destruction; every other case wins at 50 percent or when
			// the defender's main building is destroyed.
			if (LevelStageConfig.Pvp && LevelStageConfig.pvpMode == LevelStageConfig.PvpMode.Challenge)
			{
				if (damageextent >= 100)
				{
					AttackView.StartVictory();
				}
			}
			else
			{
				bool b1 = damageextent >= 50;
				bool b2 = Level.Instance.DefendRole.BuildingMain != null
							&& Level.Instance.DefendRole.BuildingMain.IsDestroyed();
				if (b1 || b2)
				{
					AttackView.StartVictory();
				}
			}
		}
	}

	/// <summary>
	/// Builds the loot-mode result from the defender's current damage. It is also used for PvE,
	/// where it saves stage progress through SavePveAttackResult.
	/// </summary>
	public BattleReport CaculateGameReport()
	{
		BattleReport report = new BattleReport();

		report.bRead = false;
		report.damageExtent = (int) Mathf.FloorToInt(Level.Instance.DefendRole.BuildingTotalDamagePercent() * 100);

		// Stars: one for at least 50 percent and one for a destroyed main building, while exactly
		// 100 percent forces 3. So 60 percent alone gives 1, 30 percent with the main building
		// destroyed gives 1, and 100 percent gives 3 either way.
		byte starNum = 0;
		if (report.damageExtent >= 50)
		{
			starNum += 1;
		}

		if (Level.Instance.DefendRole.BuildingMain != null && Level.Instance.DefendRole.BuildingMain.IsDestroyed())
		{
			starNum += 1;
		}

		if (report.damageExtent == 100)
		{
			starNum = 3;
		}

		report.bVictory = starNum > 0;
		report.starNum = starNum;

		// Convert.ToInt32 throws if the looted amount does not fit in an int.
		report.gold = System.Convert.ToInt32(Level.Instance.DefendRole.ResourceManager.LootedGold);
		report.energy = System.Convert.ToInt32(Level.Instance.DefendRole.ResourceManager.LootedMana);
        if (Level.Instance.PlayerRole.Troops.dropedHero != null)
        {
            report.heroGetExp = (short)Level.Instance.PlayerRole.Troops.dropedHero.InTroopExp;
        }
        else
        {
            report.heroGetExp = 0;
        }

		// The report gets its own new list, which GetDropedSoliderNums fills.
		report.dropedTroopInfo = new List<DropedTroopInfo>();
		Level.Instance.PlayerRole.Troops.GetDropedSoliderNums(report.dropedTroopInfo);

        if (Level.Instance.PlayerRole.Troops.dropedHero != null)
        {
            report.dropedHeroInfo = Level.Instance.PlayerRole.Troops.GetDropedHeroInfo();
        }
        report.isDropAllianceTroop = false;
        AttackViewInterfaceBase attackViewInterfaceBase = Level.Instance.interfaceView as AttackViewInterfaceBase;
        if (attackViewInterfaceBase != null)
        {
            report.isDropAllianceTroop = attackViewInterfaceBase.IsClanDroped;
        }

		
		report.damagedBuildingList = new List<DamagedBuildingMacro>();
		// Only buildings that took damage or were destroyed are written, each with its id, current
		// Hp, total damage and buffed maximum Hp; fCurHp is read before the FogTrap exception is
		// applied.
		foreach (BuildingBase building in Level.Instance.DefendRole.BuildingList)
		{
			bool bWriteData = building.TotalAccumulationDamage > 0 || building.IsDestroyed();
			float fCurHp = building.Hp;
			//如果對防禦建築還未來得及施加傷害時使用終止技能, 由於計算效率問題Hp值都還是初始值, 需要這裡額外處理
			if (!bWriteData && AttackView.hasStartedBattle && building.BuildingType == (int)AutoGenerate.Type.BuildingType.FogTrap)
			{
				bWriteData = true;
			}
			

			if (bWriteData)
			{
				report.damagedBuildingList.Add(new DamagedBuildingMacro(building.id, fCurHp, building.TotalAccumulationDamage,building.BuffedHpMax));
			}
		}
		//真正戰鬥時才有這些數據
		if (LevelStageConfig.Pvp)
		{
			// Stamps the replay end time and floors the duration; a begin time of 12.0 and an end
			// time of 95.7 give 83 seconds.
			_replay.endTime = Level.Instance.levelTime;
			report.lastTime = Mathf.FloorToInt(_replay.endTime - _replay.beginTime);
			report.opDatas = _replay.GetReplayOpDatas(report, Level.Instance.PlayerRole.Troops.GetHeroInfo(), Level.Instance.PlayerRole.Troops.GetEquipmentInfo());
		}
		if (!LevelStageConfig.Pvp)
		{
			// The main-building flag is recomputed here rather than taken from the star count, so
			// the save sees the building's state at report time.
			SavePveAttackResult(report.bVictory, report.damageExtent, Level.Instance.DefendRole.BuildingMain != null && Level.Instance.DefendRole.BuildingMain.IsDestroyed(), starNum);
			if (EventManage.Instance.GetEventRun)
			{
				if (EventState.Instance.GetIsAddHeroExp && Level.Instance.PlayerRole.Troops.dropedHero != null)
				{
					report.heroGetExp = (short)Level.Instance.PlayerRole.Troops.dropedHero.InTroopExp;
				}
			}
		}

		return report;
	}

	/// <summary>
	/// Challenge-mode result. Unlike the loot report it always stamps the replay end time and op
	/// data, so _replay must already exist.
	/// </summary>
	public ChallengeReport CaculateChallengeGameReport()
	{
		ChallengeReport report = new ChallengeReport();

		report.bRead = false;
		report.damageExtent = (int)Mathf.FloorToInt(Level.Instance.DefendRole.BuildingTotalDamagePercent() * 100);
		float fDestroyTarget = CharacterDefineData.Instance.Manager.ChallengeFameSettingData.GetPropertyByKeyName(1).DestoryTarget;
		// Victory requires the damage fraction to match the configured target under key 1 within
		// 0.0001. With a target of 1.0, damage of 1.0 wins and 0.99 loses.
		report.bVictory = Mathf.Abs(Level.Instance.DefendRole.BuildingTotalDamagePercent() - fDestroyTarget) < 0.0001f;
		report.Fame_atk_win = BattleLogManager.Instance.Fame_atk_win;
		report.Fame_atk_lose = BattleLogManager.Instance.Fame_atk_lose;
		report.Fame_def_win = BattleLogManager.Instance.Fame_def_win;
		report.Fame_def_lost = BattleLogManager.Instance.Fame_def_lose;
		// A win gives the fixed win soul; a loss passes the lose amount and the floored damage
		// percent to AdjustFaildSoul.
		report.soul = report.bVictory ? BattleLogManager.Instance.WinBattleSoul : BattleLogManager.AdjustFaildSoul(BattleLogManager.Instance.LoseBattleSoul, report.damageExtent);

		report.dropedTroopInfo = new List<DropedTroopInfo>();
		Level.Instance.PlayerRole.Troops.GetDropedSoliderNums(report.dropedTroopInfo);

		if (Level.Instance.PlayerRole.Troops.dropedHero != null)
		{
			report.dropedHeroInfo = Level.Instance.PlayerRole.Troops.GetDropedHeroInfo();
		}
		report.isDropAllianceTroop = false;
		AttackViewInterfaceBase attackViewInterfaceBase = Level.Instance.interfaceView as AttackViewInterfaceBase;
		if (attackViewInterfaceBase != null)
		{
			report.isDropAllianceTroop = attackViewInterfaceBase.IsClanDroped;
		}
		//真正戰鬥時才有這些數據
		_replay.endTime = Level.Instance.levelTime;
		report.lastTime = Mathf.FloorToInt(_replay.endTime - _replay.beginTime);
		report.opDatas = _replay.GetReplayOpDatas(report, Level.Instance.PlayerRole.Troops.GetHeroInfo(), Level.Instance.PlayerRole.Troops.GetEquipmentInfo());

		return report;
	}

    /// <summary>
    /// Saves PvE stage progress and triggers tutorial and achievement hooks. Negative map ids only
    /// log an event and save nothing.
    /// </summary>
    private void SavePveAttackResult(bool isFinish,int damageextent,bool BuildingMainDestroyed,int startnum)
	{		

        //教學引導觸發條件
        if (EventManage.Instance.GetEventRun)
        {
            EventManage.Instance.SwitchStageSave = false;

            //先切換關卡
            if (!EventState.Instance.GetEventHeroLevelUp)
            {
                // In the tutorial the stage switch save runs unless the hero level-up event is
                // active.
                EventManage.Instance.SwitchStageSaveEvent(false);
            }
            GameEventViewManage.Instance.HideTipText();

        }
		
        if (LevelStageConfig.AttackMapID < 0)
        {
            NativeBridges.LogEvent(UserLogEventDefine.TUTORIAL_FISRT_FIGHT);
            return;
        }
        if (EventManage.Instance.GetEventRun)
        {
            if (LevelStageConfig.AttackMapID == 0)
            {
               NativeBridges.LogEvent(UserLogEventDefine.TUTORIAL_SECOND_FIGHT);
            }
        }

        // Progress is saved only for map names longer than one character. Init's asset fallback
        // uses a threshold of more than three, so two- and three-character names load the fallback
        // map but still save here.
        if (!LevelStageConfig.AttackMapName.Equals(string.Empty) && LevelStageConfig.AttackMapName.Length>1)
        {
			if (isFinish && !StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).IsFinish)
			{
				StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).IsFinish = true;
			}

			// The bonus is checked before StarNumber is raised below, so it is granted only the
			// first time a stage reaches 3 stars. Config rows are keyed by map id plus one, so map
			// 4 reads row 5.
			if (startnum == 3 && StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).StarNumber != 3)
			{
				float fExtraGold = CharacterDefineData.Instance.Manager.PVEConfigsData.GetPropertyByKeyName(LevelStageConfig.AttackMapID + 1).GoldAddition;
				float fExtraEnergy = CharacterDefineData.Instance.Manager.PVEConfigsData.GetPropertyByKeyName(LevelStageConfig.AttackMapID + 1).EnergyAddition;
				StageLevelSaveData.Instance.GoldAdditionProduction += fExtraGold;
				StageLevelSaveData.Instance.EnergyAdditionProduction += fExtraEnergy;
			}
			// Keeps only the best star count, so a weaker replay of a stage never lowers it.
			if (StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).StarNumber < startnum)
			{
				StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID).StarNumber = startnum;
			}
			//数据本地存储策略
			StageLevelSaveData.Instance.SaveSaveBuildingRes();

			// Sums the stars over every stage info and passes the total to the achievement
			// trigger.
			int starTotalStar = 0;
			foreach(StageLevelInfo info in StageLevelSaveData.Instance.StageLevelInfoList)
			{
				starTotalStar += info.StarNumber;
			}

            if (EventManage.Instance.GetEventRun)
            {
                EventManage.Instance.EventAttackSwitchStage();
            }

			AchievementManager.Instance.TriggerAchievement(AutoGenerate.Type.TriggerType.BattleWinStar,starTotalStar,"Singleplayer",true);

			RMS.Instance.SaveRecord(RecordDataType.MapLocalData);

            // Stage data is sent only for results below 3 stars.
            if(startnum < 3)
                StageLevelSaveData.Instance.SendStageLeveldata(StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID));
        }
	}

	/// <summary>
	/// The single-argument override builds for PlayerRole, but onto the defender's tile map, so the
	/// result also cuts the nav mesh.
	/// </summary>
	public override BuildingBase BuildABuilding(RecordBuildingInfoMacro buildingRecord)
	{
		return BuildABuilding(buildingRecord, Level.Instance.PlayerRole, _buildingTileMap);
	}

	/// <summary>
	/// Places a building at the record's x and z with y at 0. It returns null when the role cannot
	/// create it, and blocks the nav mesh only when a tile map is given; the attacker's Init
	/// buildings pass null.
	/// </summary>
	protected BuildingBase BuildABuilding(RecordBuildingInfoMacro buildingRecord, Role role, TileMap tileMap)
	{
		Vector3 builtPosition = Vector3.zero;
		builtPosition.x = buildingRecord.Position_x;
		builtPosition.z = buildingRecord.Position_z;
		var building = role.CreateBuilding(
			tileMap,
			buildingRecord.BuildingType,
			builtPosition,
			false, true);
		if (building == null)
		{
			return null;
		}
		building.BuildImmediate(buildingRecord, false);

		if (tileMap != null)
		{
			_navMesh.SeparationPolyByFlagPloy(building.GetBlockPoly());
		}
		
		return building;
	}

	/// <summary>
	/// Resolved lazily and cached: the challenge view is used for Challenge PvP and the normal view
	/// otherwise. A missing view returns null and is looked up again on the next access.
	/// </summary>
	public AttackViewInterfaceBase AttackView
	{
		get
		{
			if (_attackView == null)
			{
				if (LevelStageConfig.Pvp && LevelStageConfig.pvpMode == LevelStageConfig.PvpMode.Challenge)
				{
					_attackView = UIManager.Instance.GetViewByType(typeof (AttackViewInterfaceChallenge)) as AttackViewInterfaceBase;
				}
				else
				{
					_attackView = UIManager.Instance.GetViewByType(typeof (AttackViewInterface)) as AttackViewInterfaceBase;
				}

				if (_attackView != null)
				{
					_attackView.SetReplay(_replay);
				}
			}
			return _attackView;
		}
	}

	/// <summary>
	/// Switches the current selection between troop, hero and hero skill, tidying the hero's
	/// markers and skill ranges. It may recurse into itself when a skill fires immediately.
	/// </summary>
	public void SetSelType(UnitManager.SelType selType,int selSubType,bool IsSelectByButtonClick = true)
	{

        // Packs the previous selection, with its type in the high 16 bits and its subtype in the
        // low 16; type 2 with subtype 7 gives 131079. A subtype at or above 65536 would spill into
        // the type bits.
        preFullSelType = ((int)(Level.Instance.unitManager.selType)) << 16 | Level.Instance.unitManager.selSubType;


        // Building markers are hidden when the selection moves away from hero skills, or when the
        // selected skill does not target buildings.
        if (Level.Instance.unitManager.selType == UnitManager.SelType.HeroSkill
            && Level.Instance.PlayerRole.Troops.dropedHero != null)
        {
            SkillInfo skillInfo = Level.Instance.PlayerRole.Troops.GetSkillInfo(selSubType);

            if (Level.Instance.unitManager.selType != selType)
            {
                Level.Instance.PlayerRole.Troops.dropedHero.hideCanBeSelectedBuildingsMark();
            }
            else if (skillInfo == null || (skillInfo.inputType != SkillInfo.WantedInputType.destBuilding && skillInfo.inputType != SkillInfo.WantedInputType.DestDefenseBuilding))
            {
                Level.Instance.PlayerRole.Troops.dropedHero.hideCanBeSelectedBuildingsMark();
            }
        }

        if (Level.Instance.PlayerRole.Troops.dropedHero != null)
        {
			// During the tutorial the skill range stays visible while the drop-troops step is
			// active.
			if (EventManage.Instance.GetEventRun)
			{
				if (!EventState.Instance.GetIsDropTroops)
				{
					Level.Instance.PlayerRole.Troops.dropedHero.HideSkillRange();
				}
			}
			else
			{
				Level.Instance.PlayerRole.Troops.dropedHero.HideSkillRange();
			}
			
        }
        if (selType == UnitManager.SelType.HeroSkill
            && Level.Instance.PlayerRole.Troops.dropedHero != null
			&& Level.Instance.PlayerRole.Troops.dropedHero.CanUseSkillByName(selSubType))
        {
            SkillInfo skillInfo = Level.Instance.PlayerRole.Troops.GetSkillInfo(selSubType);
            // Uses the cast distance of the first equipped item that affects this skill, and 0 if
            // none does.
            float castDistanceReviser = 0;
            var equipList = Level.Instance.PlayerRole.Troops.dropedHero.EquipmentPackage.GetInfoList();
            foreach (var equipInfo in equipList)
            {
                if (equipInfo.EquipAffectHeroSkill == selSubType)
                {
                    castDistanceReviser = equipInfo.CastDistance;
                    break;
                }
            }
            // Skills needing no input are cast at once at the hero's position.
            if (skillInfo != null && skillInfo.inputType == SkillInfo.WantedInputType.none)
            {
                //立刻可以釋放範圍圖示
                int tmpSelSubType = selSubType;
                bool bFinishReset = false;
                // When the skill is used up or auto-selected, the selection is switched by
                // recursion before casting. The early return below stops this outer call from
                // syncing the old selection over the one the recursion just set.
                if (skillInfo.skillAvailableCount <= 0 || skillInfo.sellectionType == SkillInfo.SellectionType.Auto)
                {
                    AttackView.StartRefreshSkillTimer(selSubType, Level.Instance.PlayerRole.Troops.dropedHero);
                    bool needUseAnotherSkill = false;
                    // When the previous packed selection was type 2 with subtype 7, and skill 7
                    // still has uses, selection goes back to skill 7 instead of the hero.
                    if (skillInfo.sellectionType == SkillInfo.SellectionType.Auto && skillInfo.heroSkillType == 8)
                    {
                        int preSelType = preFullSelType >> 16;
                        int preSubSel = preFullSelType & (((int)(1 << 16)) - 1);
                        if (preSelType == 2 && preSubSel == 7 && Level.Instance.PlayerRole.Troops.GetSkillInfo(7).skillAvailableCount > 0)
                        {
                            needUseAnotherSkill = true;
                        }
                    }
                    if (needUseAnotherSkill)
                    {
                        
                        SetSelType(UnitManager.SelType.HeroSkill, 7);
                    }
                    else
                    {
                        SetSelType(UnitManager.SelType.Hero, (int)Level.Instance.PlayerRole.Troops.dropedHero.HeroName);
                        
                    }
                    bFinishReset = true;
                }

                bool bSuccess = Level.Instance.PlayerRole.Troops.DropSkill(tmpSelSubType, Level.Instance.PlayerRole.Troops.dropedHero.Position);
                if (bFinishReset)
                {
                    return;
                }
            }
            if (skillInfo != null)
            {
                if (skillInfo.inputType == SkillInfo.WantedInputType.destBuilding
                || skillInfo.inputType == SkillInfo.WantedInputType.DestDefenseBuilding)
                {
                    Level.Instance.PlayerRole.Troops.dropedHero.markCanBeSelectedBuildings((int)skillInfo.inputType);
                }
            }

            if(skillInfo != null)
            {
                // On success the hint is shown with the returned reason and a SelSkill op is
                // recorded. On failure the selection falls back to the hero and the range is not
                // shown.
                string skillFailReason;
                if (Level.Instance.PlayerRole.Troops.dropedHero.OnSelectSkill(skillInfo, out skillFailReason))
                {
                    AttackView.ShowSkillHint(skillFailReason);
                    _replay.AddOp(new ReplayOp(OpType.SelSkill, Level.Instance.PlayerRole.Troops.dropedHero.Position, Level.Instance.levelTime, skillInfo.heroSkillType, 0));
                }
                else
                {
                    SetSelType(UnitManager.SelType.Hero, (int)Level.Instance.PlayerRole.Troops.dropedHero.HeroName);
                    return;
                }
            }
            
            Level.Instance.PlayerRole.Troops.dropedHero.ShowSkillRange(skillInfo, castDistanceReviser);
        }

		//選中按鈕,範圍改變
		_attackView.SyncSelType(selType, selSubType);
        Level.Instance.unitManager.SetSelType(selType, selSubType);
	}

	/// <summary>
	/// Handles one queued tap or hold at a world position according to the current selection. It is
	/// only reached through DropUnitEvent requests from the touch handlers.
	/// </summary>
	void DropUnit(Vector3 pos)
	{
		if (_bGameOver
			|| !Level.Instance.unitManager.IsStart())
		{
			return;
		}

        AttackView.HideSkillHint();

		// During the tutorial the click is recorded, taps outside the appointed range are dropped,
		// and the drop-hero step accepts exactly one tap.
		if (EventManage.Instance.GetEventRun)
		{
			OperationAction.isClick = true;
			OperationAction.ClickPos = pos;
			if (EventState.Instance.GetIsAppointClickPos)
			{
				if (!EventState.Instance.EventClickRange())
				{
					return;
				}
			}
			if (EventState.Instance.GetisEventDropHero)
			{
				if (EventState.Instance.GetisEventDropHeroFinish)
				{
					return;
				}
				else
				{
					EventState.Instance.SetisEventDropHeroFinish = true;
				}
			}
            EventState.Instance.SetisClickPause = true;
		}

		//佈兵時把工人都叫回。
		if (!Level.Instance.PlayerRole.Troops.HasDropedInBattle())
		{
			VillagerManager.Instance.CmdBackHome();
		}


		// _holdSpeed starts at 0, so the first drop of the scene leaves the timer at 0 and the
		// next hold event drops again at once. Because the minimum and maximum are both 0.05, the
		// lerp then always yields 0.05.
		_holdTimer = _holdSpeed;
		_holdSpeed = Mathf.Lerp(_holdSpeedMax, _holdSpeedMin, _holdTotalTime/2);
		OpType opType;
		bool bInBattleBegin = false;
		switch (Level.Instance.unitManager.selType)
		{
		case UnitManager.SelType.Troop:
			// CanDropIn may move pos onto the nearest nav cell. A refusal flashes the protect
			// tiles for 3 seconds and shows the localized deploy hint.
			if (!CanDropIn(pos, out pos))
			{
				Level.Instance.ProtectRangeTileMap.ShowHideProtectTiles(true, new Color(0.388f, 0.204f, 0, 0.169f), new Color(0.82f, 0.235f, 0.31f, 0.506f), 3f);
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", 
                    Localization.instance.Get("HINT_CLIENT_COMBAT_DEPLOY_LIMITATION"), LeTextAnimatorManager.Red);
				return;
			}
			Soldier drop = Level.Instance.PlayerRole.Troops.DropASoldier(Level.Instance.unitManager.selSubType, pos);
			if (drop != null)
			{
				bInBattleBegin = true;
				opType = OpType.DropSoldier;
				// The replay op stores the snapped position, not the raw tap.
				_replay.AddOp(new ReplayOp(opType, pos, Level.Instance.levelTime, Level.Instance.unitManager.selSubType, 0));
				drop.AttackTarget();

                MsgUnit msgUnit = new MsgUnit(MsgUnitDefine.onDrop, drop);
                MsgCenter.GamePlayCenter.SendMsg(msgUnit);

				if (!AttackView.IsBattleStart())
				{
					// The first successful deployment starts the battle timer at today's seconds
					// plus AttackLastTime.
					AttackView.StartBattle(TimerManager.GetSecondFromTodayDateTime() + BattleLogManager.Instance.AttackLastTime);
				}


			}
			break;
		case UnitManager.SelType.ClanTroop:
			if (!CanDropIn(pos, out pos))
			{
				Level.Instance.ProtectRangeTileMap.ShowHideProtectTiles(true, new Color(0.388f, 0.204f, 0, 0.169f), new Color(0.82f, 0.235f, 0.31f, 0.506f), 3f);
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", 
                    Localization.instance.Get("HINT_CLIENT_COMBAT_DEPLOY_LIMITATION"), LeTextAnimatorManager.Red);
				return;
			}
			if (Level.Instance.PlayerRole.Troops.DropClan(pos))
			{
				bInBattleBegin = true;
				if (!AttackView.IsBattleStart())
				{
					AttackView.StartBattle(TimerManager.GetSecondFromTodayDateTime() + BattleLogManager.Instance.AttackLastTime);
				}
			}
			break;
		case UnitManager.SelType.Hero:
			// Once the hero is on the field a tap becomes a command: it attacks the selected
			// building if there is one and otherwise moves to the tapped point.
			if (Level.Instance.PlayerRole.Troops.dropedHero != null)
			{
				Level.Instance.PlayerRole.Troops.dropedHero.OnSelectHero();
				//英雄發射技能死亡狀態下, 點擊場地關閉英雄選單, 但保持英雄撤退消失的雙重操作會會導致戰鬥無故結束, 要過濾掉
				if (Level.Instance.PlayerRole.Troops.dropedHero.IsDead())
					break;
				if (Level.Instance.PlayerRole.Troops.dropedHero.SkillWaitDroped)
					break;

				FxPair pair;
				FxPool.Instance.RequestAPreloadFx(FxPool.PreLoadFxName.Target, out pair);
				if (pair.effect != null)
				{
					// The target effect is placed 10 units back along the camera's forward axis
					// from the tap.
					pair.effect.transform.position = pos - Camera.mainCamera.transform.forward * 10;
				}
				if(_selBuilding != null 
					&& !_selBuilding.IsDestroyed()
					&& !(_selBuilding is BuildingTrap))
				{
                    // A level-0 alliance center cannot be targeted, so the hero walks to the
                    // tapped point instead.
                    if (!(_selBuilding.BuildingLevel == 0 && _selBuilding.BuildingType == (int)AutoGenerate.Type.BuildingType.AllianceCenter))
					{
						opType = OpType.SelBuilding;
						_replay.AddOp(new ReplayOp(opType, pos, Level.Instance.levelTime, _selBuilding.id, 0));
						Level.Instance.PlayerRole.Troops.dropedHero.controllerHero.CurrentCommandParm.destBuilding = _selBuilding;
						Level.Instance.PlayerRole.Troops.dropedHero.controller.Command((int)ControllerHero.CommandType.AttackTo);
					}
					else
					{
						opType = OpType.MoveHero;
						_replay.AddOp(new ReplayOp(opType, pos, Level.Instance.levelTime, Level.Instance.unitManager.selSubType, 0));
						Level.Instance.PlayerRole.Troops.dropedHero.controllerHero.CurrentCommandParm.destPoint = pos;
						Level.Instance.PlayerRole.Troops.dropedHero.controller.Command((int)ControllerHero.CommandType.MoveTo);
					}
				}
				else
				{
					opType = OpType.MoveHero;
					_replay.AddOp(new ReplayOp(opType, pos, Level.Instance.levelTime, Level.Instance.unitManager.selSubType, 0));
					Level.Instance.PlayerRole.Troops.dropedHero.controllerHero.CurrentCommandParm.destPoint = pos;
					Level.Instance.PlayerRole.Troops.dropedHero.controller.Command((int)ControllerHero.CommandType.MoveTo);
				}

				// Picks one of two move voice clips at even odds; the clip name comes from the
				// lowercased hero name.
				if (UnityEngine.Random.value > 0.5f)
				{
					AudioManager.Instance.PlayClip("vfx_" + Level.Instance.PlayerRole.Troops.dropedHero.HeroName.ToString().ToLower() + "_move1", AudioManager.AudioType.vfx, false);
				}
				else
				{
					AudioManager.Instance.PlayClip("vfx_" + Level.Instance.PlayerRole.Troops.dropedHero.HeroName.ToString().ToLower() + "_move2", AudioManager.AudioType.vfx, false);
				}
			}
			else
			{
				if (!CanDropIn(pos, out pos))
				{
					Level.Instance.ProtectRangeTileMap.ShowHideProtectTiles(true, new Color(0.388f, 0.204f, 0, 0.169f), new Color(0.82f, 0.235f, 0.31f, 0.506f), 3f);
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", 
                        Localization.instance.Get("HINT_CLIENT_COMBAT_DEPLOY_LIMITATION"), LeTextAnimatorManager.Red);
					return;
				}
				// With no hero yet, the tap drops the hero through the same drop-zone check as
				// soldiers.
				Level.Instance.PlayerRole.Troops.dropedHero = Level.Instance.PlayerRole.Troops.DropHero(Level.Instance.unitManager.selSubType, pos);
				if (Level.Instance.PlayerRole.Troops.dropedHero != null)
				{
					opType = OpType.DropHero;
					_replay.AddOp(new ReplayOp(opType, pos, Level.Instance.levelTime, Level.Instance.unitManager.selSubType, 0));
					Level.Instance.PlayerRole.Troops.dropedHero.controller.Command((int)ControllerHero.CommandType.AutoAttackTarget);
					Level.Instance.PlayerRole.Troops.dropedHero.ShowHideSelectedPlat(true);

					//戰鬥英雄放下後開始
					if (!AttackView.IsBattleStart())
					{
						AttackView.StartBattle(TimerManager.GetSecondFromTodayDateTime() + BattleLogManager.Instance.AttackLastTime);
					}
				}
			}
			break;
		case UnitManager.SelType.HeroSkill:
			if (Level.Instance.PlayerRole.Troops.dropedHero != null 
				&& !Level.Instance.PlayerRole.Troops.dropedHero.IsDead())
			{

				if (Level.Instance.PlayerRole.Troops.dropedHero.SkillWaitDroped)
					break;
				bool bSuccess = Level.Instance.PlayerRole.Troops.DropSkill(Level.Instance.unitManager.selSubType, pos);
				SkillInfo skillInfo = Level.Instance.PlayerRole.Troops.GetSkillInfo(Level.Instance.unitManager.selSubType);
                // Auto-selected skills that needed an input hand the selection back to the hero;
                // false keeps it from counting as a button click.
                if (bSuccess
                    && skillInfo.inputType != SkillInfo.WantedInputType.none
                    && skillInfo.sellectionType == SkillInfo.SellectionType.Auto)
                {
                    SetSelType(UnitManager.SelType.Hero,(int)Level.Instance.PlayerRole.Troops.dropedHero.HeroName,false);
                }
				//技能發射完成, 禁止繼續攻擊
				if (skillInfo.skillAvailableCount <= 0)
				{
					SetSelType(UnitManager.SelType.Hero, (int)Level.Instance.PlayerRole.Troops.dropedHero.HeroName);
					bInBattleBegin = true;
				}

				// Point-targeted skills skip the target effect.
				if (skillInfo.inputType != SkillInfo.WantedInputType.destGroundPoint
					&& skillInfo.inputType != SkillInfo.WantedInputType.destPoint
					&& skillInfo.inputType != SkillInfo.WantedInputType.destPointWithCallBack)
				{
					FxPair pair;
					FxPool.Instance.RequestAPreloadFx(FxPool.PreLoadFxName.Target, out pair);
					if (pair.effect != null)
					{
						pair.effect.transform.position = pos - Camera.mainCamera.transform.forward * 10;
					}
				}
			}
			break;
		default:
			// Any selection type outside these four cases throws.
			throw new ArgumentOutOfRangeException();
		}

		if (bInBattleBegin)
		{
			AttackView.RefreshSelCount(Level.Instance.unitManager.selType, Level.Instance.unitManager.selSubType);
		}
	}

	/// <summary>
	/// Returns whether a unit may be dropped at pos, with dropPos set to the possibly snapped
	/// point. Taps outside the nav range but inside the enlarged polygon are moved to the nearest
	/// view cell, and later checks use that point.
	/// </summary>
	public override bool CanDropIn(Vector3 pos, out Vector3 dropPos, bool bExceptDestroy = false)
	{
		dropPos = pos;
		if (!_navMesh.IsContainedInNavRange(pos))
		{
			if (!_dropCheckPoly.IsInPoly(pos))
			{
				return false;
			}
			SolroVel.NavCell cell = _navMesh.GetNearestViewCellByPos(pos);
			if (cell == null)
			{
				return false;
			}
			dropPos = pos = cell.NearestPoint(pos); 
		}
		// With bExceptDestroy set, areas of destroyed buildings are allowed even inside the
		// protect range.
		if (bExceptDestroy && _buildingTileMap.IsContainedInDestroyed(pos))
		{
			return true;
		}
		TileMap protectRangeTileMap = Level.Instance.ProtectRangeTileMap;
		// Otherwise a drop is allowed only outside the protect-range tiles.
		return !protectRangeTileMap.IsContained(pos);
	}

	/// <summary>
	/// Each new touch clears the drag and hold flags and the hold time, and allows camera drag
	/// again.
	/// </summary>
	protected override void OnTouchBeginEvent(Vector3 pos)
	{
		_bDrag = false;
		_bHold = false;

		_holdTotalTime = 0f;
		sceneMap.screenDrag.EnableDragCamera(true);
	}

	/// <summary>
	/// A hold stops camera drag. For troop selection it queues a drop every time the timer has run
	/// out; the timer is reset only when the queued DropUnit runs.
	/// </summary>
	protected override void OnTouchHoldEvent(Vector3 pos)
	{
		sceneMap.screenDrag.EnableDragCamera(false);
		_bHold = true;

		if (Level.Instance.unitManager.selType != UnitManager.SelType.Troop)
		{
			return;
		}

		_holdTotalTime += Level.Instance.levelDt;

		if (_holdTimer > 0)
		{
			_holdTimer -= Level.Instance.levelDt;
		}
		if (_holdTimer <= 0)
		{
			Level.Instance.controllerManager.RequestDropUnitEvent(new ControllerManager.DropUnitEvent(
			                                                      	DropUnit,
			                                                      	pos));
		}
	}

	/// <summary>
	/// For non-troop selections a drag counts as a camera drag unless a hold already began. For
	/// troops, holding while dragging keeps dropping at the moving position.
	/// </summary>
	protected override void OnDragEvent(Vector3 pos)
	{
		if (Level.Instance.unitManager.selType != UnitManager.SelType.Troop)
		{
			if (!_bHold)
			{
				_bDrag = true;
			}
			return;
		}

		_bDrag = true;
		//按住不放時連續發射
		if (_bHold)
		{
			_holdTotalTime += Level.Instance.levelDt;

			if (_holdTimer > 0)
			{
				_holdTimer -= Level.Instance.levelDt;
			}
			if (_holdTimer <= 0)
			{
				Level.Instance.controllerManager.RequestDropUnitEvent(new ControllerManager.DropUnitEvent(
				                                                      	DropUnit,
				                                                      	pos));
			}
		}
	}

	/// <summary>
	/// A tap that was not a drag first updates the selected defender building and then queues
	/// DropUnit. The hero command therefore sees the newly tapped building as its target.
	/// </summary>
	protected override void OnTouchEndEvent(Vector3 pos)
	{
		if (!_bDrag)
		{
			BuildingBase building = null;

			if (_navMesh.IsPickMesh(pos))
			{
				Tile buildingTile = _buildingTileMap.SelTile(pos);
				if (buildingTile != null)
				{
					building = buildingTile.Owner as BuildingBase;
					if (building != null)
					{
						// A tile hit alone is not enough: the tap must fall inside the building's
						// block polygon.
						if (!building.GetBlockPoly().IsInPoly(pos))
						{
							building = null;
						}
					}
				}
			}

			if (building != null)
			{
				if (_selBuilding != null && building != _selBuilding)
				{
					_selBuilding.OnPullDown(false);
				}
				_selBuilding = building;
				_selBuilding.OnSelect();
			}
			else
			{
				if (_selBuilding != null)
				{
					_selBuilding.OnPullDown(false);
					_selBuilding = null;
				}
			}

			Level.Instance.controllerManager.RequestDropUnitEvent(new ControllerManager.DropUnitEvent(
			                                                      	DropUnit,
			                                                      	pos));
		}
	}

	/// <summary>
	/// Both limits are equal, so repeated drops during a hold always come every 0.05 seconds.
	/// </summary>
	private const float _holdSpeedMax = 0.05f;
	private const float _holdSpeedMin = 0.05f;

	/// <summary>
	/// Set in Load; several methods read LevelStageConfig.Pvp directly instead.
	/// </summary>
	private bool _bPvp = false;
	private bool _bDrag;//觸摸移動距離超過一定值後判定為拖拽攝像機
	private bool _bHold;//觸摸按住事件產生時User仍然持續觸摸
	/// <summary>
	/// The last tapped defender building; DropUnit uses it as the hero's attack target.
	/// </summary>
	private BuildingBase _selBuilding;

	private Replay _replay;

	private bool _bStart;

	private SolroVel.NavPoly _dropCheckPoly;

	/// <summary>
	/// Updated only by RefreshAttackDropRate, so it stays 0 outside PvP.
	/// </summary>
	private float _curAttackDropRate; 
	
	/// <summary>
	/// Never cleared in this class, so once set the scene stays ended.
	/// </summary>
	private bool _bGameOver = false;


	private AttackViewInterfaceBase _attackView = null;

    /// <summary>
    /// Packed previous selection written by SetSelType; see the example there.
    /// </summary>
    private int preFullSelType; 
	#region hold control 
    private float _holdTimer = 0;//連續發射計時器
    private float _holdTotalTime = 0;//長按總時間
    private float _holdSpeed = 0; //連發速度
	#endregion
}
