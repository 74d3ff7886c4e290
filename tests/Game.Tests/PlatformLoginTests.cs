/*
 * Drives the account panel's login against a local HTTP listener that answers one request under
 * /platform/ with a failure text. A background thread takes that request, records its path and
 * replies. The panel is filled in and clicked, and frames then run until the wrong-password label
 * appears. The test checks the requested path and the label, and restores GAME_SERVER afterwards.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class PlatformLoginTests
{
    // Each test starts from no objects, as a new start of the player does.
    public PlatformLoginTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    [Fact]
    public void FailedAccountLoginShowsThePlatformError()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string oldServer = Environment.GetEnvironmentVariable("GAME_SERVER");
        using (HttpListener platform = new HttpListener())
        {
            // The platform server refuses the password.
            platform.Prefixes.Add("http://127.0.0.1:" + port + "/platform/");
            platform.Start();
            string asked = null;
            Thread answer = new Thread(() =>
            {
                HttpListenerContext context;
                // If the listener closes before any request, GetContext throws and the thread
                // returns, so it never blocks the test.
                try { context = platform.GetContext(); } catch (HttpListenerException) { return; }
                asked = context.Request.Url.AbsolutePath;
                byte[] body = Encoding.UTF8.GetBytes("FAIL:PASSWORD_INCORRECT");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            answer.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
            try
            {
                GameObject go = UnityEngine.Object.Instantiate(Resources.Load("ui/Option/PanelEvlevexAccount")) as GameObject;
                PanelEvlevexAccount panel = go.AddComponent<PanelEvlevexAccount>();
                panel.InputEmail.text = "player@example.com";
                panel.InputPassword.text = "secret1";
                // Thirty frames pass before the click, because a button takes a click only some
                // time after the last one.
                for (int i = 0; i < 30; i++)
                {
                    PlayerLoop.RunFrame();
                }
                panel.ButtonLogin.gameObject.SendMessage("OnClick");

                // Waits up to 300 frames, about 10 ms apart, for the label.
                for (int i = 0; i < 300 && !HasLabel("PLATFORM_PASSWORD_WRONG"); i++)
                {
                    PlayerLoop.RunFrame();
                    Thread.Sleep(10);
                }
                // The one-second limit keeps a stuck answer thread from holding up the asserts.
                answer.Join(1000);
                Assert.Equal("/platform/UserPasswordLogin", asked);
                Assert.True(HasLabel("PLATFORM_PASSWORD_WRONG"));
            }
            finally
            {
                // Puts back the earlier value, null included, so later tests see the address they
                // had.
                Environment.SetEnvironmentVariable("GAME_SERVER", oldServer);
            }
        }
    }

    private static bool HasLabel(string text)
    {
        // Exact text match over every UILabel in the scene; the first hit ends the scan.
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
        {
            if (label.text == text)
            {
                return true;
            }
        }
        return false;
    }
}
