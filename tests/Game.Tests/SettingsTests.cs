using System.Reflection;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    // Each test starts from no objects, as a new start of the player does.
    public SettingsTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    /// <summary>
    /// The music button of the settings turns the music off, shows it off, and the setting is
    /// stored: a new start reads it back off.
    /// </summary>
    [Fact]
    public void MusicTurnedOffInTheSettingsStaysOffAfterARestart()
    {
        GameServer server = TestGame.Boot();
        try
        {
            Assert.True(UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnSettings")));
            RunFrames(10);
            ViewOptionBase view = GameObject.Find("UIRoot/Camera/ViewOptionMyPlaytform").GetComponent<ViewOptionBase>();
            Assert.True(UICamera.Click(view.ButtonMusic.gameObject));
            RunFrames(10);

            Assert.False(Level.SettingData.MusicOn);
            Assert.Equal("BtnRed2", view.ButtonMusic.background.spriteName);
            RMS.Instance.SaveToDisk();
            // Restart: a new store over the file, and the settings forgotten.
            typeof(RMS).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(WelmeRa.PlayerPrefabEx).GetField("_prefabFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(Level).GetField("_settingData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Assert.False(Level.SettingData.MusicOn);
            Assert.True(Level.SettingData.SfxOn);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    private static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame();
        }
    }
}
