using UnityEngine;
using Xunit;

/// <summary>
/// The jobs that a part of the game starts: the idle clock, the player info and its achievements,
/// the first start, the debug console, the level editor, the tutorial's end and the server list.
/// </summary>
public class PartsStartedTests
{
    // Each test starts from no objects, as a new start of the player does.
    public PartsStartedTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    [Fact]
    public void APlayerWhoClicksIsNotShownTheIdleBox()
    {
        GameServer server = TestGame.Boot();
        try
        {
            TestGame.Pass(200);
            ClickPath("UIRoot/Camera/ViewInterface/btnFameInfo");
            ClickPath("UIRoot/Camera/ViewPlayerInfo/btnClose");
            TestGame.Pass(200);
            Frames(10);

            Assert.True(PlayerNetStateManager.getInstance().CheckAlive());
            Assert.Null(GameObject.Find("UIRoot/Camera/MessageBoxOkCancel(Clone)"));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void ANewPlayerIsAskedForANameAndTheServerKeepsIt()
    {
        GameServer server = TestGame.Boot();
        try
        {
            ClickPath("UIRoot/Camera/ViewFirstEnterGame(Clone)/btnNewGame");
            GameObject box = GameObject.Find("UIRoot/Camera/ViewFirstNickName(Clone)");
            Assert.True(UICamera.Type(box.transform.Find("inputName").gameObject, "Walter"));
            ClickPath("UIRoot/Camera/ViewFirstNickName(Clone)/btnOk");
            TestGame.RunFramesUntil(() => TestGame.PlayerRecord(server).NickName == "Walter");

            Assert.Equal("Walter", TestGame.Player.NickName);
            Assert.False(box.activeSelf);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void GmRichTypedOnTheConsoleAddsResources()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int crystal = TestGame.Player.Crystal;
            // A press in the top-left corner of the map opens the console.
            Input.SetMousePosition(new Vector3(10, 630, 0));
            Input.SetMouseButton(0, true);
            Frames(2);
            Input.SetMouseButton(0, false);
            Frames(2);
            GameObject input = GameObject.Find("UIRoot/Camera/DebugCheatUi/input");

            Assert.True(UICamera.Type(input, "gm rich\n"));
            // An earlier boot's role in this process hears the cheat as well.
            Assert.True(TestGame.Player.Crystal >= crystal + 10000);
        }
        finally
        {
            DebugConsole.IsOpen = false;
            TestGame.Stop(server);
        }
    }

    private static void ClickPath(string path)
    {
        Frames(10);
        Assert.True(UICamera.Click(GameObject.Find(path)));
        Frames(10);
    }

    private static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            PlayerLoop.RunFrame();
        }
    }
}
