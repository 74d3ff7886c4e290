using UnityEngine;
using Xunit;

/// <summary>
/// The first start of the game on a device: the game's account is kept in memory for the rest of
/// the process, so this class boots once, in a process of its own.
/// </summary>
public class FirstStartTests
{
    /// <summary>
    /// The first start's name box refuses a blank name and keeps the one typed, here and on
    /// the server.
    /// </summary>
    [Fact]
    public void ANewPlayerIsAskedForANameAndTheServerKeepsIt()
    {
        GameServer server = TestGame.Boot();
        try
        {
            ClickPath("UIRoot/Camera/ViewFirstEnterGame(Clone)/btnNewGame");
            GameObject box = GameObject.Find("UIRoot/Camera/ViewFirstNickName(Clone)");
            string before = TestGame.Player.NickName;
            // A blank name is refused: the box stays for another.
            Assert.True(UICamera.Type(box.transform.Find("inputName").gameObject, "  "));
            ClickPath("UIRoot/Camera/ViewFirstNickName(Clone)/btnOk");
            Assert.True(box.activeSelf);
            Assert.Equal(before, TestGame.Player.NickName);

            Assert.True(UICamera.Type(box.transform.Find("inputName").gameObject, "\b\bWalter"));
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

    private static void ClickPath(string path)
    {
        for (int i = 0; i < 10; i++)
        {
            PlayerLoop.RunFrame();
        }
        Assert.True(UICamera.Click(GameObject.Find(path)));
        for (int i = 0; i < 10; i++)
        {
            PlayerLoop.RunFrame();
        }
    }
}
