/*
 * Quest window with three tabs: common quests grouped into one panel per quest sort type, timed
 * activity quests with a drill-in list of their triggers, and achievements. Init builds the panels
 * once. A tab click stores the tab in _currOpenType, and RefreshView(bool) shows that tab's
 * content and refills it from QuestManager or AchievementManager. Quest and UI messages keep the
 * red-dot tab indicators current and rebuild whichever list is open. Row buttons lead to claiming,
 * a reward popup, a detail popup or a trigger's Goto, and SetEventLockButton limits which buttons
 * respond during guided tips.
 */
using System;
using Message;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// view of quest
/// </summary>
[AddComponentMenu("UI/Views/ViewQuest")]
class ViewQuest:ViewBase
{
    /// <summary>
    /// Every QuestSortType value in Enum.GetValues order. Position j here is the index of the j-th
    /// grown-quest panel, and RefreshCommonQuestView maps each quest to its panel through IndexOf
    /// on this list.
    /// </summary>
    public static readonly List<AutoGenerate.Type.QuestSortType> QuestSortTypeArray =
        new List<AutoGenerate.Type.QuestSortType>((AutoGenerate.Type.QuestSortType[])Enum.GetValues(typeof (AutoGenerate.Type.QuestSortType)));
    /// <summary>
    /// The tab numbers given to SetBtnCallback in Init (0, 1, 2) are cast straight to this enum in
    /// OnTabClicked, and TabIndicators uses the same positions, so the member order must stay
    /// aligned with both.
    /// </summary>
    public enum OpenType
    {
        GrownQuest,
        TimeQuest,
        Achievement,
    }

    public ItemButton TabGrownQuest;
     public ItemButton TabTimeQuest;
     public ItemButton TabAchievement;
     /// <summary>
     /// Red-dot markers indexed like OpenType: 0 is common quests, 1 is time quests, 2 is
     /// achievements. At least three entries are required.
     /// </summary>
     public Transform[] TabIndicators;

    public UITable  Table;
    public GameObject CommonQuestPrefabs;

    protected OpenType _currOpenType = OpenType.GrownQuest;
    /// <summary>
    /// One panel per QuestSortTypeArray entry, in the same order, filled by RefreshCommonQuestView.
    /// </summary>
    protected List<PanelQuestItem> _grownQuestLists = new List<PanelQuestItem>();
    /// <summary>
    /// Single panel listing every time quest with group titles hidden; it is hidden while a trigger
    /// detail is shown.
    /// </summary>
    protected PanelQuestItem _timeQuestList;

    /// <summary>
    /// Trigger rows of _currTimeQuest, shown under TimeQuestDetailRoot.
    /// </summary>
    protected PanelQuestItem _timeQuestDetailList;
    /// <summary>
    /// Time quest whose trigger detail was opened last. OnUpdate reads it for the countdown, quest
    /// messages use it to rebuild the detail, and the detail and trigger buttons act on it. It is
    /// not cleared when the detail closes, so OnUpdate and OnQuestMsg also check that
    /// TimeQuestDetailRoot is active.
    /// </summary>
    protected ActivityQuest _currTimeQuest = null;
    public Transform TimeQuestDetailRoot;
    public UILabel TimeQuestDetailTitle;
    public UILabel TimeQuestDetailDesc;
    public UILabel TimeQuestDetailTimeleft;
    public ItemButton BtnTimeQuestDetail;

    protected PanelQuestItem _panelQuestDetailList;
    public UITable _timeTriggerTable;
	public ItemButton BtnTimeQuestDetailListBack;

    public UITable _timeQuestListTable;

    public PanelAchievementList panelAchievementList;


    /// <summary>
    /// records weather red point should be keep display or not
    /// </summary>
    protected bool[] NewIndicatorData = new bool[3];

    /// <summary>
    /// Opens on the given tab, sets each red dot from the current counts and checks that tab's
    /// UICheckbox if it has one. A value outside the three OpenType members throws, so the switch
    /// leaves no case unhandled.
    /// </summary>
    public void OpenView(OpenType type = OpenType.GrownQuest)
    {
        _currOpenType = type;
        ActiveAnim(true);
        TabIndicators[0].gameObject.SetActive(QuestManager.Instance.CommonQuestCompletCount > 0);
        TabIndicators[1].gameObject.SetActive(QuestManager.Instance.TimeQuestCompletCount > 0);
        TabIndicators[2].gameObject.SetActive(AchievementManager.Instance.NoClaimedAchievement >0);

        ItemButton tab = null;
        switch (type)
        {
            case OpenType.GrownQuest:
                tab = TabGrownQuest;
                break;
            case OpenType.TimeQuest:
                tab = TabTimeQuest;
                break;

            case OpenType.Achievement:
                tab = TabAchievement;
                break;
   
            default:
                throw new Exception("type is not invalidate" + type);
        }

        if (tab != null)
        {
            var cb = tab.gameObject.GetComponent<UICheckbox>();
            if (cb)
            {
                cb.isChecked = true;
            }
        }
    }

    /// <summary>
    /// Subscribes to the quest and UI channels. UnRegisterLister must remove the same handler and
    /// channel pairs.
    /// </summary>
    protected override void RegisterLister()
    {
        MsgCenter.GUICenter.AddListener(OnQuestMsg, MsgInternalDefine.Quest);
        MsgCenter.GUICenter.AddListener(OnUIMsg, MsgInternalDefine.UI);
    }

    protected override void UnRegisterLister()
    {
        MsgCenter.GUICenter.RemoveListener(OnQuestMsg,MsgInternalDefine.Quest);
        MsgCenter.GUICenter.RemoveListener(OnUIMsg, MsgInternalDefine.UI);
    }

    void OnUIMsg(MsgBase note)
    {
        // Assumes every message on the UI channel is a MsgUI. Only achievement unlock and claim
        // messages recompute the achievement red dot.
        MsgUI msg = note as MsgUI;
        if (msg.msgType == MsgUIDefine.onUnlockAchievement ||
            msg.msgType == MsgUIDefine.onClaimAchievement)
        {
            TabIndicators[2].gameObject.SetActive(AchievementManager.Instance.NoClaimedAchievement > 0);
        }
    }
    
    void OnQuestMsg(MsgBase note)
    {
        MsgQuest msg = note as MsgQuest;
        // The quest indicators refresh on every quest-channel message, even one that is not a
        // MsgQuest.
        TabIndicators[0].gameObject.SetActive(QuestManager.Instance.CommonQuestCompletCount > 0);
        TabIndicators[1].gameObject.SetActive(QuestManager.Instance.TimeQuestCompletCount > 0);

        if (msg != null)
        {
            // While the trigger detail is open, the quest is looked up again by runId and its
            // detail is rebuilt with the scroll position kept, and the method returns there. If
            // the quest no longer exists, _currTimeQuest becomes null and the message falls
            // through to the list refresh below.
            if (TimeQuestDetailRoot.gameObject.activeSelf && _currTimeQuest != null)
            {
                _currTimeQuest = QuestManager.Instance.GetActivityQuest(_currTimeQuest.runId);
                if (_currTimeQuest != null)
                {
                    ShowTimeQuestDetail(_currTimeQuest.runId, true);
                    return;
                }
            }


            switch (msg.msgType)
            {
                // Progress changes redraw the active tab without reposition, so the expand-all and
                // scroll reset are skipped.
                case MsgQuestDefine.UpdateQuest:
                case MsgQuestDefine.TargetValueChanged:
                case MsgQuestDefine.MissionComplete:
                    RefreshView(false);
                    break;
                // A claimed quest opens the reward popup in claimable mode, showing its
                // description with the rewards.
                case MsgQuestDefine.Claimed:
                    Quest quest = msg.msgBody as Quest;
                    if (quest != null)
                    {
                        OpenViewReward(quest, true);
                    }
                    break;
            }
        }
    }

    protected override void Init()
    {
		
        // Init can be called again; this guard stops duplicate panels and duplicate callbacks.
        if (IsInited())
            return;
	    base.Init();
	  
        // One prefab instance per sort type, named with a two-digit index (00, 01, ...) so that
        // name order matches list order.
        for (int r = 0; r < QuestSortTypeArray.Count; r++)
        {
            GameObject quest = (GameObject)GameObject.Instantiate(CommonQuestPrefabs);
            quest.transform.parent = Table.transform;
            quest.name = r.ToString("D2");
            quest.transform.localScale = Vector3.one;
            quest.transform.localPosition = Vector3.zero;

            var qs = quest.GetComponent<PanelQuestItem>();
            _grownQuestLists.Add(qs);
        }

        // These callback indices also serve as the OpenType values in OnTabClicked.
        TabGrownQuest.SetBtnCallback(0, OnTabClicked);
        TabTimeQuest.SetBtnCallback(1, OnTabClicked);
        TabAchievement.SetBtnCallback(2, OnTabClicked);

        // The same prefab serves as the flat time-quest list here and, below, as the trigger list;
        // both hide the group title info.
        var qs1 = (GameObject)GameObject.Instantiate(CommonQuestPrefabs);
        qs1.transform.parent = _timeQuestListTable.transform;
        qs1.transform.localScale = Vector3.one;
        qs1.transform.localPosition = new Vector3(410, 11, 0);
        _timeQuestList = qs1.GetComponent<PanelQuestItem>();
        _timeQuestList.SetVisibleAllTitleInfo(false);

        qs1 = (GameObject)GameObject.Instantiate(CommonQuestPrefabs);
        qs1.transform.parent = _timeTriggerTable.transform;
        qs1.transform.localScale = Vector3.one;
        qs1.transform.localPosition = new Vector3(410, 11, 0);
        _timeQuestDetailList = qs1.GetComponent<PanelQuestItem>();
        _timeQuestDetailList.SetVisibleAllTitleInfo(false);

        //add button.
        BtnTimeQuestDetail.SetBtnCallback(0, OnTimeQuestDetailListClick);
        BtnTimeQuestDetailListBack.SetBtnCallback(0, OnTimeQuestDetailBackClicked);

        RegiestTipEvent();
    }

    private void OnTimeQuestDetailBackClicked(int idx)
    {
        RefreshView(false);
    }

    /// <summary>
    /// idx is the number given in SetBtnCallback, cast to OpenType.
    /// </summary>
    private void OnTabClicked(int idx)
    {
        _currOpenType = (OpenType)idx;
        RefreshView(false);
    }

    /// <summary>
    /// Full refresh path: after the base refresh it redraws with reposition, so the grown-quest
    /// groups expand and the scroll area resets.
    /// </summary>
    public override void RefreshView()
    {    	
        base.RefreshView();
        
        RefreshView(true);
    }

    public void RefreshView(bool reposition)
    {
        // Hiding the trigger detail first makes any refresh return from the detail to the list
        // view; the detail back button relies on this.
        TimeQuestDetailRoot.gameObject.SetActive(false);

        switch(_currOpenType)
        {
            case OpenType.GrownQuest:

                Table.gameObject.SetActive(true);
                _timeQuestList.gameObject.SetActive(false);
                panelAchievementList.DeActive();
                // Only this tab makes use of the reposition flag.
                RefreshCommonQuestView(reposition);
                break;
            case OpenType.TimeQuest:
                // The achievement list is deactivated on the other two tabs and activated only in
                // RefreshAchievementView.
                panelAchievementList.DeActive();
                Table.gameObject.SetActive(false);
                _timeQuestList.gameObject.SetActive(true);
                RefreshTimeQuestView();
                break;
                case OpenType.Achievement:
                Table.gameObject.SetActive(false);
                _timeQuestList.gameObject.SetActive(false);
                RefreshAchievementView();
                break;
        }
    }

    void RefreshAchievementView()
    {
        panelAchievementList.Active();
        panelAchievementList.RefreshItemsByData();
    }

    void RefreshTimeQuestView()
    {
        // One row per time quest. Completed quests get a claim button and the others get a button
        // that opens their trigger list; the end time in seconds is set on the row.
        var quests = QuestManager.Instance.TimeQuests;
        _timeQuestList.SetVisibleAllTitleInfo(false);
        List<ItemDataBase> items = new List<ItemDataBase>();
        for (int i = 0; i < quests.Count; ++i)
        {
            ItemQuestItemData d = new ItemQuestItemData();
            var q = quests[i];
            d.QuestId = q.runId;
            d.Title = q.questTitle;
            d.FinishedStep = q.QuestCompleteStep;
            d.TotalStep = q.QuestTotalStep;
            d.EndTimeInSec = q.GetEndTimeSec();
            if (q.missionComplete)
            {
                d.BtnClamClickCallback = OnTimeClamClicked;
                d.BtnClamText = Localization.instance.Get("QUEST_CLAM");
            }
            else
            {
                d.BtnClamClickCallback = OnBtnTimeDetailClicked;
                d.BtnClamText = Localization.instance.Get("QUEST_TRIGGER_LIST");
            }
            items.Add(d);
        }
        _timeQuestList.RefreshItemsByData(items);

        _timeQuestListTable.repositionNow = true;
    }

    void OnBtnTimeDetailClicked(long questid)
    {
        ShowTimeQuestDetail(questid);
    }

    /// <summary>
    /// Quests are bucketed by the position of their sort type in QuestSortTypeArray, and a sort
    /// type missing from that list is skipped. numClaimable counts completed quests per bucket for
    /// the panel header. Example: sort types A, A (complete), B give panel A two rows and count 1,
    /// and panel B one row and count 0. Every panel is refreshed, and an empty bucket passes an
    /// empty list.
    /// </summary>
    private void RefreshCommonQuestView(bool reposition = false)
    {
        //judge whether the sort exist
        int[] numClaimable = new int[QuestSortTypeArray.Count];
        List<ItemDataBase>[] items = new List<ItemDataBase>[QuestSortTypeArray.Count];
        for (int s = 0; s < items.Length; s++)
        {
            items[s] = new List<ItemDataBase>();
        }
        var quests = QuestManager.Instance.CommonQuests;
        for (int i = 0; i < quests.Count; ++i)
        {
            var q = quests[i];
            int index = QuestSortTypeArray.IndexOf((AutoGenerate.Type.QuestSortType)q.sortType);
            if (index < 0)
            {
                
                continue;
            }
            ItemQuestItemData d = new ItemQuestItemData();
            d.Title = q.questTitle;
            d.QuestId = q.runId;
            d.TotalStep = q.QuestTotalStep;
            d.FinishedStep = q.QuestCompleteStep;
            if (q.missionComplete)
            {
                d.BtnClamClickCallback = OnCommonClamClicked;
                d.BtnClamText = Localization.instance.Get("QUEST_CLAM");
            }
            else
            {
                d.BtnClamClickCallback = OnCommonDetailClicked;
                d.BtnClamText = Localization.instance.Get("QUEST_DETAIL");
            }
            // Every row gets a goto button, completed or not.
            d.BtnGotoClickCallback = OnCommonGotoClicked;
            if (q.missionComplete)
            {
                numClaimable[index]++;
            }
            items[index].Add(d);
        }


        for (int j = 0; j < QuestSortTypeArray.Count; j++)
        {
            // The header shows the localized sort-type name, then the localized not-claimed label,
            // a colon and that bucket's count.
            _grownQuestLists[j].RefreshPanel(LeLocalization.Dynamic.Get(QuestSortTypeArray[j].ToString()),
                Localization.instance.Get("NOT_CLAM") + ": " + numClaimable[j]);
            _grownQuestLists[j].RefreshItemsByData(items[j]);
        }

        Table.repositionNow = true;

        // With reposition, all groups expand and the enclosing draggable panel is moved and
        // clipped to fixed values, which resets the scroll.
        if (reposition)
        {
            for (int i = 0; i < _grownQuestLists.Count; i++)
            {
                _grownQuestLists[i].ExpandAllItems();
            }

            //根据任务的具体情况，任务窗口不能超过任务窗口的大小
            UIDraggablePanel tDraggablePanel = NGUITools.FindInParents<UIDraggablePanel>(Table.gameObject);
            if (tDraggablePanel != null)
            {
                tDraggablePanel.transform.localPosition = new Vector3(0, -90, 0);
                tDraggablePanel.panel.clipRange = new Vector4(0, -260, 820, 520);
            }
        }
    }

    /// <summary>
    /// Closes the view before jumping and uses the first trigger, so the quest needs at least one
    /// trigger.
    /// </summary>
    void OnCommonGotoClicked(long questid)
    {
        CommonQuest quest = QuestManager.Instance.GetCommonQuest(questid);
        if (quest != null)
        {
            CloseView();
            QuestTrigger[] triggers = quest.GetQuestTriggers();
            //not set time to jump to different menu dialog now.
            triggers[0].Goto();
        }
    }

    /// <summary>
    /// A claimable quest is claimed directly. Otherwise the reward popup opens in not-claimable
    /// mode and lists why.
    /// </summary>
    void OnCommonClamClicked(long questid)
    {
        CommonQuest quest = QuestManager.Instance.GetCommonQuest(questid);
        if (quest == null)
            return;
        if (quest.CanClaim())
        {
            quest.ClaimQuest();
        }
        else
        {
            OpenViewReward(quest, false);
        }
    }

    /// <summary>
    /// Builds reward rows in the order gold, energy, crystal, troops, items, skips zero or invalid
    /// entries, and turns red the count of any reward whose storage is full. notClaimReason
    /// collects localized storage names joined by commas in the order gold, mana, camp, inventory.
    /// Gold and mana are added only when that reward exists; camp and inventory are added whenever
    /// the quest reports them. Example: full gold storage and a full bag give the gold-storage
    /// name, a comma, then the inventory name.
    /// </summary>
    void OpenViewReward(Quest quest, bool canClaim)
    {
        var viewReward = UIManager.Instance.GetViewByType(typeof(ViewRewards)) as ViewRewards;
        List<ItemDataBase> rewards = new List<ItemDataBase>();
        string title,des;
        string notClaimReason = string.Empty;
        if (quest.questReword.gold > 0)
        {
            var goldReward = new ItemQuestRewardData
            {
                Count = quest.questReword.gold.ToString(),
                Icon = "Gold"
            };
            if (quest.IsCanNotClaimReason(Quest.ClaimErrorReason.ERROR_GOLD_FULL))
            {
                goldReward.MakeCountRed();
                notClaimReason += Localization.instance.Get("GOLDSTORAGE_NAME");
            }
            rewards.Add(goldReward);
        }

        if (quest.questReword.energy > 0)
        {
            var energyReward = new ItemQuestRewardData
            {
                Count = quest.questReword.energy.ToString(),
                Icon = "Energy"
            };
            if (quest.IsCanNotClaimReason(Quest.ClaimErrorReason.ERROR_MANA_FULL))
            {
                energyReward.MakeCountRed();
                if (!string.IsNullOrEmpty(notClaimReason))
                {
                    notClaimReason += ",";
                }
                notClaimReason += Localization.instance.Get("MANASTORAGE_NAME");
            }
            rewards.Add(energyReward);
        }

        if (quest.questReword.crystal > 0)
        {
            ItemQuestRewardData crystal = new ItemQuestRewardData
            {
                Count = quest.questReword.crystal.ToString(),
                Icon = "Crystal"
            };
            rewards.Add(crystal);
        }

        if (quest.questReword.troops != null)
        foreach (QuestReword.TroopData troop in quest.questReword.troops)
        {
            // A troop's icon sprite is its TroopName member name followed by "Icon"; a type of 0
            // or below is skipped.
            if (troop.type <= 0) continue;
            ItemQuestRewardData iqrData = new ItemQuestRewardData
            {
                Count = troop.num.ToString(),
                Icon = ((AutoGenerate.Type.TroopName)troop.type).ToString() + "Icon"
            };
            if (quest.IsCanNotClaimReason(Quest.ClaimErrorReason.ERROR_SOLDIER_FULL))
            {
                iqrData.MakeCountRed();
            }
            rewards.Add(iqrData);
        }

        // itemDatas may be null, as troops may.
        if (quest.questReword.itemDatas != null)
        foreach (Message.ItemMacro item in quest.questReword.itemDatas)
        {
            // An item row shows the localized name plus " x" and the count. The atlas depends on
            // relevance type: building items use the view atlas, runes the rune atlas, and all
            // others the item atlas.
            if (item.ItemId <= 0 || item.Count <= 0)
                continue;
            AutoGenerate.Data.ItemProperty itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(item.ItemId);
            var itemReward = new ItemQuestRewardData
            {
                Count = Localization.instance.Get(itemProperty.ItemName) + " x" +  item.Count,
                Icon = itemProperty.Icon
            };
            if (itemProperty.RelevanceType == AutoGenerate.Type.ItemRelevaceType.Build_Building)
                itemReward.atlasType = ConfigManager.ItemAtlasType.View;
            else if (itemProperty.RelevanceType == AutoGenerate.Type.ItemRelevaceType.Rune)
                itemReward.atlasType = ConfigManager.ItemAtlasType.Rune;
            else
                itemReward.atlasType = ConfigManager.ItemAtlasType.Item;

            if (quest.IsCanNotClaimReason(Quest.ClaimErrorReason.ERROR_ITEMBAG_FULL))
            {
                itemReward.MakeCountRed();
            }
            rewards.Add(itemReward);
        }

        if (quest.IsCanNotClaimReason(Quest.ClaimErrorReason.ERROR_SOLDIER_FULL))
        {
            if (!string.IsNullOrEmpty(notClaimReason))
            {
                notClaimReason += ",";
            }
            notClaimReason += Localization.instance.Get("CAMP_NAME");
        }

        if (quest.IsCanNotClaimReason(Quest.ClaimErrorReason.ERROR_ITEMBAG_FULL))
        {
            if (!string.IsNullOrEmpty(notClaimReason))
            {
                notClaimReason += ",";
            }
            notClaimReason += Localization.instance.Get("INVENTORY");
        }

        // In claimable mode the popup shows the quest description; otherwise the collected reasons
        // are formatted into the localized cannot-claim template.
        if (canClaim)
        {
            title = Localization.instance.Get("QUEST_REWARDS");
            des = quest.questDescription;
        }
        else
        {
            title = Localization.instance.Get("QUEST_CANNOT_CLAM_YET");
            des = string.Format(Localization.instance.Get("QUEST_CANNOT_CLAM_REASON"), notClaimReason);
        }
		Debug.LogWarning("can not claim");
        viewReward.OpenView(title, des, rewards, canClaim);
    }

    /// <summary>
    /// Same claim-or-explain flow as OnCommonClamClicked, for activity quests.
    /// </summary>
    void OnTimeClamClicked(long questid)
    {
		Debug.LogWarning("on time claim clicked++++++++++");
        ActivityQuest quest = QuestManager.Instance.GetActivityQuest(questid);
        if (quest == null)
            return;
		Debug.LogWarning("on time claim clicked11222");
        if (quest.CanClaim())
        {
            quest.ClaimQuest();
        }
        else
        {
            OpenViewReward(quest, false);
        }
    }
   

    /// <summary>
    /// Builds the same reward rows as OpenViewReward but with no red marks or reasons, and shows
    /// them in ViewQuestDetail. For an activity quest the body is the trigger titles, each ending
    /// in a newline (triggers A and B give "A\nB\n"), in place of the description.
    /// </summary>
    void OpenViewQuestDetail( Quest quest)
    {
        QuestReword reword = quest.questReword;
        List<ItemDataBase> rewards = new List<ItemDataBase>();

        if (reword.gold > 0)
        {
            ItemQuestRewardData gold = new ItemQuestRewardData()
            {
                Count = reword.gold.ToString(),
                Icon = "Gold",
            };
           rewards.Add(gold);
        }

        if (reword.energy > 0)
        {
            ItemQuestRewardData energy = new ItemQuestRewardData()
            {
                Count = reword.energy.ToString(),
                Icon = "Energy",
            };
            rewards.Add(energy);
        }

        if (reword.crystal > 0)
        {
            ItemQuestRewardData crystal = new ItemQuestRewardData()
            {
                Count = reword.crystal.ToString(),
                Icon = "Crystal",
            };
            rewards.Add(crystal);
        }

        if (reword.troops != null)
        foreach (QuestReword.TroopData troop in reword.troops)
        {
            if (troop.type <= 0) continue;
            ItemQuestRewardData iqrData = new ItemQuestRewardData()
            {
                Count = troop.num.ToString(),
                Icon = ((AutoGenerate.Type.TroopName)troop.type).ToString() + "Icon"
            };
            rewards.Add(iqrData);
        }

        if(reword.itemDatas != null)
        foreach (Message.ItemMacro item in reword.itemDatas)
        {
            if (item.ItemId <= 0 || item.Count <= 0)
                continue;
            AutoGenerate.Data.ItemProperty itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(item.ItemId);
            ItemQuestRewardData itemReward = new ItemQuestRewardData
            {
                Count =  Localization.instance.Get(itemProperty.ItemName) + " x" + item.Count,
                Icon = itemProperty.Icon
            };
            if (itemProperty.RelevanceType == AutoGenerate.Type.ItemRelevaceType.Build_Building)
                itemReward.atlasType = ConfigManager.ItemAtlasType.View;
            else if (itemProperty.RelevanceType == AutoGenerate.Type.ItemRelevaceType.Rune)
                itemReward.atlasType = ConfigManager.ItemAtlasType.Rune;
            else
                itemReward.atlasType = ConfigManager.ItemAtlasType.Item;

            rewards.Add(itemReward);
        }
		
        var viewDetail = UIManager.Instance.GetViewByType(typeof(ViewQuestDetail)) as ViewQuestDetail;
        
        //format for activity quest.
        if (quest is ActivityQuest)
        {
            var triggers = quest.GetQuestTriggers();
            string detail = string.Empty;
            for (int i = 0; i < triggers.Length; i++)
            {
                detail += triggers[i].Title + "\n";
            }
            viewDetail.OpenView(quest.questTitle, detail, rewards);
        }
        else
        {
            viewDetail.OpenView(quest.questTitle, quest.questDescription, rewards);
        }
    }

    void OnCommonDetailClicked(long questid)
    {
        CommonQuest quest = QuestManager.Instance.GetCommonQuest(questid);
        if (quest == null)
            return;

        OpenViewQuestDetail(quest);
    }

    /// <summary>
    /// Opens the detail popup for the time quest whose triggers are on screen.
    /// </summary>
    void OnTimeQuestDetailListClick(int idx)
    {
        if (_currTimeQuest != null)
            OpenViewQuestDetail(_currTimeQuest);
    }

    /// <summary>
    /// Opens the trigger list for one time quest and remembers it in _currTimeQuest; an unknown id
    /// changes nothing. recordLastPos is passed on to the list refresh, and OnQuestMsg sets it when
    /// it rebuilds after progress.
    /// </summary>
    void ShowTimeQuestDetail(long questid, bool recordLastPos = false)
    {
        ActivityQuest quest = QuestManager.Instance.GetActivityQuest(questid);
        if (quest == null)
            return;
        _currTimeQuest = quest;
        TimeQuestDetailTitle.text = _currTimeQuest.questTitle;
        TimeQuestDetailDesc.text = _currTimeQuest.questDescription;
        // Seconds left is the end time in seconds minus GetMillisecondFromNow divided by 1000.
        // Example: end 10000 and 9940500 ms give 10000 - 9940 = 60.
        TimeQuestDetailTimeleft.text = TimerManager.GetTimeLeftBySecond(
            _currTimeQuest.GetEndTimeSec() - TimerManager.GetMillisecondFromNow()/1000);
        var triggers = _currTimeQuest.GetQuestTriggers();
        List<ItemDataBase> items = new List<ItemDataBase>();
        for (int i = 0; i < triggers.Length; ++i)
        {
            ItemQuestItemData d = new ItemQuestItemData();
            // Here QuestId holds the trigger id, which OnTimeQuestTriggerGoto receives; trigger
            // rows get no claim callback.
            d.QuestId = triggers[i].id;
            d.BtnGotoClickCallback = OnTimeQuestTriggerGoto;
            d.BtnClamClickCallback = null;
            d.FinishedStep = triggers[i].CompleteNum;
            d.TotalStep = triggers[i].TargetNum;
            d.Title = triggers[i].Title;
            items.Add(d);
        }
        _timeQuestList.gameObject.SetActive(false);
        TimeQuestDetailRoot.gameObject.SetActive(true);
        _timeQuestDetailList.RefreshItemsByData(items, recordLastPos);
        _timeTriggerTable.repositionNow = true;
    }

    /// <summary>
    /// The row id is a trigger id, narrowed to int for the lookup; the view closes before the jump.
    /// </summary>
    void OnTimeQuestTriggerGoto(long triggerid)
    {
        if (_currTimeQuest != null)
        {
            QuestTrigger trigger = _currTimeQuest.GetQuestTrigger((int)triggerid);
            if (trigger != null)
            {

                CloseView();
                trigger.Goto();      
            }         
        }
    }

    /// <summary>
    /// Ticks the countdown on every update while the trigger detail is showing.
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (TimeQuestDetailRoot.gameObject.activeSelf && _currTimeQuest != null)
        {
            TimeQuestDetailTimeleft.text = TimerManager.GetTimeLeftBySecond(
            _currTimeQuest.GetEndTimeSec() - TimerManager.GetMillisecondFromNow() /1000);			
        }
    }

    /// <summary>
    /// Each of the three buttons gets an EventButton, added when missing, and then registers its
    /// own tip type.
    /// </summary>
    void RegiestTipEvent()
    {
        EventButton eventButton = TabTimeQuest.GetComponent<EventButton>();
        if (eventButton == null)
        {
            eventButton = TabTimeQuest.gameObject.AddComponent<EventButton>();
        }
        eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnQuestMenuTimeQuest);

        eventButton = TabAchievement.GetComponent<EventButton>();
        if (eventButton == null)
        {
            eventButton = TabAchievement.gameObject.AddComponent<EventButton>();
        }
        eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnQuestMenuAchievement);

        eventButton = btnClose.GetComponent<EventButton>();
        if (eventButton == null)
        {
            eventButton = btnClose.gameObject.AddComponent<EventButton>();
        }
        eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnQuestMenuClose);
       
    }
    /// <summary>
    /// Acts only for the go-to, receive and close tip types; other types return null and change
    /// nothing. With enable true, every row button turns on. With enable false, all rows are
    /// disabled except the row whose quest id matches, unless the type is close. That row keeps
    /// go-to on, has claim on only for receive, and that button is returned. Group title buttons
    /// and the achievement, time-quest and close buttons all follow enable. Example: false, go-to,
    /// id 7 returns row 7's go-to with its claim off.
    /// </summary>
    public ItemButton SetEventLockButton(bool enable, AutoGenerate.Type.TipButtonType tipButtonType, int questID)
    {
        ItemButton button = null;
        if (tipButtonType == AutoGenerate.Type.TipButtonType.BtnQuestMenuBaseGoTo || tipButtonType == AutoGenerate.Type.TipButtonType.BtnQuestReceive || tipButtonType == AutoGenerate.Type.TipButtonType.BtnQuestMenuClose)
        {
            ItemQuestItem[] questItem = this.gameObject.GetComponentsInChildren<ItemQuestItem>();
            foreach (ItemQuestItem item in questItem)
            {
                if (enable)
                {
                    item.BtnGoto.SetClickEnable(enable);
                    item.BtnClam.SetClickEnable(enable);
                }
                else
                {
                    if (item.GetQuestID() == questID && tipButtonType != AutoGenerate.Type.TipButtonType.BtnQuestMenuClose)
                    {
                        item.BtnGoto.SetClickEnable(!enable);
                        item.BtnClam.SetClickEnable(tipButtonType == AutoGenerate.Type.TipButtonType.BtnQuestReceive);
                        if (tipButtonType == AutoGenerate.Type.TipButtonType.BtnQuestMenuBaseGoTo )
                        {
                           button = item.BtnGoto;
                        }
                        else
                        {
                            button = item.BtnClam;
                        }
                    }
                    else
                    {
                        item.BtnGoto.SetClickEnable(enable);
                        item.BtnClam.SetClickEnable(enable);
                    }
                }
            }
            PanelQuestItem[] pannelItem =  this.gameObject.GetComponentsInChildren<PanelQuestItem>();
            foreach (PanelQuestItem item in pannelItem)
            {
                item.BtnTitle.SetClickEnable(enable);
            }
            EventButtonManage.Instance.LuckOtherButton(AutoGenerate.Type.TipButtonType.BtnQuestMenuAchievement, enable);
            EventButtonManage.Instance.LuckOtherButton(AutoGenerate.Type.TipButtonType.BtnQuestMenuTimeQuest, enable);
            EventButtonManage.Instance.LuckOtherButton(AutoGenerate.Type.TipButtonType.BtnQuestMenuClose, enable);

        }
        return button;
    }
    
}
