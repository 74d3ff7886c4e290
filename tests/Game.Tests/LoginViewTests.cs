using UnityEngine;
using Xunit;

public class LoginViewTests
{
    // Each test starts from no objects, as a new start of the player does.
    public LoginViewTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    [Fact]
    public void LoginViewRefusesAnEmptyOrMalformedAddress()
    {
        UIManager.Instance.uiCamera = new GameObject("UICamera").AddComponent<Camera>();
        ViewLogin view = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.Login) as ViewLogin;
        // Shown as Open shows it; Open itself needs the village's Level.
        view.gameObject.SetActive(true);
        view.inputPassword.text = "secret1";

        view.inputEmail.text = string.Empty;
        Click(view.btnLogin);
        Assert.Equal(1, CountLabels("ACCOUNT_EMAIL_INCORRECT"));

        view.inputEmail.text = "player.example.com";
        Click(view.btnLogin);
        Assert.Equal(2, CountLabels("ACCOUNT_EMAIL_INCORRECT"));

        // A good address gets past the address check to the password's length check.
        view.inputEmail.text = "player@example.com";
        view.inputPassword.text = "abc";
        Click(view.btnLogin);
        Assert.Equal(2, CountLabels("ACCOUNT_EMAIL_INCORRECT"));
        Assert.Equal(1, CountLabels("ACCOUNT_PASSWORD_LENGTH_INCORRECT"));
    }

    [Fact]
    public void AccountCreatedFromTheSettingsIsBoundToThePlayersPgidOnTheServer()
    {
        GameServer server = TestGame.Boot();
        try
        {
            ClickPath("UIRoot/Camera/ViewInterface/btnSettings");
            ClickPath("UIRoot/Camera/ViewOptionMyPlaytform/ButtonNew");
            ViewCreateID box = GameObject.Find("UIRoot/Camera/DebugLoginView(Clone)").GetComponent<ViewCreateID>();
            box.inputEmail.text = "owner@example.com";
            box.inputPassword.text = "secret1";
            box.inputPasswordAgain.text = "secret1";
            Click(box.btnCreate);
            TestGame.RunFramesUntil(() => !box.gameObject.activeSelf);

            Assert.Equal(LoginHelper.UserLoginData.Pgid, server.Game.FindAccount("owner@example.com").Pgid);
            Assert.True(LoginHelper.UserLoginData.IsUsingEvlevexAccount);
            // The next start's login answers the account bound, with its address.
            Message.GcLoginResult login = (Message.GcLoginResult)TestGame.Relogin(server)[0];
            Assert.True(login.IsBindEvlevexPassport);
            Assert.Equal("owner@example.com", login.EvlevexPassport);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    private static void ClickPath(string path)
    {
        Assert.True(UICamera.Click(GameObject.Find(path)));
        for (int i = 0; i < 10; i++)
        {
            PlayerLoop.RunFrame();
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

    private static int CountLabels(string text)
    {
        int count = 0;
        foreach (UILabel label in Object.FindObjectsOfType(typeof(UILabel)))
        {
            if (label.text == text)
            {
                count++;
            }
        }
        return count;
    }
}
