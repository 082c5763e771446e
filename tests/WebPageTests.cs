/*
 * Tests SlotManager, reached as GameCore.Instance.WebView, which opens web pages under string keys
 * and closes them again. Its create and close methods are called by name through reflection, so
 * one theory covers each variant, and each variant has its own expected offline fallback and
 * resulting GameCategory. Results are judged from the Output log and HasSlot.
 */
using SlotView;
using UnityEngine;
using Xunit;

public class WebPageTests : SceneTest
{
    public WebPageTests()
    {
        // xUnit makes a new instance for each test, so every test starts from a freshly built
        // lobby.
        BuildLobby();
    }

    private static SlotManager Pages => GameCore.Instance.WebView;

    private static void Open(string create, string key, string url)
    {
        // The method name from InlineData picks the variant, and each variant gets the same
        // arguments: key, url, two nulls and false.
        typeof(SlotManager).GetMethod(create).Invoke(Pages, new object[] { key, url, null, null, false });
    }

    [Theory]
    [InlineData("CreateGameSlot", "box", GameCategory.Lobby)]
    [InlineData("CreateMenuSlot", "enter_game_this_day", GameCategory.NoInternet)]
    [InlineData("CreateOverlaySlot", "\\\\", GameCategory.Lobby)]
    [InlineData("CreateLobbySlot", ".", GameCategory.Lobby)]
    [InlineData("CreateTooltipSlot", "Icons/gamesAtlas", GameCategory.NoInternet)]
    [InlineData("CreateWelcomeSlot", "file:///android_asset/stoppage.html", GameCategory.NoInternet)]
    public void EachOpenVariantLoadsItsPageOrOfflineItsFallback(string create, string fallback, GameCategory offline)
    {
        Open(create, "online", "https://games.example/online");
        // The network is reported unreachable and the game is marked as Slots. The second open
        // should then load the fallback instead of its URL and set GameActive to the offline
        // category.
        Application.internetReachability = NetworkReachability.NotReachable;
        GameCore.GameActive = GameCategory.Slots;
        Open(create, "offline", "https://games.example/offline");
        Application.RunFrame();

        Assert.Contains("[UniWebView] load https://games.example/online", Output);
        // Carriage returns are stripped so that the match on the trailing newline works with
        // either line ending.
        Assert.Contains("[UniWebView] load " + fallback + "\n", Output.Replace("\r", ""));
        Assert.DoesNotContain("games.example/offline", Output);
        Assert.Equal(offline, GameCore.GameActive);
    }

    [Fact]
    public void ARepeatedKeyKeepsTheFirstPage()
    {
        WebViewScreen first = Pages.CreateGameSlot("page", "https://games.example/first");

        // Opening a key that already exists, even through another variant, returns the same screen
        // and never loads the second URL.
        Assert.Same(first, Pages.CreateMenuSlot("page", "https://games.example/second"));
        Application.RunFrame();
        Assert.DoesNotContain("games.example/second", Output);
    }

    [Theory]
    [InlineData("ShowSlot", GameCategory.Lobby)]
    [InlineData("SpinSlot", GameCategory.Lobby)]
    [InlineData("PauseSlot", GameCategory.NoInternet)]
    [InlineData("HideSlot", GameCategory.NoInternet)]
    public void EachCloseHidesThePageForgetsItsKeyAndSetsTheCategory(string close, GameCategory category)
    {
        Pages.CreateGameSlot("page", "https://games.example/page");
        // Setting Slots first shows that the close call itself sets the category.
        GameCore.GameActive = GameCategory.Slots;

        typeof(SlotManager).GetMethod(close).Invoke(Pages, new object[] { "page" });

        Assert.False(Pages.HasSlot("page"));
        Assert.Equal(category, GameCore.GameActive);
        Assert.Contains("[UniWebView] hide https://games.example/page", Output);
    }

    [Fact]
    public void AReopenedPageLaysItsBarOverTheScreensEdgeStrip()
    {
        WebViewScreen screen = Pages.CreateGameSlot("page", "https://games.example/page");
        screen.CloseToGame();
        // At the default size the bar is a 1080 by 96 strip at the origin. After a switch to 1920
        // by 1080, reopening turns it into a 96 by 1080 strip.
        screen.OpenGameOrAtlas("https://games.example/again");
        RectTransform bar = GameObject.Find("WebUI").GetComponent<RectTransform>();
        Assert.Equal(new Vector2(0, 0), bar.anchoredPosition);
        Assert.Equal(new Vector2(1080, 96), bar.sizeDelta);

        Screen.SetResolution(1920, 1080, true);
        screen.OpenGameOrAtlas("https://games.example/again");
        Assert.Equal(new Vector2(96, 1080), bar.sizeDelta);
    }

    [Fact]
    public void TheCloseButtonClosesThePage()
    {
        Pages.CreateGameSlot("page", "https://games.example/page");

        Tap("WebUI");

        Assert.False(Pages.HasSlot("page"));
        Assert.Null(GameObject.Find("WebUI"));
    }

    [Fact]
    public void AnUnknownKeyIsLoggedAndIgnored()
    {
        Pages.ResetSlot("missing");

        Assert.Contains("[WebViewManager] Manager not contain key :missing", Output);
    }

    [Fact]
    public void TheFirstAutologinPageIsKeptAndABlockedLogoutPageClearsItAndCloses()
    {
        Pages.CreateGameSlot("first", "https://casino.example/autologin?first");
        Application.RunFrame();
        Pages.CreateGameSlot("second", "https://casino.example/autologin?second");
        Application.RunFrame();
        // Only the first autologin URL is stored as RegisterURL; the second one leaves it
        // unchanged.
        Assert.Equal("https://casino.example/autologin?first", GameCore.Instance.UserData.RegisterURL);

        Pages.CreateGameSlot("exit", "https://casino.example/logout");
        Application.RunFrame();

        // The logout URL empties RegisterURL and closes its own page, while the first page stays
        // open.
        Assert.Equal(string.Empty, GameCore.Instance.UserData.RegisterURL);
        Assert.False(Pages.HasSlot("exit"));
        Assert.True(Pages.HasSlot("first"));
    }
}
