/*
 * Drives the lobby scene the host builds. The tests cover the user's wallet and open-game list,
 * the coins text, the buy button with PaymentManager's test switch, the locked and free game
 * tiles, and the scaling of the locks when the screen turns. The scene tests run one frame with
 * Application.RunFrame before reading the scene, and a tap invokes a button's onClick directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : SceneTest
{
    [Fact]
    public void TheWalletKeepsCoinsBoughtCoinsAndEachOpenGameOnce()
    {
        // 10 added plus one 5-coin purchase gives 15: the broadcast without a PayItem is only
        // logged, the second unlock of game 2 is not stored twice, and the purchase after
        // ClearUser is not counted.
        UserInfo user = new UserInfo();
        user.AddBalance(10);
        EventBus.Broadcast(EventBus.CoinsPurchased, new PayItem { Value = 5 });
        EventBus.Broadcast(EventBus.CoinsPurchased, "no pay item");
        EventBus.Broadcast(EventBus.GameUnlocked, 2);
        EventBus.Broadcast(EventBus.GameUnlocked, 2);
        user.ClearUser();
        EventBus.Broadcast(EventBus.CoinsPurchased, new PayItem { Value = 5 });

        Assert.Equal(15, user.GetBalance());
        Assert.Contains("[UserInfo] payitem not found", Output);
        Assert.Equal(new[] { 2 }, user.OpenGamesIds);
    }

    [Fact]
    public void TheCoinsViewFollowsTheBalanceAndAnUnpaidPurchaseFails()
    {
        BuildLobby();
        Application.RunFrame();
        Text coins = GameObject.Find("CoinsText").GetComponent<Text>();
        Assert.Equal("0", coins.text);

        GameCore.Instance.UserData.AddBalance(7);
        Assert.Equal("7", coins.text);

        // Without a paying store the purchase fails and the text stays at 7.
        Tap("BuyButton");
        Assert.Contains("fail bay", Output);
        Assert.Equal("7", coins.text);

        // With PaysInTest on, one tap adds one coin, so 7 becomes 8.
        PaymentManager.Instance.PaysInTest = true;
        Tap("BuyButton");
        Assert.Equal("8", coins.text);
    }

    [Fact]
    public void ALockedTileOpensOnlyWhenTheCoinsCoverItsCost()
    {
        BuildLobby();
        Application.RunFrame();

        // At 0 coins the locked tile shows a popup and keeps its lock.
        Tap("Game2Button");
        Assert.Contains("Popup", Output);
        Assert.NotNull(GameObject.Find("Game2Lock"));

        // 100 coins exactly covers game 2: the tap spends all of it, removes the lock and records
        // the game as open, without opening a game page.
        GameCore.Instance.UserData.AddBalance(100);
        Tap("Game2Button");
        Assert.Null(GameObject.Find("Game2Lock"));
        Assert.Equal(0, GameCore.Instance.UserData.GetBalance());
        Assert.Equal(new[] { 2 }, GameCore.Instance.UserData.OpenGamesIds);
        Assert.False(GameCore.Instance.WebView.HasSlot(ProductConstants.GameName));
    }

    [Fact]
    public void AFreeTileOpensItsGamePage()
    {
        BuildLobby();
        Application.RunFrame();

        // A free tile loads its page and switches the active category to Slots.
        Tap("Game1Button");
        Application.RunFrame();

        Assert.True(GameCore.Instance.WebView.HasSlot(ProductConstants.GameName));
        Assert.Equal(GameCategory.Slots, GameCore.GameActive);
        Assert.Contains("[UniWebView] load https://games.example/fruits", Output);
    }

    [Fact]
    public void TheLocksScaleWhenTheScreenTurns()
    {
        BuildLobby();
        Application.RunFrame();
        Transform locker = GameObject.Find("Game2Lock").GetComponent<RectTransform>();
        // 1.24 at 1080×1920, the portrait size each Dispose restores; turning to 1920×1080
        // landscape gives 0.8.
        Assert.Equal(1.24f, locker.localScale.x);

        Screen.SetResolution(1920, 1080, true);
        Application.RunFrame();

        Assert.Equal(0.8f, locker.localScale.x);
    }
}
