using System;
using System.Collections.Generic;
using Message;
using UnityEngine;
using Xunit;

public class LiveOpsTests
{
    // Each test starts from no objects, as a new start of the player does.
    public LiveOpsTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    [Fact]
    public void AFinishedQuestClaimedInTheQuestViewLeavesTheServerAndItsGoldArrives()
    {
        GameServer server = TestGame.Boot();
        try
        {
            PlayerVillage village = server.Game.FindPlayer(MapDataCollection.PlayerId);
            // quest 1 asks for a gold mine, which the village has
            CommonQuest quest = QuestManager.Instance.GetCommonQuest(1);
            TestGame.RunFramesUntil(() => quest.missionComplete);
            int gold = Level.Instance.PlayerRole.ResourceManager.Gold;
            int storageGold = GoldStored(village);

            UICamera.Click(QuestRow().BtnClam.gameObject);
            TestGame.RunFramesUntil(() => quest.hasClaimed);
            // the server's answer takes the row from the list
            TestGame.RunFramesUntil(() => QuestManager.Instance.GetCommonQuest(1) == null);

            Assert.False(village.Quests.ContainsKey(1));
            Assert.Equal(storageGold + 100, GoldStored(village));
            Assert.Equal(gold + 100, Level.Instance.PlayerRole.ResourceManager.Gold);
            Assert.True(UIManager.Instance.GetViewByType(typeof(ViewRewards)).gameObject.activeSelf);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void AQuestTheServerAddsAsClaimableIsClaimableHere()
    {
        GameServer server = TestGame.Boot();
        try
        {
            // A quest view of an earlier test would still hear the update.
            MsgCenter.GUICenter.ClearListener();
            // quest 1 taken away and given again, claimable, in one update
            QuestMacro added = new QuestMacro(1, true, null);
            MsgCenter.NetworkCenter.SendMsg(new MsgNetwork(6, new GcQuestUpdatedList(new[] { added }, new[] { 1 })));
            Assert.True(QuestManager.Instance.GetCommonQuest(1).missionComplete);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The time-limited quest: the gold collected from the mine is its progress, which the
    /// server keeps with the quest's own times (the client sends them as 0) for the next start;
    /// done, it is claimed from the time tab and its gold arrives.
    /// </summary>
    [Fact]
    public void ATimeLimitedQuestsProgressIsKeptAndItIsClaimedInTheTimeTabWhenDone()
    {
        GameServer server = TestGame.Boot();
        try
        {
            BuildingGoldMine mine = TestGame.First<BuildingGoldMine>();
            long overTime = QuestManager.Instance.GetActivityQuest(1).GetEndTimeSec();
            // Ten minutes of the mine collected.
            TestGame.Pass(600);
            TestGame.RunFramesUntil(() => mine.Gold >= 30);
            mine.OnCollect(0);
            int collected = QuestManager.Instance.GetActivityQuest(1).QuestCompleteStep;
            Assert.InRange(collected, 30, 99);
            // saved as the village saves it, with the quests' progress
            Level.Instance.LevelSave2Server();
            NetMessageCenter.Instance.Flush();
            int session = ((GcLoginResult)TestGame.Relogin(server)[0]).SessionId;
            // The login elsewhere sends the game back through its own login: the progress is back.
            NetMessageCenter.Instance.SendMessageImmediately(new CgRequestAllInfo(MapDataCollection.PlayerId));
            TestGame.RunFramesUntil(() => MapDataCollection.SessionId > session);
            TestGame.RunFramesUntil(() => Level.Instance != null && Level.Instance.IsInited() && TestGame.First<BuildingGoldMine>() != mine);
            Assert.Equal(overTime, QuestManager.Instance.GetActivityQuest(1).GetEndTimeSec());
            Assert.Equal(collected, QuestManager.Instance.GetActivityQuest(1).QuestCompleteStep);

            // The rest of the hundred collected (the login set the clock back): the time tab's row claims it.
            mine = TestGame.First<BuildingGoldMine>();
            TestGame.Pass(2400);
            TestGame.RunFramesUntil(() => mine.Gold >= 100 - collected);
            mine.OnCollect(0);
            ActivityQuest quest = QuestManager.Instance.GetActivityQuest(1);
            TestGame.RunFramesUntil(() => quest.missionComplete);
            int gold = Level.Instance.PlayerRole.ResourceManager.Gold;
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnQuest"));
            ViewQuest view = (ViewQuest)UIManager.Instance.GetViewByType(typeof(ViewQuest));
            TestGame.RunFramesUntil(() => view.gameObject.activeSelf);
            Assert.True(UICamera.Click(view.TabTimeQuest.gameObject));
            GameObject claim = null;
            TestGame.RunFramesUntil(() => (claim = GameObject.Find("UIRoot/Camera/ViewQuest/_timeQuestListTable/PanelQuestItem(Clone)/grid/ItemQuestItem(Clone)/BtnClam")) != null);
            UICamera.Click(claim);
            TestGame.RunFramesUntil(() => QuestManager.Instance.GetActivityQuest(1) == null);
            Assert.Equal(gold + 100, Level.Instance.PlayerRole.ResourceManager.Gold);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void AQuestWhoseGoldWouldNotFitIsNotClaimedAndThePopupSaysWhy()
    {
        GameServer server = TestGame.Boot();
        try
        {
            CommonQuest quest = QuestManager.Instance.GetCommonQuest(1);
            TestGame.RunFramesUntil(() => quest.missionComplete);
            ResourceManager resources = Level.Instance.PlayerRole.ResourceManager;
            resources.AddGold(resources.CanAddGold());

            UICamera.Click(QuestRow().BtnClam.gameObject);
            ViewRewards rewards = (ViewRewards)UIManager.Instance.GetViewByType(typeof(ViewRewards));
            TestGame.RunFramesUntil(() => rewards.gameObject.activeSelf);

            Assert.False(MsgTools.Instance.IsWait());
            Assert.True(quest.IsCanNotClaimReason(Quest.ClaimErrorReason.ERROR_GOLD_FULL));
            Assert.Equal(Localization.instance.Get("QUEST_CANNOT_CLAM_YET"), rewards.Title.text);
            Assert.True(server.Game.FindPlayer(MapDataCollection.PlayerId).Quests.ContainsKey(1));
            Assert.False(quest.hasClaimed);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The notice view opens on the server's login streak; its reward is paid once, and the next
    /// start finds it claimed.
    /// </summary>
    [Fact]
    public void TheDailyLoginRewardIsClaimedFromTheNoticeViewOnceAndStaysClaimed()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int crystal = TestGame.Player.Crystal;
            ItemButton claim = OpenNotice().PanelNoticeActivity.NoticeActiveButton;
            TestGame.RunFramesUntil(() => claim.gameObject.activeInHierarchy);
            UICamera.Click(claim.gameObject);
            TestGame.RunFramesUntil(() => NoticeDataManager.Instance.ContinuousLoginRecord.Claimed && TestGame.Player.Crystal != crystal);
            UICamera.Click(claim.gameObject);

            int reward = NoticeDataManager.Instance.ContinuousLoginRecord.BonusMap[1].CommonCrystal;
            GcContinuousLogin streak = (GcContinuousLogin)TestGame.Relogin(server).Find(m => m is GcContinuousLogin);
            Assert.True(streak.Claimed);
            Assert.Equal(1, streak.CurrentDay);
            Assert.Equal(crystal + reward, TestGame.Player.Crystal);
            Assert.Equal(crystal + reward, TestGame.PlayerRecord(server).RoleRecord.Crystal);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The server's daily gift shows on the HUD, is claimed in its view and is not offered again
    /// at the next start.
    /// </summary>
    [Fact]
    public void TheSpecialActivityIsClaimedInItsViewOnceAndEnds()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int crystal = TestGame.Player.Crystal;
            GameObject button = ((ViewInterface)Level.Instance.interfaceView).BtnActivity.gameObject;
            TestGame.RunFramesUntil(() => SpecialActivity.Instance.IsAvalible && button.activeInHierarchy);
            UICamera.Click(button);
            ViewSpecialActivity view = null;
            TestGame.RunFramesUntil(() => (view = (ViewSpecialActivity)UnityEngine.Object.FindObjectOfType(typeof(ViewSpecialActivity))) != null
                && view.btnClaim.gameObject.activeInHierarchy);
            Assert.Contains("20 crystals", view.Desc.text);
            UICamera.Click(view.btnClaim.gameObject);
            TestGame.RunFramesUntil(() => !SpecialActivity.Instance.IsAvalible && TestGame.Player.Crystal == crystal + 20);
            TestGame.RunFramesUntil(() => !button.activeInHierarchy && !view.gameObject.activeSelf);

            Assert.DoesNotContain(TestGame.Relogin(server), m => m is GcUpdateSpecialActivity1);
            Assert.Equal(crystal + 20, TestGame.PlayerRecord(server).RoleRecord.Crystal);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void VipInfoFromTheServerShowsOnTheHudAndInTheVipView()
    {
        GameServer server = TestGame.Boot();
        try
        {
            using (new RecordingServer(request => new GcVipInfo(1, 1, 150, 2 * 3600 * 1000L, 10)))
            {
                Heartbeat(() => VipManager.Instance.vipLevel == 1);
            }
            // the time left is two whole hours as the view opens
            TestGame.Pass((int)(VipManager.Instance.GetRemainSeconds() - 2 * 3600));
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnVip"));
            ViewVipDetail view = (ViewVipDetail)UIManager.Instance.GetViewByType(typeof(ViewVipDetail));
            TestGame.RunFramesUntil(() => view.gameObject.activeSelf);

            Assert.Equal("1", GameObject.Find("UIRoot/Camera/ViewInterface/btnVip").GetComponent<ItemButton>().label.text);
            Assert.Equal("1", view.VipLevel.text);
            Assert.Equal("150", view.VipPoint.text);
            // the table's daily bonus of VIP level 1
            Assert.Equal(10, VipManager.Instance.GetBonusPointsForLoginPerDay());
            Assert.InRange(VipManager.Instance.GetRemainSeconds(), 2 * 3600 - 10, 2 * 3600);
            // two whole hours are 2 hours, not 3
            Assert.Equal("VIP_LEFTTIME2INFO_LOGINTIME_HOURS", view.VipLefttime.text);
            Assert.True(VipManager.Instance.CanClaimBonus());
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The opening gift of the notice view's reward tab pays its crystals and gives title 1, which
    /// the title view then sets; the next start has both and no gift.
    /// </summary>
    [Fact]
    public void TheOpeningGiftGivesATitleThatIsChosenInTheTitleViewAndKept()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int crystal = TestGame.Player.Crystal;
            OpenNotice();
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewNotice/TabReward"));
            GameObject claim = null;
            TestGame.RunFramesUntil(() => (claim = GameObject.Find("UIRoot/Camera/ViewNotice/PanelNoticeReward/ButtonTablePanel/0/RewardButton")) != null);
            UICamera.Click(claim);
            TestGame.RunFramesUntil(() => TitleManager.Instance.IsPlayerOwnedTitle(1) && TestGame.Player.Crystal == crystal + 50);

            ViewTitleSelection view = (ViewTitleSelection)UIManager.Instance.GetViewByType(typeof(ViewTitleSelection));
            view.OpenView();
            ItemPlayerTitle row = (ItemPlayerTitle)view.TitleList.GetItemButtons[1];
            Assert.False(row.selected.isChecked);
            UICamera.Click(row.btn.gameObject);
            TestGame.RunFramesUntil(() => TitleManager.Instance.CurrentPlayerTitleId == 1);
            Assert.False(view.gameObject.activeSelf);

            List<AbstractNetMessage> login = TestGame.Relogin(server);
            GcTitleInfo titles = (GcTitleInfo)login.Find(m => m is GcTitleInfo);
            Assert.Equal(1, titles.CurrentTitle);
            Assert.Equal(new[] { 1 }, titles.TitleList);
            Assert.Empty(((GcAllActivityBonusList)login.Find(m => m is GcAllActivityBonusList)).BonusArray);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The notice view left on its reward tab, then opened by an ad onto the activity tab: the
    /// reward tab's click shows the reward panel again.
    /// </summary>
    [Fact]
    public void TheNoticeViewOpenedOntoTheActivityTabGoesBackToTheRewardTabOnItsClick()
    {
        GameServer server = TestGame.Boot();
        try
        {
            ViewNotice view = OpenNotice();
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewNotice/TabReward"));
            TestGame.RunFramesUntil(() => view.PanelNoticeReward.gameObject.activeSelf);
            float shown = Time.realtimeSinceStartup;
            UICamera.Click(view.btnClose.gameObject);
            TestGame.RunFramesUntil(() => !view.gameObject.activeSelf);

            // What the ad's button does.
            view.OpenView(true);
            TestGame.RunFramesUntil(() => view.gameObject.activeSelf && view.PanelNoticeActivity.gameObject.activeSelf);
            Assert.False(view.PanelNoticeReward.gameObject.activeSelf);
            // A button's second tap within 0.2 s counts as none.
            TestGame.RunFramesUntil(() => Time.realtimeSinceStartup - shown > 1f);
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewNotice/TabReward"));
            TestGame.RunFramesUntil(() => view.PanelNoticeReward.gameObject.activeSelf);
            Assert.False(view.PanelNoticeActivity.gameObject.activeSelf);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// What the server refuses: a title the player hasn't won, a second claim of the day's login
    /// reward, of the opening gift, of the daily gift and of an achievement, a time-limited quest
    /// not done; and what it keeps: an achievement unlocked in a battle and claimed, which the next
    /// start's village carries.
    /// </summary>
    [Fact]
    public void TheServerRefusesSecondClaimsAndTitlesNotWonAndKeepsAchievements()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int crystal = TestGame.PlayerRecord(server).RoleRecord.Crystal;
            // as the end of a won battle counts it
            AchievementManager.Instance.TriggerAchievement(AutoGenerate.Type.TriggerType.BattleWin, 1, "Multiplayer", false);
            Level.Instance.LevelSave2Server();
            NetMessageCenter.Instance.Flush();
            GcLoginResult login = (GcLoginResult)TestGame.Relogin(server)[0];
            List<AbstractNetMessage> reply = server.Game.Process(login.SessionId, new List<AbstractNetMessage> {
                new CgSetCurrentTitle(login.PlayerId, 1), new CgClaimContinuousLogin(login.PlayerId), new CgClaimContinuousLogin(login.PlayerId),
                new CgClaimActivityBonus(login.PlayerId, 1), new CgClaimActivityBonus(login.PlayerId, 1),
                new CgClaimSpecialActivity1(login.PlayerId), new CgClaimSpecialActivity1(login.PlayerId),
                new CgClaimActivityQuest(login.PlayerId, 1), new CgAchievementChange(login.PlayerId, 1, 2), new CgAchievementChange(login.PlayerId, 1, 2),
                new CgRequestAllInfo() });

            Assert.False(((GcSetCurrentTitleResult)reply.Find(m => m is GcSetCurrentTitleResult)).Result);
            Assert.Equal(new[] { true, false }, reply.FindAll(m => m is GcClaimContinuousLoginResult).ConvertAll(m => ((GcClaimContinuousLoginResult)m).Succ));
            Assert.Equal(new[] { true, false }, reply.FindAll(m => m is GcClaimActivityBonusResult).ConvertAll(m => ((GcClaimActivityBonusResult)m).Succ));
            Assert.Equal(new[] { true, false }, reply.FindAll(m => m is GcClaimSpecialActivity1Result).ConvertAll(m => ((GcClaimSpecialActivity1Result)m).Succ));
            // the table's time-limited quest is offered and can't be claimed before it is done
            Assert.Contains(QuestManager.Instance.TimeQuests, q => q.questId == 1);
            Assert.False(((GcClaimActivityQuestResult)reply.Find(m => m is GcClaimActivityQuestResult)).Succ);
            AchievementMacro achievement = Assert.Single(((GcAllInfo)reply.Find(m => m is GcAllInfo)).AchievementRecords);
            Assert.Equal((int)AutoGenerate.Type.AchievementType.FirstVictory, achievement.Uid);
            Assert.True(achievement.Unlocked);
            // its claim is paid once: the table's 10 crystals, with the login reward's and the two gifts'
            Assert.True(achievement.Claimed);
            NoticeDataManager notices = NoticeDataManager.Instance;
            Assert.Equal(crystal + notices.ContinuousLoginRecord.BonusMap[1].CommonCrystal + 50 + 20 + 10, TestGame.PlayerRecord(server).RoleRecord.Crystal);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// Opens the notice view from the HUD once the login streak has come.
    /// </summary>
    private static ViewNotice OpenNotice()
    {
        TestGame.RunFramesUntil(() => NoticeDataManager.Instance.ContinuousLoginRecord != null);
        UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnNotice"));
        ViewNotice view = (ViewNotice)UIManager.Instance.GetViewByType(typeof(ViewNotice));
        TestGame.RunFramesUntil(() => view.gameObject.activeSelf);
        return view;
    }

    /// <summary>
    /// The client's heartbeat, which lets the server push what it has, and frames until done.
    /// </summary>
    private static void Heartbeat(Func<bool> done)
    {
        PlayerNetStateManager.ForceRefreshByHeartbeat();
        TestGame.RunFramesUntil(done);
    }

    /// <summary>
    /// Boots to the village with the quest view's group prefab carrying its panel and the view's
    /// tab markers wired, as the view's prefab has them.
    /// </summary>
    private static int GoldStored(PlayerVillage village)
    {
        int uid = village.Buildings.Find(b => b.BuildingType == (int)AutoGenerate.Type.BuildingType.GoldStorage).Uid;
        return (int)village.ResourceProducing.Find(r => r.Uid == uid).Gold;
    }

    /// <summary>
    /// Opens the quest view from the HUD and returns the first row of its first group.
    /// </summary>
    private static ItemQuestItem QuestRow()
    {
        UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnQuest"));
        ViewQuest view = (ViewQuest)UIManager.Instance.GetViewByType(typeof(ViewQuest));
        TestGame.RunFramesUntil(() => view.Table.transform.Find("00").GetComponent<PanelQuestItem>().GetItemButtons.Count > 0);
        return (ItemQuestItem)view.Table.transform.Find("00").GetComponent<PanelQuestItem>().GetItemButtons[0];
    }
}
