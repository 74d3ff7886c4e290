using UnityEngine;
using Xunit;

public class ClanTests
{
    // Each test starts from no objects, as a new start of the player does.
    public ClanTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    /// <summary>
    /// The create form of the alliance center's clan view sends the clan; the server's answer makes
    /// the player its manager and only member.
    /// </summary>
    [Fact]
    public void ClanCreatedFromTheFormMakesThePlayerItsManager()
    {
        GameServer server = TestGame.Boot();
        try
        {
            ViewClanCreate view = UIManager.Instance.GetViewByType(typeof(ViewClanCreate)) as ViewClanCreate;
            view.OpenView();
            PanelClanCreate form = view.panelClanCreate;
            form.Refresh();
            form.inputName.text = " Night Watch ";
            form.inputDescription.text = "North";
            Click(form.btnJoinType);
            Click(form.btnSubmit);
            ClanManager clan = Level.Instance.PlayerRole.ClanManager;
            TestGame.RunFramesUntil(() => clan.HasClan());

            Assert.Equal("Night Watch", clan.ClanName);
            Assert.True(clan.ClanId > 0);
            Assert.True(clan.IsPlayerBeManager());
            Assert.Equal(MapDataCollection.PlayerId, Assert.Single(clan.Members).Uid);
            Assert.Equal((int)ClanManager.JoinInCondation.free % (int)ClanManager.JoinInCondation.closed + 1, clan.clanInfoData.JoinCondation);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A button takes a click only some time after the last one, and calls back in its Update.
    /// </summary>
    private static void Click(ItemButton button)
    {
        for (int i = 0; i < 10; i++)
        {
            PlayerLoop.RunFrame();
        }
        button.gameObject.SendMessage("OnClick");
        PlayerLoop.RunFrame();
    }
}
