/*
 * Manages a barracks' troop-training queue. Troop types are queued with a count for each type,
 * trained one unit at a time against a millisecond countdown, and finished units are handed to the
 * role's camp. AddSoldier asks the resource manager to charge mana, and the unit is actually
 * queued in the DelAddSoldier callback; cancelling a unit refunds its mana. While the building is
 * built and not repairing or upgrading, Update calls TimeCheck to turn elapsed time into finished
 * units, pausing when the camp check fails and resuming when it passes. Queue state is written to
 * a record macro through SyncRecord and restored by ReadFuncRecord followed by StartWork. The
 * ForClampCheck fields and methods simulate future training under time-limited buffs on copies,
 * leaving the live queue untouched.
 */
using Message;
using UnityEngine;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;

public class BuildingBarracks : BuildingBase
{
    /// <summary>
    /// Troop type of the unit at the head of the queue, or -1 when nothing is queued; TimeCheck
    /// treats any negative value as idle.
    /// </summary>
    protected int _producingSoldierType = -1; //生产何种兵种
    /// <summary>
    /// Housing space taken by every queued unit, stored through BufferBite; read it with LengthNow
    /// and write it back with BufferBite.Bite after each change.
    /// </summary>
    protected byte[] _nowLength = BufferBite.Bite(0); //已用的人口
	/// <summary>
	/// Milliseconds still needed by the unit in training; zero or below tells StartProducing to
	/// begin a full training period.
	/// </summary>
	protected long _leftTime=(long)0; //生产剩余时间
    /// <summary>
    /// Millisecond time the current unit counts as having started; resuming back-dates it, and
    /// ChangeProducing reports it when training starts.
    /// </summary>
    protected long _startProducingTime = 0;
    /// <summary>
    /// False both when idle and when paused by a failed camp check; _producingSoldierType tells the
    /// two apart.
    /// </summary>
    protected bool _isProducing=false; //是否正在生产
    /// <summary>
    /// Distinct troop types in training order, at most four as AddSoldier and DelAddSoldier
    /// enforce; index 0 is the type in training.
    /// </summary>
    protected readonly List<int> _producingQueue = new List<int>(); //正在生产的队列
    /// <summary>
    /// Unit count for the type at the same index of _producingQueue; both lists must always be
    /// changed together.
    /// </summary>
    protected readonly EncryptedList<int> _producingNum = new EncryptedList<int>(); //正在生产的队列数量
    /// <summary>
    /// Millisecond time up to which training progress has been applied; TimeCheck measures elapsed
    /// time from it and then moves it forward.
    /// </summary>
    protected EncryptedData<long> _lastCheckedTime;
    private bool _showStatus;


	public BuildingBarracks(Role role, TileMap tilemap, Vector3 pos,int buildingType, int buildSize, int blockSize) : base(role, tilemap, pos,buildingType,buildSize,blockSize) 
	{

    }

    /// <summary>
    /// Passes when the building level is at least the level the troop table requires, e.g. required
    /// 3 passes at level 3 and fails at level 2.
    /// </summary>
    public bool CheckSoldier(int soldierType)
    {
        AutoGenerate.Data.AllTroopSettingsProperty allTroopSetting = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldierType);
        int needLevel = allTroopSetting.BarracksLevelRequired;
        if (needLevel <= BuildingLevel)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// 录制训练队列的Timeline的1个事件
    /// </summary>
    void SyncRecord()
    {
        // Writes the record only while working, in Attack mode and for the player's own role.
        if (IsWorking() && Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack && _role == Level.Instance.PlayerRole)
        {
            RecordTroopProducingMacro macro = null;

            // One macro per building, matched on Uid; an existing macro is updated in place rather
            // than duplicated.
            foreach (var tmpMacro in RecordManager.Instance().CurrentMapData.troopProducingRecords)
            {
                if (tmpMacro.Uid == id)
                {
                    macro = tmpMacro;
                    break;
                }
            }

            if (macro == null)
            {
                // The new macro is added blank and gets its Uid and values from
                // RefreshTroopProducingMacro below.
                macro = new RecordTroopProducingMacro();
                RecordManager.Instance().CurrentMapData.troopProducingRecords.Add(macro);
            }
            RefreshTroopProducingMacro(macro);
        }
    }


    public override GameBuff GetBuff()
    {
        // Training-speed buff; callers check it for null before use.
        return GameBuffManager.Instance.GetBuff(BufType.TrainingSpeedEnhance);
    }

    public override string GetBuffSpeedDescription()
    {
        return Localization.instance.Get("TRAINING_SPEED");
    }

    /// <summary>
    /// Troop type waiting for the mana purchase, or -1 when no AddSoldier request is pending;
    /// DelAddSoldier reads it and then resets it.
    /// </summary>
    int _waitAddSoldierType = -1;
    /// <summary>
    /// 添加士兵
    /// </summary>
    /// <param name="soldierType"></param>
    /// <returns></returns>
    public bool AddSoldier(int soldierType)
    {
        // Only one purchase for this callback may be pending at a time, so a second request made
        // while waiting is refused.
        if (_role.ResourceManager.IsWaitBought(new ResourceManager.DelOnBought(DelAddSoldier)))
        {
            return false;
        }
        TroopData troopData = _role.ResearchCenterManager.GetTroopData(soldierType);
        if (troopData == null)
        {
            return false;
        }

        if (!CheckSoldier(soldierType))
        {
            return false;
        }

        int spaceNeed = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldierType).HousingSpace;
        bool result = false;

        // Space check, e.g. a QueueLength of 20 with 15 used accepts a unit needing 5 (20 <= 20)
        // but refuses one needing 6.
        if (spaceNeed + LengthNow <= GetPropertyData(BuildingLevel).QueueLength)
        {
            // A type already queued only raises its count; a new type needs one of the four slots
            // to be free.
            if (_producingQueue.Contains(soldierType)||
                (!_producingQueue.Contains(soldierType) && _producingQueue.Count<4))
            {
                result = true;
                _waitAddSoldierType = soldierType;
                // Returns true once the charge is requested; the unit enters the queue only when
                // the resource manager calls DelAddSoldier.
                _role.ResourceManager.ManaCost(troopData.TrainingCost, true, new ResourceManager.DelOnBought(DelAddSoldier));
            }
        }

        return result;
    }
    /// <summary>
    /// Purchase callback for AddSoldier; adds the pending type to the queue once the mana has been
    /// paid.
    /// </summary>
    public void DelAddSoldier()
    {
        // A value of zero or below means no request is pending, so nothing is added.
        if (_waitAddSoldierType <= 0)
        {
            return;
        }

        int spaceNeed = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)_waitAddSoldierType).HousingSpace;


        // Space and slot checks are repeated because the queue can change between the request in
        // AddSoldier and this callback.
        if (spaceNeed + LengthNow <= GetPropertyData(BuildingLevel).QueueLength)
        {
            if (_producingQueue.Contains(_waitAddSoldierType))
            {
                // The type is already queued, so its count goes up instead of adding a second
                // entry.
                int index = _producingQueue.FindIndex(tmp => tmp == _waitAddSoldierType);
                _producingNum[index]++;
                _role.trainingEventManager.AddTrainingEvent(id, new TrainingEvent(TrainingEvent.TrainEventType.add, _waitAddSoldierType, _role.ResearchCenterManager.GetTroopData(_waitAddSoldierType).Level));
            }
            else if (_producingQueue.Count < 4)
            {
                _producingQueue.Add(_waitAddSoldierType);
                _producingNum.Add(1);
                _role.trainingEventManager.AddTrainingEvent(id, new TrainingEvent(TrainingEvent.TrainEventType.add, _waitAddSoldierType, _role.ResearchCenterManager.GetTroopData(_waitAddSoldierType).Level));
            }
            else
            {
                return;
            }
            // LengthNow still holds the value before this unit is counted, so zero means the queue
            // was empty and training has to be started; the length is updated after this.
            if (LengthNow == 0)//lunch the train
            {
                StartProducing();
            }

            _nowLength = BufferBite.Bite(LengthNow + spaceNeed);

            SyncRecord();
            MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.AddTroopInQueue, this));
        }

        // Reset after the request is handled, including when the space check fails.
        _waitAddSoldierType = -1;
    }


    /// <summary>
    /// Cancels one queued unit of the given type and refunds it; returns false when the type is not
    /// in the queue.
    /// </summary>
    public bool RemoveSoldier(int soldierType)
    {
        if (_producingQueue.Contains(soldierType))
        {
            int index = _producingQueue.FindIndex(tmp => tmp == soldierType);
            // The only unit of the head type is the one in training, which can be cancelled only
            // through RemoveProducingSoldier.
            if (index == 0 && _producingNum[0] == 1)
                return false;

            TroopData troopData = _role.ResearchCenterManager.GetTroopData(soldierType);
            if (troopData != null)
            {
                // Cancelling refunds the full training cost and logs a remove training event.
                _role.ResourceManager.AddMana(troopData.TrainingCost);
                _role.trainingEventManager.AddTrainingEvent(id, new TrainingEvent(TrainingEvent.TrainEventType.remove, soldierType, troopData.Level));
            }
            if (_producingNum[index] > 1)
            {
                _producingNum[index]--;
            }
            else
            {
                _producingQueue.Remove(soldierType);
                _producingNum.RemoveAt(index);
            }

            // Frees the removed unit's housing space from the used queue length.
            _nowLength = BufferBite.Bite(LengthNow - CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)soldierType).HousingSpace);
            SyncRecord();
            MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.RemoveTroopFromQueue, this));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Cancels one unit of the head entry, the one in training, refunds it and moves training on;
    /// returns false only on an empty queue.
    /// </summary>
    public bool RemoveProducingSoldier()
    {
        if (_producingQueue.Count > 0)
        {
            bool remove = false;

            TroopData troopData = _role.ResearchCenterManager.GetTroopData( _producingQueue[0]);
            if (troopData != null)
            {
                _role.ResourceManager.AddMana(troopData.TrainingCost);
                _role.trainingEventManager.AddTrainingEvent(id, new TrainingEvent(TrainingEvent.TrainEventType.remove, _producingQueue[0], troopData.Level));
            }
            if (_producingNum[0] > 1)
            {
                _producingNum[0]--;
            }
            else
            {
                _producingQueue.RemoveAt(0);
                _producingNum.RemoveAt(0);
                remove = true;
            }

            // Space is taken from _producingSoldierType, the type in training, which is the head
            // type just cancelled.
            _nowLength = BufferBite.Bite(LengthNow - CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)_producingSoldierType).HousingSpace);
            if (_producingQueue.Count > 0)
            {

                _producingSoldierType = _producingQueue[0];
                // The checkpoint restarts at now, so time spent before the cancel is not applied
                // to the next unit.
                _lastCheckedTime = TimerManager.GetMillisecondFromNow();
                if (CheckProduce(_producingSoldierType) == false)
                {
                    PauseProducingWhenFinishedLast();
                }
                // A new head type starts a full period; when only the head count dropped,
                // _leftTime is kept and the next unit of that type continues the same countdown.
                if (remove)
                {
                    _leftTime = 0;
                    StartProducing();
                }
            }
            else
            {
                // Queue emptied: back to idle with the -1 marker and no countdown.
                _producingSoldierType = -1;
                _leftTime = 0;
                ChangeProducing(false);

            }
            SyncRecord();
            MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.RemoveTrainingTroop, this));

            return true;

        }
        return false;
    }

    /// <summary>
    /// Sets the producing flag; on start it also syncs the record and, in Attack mode for the
    /// player's role, reports _startProducingTime, which callers must set first.
    /// </summary>
    private void ChangeProducing(bool value)
    {
        _isProducing = value;

        if (_isProducing)
        {
            SyncRecord();
            if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack && _role == Level.Instance.PlayerRole)
            {
                //上传：开始训练
                _role.trainingEventManager.StartTrain(id, _startProducingTime);
            }
        }
    }

    /// <summary>
    /// Starts or resumes training of the head type and sets the checkpoint to now; does nothing on
    /// an empty queue.
    /// </summary>
    private void StartProducing()
    {
        if (_producingQueue.Count > 0)
        {
            _producingSoldierType = _producingQueue[0];
            long nowLong = TimerManager.GetMillisecondFromNow();
            // No saved progress: a full period, which is the training seconds times 1000.
            if (_leftTime <= 0)
            {
                _leftTime = TrainingTime(_producingSoldierType) * 1000;
                _startProducingTime = nowLong;
            }
            else
            {
                // Saved progress: back-date the start, e.g. 20 s of training with 5000 ms left
                // gives now - 15000.
                _startProducingTime = nowLong - (TrainingTime(_producingSoldierType) * 1000 - _leftTime);
            }

            _lastCheckedTime = nowLong;

            // A failed camp check leaves training paused; Update retries StartProducing each frame
            // while paused with work queued.
            if (CheckProduce(_producingSoldierType) == false)
            {
                PauseProducingWhenFinishedLast();
            }
            else
            {
                ChangeProducing(true);
            }
            MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.StartProduce, this));
        }
    }

    /// <summary>
    /// Training time from the troop table in seconds; callers multiply by 1000 to compare it with
    /// the millisecond countdown.
    /// </summary>
    public int TrainingTime(int producingSoldierType)
    {
        return CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)producingSoldierType).TrainingTime;
    }

    //检测军队是否足以训练下一个队列单位，不足则暂停
    readonly List<int> _producedList = new List<int>();
    /// <summary>
    /// Asks the camp manager whether the type can be trained; with checkList set, _producedList is
    /// passed too, holding finished units that PruduceSolider has not yet handed to the camp.
    /// </summary>
    bool CheckProduce(int soliderType, bool checkList = false)
    {
        if (!checkList)
        {
            return _role.CampManager.CheckSoldier(soliderType);
        }
        else
        {
            return _role.CampManager.CheckSoldier(_producedList, soliderType);
        }
    }

    /// <summary>
    /// Pauses and tells the GUI; queue, countdown and head type are kept, so training can resume
    /// later.
    /// </summary>
    void PauseProducingWhenFinishedLast()
    {
        ChangeProducing(false);
        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.PauseProducing, this));
    }

	/// <summary>
	/// 得到所有已经加进训练队列中的兵的剩余训练时间.
	/// </summary>
	/// <returns>剩余训练时间</returns>
	public long TotalLeftTrainingTime()
	{
		long time = 0L;
		// Free camp space; only queued units that fit in it are counted.
		int housingCapacity = Role.CampManager.GetMaxHouseSpace(-1) - Role.CampManager.GetUsedHouseSpace();
        
		for(int i = 0; i < _producingQueue.Count; i++)
		{
			int currentType = _producingQueue[i];
			int count = _producingNum[i];

			//in producing.
			if(i == 0 && currentType == _producingSoldierType) 
			{
				// The unit in training counts with its remaining _leftTime instead of a full
				// period, and only if its space fits.
				housingCapacity -= CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)currentType).HousingSpace;
				if(housingCapacity >= 0)
				{
					time += _leftTime;
					count--;
				}
				else
				{
					// Not even the unit in training fits, so nothing is counted.
					return time;
				}
			}

			// Adds the rest of the entry in one step; if space runs out, units are taken back one
			// at a time and it returns at the first that fits, so later entries are skipped.
			// Example: 10 free, head type of space 5 with 3 queued at 20 s each and 8000 ms left:
			// the head gives 8000 with 5 free, the other two give 48000 with -5 free, and taking
			// one back returns 28000 with 0 free.
			if(count > 0)
			{
				housingCapacity -= CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)currentType).HousingSpace * count;
				time += TrainingTime(currentType) * 1000 * count;
				if(housingCapacity < 0)
				{
					for (int j = 0; j < count; ++j)
					{
						housingCapacity += CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)currentType).HousingSpace;
						time -= TrainingTime(currentType) * 1000;
						if(housingCapacity >= 0)
						{
							return time; 
						}
					}
				}
			}
		}

		return time;
	}

    /// <param name="nowTime">当前时间</param>
    /// <param name="login">是否登录时调用</param>
    void TimeCheck(long nowTime, bool login = false)
    {
        // Idle: only the checkpoint moves, so this gap is never counted as training time.
        if (_producingSoldierType < 0)
        {
            _lastCheckedTime = nowTime;
            return;
        }


        // While paused nothing is applied and the checkpoint stays; StartProducing resets it when
        // training resumes.
        if (_isProducing)//正在生产
        {
            if (CheckProduce(_producingSoldierType) == false)
            {
                PauseProducingWhenFinishedLast();

                _lastCheckedTime = nowTime;
                return;
            }

            long leftTime2 = nowTime - _lastCheckedTime;

            GameBuff gameBuff = GetBuff();
            if (gameBuff != null)
            {
                // With a training buff, the elapsed amount is replaced by the buff's result,
                // computed from _lastCheckedTime and floored.
                leftTime2 = Mathf.FloorToInt( gameBuff.GetTimeEffectResult(1, _lastCheckedTime, (int)0));
            }

            // Moved before the loop, so elapsed time left over when training pauses mid-loop is
            // dropped.
            _lastCheckedTime = nowTime;
       
            bool produced = false;

            while (leftTime2 > 0 && _isProducing)//如果没有暂停且还有剩余时间，从第一个生产队列开始减去剩余时间
            {
                // Strictly less keeps the unit training; elapsed time equal to _leftTime completes
                // it.
                if (leftTime2 < _leftTime)//当前队列还未生产完毕
                {
                    _leftTime -= leftTime2;
                    leftTime2 = 0;
                }
                else//当前队列生产完毕
                {
                    // Example: 3000 ms left and 25000 elapsed finishes this unit with 22000 left
                    // for the next one, which then starts its full period.
                    leftTime2 -= _leftTime;

                    // Finished units wait in _producedList until PruduceSolider moves them to the
                    // camp.
                    _producedList.Add(_producingSoldierType);

                    TroopData troopData = _role.ResearchCenterManager.GetTroopData(_producingSoldierType);
                    _role.trainingEventManager.AddTrainingEvent(id, new TrainingEvent(TrainingEvent.TrainEventType.endTrain, _producingSoldierType, troopData.Level));
                    produced = true;
                    int index = _producingQueue.FindIndex(tmp => tmp == _producingSoldierType);
                    if (_producingNum[index] > 1)
                    {
                        _producingNum[index]--;
                    }
                    else
                    {
                        _producingQueue.Remove(_producingSoldierType);
                        _producingNum.RemoveAt(index);
                    }


                    _nowLength = BufferBite.Bite(LengthNow - CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)_producingSoldierType).HousingSpace);

                    if (_producingQueue.Count > 0)
                    {
                        _producingSoldierType = _producingQueue[0];
                        // The next unit starts a full period, and the loop keeps spending the
                        // leftover elapsed time on it.
                        _leftTime = TrainingTime(_producingSoldierType) * 1000;

                        //如果剩余军队不足以训练下一个队列的兵
                        if (CheckProduce(_producingSoldierType, true) == false)
                        {
                            PauseProducingWhenFinishedLast();
                        }
                    }
                    else
                    {
                        // Queue finished: go idle and drop any leftover time.
                        ChangeProducing(false);
                        _leftTime = 0L;
                        leftTime2 = 0;
                        _producingSoldierType = -1;

                    }
                }

                // The record is rewritten after every loop step.
                SyncRecord();

            }

            if (produced)
            {
                MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Produced, this));
            }

            // At login (called from StartWork), finished units are delivered right away.
            if (login)
            {
                PruduceSolider();
            }
        }
    }


    /// <summary>
    /// Hands every finished unit to the camp at the door position and empties the list; does
    /// nothing when the list is empty.
    /// </summary>
    private void PruduceSolider()
    {
        if (_producedList.Count > 0)
        {

            _role.CampManager.AddSoldier(_producedList, DoorPosition);
            _producedList.Clear();
        }
    }

    /// <summary>
    /// Crystal cost kept for the stats log written in DelOnSpeedTraining.
    /// </summary>
    private int _costCrystals;

    /// <summary>
    /// Requests the crystal purchase; the speed-up itself happens in DelOnSpeedTraining once the
    /// resource manager calls it.
    /// </summary>
    public void SpeedTraining(float time, int costCrystals)
    {
        _costCrystals = costCrystals;
        ResourceManager.costCrystalsContex.costEventType = RecordMessageEncoder.CostCrystalsEventType.speedupTrain;
        _role.trainingEventManager.waitSpeedUp = true;
        _role.ResourceManager.CrystalCost(costCrystals, new ResourceManager.DelOnBought(DelOnSpeedTraining));

    }
    void DelOnSpeedTraining()
    {
        
        NetMessageCenter.Instance.AddMessage(MapChangesetCollection.Instance().encoder.CreateAndFillFinishTrainMessage(0, RecordMessageEncoder.FinishTrainType.byTime));
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack && _role == Level.Instance.PlayerRole)
        {
            Dictionary<string, string> statMap = new Dictionary<string, string>();
            // Seconds saved: TotalLeftTrainingTime in milliseconds divided by 1000.
            statMap["SaveTime"] = ((TotalLeftTrainingTime() / 1000)) + (string.Empty);
            statMap["Cost"] = _costCrystals + string.Empty;
            NativeBridges.LogEventWithParam(UserLogEventDefine.SPEED_UNIT, statMap);
        }

        long now = TimerManager.GetMillisecondFromNow();
        // Rewinding the checkpoint by the remaining time of the units that fit in the camp makes
        // TimeCheck see that much elapsed time and finish those units.
        _lastCheckedTime = now - TotalLeftTrainingTime();
        // Skipped when nothing fits, because the rewind is then zero.
        if (now > _lastCheckedTime)
        {
            TimeCheck(now);
            // Delivers the finished units now instead of waiting for the next Update.
            PruduceSolider();
        }
        LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_TROOP_TRAINING"), Color.white, false, 0.1f);
    }

    protected ItemProgressBar _trainingProgressBar;
    /// <summary>
    /// Shows the bar only in Attack and View modes and only with a top-hint manager; Update calls
    /// it each frame while producing, passing total and remaining seconds.
    /// </summary>
    protected void ShowTrainingProgressBar(int totalTime, int leftTime)
    {
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack && Level.Instance.gameScene.GameMode != SceneBase.GameModeType.View)
        {
            return;
        }
        if (null == _topHintManager)
        {
            return;
        }

        // Created from the pool once; later calls only refill and reposition it.
        if (_trainingProgressBar == null)
        {
            GameObject gameObj = ObjectPoolManager.Instance.CreateObject("ui/TrainingProgressBar");

            gameObj.name = ((BuildingType)_buildingType).ToString() + "_trainingProgressBar";
            _trainingProgressBar = gameObj.GetComponent<ItemProgressBar>();
            Level.Instance.AttachGameUI(_trainingProgressBar.transform);

            _topHintManager.Add(gameObj, TopHintType.ProcessBar, 4.8f);
            _topHintManager.Sort();
        }


        _topHintManager.Show(TopHintType.ProcessBar);
        _trainingProgressBar.FillData(string.Empty, ((TroopName)_producingSoldierType).ToString() + "Icon", totalTime, leftTime, ItemProgressBar.ProgressType.Time, ItemProgressBar.TextSuffixFormat.Current, false);
        _topHintManager.RePosition();
        _trainingProgressBar.transform.localScale = Vector3.one;
    }


    /// <summary>
    /// Returns the bar to the pool and clears the reference, so the next show creates it again.
    /// </summary>
    protected void HideTrainingProgressBar()
    {
        if (null == _topHintManager)
        {
            return;
        }
        if (_trainingProgressBar == null)
        {
            return;
        }
        _topHintManager.Remove(_trainingProgressBar.gameObject);

        ObjectPoolManager.Instance.RemoveObject("ui/TrainingProgressBar", _trainingProgressBar.gameObject);
        _trainingProgressBar = null;
    }

	/// <summary>
	/// Training is frozen while the building is unbuilt, repairing or upgrading, because TimeCheck
	/// is only called in this branch.
	/// </summary>
	protected override void Update () 
    {
        # region 状态条
        if (BuildingLevel > 0 && !IsRepairing() && !IsUpgrading())
        {
            long nowLong = TimerManager.GetMillisecondFromNow();

            // TimeCheck runs only when time has moved past the checkpoint and the event manager
            // reports no event running.
            if (nowLong > _lastCheckedTime && !EventManage.Instance.GetEventRun)
            {
                TimeCheck(nowLong);
            }

            if (!IsUpgrading())
            {
                if (_isProducing)
                {
                    ShowTrainingProgressBar(TrainingTime(_producingSoldierType), LeftTimeInSeconds());

                }
                else
                {
                    HideTrainingProgressBar();

                }
            }

            // Delivers any finished units still waiting, including those from this frame's
            // TimeCheck.
            PruduceSolider();

            // Paused with work still queued: resume once the camp check passes; StartProducing
            // keeps the saved _leftTime.
            if (!_isProducing && _producingSoldierType != -1)
            {
                if (CheckProduce(_producingSoldierType))
                {
                    StartProducing();
                }
            }
        }
        else
        {
            HideTrainingProgressBar();
        }

        #endregion

        base.Update();

    }

    protected override void SubUpdate()
    {
        base.SubUpdate();
        // The idle hint shows only when the building is unselected, idle, the camp has free space
        // and no upgrade runs.
        if (!_isSelected && _producingSoldierType == -1 && _role.CampManager.GetLeftHouseSpace() > 0 && !IsUpgrading())
        {
            ShowEmpty();
        }
        else
        {
            HideEmpty();
        }
    }

    protected ItemSprite _emptyStatus;
    /// <summary>
    /// Creates the hint from the pool once; later calls only show it again if it was hidden.
    /// </summary>
    void ShowEmpty()
    {
        if (null == _topHintManager)
        {
            return;
        }
        if (_emptyStatus == null)
        {
            GameObject gameObj = ObjectPoolManager.Instance.CreateObject("ui/FullStatus");
            Level.Instance.AttachGameUI(gameObj.transform);
            _emptyStatus = gameObj.GetComponentInChildren<ItemSprite>();
            _emptyStatus.FillData("Train");

            _topHintManager.Add(gameObj, TopHintType.BuildingStatus, 4.0f);
            _topHintManager.Sort();
            _topHintManager.Show(TopHintType.BuildingStatus);

            _topHintManager.RePosition();
            _emptyStatus.transform.localScale = Vector3.one;
        }
        else
        {
            if (_emptyStatus && !_emptyStatus.gameObject.activeSelf)
            {
                _topHintManager.Show(TopHintType.BuildingStatus);
                _topHintManager.RePosition();
            }
        }

    }
    void HideEmpty()
    {
        if (_emptyStatus && _emptyStatus.gameObject.activeSelf)
        {
            _topHintManager.Hide(TopHintType.BuildingStatus);
        }
    }



    /// <summary>
    /// Returns the live list, not a copy, so changes through it affect the building's queue; the
    /// same holds for ProducingNum and ProducedList.
    /// </summary>
    public List<int> ProducingQueue
    {
        get { return _producingQueue; }
    }

    public EncryptedList<int> ProducingNum
    {
        get { return _producingNum; }
    }

    public List<int> ProducedList
    {
        get { return _producedList; }
    }

    public int ProducingSoldierType
    {
        get { return _producingSoldierType; }
    }

    public int LengthNow
    {
        // Decodes _nowLength each time it is read.
        get { return BufferBite.DebiteInt(_nowLength); }
    }

    public bool IsProducing
    {
        get
        {
            return _isProducing;
        }
    }

    public override int UpgradeRequireMainLevel
    {
        // Reads the row for the next level, BuildingLevel + 1, as the upgrade costs and time do.
        get { return CharacterDefineData.Instance.Manager.BarracksPropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv; }
    }

    public override int LevelMax
    {
        get
        {
            // The highest level equals the number of rows in the barracks table.
            return CharacterDefineData.Instance.Manager.BarracksPropertyData.BarracksPropertyList.Count;
        }
    }

    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.BarracksPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }
    }

    public override int UpgradingCostGold
    {
        get
        {
            return 0;
        }
    }
    public override int UpgradingCostMana
    {
        get
        {
            return CharacterDefineData.Instance.Manager.BarracksPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostMana;
        }
    }
    public override int UpgradingTime
    {
        get
        {
            return CharacterDefineData.Instance.Manager.BarracksPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime;
        }
    }
    /// <summary>
    /// Barracks table row for a level; its QueueLength caps LengthNow when units are added.
    /// </summary>
    public BarracksProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.BarracksPropertyData.GetPropertyByKeyName(level);
    }

    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.BarracksPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }

    public BarracksSizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.BarracksSizePropertyData.GetPropertyByKeyName(level);
    }

    public override float ScaleX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleX; }
    }

    public override float ScaleY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleY; }
    }

    public override float ShadowScaleX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX; }
    }

    public override float ShadowScaleY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY; }
    }

    public override float ShadowPosX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX; }
    }

    public override float ShadowPosY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY; }
    }
    public override float ShadowPosZ
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ; }
    }
    public override float PosX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosX; }
    }
    public override float PosY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosY; }
    }

    public override float PosZ
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosZ; }
    }



    /// <summary>
    /// Copies queue and counts into record arrays and fills the given macro in place; both times
    /// are stored in seconds, rounded up, e.g. 12345 ms becomes 13.
    /// </summary>
    public void RefreshTroopProducingMacro(RecordTroopProducingMacro macro)
    {
        RecordIntValueMacro[] producingQueue = new RecordIntValueMacro[_producingQueue.Count];
        RecordIntValueMacro[] producingNum = new RecordIntValueMacro[_producingNum.Count];
        for (int i = 0; i < producingQueue.Length; i++)
        {
            RecordIntValueMacro tmp = new RecordIntValueMacro();
            tmp.Value = _producingQueue[i];
            producingQueue[i] = tmp;
        }
        for (int i = 0; i < producingNum.Length; i++)
        {
            RecordIntValueMacro tmp = new RecordIntValueMacro();
            tmp.Value = _producingNum[i];
            producingNum[i] = tmp;
        }

        macro.Uid = id;
        macro.ProducingQueue = producingQueue;
        macro.ProducingNum = producingNum;
        macro.IsProducing = _isProducing;
        macro.LeftTime = LeftTimeInSeconds();
        macro.LastCheckedTime = Mathf.CeilToInt(_lastCheckedTime / 1000.0f);
        macro.ProducingSoldierType = _producingSoldierType;
    }

    public RecordTroopProducingMacro GetTroopProducingMacro()
    {

        RecordIntValueMacro[] producingQueue = new RecordIntValueMacro[_producingQueue.Count];
        RecordIntValueMacro[] producingNum = new RecordIntValueMacro[_producingNum.Count];
        for (int i = 0; i < producingQueue.Length; i++)
        {
            RecordIntValueMacro tmp = new RecordIntValueMacro();
            tmp.Value = _producingQueue[i];
            producingQueue[i] = tmp;
        }
        for (int i = 0; i < producingNum.Length; i++)
        {
            RecordIntValueMacro tmp = new RecordIntValueMacro();
            tmp.Value = _producingNum[i];
            producingNum[i] = tmp;
        }

        // Here the checkpoint uses integer division, so 12345 ms becomes 12.
        RecordTroopProducingMacro tmpMacro = new RecordTroopProducingMacro(
            id, producingQueue, producingNum, _isProducing, LeftTimeInSeconds(), _lastCheckedTime / 1000, 
            _producingSoldierType);

        return tmpMacro;
    }

    /// <summary>
    /// Seconds already spent on the unit in training, e.g. 20 s total with 7 s left gives 13; zero
    /// when no unit is set.
    /// </summary>
    public int GetUsedTime()
    {
        int result = 0;
        if (_producingSoldierType > 0)
        {
            result = System.Math.Max(0, TrainingTime(_producingSoldierType) - LeftTimeInSeconds());
        }
        return result;
    }

    /// <summary>
    /// Restores the queue from a troop macro, turning seconds back into milliseconds; _nowLength is
    /// left for StartWork to recompute.
    /// </summary>
    public override void ReadFuncRecord(AbstractMacro record)
    {
        base.ReadFuncRecord(record);

        RecordTroopProducingMacro troopRecord = record as RecordTroopProducingMacro;
        if (troopRecord == null)
        {
            return;
        }

        _producingQueue.Clear();
        foreach (var item in troopRecord.ProducingQueue)
        {
            _producingQueue.Add(item.Value);
        }

        _producingNum.Clear();
        foreach (var item in troopRecord.ProducingNum)
        {
            _producingNum.Add(item.Value);
        }

        
        _leftTime = troopRecord.LeftTime*1000;
        _lastCheckedTime = troopRecord.LastCheckedTime * 1000L;

        if (_producingQueue.Count > 0)
        {
            _producingSoldierType = _producingQueue[0];
        }
        else
        {
            _producingSoldierType = -1;
        }
        // Marks the restored head as producing, back-dating its start from the saved checkpoint as
        // StartProducing does; the camp check is left to the next TimeCheck.
        if (_producingSoldierType > 0)
        {
            if (_leftTime <= 0)
            {
                _leftTime = TrainingTime(_producingSoldierType) * 1000;
                _startProducingTime = (long)_lastCheckedTime;
            }
            else
            {
                _startProducingTime = (long)_lastCheckedTime - (TrainingTime(_producingSoldierType) * 1000 - _leftTime);
            }
            ChangeProducing(true);
        }


    }

    /// <summary>
    /// Recomputes used length as housing space times count, e.g. 2 units of space 5 and 1 of space
    /// 1 give 11, then applies time passed since the checkpoint with login set, so finished units
    /// are delivered.
    /// </summary>
    public override void StartWork()
    {
        base.StartWork();

        int length = 0;
        for (int i = 0; i < ProducingQueue.Count; i++)
        {
            length += CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)ProducingQueue[i]).HousingSpace * ProducingNum[i];
        }

        _nowLength = BufferBite.Bite(length);

        long currentTime = TimerManager.GetMillisecondFromNow();
        if (currentTime > _lastCheckedTime)
        {
            TimeCheck(currentTime, true);
        }

    }

    protected override void OnPauseProcess(long endTime)
    {
        base.OnPauseProcess(endTime);
        // The checkpoint jumps to the given end time before the record is rewritten.
        _lastCheckedTime = endTime;

        SyncRecord();

        if (IsWorking())
        {
            MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.RemoveTrainingTroop, this));
        }

    }

    /// <summary>
    /// Both array getters return copies, unlike the list properties.
    /// </summary>
    public int[] GetProducingQueueArray()
    {
        int[] producingQueue = new int[_producingQueue.Count];
        _producingQueue.CopyTo(producingQueue);
        return producingQueue;
    }

    public int[] GetProducingNumArray()
    {
        int[] producingNum = _producingNum.ToArray();
        return producingNum;
    }

    /// <summary>
    /// Remaining seconds rounded up, e.g. 1500 ms gives 2 and 0 gives 0.
    /// </summary>
    public int LeftTimeInSeconds()
    {
        return Mathf.CeilToInt(_leftTime / 1000.0f);
    }



    /// <summary>
    /// One simulated time-limited training buff, holding its effect value and remaining seconds,
    /// counted down by the clamp-check simulation without touching the real buff.
    /// </summary>
    class BuffSimEffect
    {
        public float Effect;
        public int LeftTimeInSecond;
        public BuffSimEffect()
        {

        }
        public void Reset(float effect, int leftTime)
        {
            Effect = effect;
            LeftTimeInSecond = leftTime;
        }

        public bool IsValid()
        {
            return LeftTimeInSecond > 0;
        }
            /// <summary>
            /// 模拟加速生产后剩余时间，用于算出队列是否不满
            /// </summary>
        public void SimToTime(int time)
        {
            // Lowers the remaining seconds by the simulated time; SetSimBufferTime first drops
            // buffs that would run out, so this only runs on buffs with time to spare.
            LeftTimeInSecond = Mathf.Clamp(LeftTimeInSecond-= time, 0, LeftTimeInSecond);
        }
    }

    private List<BuffSimEffect> _buffSimEffects = new List<BuffSimEffect>();

    /// <summary>
    /// Combined rate 1 / (1 + sum of valid effects), e.g. effects 0.5 and 0.5 give 0.5, so 20 s of
    /// training takes 10 s; with no buffs it is 1.
    /// </summary>
    private float GetSimBufferEffectRate()
    {
        float result = 1.0f;
        foreach (var item in _buffSimEffects)
        {
            if (item.IsValid())
            {
                result += item.Effect;
            }
        }
        float rate = 1.0f / result;
        return rate;
    }

    /// <summary>
    /// Advances the buffs by time seconds: those ending within it are removed and the rest count
    /// down.
    /// </summary>
    private void SetSimBufferTime(int time)
    {
        if (_buffSimEffects.Count == 0)
        {
            return;
        }
        _buffSimEffects.RemoveAll(item => item.LeftTimeInSecond <= time);
        foreach (var item in _buffSimEffects)
        {
            item.SimToTime(time);
        }
    }

    /// <summary>
    /// Seconds until the first simulated buff ends, or 0 when none are left, which SimToTime reads
    /// as no buffs.
    /// </summary>
    private int GetShortestSimBufferLeftTime()
    {
        if (_buffSimEffects.Count == 0)
        {
            return 0;
        }
        int min = int.MaxValue;
        foreach (var item in _buffSimEffects)
        {
            if (item.LeftTimeInSecond < min)
            {
                min = item.LeftTimeInSecond;
            }
        }
        Debug.Log("GetShortestSimBufferLeftTime:" + min);
        return min;
    }

    /// <summary>
    /// Snapshots buffs, queue, counts and head type for the simulation and works out the seconds
    /// until the next unit finishes; later SimToTime calls change only these copies.
    /// </summary>
    public void ResetForCheckClampFull()
    {
        _buffSimEffects.Clear();
        GameBuff gameBuff = GetBuff();
        if (gameBuff != null)
        {
            foreach (var item in gameBuff.effects)
            {
                GameTimeLimitBuffEffect buffEffect = item as GameTimeLimitBuffEffect;
                if (buffEffect != null && buffEffect.IsValid())
                {
                    BuffSimEffect tmp = new BuffSimEffect();
                    tmp.Reset(buffEffect.GetTotalEffectValue(1, true), (int)buffEffect.leftSecondTime);

                    _buffSimEffects.Add(tmp);
                }
            }
        }

        // Training does not advance during an upgrade, since Update skips TimeCheck, so the buffs
        // are first run down by the upgrade's remaining time.
        if (IsUpgrading())
        {
            SetSimBufferTime((int)LeftUpgradeTime);
        }

        float rate = GetSimBufferEffectRate();

        _producingQueueForClampCheck = new System.Collections.Generic.List<int>(_producingQueue);
        _producingNumForClampCheck = new List<int>(_producingNum.ToArray());
        _producingSoldierTypeForClampCheck = _producingSoldierType;
        // E.g. 30 s left at rate 0.5 gives 15, plus the upgrade time when upgrading; the result is
        // truncated to int and raised to at least 1.
        _nextTroopTimeForClampCheck = (int)(IsUpgrading() ? LeftUpgradeTime + LeftTimeInSeconds() * rate : LeftTimeInSeconds() * rate);
        if (_nextTroopTimeForClampCheck == 0)
        {
            _nextTroopTimeForClampCheck = 1;
        }
        SetSimBufferTime(_nextTroopTimeForClampCheck);
        // The simulation only produces when something is queued and the camp check passes now.
        _isProducingForClampCheck = _producingQueue.Count > 0 && _role.CampManager.CheckSoldier(_producingSoldierTypeForClampCheck);
        if (_isProducingForClampCheck)
        {
            Debug.Log("ResetForCheckClampFull, building id:" + id + ", count for current first list:" + _producingNumForClampCheck[0]);
        }
    }

    public bool IsProducingForClampCheck
    {
        get { return _isProducingForClampCheck; }
    }

    /// <summary>
    /// Gives the seconds until the next simulated unit finishes and the housing space that unit
    /// takes.
    /// </summary>
    public void GetNextStepInfoForCheckClampFull(out int nextTime, out int useSpace)
    {
        nextTime = _nextTroopTimeForClampCheck;
        useSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)_producingSoldierTypeForClampCheck).HousingSpace;
    }

    /// <summary>
    /// Simulation state set by ResetForCheckClampFull and advanced by SimToTime, kept apart from
    /// the live queue.
    /// </summary>
    int _nextTroopTimeForClampCheck;
    int _currentLeftSpaceInClampForClampCheck;
    bool _isProducingForClampCheck;
    int _producingSoldierTypeForClampCheck;
    List<int> _producingQueueForClampCheck, _producingNumForClampCheck;
    /// <summary>
    /// 模拟训练式兵时间
    /// </summary>
    public void SimToTime(int time)
    {
        // Advances the simulation by time seconds; does nothing once the simulated queue has
        // finished or was not producing.
        if (!_isProducingForClampCheck)
        {
            return;
        }

        if (_nextTroopTimeForClampCheck > time)
        {
            _nextTroopTimeForClampCheck -= time;
        }
        else
        {
            // The head unit finishes: its count drops or its entry goes, as TimeCheck does on the
            // live lists.
            int index = _producingQueueForClampCheck.FindIndex(tmp => tmp == _producingSoldierTypeForClampCheck);

            if (_producingNumForClampCheck[index] > 1)
            {
                _producingNumForClampCheck[index]--;
            }
            else
            {
                _producingQueueForClampCheck.Remove(_producingSoldierTypeForClampCheck);
                _producingNumForClampCheck.RemoveAt(index);
            }
            if (_producingQueueForClampCheck.Count > 0)
            {
                _producingSoldierTypeForClampCheck = _producingQueueForClampCheck[0];
                // Wall time for the next unit, split at each point a simulated buff ends. Example:
                // 20 s of training and one buff of effect 1.0 (rate 0.5) with 6 s left: 10 s
                // scaled exceeds 6, so 6 s pass, total drops to 14 and the buff ends; with no
                // buffs left the 14 are added, giving 20.
                int total = TrainingTime(_producingSoldierTypeForClampCheck);
                _nextTroopTimeForClampCheck = 0;
                while(total > 0)
                {
                    int finishFastestBuffTime = GetShortestSimBufferLeftTime();
                    if (finishFastestBuffTime > 0)
                    {
                        float rate = GetSimBufferEffectRate();
                        float temp2 = total * rate;
                        int arriveTime = Mathf.CeilToInt(temp2);
                        // The buff ends before the unit does, so time advances only to the buff's
                        // end and total is reduced by those seconds.
                        if (temp2 > finishFastestBuffTime)
                        {
                            arriveTime = finishFastestBuffTime;
                            total -= arriveTime;
                        }
                        else
                        {
                            total = 0;
                        }
                        _nextTroopTimeForClampCheck += arriveTime;
                        SetSimBufferTime(arriveTime);
                    }
                    else
                    {
                        _nextTroopTimeForClampCheck += total;
                        total = 0;
                        SetSimBufferTime(total);
                    }
                }
                // At least 1 second, so each step moves the simulation forward.
                if (_nextTroopTimeForClampCheck == 0)
                {
                    _nextTroopTimeForClampCheck = 1;
                }
            }
            else
            {
                _isProducingForClampCheck = false;
            }
        }
    }
}
