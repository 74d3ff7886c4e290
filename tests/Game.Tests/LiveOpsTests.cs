using System;
using System.Collections.Generic;
using Message;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class LiveOpsTests
{
    readonly ITestOutputHelper _out;
    public LiveOpsTests(ITestOutputHelper o)
    {
        _out = o;
        UnityEngine.PlayerLoop.Reset();
    }

    [Fact]
    public void AFinishedQuestClaimedInTheQuestViewLeavesTheServerAndItsGoldArrives()
    {
        GameServer server = BootWithQuestView();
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

    /// <summary>
    /// Boots to the village with the quest view's group prefab carrying its panel and the view's
    /// tab markers wired, as the view's prefab has them.
    /// </summary>
    private static GameServer BootWithQuestView()
    {
        GameObject prefab = (GameObject)Resources.Load("Scenes/ViewQuest", typeof(GameObject));
        ItemQuestItem row = prefab.transform.Find("CommonQuestPrefabs").GetComponent<PanelQuestItem>().btnPrefabs.GetComponent<ItemQuestItem>();
        // the time left stands in a frame of its own, hidden for quests without an end
        row.Timeleft.transform.parent = row.transform.Find("TimeFrame");
        GameServer server = TestGame.Boot();
        ViewQuest view = (ViewQuest)UIManager.Instance.GetViewByType(typeof(ViewQuest));
        view.TabIndicators = new[] { view.transform.Find("Indicator0"), view.transform.Find("Indicator1"), view.transform.Find("Indicator2") };
        return server;
    }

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
