/*
 * Runs one troop or spell research at a time. UpgradeTroop checks that a next level exists and
 * that the lab's level allows it, then pays mana, and the payment callback starts a countdown.
 * Update and StartWork feed the clock to TimeCheck, which finishes the research through the role's
 * research manager, notifies the server and rewrites the technology record. SpeedResearch shortens
 * the countdown with crystals, and CancelResearch refunds the mana. An upgradingTroopType above 0
 * marks an active research, while -1 means none.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AutoGenerate.Type;
using AutoGenerate.Data;

public class BuildingResearchCenter : BuildingBase
{
    //Lab used to update a certain type of troop or spell
    private int _willUpgradeTroop;
    public int upgradingTroopType;
    /// <summary>
    /// -1 when no research runs. It is lowered by TimeCheck and by a crystal speed-up.
    /// </summary>
    public int leftTime;//seconds
    /// <summary>
    /// Clock reading from TimerManager.GetSecondFromTodayDateTime at the last TimeCheck; elapsed
    /// time is measured from it.
    /// </summary>
    public long lastCheckedTime;//seconds
    /// <summary>
    /// Seconds bought by the last SpeedResearch, applied in its crystal callback.
    /// </summary>
    private float _speededTime;
    /// <summary>
    /// True from an accepted crystal speed-up until the finish it leads to, so that finish skips
    /// the by-time finish message.
    /// </summary>
    bool isCrystalFinish = false;

    private ItemProgressBar _researchingProgressBar;

    protected ItemSprite _emptyStatus;
    private bool _showStatus;

    /// <summary>
    /// Scratch buffer that GetNextLevelData fills on every lookup, so each call overwrites what the
    /// previous one stored. Update reads its ResearchTime as the progress-bar total.
    /// </summary>
    private readonly TroopData _nextLevelData = new TroopData();


	public BuildingResearchCenter(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
	{
        upgradingTroopType = -1;
		leftTime = -1;
        isCrystalFinish = false;
	}

	/// <summary>
	/// Called when client trying to bought somthing through lick a button on gui.
	/// pay the cost immediately to avoid buy with a little money.
	/// </summary>
	/// <param name="troopType"></param>
	public void UpgradeTroop(int troopType)
    {
		// Fills the buffer with the next level's data. CanBeUpgrade refills it, and
		// DelOnUpgradeTroop reads it later for the research time.
		GetNextLevelData(troopType, _nextLevelData);

        // prevent two or more 0 LvlResearch troops in Queue to 1 lvl
        if (upgradingTroopType <= 0 && CanBeUpgrade(troopType) && _nextLevelData != null)
        {
            // 使用回调代替等待 走回调之后已经检验可不可以买，直接推动钱
            _willUpgradeTroop = troopType;

            // Payment goes through ManaCost with DelOnUpgradeTroop as the callback; the research
            // starts only once that callback runs.
            Level.Instance.PlayerRole.ResourceManager.ManaCost(_nextLevelData.ResearchCost, true, DelOnUpgradeTroop);
		}
	}

    public int ResearchTime(int troopType)
    {
        GetNextLevelData(troopType, _nextLevelData);
        return _nextLevelData.ResearchTime;
    }

    /// <summary>
    /// Starts the timer from the buffer UpgradeTroop filled, so no other next-level lookup should
    /// run between the payment and this callback. The save and start message are sent only for the
    /// player's own role, in Building mode, outside an event.
    /// </summary>
    private void DelOnUpgradeTroop()
    {
        upgradingTroopType = _willUpgradeTroop;
        leftTime = _nextLevelData.ResearchTime;
		lastCheckedTime = TimerManager.GetSecondFromTodayDateTime();

        //进货了
        if (!EventManage.Instance.GetEventRun && Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
        {
            Level.Instance.LevelSave2Server();
            Message.AbstractNetMessage m = MapChangesetCollection.Instance().encoder.CreateAndFillStartResearchMessage(leftTime, lastCheckedTime, upgradingTroopType);
            NetMessageCenter.Instance.SendMessageImmediately(m);

            MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.ResearchTroop, this));
        }
    }

    /// <summary>
    /// True only when a next level exists and the lab's level meets that level's lab requirement.
    /// False at max level.
    /// </summary>
    public bool CanBeUpgrade(int troopType)
	{
		
		if (GetNextLevelData(troopType, _nextLevelData) 
			&& _nextLevelData.LabLevelRequried <= BuildingLevel
		    )
			return true;

		return false;
	}

	/// <returns>true, if has next level data</returns>
	public bool GetNextLevelData(int troopType, TroopData nextLevelData)
	{
		// Example: current level 3 with a max of 5 fills the buffer with level 4 data and returns
		// true. At level 5 it returns false and leaves the buffer as it was.
		int level = _role.ResearchCenterManager.GetTroopData(troopType).Level;

		if (level < _role.ResearchCenterManager.GetMaxLevel((TroopName) troopType))
		{
			_role.ResearchCenterManager.FillTroopData((TroopName) troopType, level+1, nextLevelData);

			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// True only when the current level equals the manager's max level.
	/// </summary>
	public bool IsMaxLevel(int troopType)
	{
		int level = _role.ResearchCenterManager.GetTroopData(troopType).Level;
		return level == _role.ResearchCenterManager.GetMaxLevel((TroopName)troopType);
	}

    public int MaxLevel(int troopType)
    {
        return _role.ResearchCenterManager.GetMaxLevel((TroopName)troopType);
    }

	/// <summary>
	/// 取消研究，注意先调用UI操作，在调用
	/// 兵种升级模式是没有进货过程的，先取消，再升级消息，按顺序发送到服务器上
	/// </summary>
	/// <returns></returns>
	public bool CancelResearch()
	{
		// Refunds the research cost in mana, as it was paid, and queues a cancel message, but only
		// in free mode for the player's own role.
		if (upgradingTroopType > 0) 
		{
			leftTime = -1;
            if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
            {
                // The troop upgrade has not been applied yet, so this next-level lookup gives the
                // same cost that UpgradeTroop paid.
                GetNextLevelData(upgradingTroopType, _nextLevelData);
                Level.Instance.PlayerRole.ResourceManager.AddMana(_nextLevelData.ResearchCost);
                Message.AbstractNetMessage m = MapChangesetCollection.Instance().encoder.CreateAndFillCancelResearchMessage(upgradingTroopType);
                // Queued through AddMessage, unlike the start and finish messages, which are sent
                // immediately.
                NetMessageCenter.Instance.AddMessage(m);
            }

		    // The research state is cleared in every mode, with or without a refund. The method
		    // returns false only when nothing was being researched.
		    upgradingTroopType = -1;
			return true;
		}
		else
			return false;
	}

	public bool IsUpgradingTroop()
	{
		return upgradingTroopType > 0;
	}

	/// <summary>
	/// Advances the countdown by the time since lastCheckedTime and finishes the research once it
	/// reaches zero or below.
	/// </summary>
	public void TimeCheck(long nowTime)
	{
        //To avoid bug related to canceling the construction of Lab.(Leaves from the game, returns to find the building of the lab is under construction, while remaining research_time displayed.)

        if (IsUpgrading())
            return;

		// While the lab is upgrading, the early return leaves both lastCheckedTime and leftTime
		// untouched.
		if (upgradingTroopType > 0)
		{
			// Example: lastCheckedTime 1000, now 1030 and leftTime 40 leave leftTime at 10. A
			// negative gap, when now is behind lastCheckedTime, still moves lastCheckedTime to now
			// but subtracts nothing.
			long passedTime = nowTime - lastCheckedTime;
			lastCheckedTime = nowTime;	

			if (passedTime >= 0)
			{
			    leftTime -= (int) passedTime;

				if (leftTime <= 0)
				{
                    AudioManager.Instance.PlayClip("sfx_work_done", AudioManager.AudioType.sfx, false, false);

                    // The troop's level is raised while upgradingTroopType still holds the troop,
                    // since the finish message below reads it too.
                    _role.ResearchCenterManager.UpgradeTroop(upgradingTroopType);
                    //add 4 Crystal Research Finish
                    if (isCrystalFinish == false)
                    {
                        if (!EventManage.Instance.GetEventRun && Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
                        {
                            Level.Instance.LevelSave2Server();
                            Message.AbstractNetMessage m = MapChangesetCollection.Instance().encoder.CreateAndFillFinishResearchMessage(0, Message.RecordMessageEncoder.FinishResearchType.byTime, upgradingTroopType);
                            NetMessageCenter.Instance.SendMessageImmediately(m);
                        }

                    }
                    else
                        isCrystalFinish = false;

                    // Cleared only after the upgrade and the message; the new technology state is
                    // then written to the map record.
                    upgradingTroopType = -1;
                    leftTime = -1;

                    SyncRecord();
				}
			}
		}
	}

	/// <summary>
	/// The flag is set in the crystal cost callback, once the crystals are accepted, so the finish
	/// that follows is treated as a crystal finish.
	/// </summary>
	public void SpeedResearch(float time, int costCrystals)
    {
        // The crystal-cost context is static and is filled before CrystalCost, so the cost is
        // tagged as a tech speed-up for the troop being researched.
        _speededTime = time;
        ResourceManager.costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.speedupTech;
        ResourceManager.costCrystalsContex.techId = upgradingTroopType;
        _role.ResourceManager.CrystalCost(costCrystals, DelOnSpeedResearch);
	}

	/// <summary>
	/// Runs after the crystals are accepted and does nothing if the research ended in the meantime.
	/// Example: leftTime 600 and time 600 reach 0, and the immediate TimeCheck finishes the
	/// research without the by-time message. With a shorter time the research keeps running, and
	/// the flag stays set until it finishes.
	/// </summary>
	private void DelOnSpeedResearch()
	{
        if (upgradingTroopType > 0)
        {
            leftTime -= (int)_speededTime;
            isCrystalFinish = true;
            TimeCheck(TimerManager.GetSecondFromTodayDateTime());
        }
	}

    /// <summary>
    /// Shows the producing progress bar.
    /// </summary>
    protected void ShowResearchingProgressBar(int totalTime, int tleftTime)
    {
        // Shown only in Building or View mode and only when a top hint manager exists. The pooled
        // bar is created once and then refilled with the total and remaining time on every call.
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building && Level.Instance.gameScene.GameMode != SceneBase.GameModeType.View) return;
        if (_topHintManager == null)
        {
            return;
        }

        if (_researchingProgressBar == null)
        {
            var go = ObjectPoolManager.Instance.CreateObject("ui/TrainingProgressBar");
            go.name = ((BuildingType)_buildingType) + "_trainingProgressBar";
            _researchingProgressBar = go.GetComponent<ItemProgressBar>();
            Level.Instance.AttachGameUI(_researchingProgressBar.transform);

            _topHintManager.Add(go, TopHintType.ProcessBar, 4.8f);
            _topHintManager.Sort();
        }

        _topHintManager.Show(TopHintType.ProcessBar);
        _researchingProgressBar.FillData("", ((TroopName)upgradingTroopType) + "Icon", totalTime, tleftTime, ItemProgressBar.ProgressType.Time, ItemProgressBar.TextSuffixFormat.Current, false);
        _topHintManager.RePosition();

        _researchingProgressBar.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Hides the producing progress bar.
    /// </summary>
    protected void HideResearchingProgressBar()
    {

        if (_topHintManager == null)
        {
            return;
        }


        if (_researchingProgressBar == null)
        {
            return;
        }

        // The bar is returned to the pool here, so the next show creates it again.
        _topHintManager.Remove(_researchingProgressBar.gameObject);
        ObjectPoolManager.Instance.RemoveObject("ui/TrainingProgressBar", _researchingProgressBar.gameObject);
        _researchingProgressBar = null;
    }


    protected override void Update()
    {
        // Timing runs only for a built lab that is not repairing. While the lab is upgrading, or
        // outside this branch, the bar is removed.
        if (BuildingLevel > 0 && !IsRepairing())
        {
            long now = TimerManager.GetSecondFromTodayDateTime();
            // Calls TimeCheck only when the clock has moved past the last check and a research is
            // active.
            if (now > lastCheckedTime && upgradingTroopType > 0)
            {
                TimeCheck(now);
            }

            if (!IsUpgrading())
            {
                if (upgradingTroopType > 0)
                {
                    // The total comes from the shared buffer, which StartWork and the other
                    // lookups fill.
                    ShowResearchingProgressBar(_nextLevelData.ResearchTime, leftTime);
                }
                else
                {
                    HideResearchingProgressBar();
                }
            }
            else
            {
                HideResearchingProgressBar();
            }
        }
        else
        {
            HideResearchingProgressBar();
        }
        
        base.Update();
    }


    protected override void SubUpdate()
    {
        base.SubUpdate();
        // The empty marker shows when no research is active and the lab is not selected.
        if (upgradingTroopType <= 0 && !_isSelected )
        {
            ShowEmpty();
        }
        else
        {
            HideEmpty();
        }
    }


    /// <summary>
    /// Needs a top hint manager. On first use it takes a FullStatus object from the pool, fills it
    /// with the ReSearchOpen sprite and registers it as the building-status hint. Later calls only
    /// show it again when it is hidden, and HideEmpty keeps it for reuse.
    /// </summary>
    void ShowEmpty()
    {
        if (_topHintManager == null)
        {
            return;
        }

        if (_emptyStatus == null)
        {
            var go = ObjectPoolManager.Instance.CreateObject("ui/FullStatus");
            Level.Instance.AttachGameUI(go.transform);

            _emptyStatus = go.GetComponentInChildren<ItemSprite>();
            _emptyStatus.FillData("ReSearchOpen");

            _topHintManager.Add(go, TopHintType.BuildingStatus, 4);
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

    public int UpgradingTroopType { get { return upgradingTroopType; } }

    /// <summary>
    /// Level being researched to, taken from a fresh next-level lookup.
    /// </summary>
    public int UpgradingTroopLv
    {
        get
        {
            GetNextLevelData(upgradingTroopType, _nextLevelData);
            return _nextLevelData.Level;
        }
    }

    public int LeftTime { get { return leftTime; } }

    public override int UpgradeRequireMainLevel
    {
        get { return CharacterDefineData.Instance.Manager.ResearchCenterPropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv; }
    }

    public override int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.ResearchCenterPropertyData.ResearchCenterPropertyList.Count; }
    }

    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.ResearchCenterPropertyData.GetPropertyByKeyName((short)BuildingLevelNoneZero).Hitpoints; }
    }

    /// <summary>
    /// Lab upgrades carry no gold cost; only the mana cost comes from the table.
    /// </summary>
    public override int UpgradingCostGold
    {
        get { return 0; }
    }

    public override int UpgradingCostMana
    {
        get { return CharacterDefineData.Instance.Manager.ResearchCenterPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostMana; }
    }

    public override int UpgradingTime
    {
        get { return CharacterDefineData.Instance.Manager.ResearchCenterPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; }
    }

    public ResearchCenterProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.ResearchCenterPropertyData.GetPropertyByKeyName(level);
    }

    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.ResearchCenterPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }

    public ResearchCenterSizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.ResearchCenterSizePropertyData.GetPropertyByKeyName(level);
    }

    public override float ScaleX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ScaleX;
        }
    }

    public override float ScaleY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ScaleY;
        }
    }

    public override float ShadowScaleX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX;
        }
    }

    public override float ShadowScaleY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY;
        }
    }

    public override float ShadowPosX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX;
        }
    }
    public override float ShadowPosY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY;
        }
    }
    public override float ShadowPosZ
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ;
        }
    }
    public override float PosX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosX;
        }
    }
    public override float PosY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosY;
        }
    }
    public override float PosZ
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosZ;
        }
    }

    /// <summary>
    /// Writes the whole technology state into the map's record, creating the record on first need.
    /// This happens only while the lab is working, in Building mode, for the player's own role.
    /// </summary>
    void SyncRecord()
    {
        if (IsWorking() && Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
        {
            if (RecordManager.Instance().CurrentMapData.troopTechnologyRecord == null)
            {
                RecordManager.Instance().CurrentMapData.troopTechnologyRecord = new Message.RecordTroopTechnologyMacro();
            }

            _role.ResearchCenterManager.WriteFuncRecord(RecordManager.Instance().CurrentMapData.troopTechnologyRecord);
        }

    }
    /// <summary>
    /// Refills the buffer for the active research so Update shows the right total, then catches up
    /// on the time that passed since the last check.
    /// </summary>
    public override void StartWork()
    {
        base.StartWork();
        if (upgradingTroopType > 0)
        {
            GetNextLevelData(upgradingTroopType, _nextLevelData);

            long now = TimerManager.GetSecondFromTodayDateTime();
            if (now > lastCheckedTime)
            {
                TimeCheck(now);
            }
        }
    }

    /// <summary>
    /// endTime is divided by 1000 to match lastCheckedTime's seconds, so the next TimeCheck counts
    /// only the time after the pause end.
    /// </summary>
    protected override void OnPauseProcess(long endTime)
    {
        base.OnPauseProcess(endTime);
        if (upgradingTroopType > 0)
        {
            lastCheckedTime = endTime/1000;
            SyncRecord();
        }
    }
}
