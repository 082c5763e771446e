/*
 * Checks the login counters and analytics reports that follow a dispatched EnterGame or CreateIcon
 * event, and the report of the validation state. Each test starts from the lobby built in the
 * constructor and dispatches through EventBus. It then reads the counters on GameCore's user data
 * and the service lines captured in Output. Casino is the non-demo config whose redirect is
 * CasinoUrl.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

public class AnalyticsTests : SceneTest
{
    /// <summary>
    /// Five days in seconds: 5 × 24 × 3600 = 432000, the age the icon test sets the install date
    /// around.
    /// </summary>
    private const int FiveDays = 432000;

    private static readonly Config Casino = new Config { isDemo = false, redirect = CasinoUrl };

    public AnalyticsTests()
    {
        BuildLobby();
    }

    private static UserInfo User => GameCore.Instance.UserData;

    [Fact]
    public void EnteringTheCasinoCountsEachEntryAndSendsTheUniqueEventOnce()
    {
        ConfigStore.SetConfig(Casino);

        EventBus.Dispatch(EventBus.EnterGame, Casino);
        EventBus.Dispatch(EventBus.EnterGame, Casino);

        Assert.Equal(2, User.CountLoginCasino);
        Assert.Equal(0, User.CountLoginDemo);
        // The count field carries the running casino count, 2 after the second entry, while the
        // unique event must appear only once across both entries.
        Assert.Contains("[Flurry] START_GAME [social, " + CasinoUrl + "], [count, 2]", Output);
        Assert.Single(Regex.Matches(Output, @"\[Flurry\] Unic_START_GAME"));
        Assert.Contains("[OneSignal] tag lobbi_game = 2", Output);
    }

    [Fact]
    public void EnteringTheDemoCountsTheLobby()
    {
        EventBus.Dispatch(EventBus.EnterGame, new Config { isDemo = true });

        Assert.Equal(1, User.CountLoginDemo);
        Assert.Equal(0, User.CountLoginCasino);
        Assert.Contains("[Flurry] UNIC_START_LOBBY [social, demo]", Output);
        Assert.Contains("[OneSignal] tag lobbi_main = 1", Output);
    }

    [Fact]
    public void TheDayCounterGrowsWithinADayAndRestartsOnANewOne()
    {
        // With the stored day equal to today, the fourth login of the day becomes the fifth.
        User.CurrentDayOfYear = DateTime.Now.DayOfYear;
        User.CountLoginThisDay = 4;
        EventBus.Dispatch(EventBus.EnterGame, new Config { isDemo = true });
        Assert.Equal(5, User.CountLoginThisDay);

        // DayOfYear runs from 1, so day 0 never matches today: the next entry starts a new day,
        // restarts the counter at 1 and stores today.
        User.CurrentDayOfYear = 0;
        EventBus.Dispatch(EventBus.EnterGame, new Config { isDemo = true });
        Assert.Equal(1, User.CountLoginThisDay);
        Assert.Equal(DateTime.Now.DayOfYear, User.CurrentDayOfYear);
    }

    [Fact]
    public void ANullConfigIsLoggedAndCountsNothing()
    {
        // A null payload must stop before any counter or OneSignal tag is touched.
        EventBus.Dispatch(EventBus.EnterGame, null);

        Assert.Contains("[EventsManager] EnterGame config is null", Output);
        Assert.Equal(0, User.CountLoginThisDay);
        Assert.DoesNotContain("[OneSignal]", Output);
    }

    [Fact]
    public void TheIconWaitsFiveDaysThenIsMadeOnceWithTheRedirectAndPushId()
    {
        ConfigStore.SetConfig(Casino);
        // Installed 60 seconds short of five days ago, so no icon may be made yet.
        User.InstallDate = (ConfigStore.GetTimestamp() - FiveDays + 60).ToString();
        EventBus.Dispatch(EventBus.CreateIcon, Casino);
        Assert.DoesNotContain("ShortcutIcon", Output);

        // Now 60 seconds past five days; the two dispatches below must still make exactly one
        // icon.
        User.InstallDate = (ConfigStore.GetTimestamp() - FiveDays - 60).ToString();
        EventBus.Dispatch(EventBus.CreateIcon, Casino);
        EventBus.Dispatch(EventBus.CreateIcon, Casino);

        Assert.Single(Regex.Matches(Output, "ShortcutIcon"));
        // The target is the redirect with the OneSignal user id appended as subId, and the title
        // Casino is the IconName that SettingsTests reads from the asset.
        Assert.Contains("ShortcutIcon(com.unity3d.player.UnityPlayer.currentActivity, " + CasinoUrl + "&subId=" + OneSignalController.UserId + ", Casino)", Output);
    }

    [Fact]
    public void TheIconOpensTheKeptRegistrationPage()
    {
        ConfigStore.SetConfig(Casino);
        // A stored registration URL is used as given, with no subId appended.
        User.RegisterURL = "https://casino.example/autologin?kept";
        User.InstallDate = (ConfigStore.GetTimestamp() - FiveDays - 60).ToString();

        EventBus.Dispatch(EventBus.CreateIcon, Casino);

        Assert.Contains("ShortcutIcon(com.unity3d.player.UnityPlayer.currentActivity, https://casino.example/autologin?kept, Casino)", Output);
    }

    [Fact]
    public void TheValidationStateIsReportedToEachService()
    {
        // One call reaches Flurry, AppMetrica (as a JSON map holding the state as a string) and
        // OneSignal.
        AnalyticsEventTracker.SendValidationState(3);

        Assert.Contains("[Flurry] validation_state [state, 3]", Output);
        Assert.Matches("YandexMetrica.reportEvent\\(validation_state, {.*\"state\":\"3\"", Output);
        Assert.Contains("[OneSignal] tag validation_state = 3", Output);
    }
}
