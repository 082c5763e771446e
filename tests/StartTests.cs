/*
 * Drives lobby start-up from end to end. Each test serves or withholds a JSON config, builds the
 * lobby and runs frames. It then checks the captured Output log, the pages held by
 * GameCore.Instance.WebView and the user data saved to PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    /// <summary>
    /// The config is served only while the using block is open, so the lobby must be built and a
    /// frame run inside it for that config to be picked up.
    /// </summary>
    private void Start(string json)
    {
        using (ServeConfig(json))
        {
            BuildLobby();
            Application.RunFrame();
        }
    }

    [Fact]
    public void ACasinoConfigOpensTheCasinoPageAndReportsTheStart()
    {
        Start(CasinoJson);
        Application.RunFrame();

        Assert.True(GameCore.Instance.WebView.HasSlot(ProductConstants.CasinoName));
        Assert.Contains("[UniWebView] load " + CasinoUrl, Output);
        Assert.Contains("[Flurry] START_GAME [social, " + CasinoUrl + "], [count, 1]", Output);
        Assert.Contains("YandexMetrica.reportEvent(Unic_START_GAME", Output);
        Assert.Contains("[OneSignal] tag lobbi_game = 1", Output);
        // The InstallDate saved under USER_DATA must match the one in memory, which shows that the
        // start wrote the user data to PlayerPrefs.
        Assert.Contains("\"InstallDate\":\"" + GameCore.Instance.UserData.InstallDate + "\"", PlayerPrefs.GetString("USER_DATA"));
    }

    [Fact]
    public void ADemoConfigKeepsThePlayerOnTheLobby()
    {
        Start(DemoJson);
        Application.RunFrame();

        Assert.False(GameCore.Instance.WebView.HasSlot(ProductConstants.CasinoName));
        Assert.DoesNotContain("[UniWebView]", Output);
        Assert.Contains("[Flurry] START_LOBBY [social, demo], [count, 1]", Output);
    }

    [Fact]
    public void WithoutTheServerTheFailedConfigIsLoggedAndTheLobbyStays()
    {
        BuildLobby();
        Application.RunFrame();

        Assert.Contains("[init] status Error", Output);
        Assert.Contains("[EventsManager] EnterGame config is null", Output);
        Assert.False(GameCore.Instance.WebView.HasSlot(ProductConstants.CasinoName));
    }

    [Fact]
    public void TheNextStartKeepsTheInstallDateAndRaisesTheCounters()
    {
        Start(DemoJson);
        // A marker install date set before quitting lets the second start show that the stored
        // date is kept, not stamped again.
        GameCore.Instance.UserData.InstallDate = "1000";
        Application.Quit();
        // A new run of the app starts without a config in memory.
        ConfigStore.SetConfig(null);

        Start(DemoJson);

        Assert.Equal("1000", GameCore.Instance.UserData.InstallDate);
        // Each start with the demo config adds one to CountLoginDemo, so two starts give 2.
        Assert.Equal(2, GameCore.Instance.UserData.CountLoginDemo);
    }
}
