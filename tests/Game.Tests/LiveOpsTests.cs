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

    [Fact]
    public void TheDailyLoginRewardIsClaimedFromTheNoticeViewOnce()
    {
        GameServer server = TestGame.Boot();
        try
        {
            Dictionary<int, GcContinuousLogin.BonusLocal> bonus = new Dictionary<int, GcContinuousLogin.BonusLocal>();
            for (int day = 1; day <= 7; day++)
            {
                bonus[day] = new GcContinuousLogin.BonusLocal(10 * day, 0);
            }
            List<AbstractNetMessage> sent = new List<AbstractNetMessage>();
            using (new RecordingServer(request =>
            {
                lock (sent) sent.AddRange(request);
                return request.Exists(m => m is CgClaimContinuousLogin)
                    ? (AbstractNetMessage)new GcClaimContinuousLoginResult(true) : new GcContinuousLogin(bonus, 2, false, true);
            }))
            {
                Heartbeat(() => NoticeDataManager.Instance.ContinuousLoginRecord != null);
                UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnNotice"));
                ItemButton claim = ((ViewNotice)UIManager.Instance.GetViewByType(typeof(ViewNotice))).PanelNoticeActivity.NoticeActiveButton;
                TestGame.RunFramesUntil(() => claim.gameObject.activeInHierarchy);
                UICamera.Click(claim.gameObject);
                TestGame.RunFramesUntil(() => NoticeDataManager.Instance.ContinuousLoginRecord.Claimed);
                // a claimed reward sends no second claim
                UICamera.Click(claim.gameObject);
                TestGame.RunFramesUntil(() => NetMessageCenter.Instance.IsAllMsgReceived());
            }

            lock (sent)
            {
                CgClaimContinuousLogin asked = (CgClaimContinuousLogin)Assert.Single(sent, m => m is CgClaimContinuousLogin);
                Assert.Equal(MapDataCollection.PlayerId, asked.PlayerId);
            }
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void TheSpecialActivityClaimedInItsViewIsSentAndEndsTheActivity()
    {
        GameServer server = TestGame.Boot();
        try
        {
            long overTime = TimerManager.GetSecondFromTodayDateTime() + 3600;
            List<AbstractNetMessage> sent = new List<AbstractNetMessage>();
            using (new RecordingServer(request =>
            {
                lock (sent) sent.AddRange(request);
                return request.Exists(m => m is CgClaimSpecialActivity1)
                    ? (AbstractNetMessage)new GcClaimSpecialActivity1Result(true) : new GcUpdateSpecialActivity1(overTime, true, true, "Token card");
            }))
            {
                // the HUD shows the activity's button once it has come
                GameObject button = ((ViewInterface)Level.Instance.interfaceView).BtnActivity.gameObject;
                Heartbeat(() => SpecialActivity.Instance.IsAvalible && button.activeInHierarchy);
                UICamera.Click(button);
                ViewSpecialActivity view = null;
                TestGame.RunFramesUntil(() => (view = (ViewSpecialActivity)UnityEngine.Object.FindObjectOfType(typeof(ViewSpecialActivity))) != null
                    && view.btnClaim.gameObject.activeInHierarchy);
                Assert.Equal("Token card", view.Desc.text);
                UICamera.Click(view.btnClaim.gameObject);
                TestGame.RunFramesUntil(() => !SpecialActivity.Instance.IsAvalible);
                TestGame.RunFramesUntil(() => !button.activeInHierarchy && !view.gameObject.activeSelf);
            }

            lock (sent)
            {
                Assert.Equal(MapDataCollection.PlayerId, ((CgClaimSpecialActivity1)sent.Find(m => m is CgClaimSpecialActivity1)).PlayerId);
            }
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
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnVip"));
            ViewVipDetail view = (ViewVipDetail)UIManager.Instance.GetViewByType(typeof(ViewVipDetail));
            TestGame.RunFramesUntil(() => view.gameObject.activeSelf);

            Assert.Equal("1", GameObject.Find("UIRoot/Camera/ViewInterface/btnVip").GetComponent<ItemButton>().label.text);
            Assert.Equal("1", view.VipLevel.text);
            Assert.Equal("150", view.VipPoint.text);
            // the table's daily bonus of VIP level 1
            Assert.Equal(10, VipManager.Instance.GetBonusPointsForLoginPerDay());
            Assert.InRange(VipManager.Instance.GetRemainSeconds(), 2 * 3600 - 10, 2 * 3600);
            Assert.True(VipManager.Instance.CanClaimBonus());
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void ATitleChosenInTheTitleViewIsSetByTheServer()
    {
        GameServer server = TestGame.Boot();
        try
        {
            using (new RecordingServer(request => new GcTitleInfo(0, new[] { 1 })))
            {
                Heartbeat(() => TitleManager.Instance.IsPlayerOwnedTitle(1));
            }
            ViewTitleSelection view = (ViewTitleSelection)UIManager.Instance.GetViewByType(typeof(ViewTitleSelection));
            view.TitleList.btnPrefabs.GetComponent<ItemPlayerTitle>();
            view.OpenView();
            ItemPlayerTitle row = (ItemPlayerTitle)view.TitleList.GetItemButtons[1];
            Assert.False(row.selected.isChecked);

            // the server stand-in answers CgSetCurrentTitle with the title it was sent
            UICamera.Click(row.btn.gameObject);
            TestGame.RunFramesUntil(() => TitleManager.Instance.CurrentPlayerTitleId == 1);
            Assert.False(view.gameObject.activeSelf);
        }
        finally
        {
            TestGame.Stop(server);
        }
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
