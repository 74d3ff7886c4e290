/*
 * Tests single UI panels and buttons on their own, each from its prefab or from a bare object,
 * without booting the game. Each test instantiates the panel, feeds it data or sends it the
 * messages a press or click would, advances the player loop by frames and checks its labels, views
 * and callbacks. Only the clan search talks to a server, a RecordingServer whose handler keeps the
 * request and answers with a fixed list. Two helpers run frames either a set number of times or
 * until a condition holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;
using UnityEngine;
using Xunit;

public class UiPanelTests
{
    // Each test starts from no objects, as a new start of the player does, with the prefabs its scenes hold.
    public UiPanelTests()
    {
        UnityEngine.PlayerLoop.Reset();
        Scenes.RegisterAll();
    }

    [Fact]
    public void ClanSearchSendsTheTypedNameAndListsTheClansOfTheReply()
    {
        CgGetClanList asked = null;
        // The handler answers every batch the client sends with the same two clans; asked stays
        // null unless a batch held a CgGetClanList, so the checks on it would then throw.
        using (RecordingServer server = new RecordingServer(request =>
        {
            asked = request.Find(m => m is CgGetClanList) as CgGetClanList;
            return new GcClanList(new[]
            {
                new ClanInfoMacro(7, "Dragon Riders", 2, 12, 1, 0, 3400, 0, 0, string.Empty),
                new ClanInfoMacro(9, "Dragonfly", 1, 3, 3, 0, 120, 0, 0, string.Empty),
            });
        }))
        {
            // an earlier test may have left the network failed
            NetMessageCenter.Instance.CleanAndRestartNetwork();
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ui/ClanSearch"));
            PanelClanSearch panel = go.GetComponent<PanelClanSearch>();
            panel.Refresh(true);

            // The panel runs its first updates before the click arrives.
            RunFrames(10);
            // The typed name has spaces around it; the request is expected to carry "Dragon", so
            // the panel trims it.
            panel.inputName.text = " Dragon ";
            panel.btnSearch.gameObject.SendMessage("OnClick");
            // One frame after the click the request is out and the panel waits; the loop below
            // runs until the reply clears that flag.
            PlayerLoop.RunFrame();
            Assert.True(panel.IsWaitForData);
            RunFramesUntil(() => !panel.IsWaitForData);

            Assert.Equal("Dragon", asked.ClanName);
            Assert.Equal(2, asked.SearchType);
            List<ItemBase> rows = panel.GetItemButtons;
            Assert.Equal("Dragon Riders", ((ItemClanInfo)rows[0]).clanName.text);
            // The count reads members over ClanManager.MaxPlayerCount, e.g. the first clan's 12
            // gives "12/" and that maximum.
            Assert.Equal("12/" + ClanManager.MaxPlayerCount, ((ItemClanInfo)rows[0]).memberCount.text);
            Assert.Equal("Dragonfly", ((ItemClanInfo)rows[1]).clanName.text);
            Assert.False(panel.LabelNoClan.gameObject.activeSelf);
        }
    }

    [Fact]
    public void QuestGroupListsAQuestItsClaimButtonCallsBackWithTheQuestAndItsTitleFoldsTheRows()
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ui/QuestGroup"));
        PanelQuestItem panel = go.GetComponent<PanelQuestItem>();
        long claimed = -1;
        // The end time is an hour ahead in seconds, so the quest still runs; FinishedStep 1 of
        // TotalStep 1 shows as "1/1".
        ItemQuestItemData quest = new ItemQuestItemData
        {
            QuestId = 42, Title = "Build a gold mine", FinishedStep = 1, TotalStep = 1, EndTimeInSec = TimerManager.GetMillisecondFromNow() / 1000 + 3600,
            BtnClamText = "Claim", BtnClamClickCallback = id => claimed = id,
        };

        panel.RefreshPanel("Buildings", "Claim: 1");
        panel.RefreshItemsByData(new List<ItemDataBase> { quest });
        ItemQuestItem row = (ItemQuestItem)panel.GetItemButtons[0];
        Assert.Equal("Build a gold mine", row.Title.text);
        Assert.Equal("1/1", row.Progress.text);

        RunFrames(10);
        row.BtnClam.gameObject.SendMessage("OnClick");
        PlayerLoop.RunFrame();
        // The callback gets the quest's own id, 42, from the row's data.
        Assert.Equal(42, claimed);

        // the title folds the group's rows away
        RunFrames(10);
        panel.BtnTitle.gameObject.SendMessage("OnClick");
        PlayerLoop.RunFrame();
        Assert.False(row.gameObject.activeInHierarchy);
    }

    [Fact]
    public void BuildingUpgradePanelShowsTheNextLevelsCostAndTimeFromTheTables()
    {
        // LoadData is an enumerator; stepping it to its end loads the tables here, with no
        // coroutine to run it.
        IEnumerator load = CharacterDefineData.Instance.LoadData();
        while (load.MoveNext())
        {
        }
        // a building's tiles ask the level's scene for their flags
        GameObject levelObject = new GameObject("Level");
        // The object stays inactive while its components are added, so Level wakes only once
        // gameScene is already set.
        levelObject.SetActive(false);
        levelObject.AddComponent<Level>().gameScene = levelObject.AddComponent<SceneBase>();
        levelObject.SetActive(true);
        try
        {
            BuildingGoldMine mine = new BuildingGoldMine(null, null, Vector3.zero, (int)BuildingType.GoldMine, 3, 3);
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ui/UpgradeInfo"));
            PanelBuildingUpgradeInfoBase panel = go.GetComponent<PanelBuildingUpgradeInfoBase>();

            panel.RefreshData(mine);

            // The expected cost and time come from the same table, at the mine's level plus one.
            GoldMineProperty next = CharacterDefineData.Instance.Manager.GoldMinePropertyData.GetPropertyByKeyName(mine.BuildingLevel + 1);
            Assert.Equal(next.UpgradingCostMana.ToString(), panel.cost.text);
            // A gold mine's upgrade is paid in mana, shown with the "Energy" sprite.
            Assert.Equal("Energy", panel.costIcon.spriteName);
            Assert.Equal(TimerManager.SecondFormatToString(next.UpgradingTime), panel.time.text);
        }
        finally
        {
            // Destroyed even when a check fails, so this Level is gone before the next test.
            UnityEngine.Object.DestroyImmediate(levelObject);
        }
    }

    [Fact]
    public void AViewHeldHiddenInItsSceneShowsWhenFirstOpened()
    {
        GameObject levelObject = new GameObject("Level");
        levelObject.SetActive(false);
        levelObject.AddComponent<Level>().gameScene = levelObject.AddComponent<SceneBase>();
        levelObject.SetActive(true);
        try
        {
            // hidden, the view has not woken: opening it wakes and inits it
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ui/Help"));
            go.SetActive(false);
            ViewHelp view = go.AddComponent<ViewHelp>();

            // GotoView has to activate the hidden object itself for the view to count as active.
            UIManager.Instance.GotoView(view);
            RunFrames(5);

            Assert.True(go.activeSelf);
            Assert.True(view.IsActive());
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(levelObject);
        }
    }

    [Fact]
    public void HoldButtonRepeatsWhileHeldAndItsReleaseIsNoExtraClick()
    {
        GameObject go = new GameObject("Hold");
        ItemButton button = go.AddComponent<ItemButton>();
        int calls = 0;
        button.SetBtnCallback(0, idx => calls++);
        button.EnableHold(true);

        // Held for 45 frames, the button calls back repeatedly; held records how many times.
        go.SendMessage("OnPress", true);
        RunFrames(45);
        int held = calls;
        Assert.True(held > 0);
        go.SendMessage("OnPress", false);
        // The click that follows a release adds no call, so the count stays at held.
        go.SendMessage("OnClick");
        RunFrames(2);
        Assert.Equal(held, calls);
    }

    private static void RunFrames(int count)
    {
        // No sleep between frames, so clocks that follow real time barely move.
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    private static void RunFramesUntil(Func<bool> done)
    {
        // At most 300 frames, 10 ms apart; the final assert fails the test instead of waiting
        // forever.
        for (int i = 0; i < 300 && !done(); i++)
        {
            PlayerLoop.RunFrame();
            System.Threading.Thread.Sleep(10);
        }
        Assert.True(done());
    }
}
