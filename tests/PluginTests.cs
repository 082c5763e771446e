/*
 * Checks the Java-side bridges through the lines they print: AppMetricaBridge before and after
 * InitializeMetrica, the info-plugin lookup of NativePluginBridge, and the install-referrer setup
 * of PrefsStore.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

public class PluginTests : SceneTest
{
    [Fact]
    public void AppMetricaDoesNothingBeforeActivation()
    {
        AppMetricaBridge bridge = new AppMetricaBridge();

        bridge.ReportEvent("early");
        bridge.SetSessionTimeout(5);

        // Nothing is printed and LibraryVersion stays null until InitializeMetrica has run.
        Assert.Equal(string.Empty, Output);
        Assert.Null(bridge.LibraryVersion);
    }

    [Fact]
    public void ActivationCallsTheBuilderForTheSetValuesThenEventsAndErrorsAreReported()
    {
        AppMetricaBridge bridge = new AppMetricaBridge();

        // LoggingEnabled false yields no setLogEnabled call, while native crash reporting, left
        // unset, is still sent to the builder as False.
        bridge.InitializeMetrica(new YandexAppMetricaConfig
        {
            ApiKey = "key",
            AppVersion = "1.2",
            SessionTimeout = 30,
            LoggingEnabled = false,
            Location = new Coordinates { Latitude = 1.5, Longitude = 2.5 },
            PreloadInfo = new YandexAppMetricaPreloadInfo { TrackingId = "track", AdditionalInfo = new Dictionary<string, string> { { "source", "store" } } }
        });
        bridge.ReportEvent("win", new Hashtable { { "coins", 5 } });
        bridge.ReportThrowable("crash", "at Game");

        Assert.Contains("YandexMetricaConfig.newConfigBuilder(key)", Output);
        Assert.Contains("newConfigBuilder.setAppVersion(1.2)", Output);
        Assert.Contains("newConfigBuilder.setSessionTimeout(30)", Output);
        // The coordinates go through an android.location.Location object that is then handed to
        // the builder.
        Assert.Contains("android.location.Location.setLatitude(1.5)", Output);
        Assert.Contains("newConfigBuilder.setLocation(android.location.Location)", Output);
        Assert.Contains("PreloadInfo.newBuilder.setAdditionalParams(source, store)", Output);
        Assert.Contains("newConfigBuilder.setReportNativeCrashesEnabled(False)", Output);
        Assert.DoesNotContain("setLogEnabled", Output);
        Assert.DoesNotContain("setTrackLocationEnabled", Output);
        Assert.Contains("YandexMetrica.activate(com.unity3d.player.UnityPlayer.currentActivity, com.yandex.metrica.YandexMetricaConfig.newConfigBuilder.build)", Output);
        // Event parameters are sent as a JSON object, and an error report becomes a
        // java.lang.Throwable passed to reportError.
        Assert.Contains("YandexMetrica.reportEvent(win, {\"coins\":5})", Output);
        Assert.Contains("YandexMetrica.reportError(crash, java.lang.Throwable)", Output);
    }

    [Fact]
    public void TheNativePluginAndTheReferrerGoThroughTheJavaSide()
    {
        // The lookup calls GetInfo on the current activity and reports no plugin, and ReferValue
        // reads "empty" before the referrer is set up.
        Assert.False(NativePluginBridge.HasInfoPlugin());
        Assert.Contains("com.timecheck.Info.GetInfo(com.unity3d.player.UnityPlayer.currentActivity)", Output);
        Assert.Equal("empty", PrefsStore.ReferValue);

        PrefsStore.InitReferrerUtils();
        // A second init must not make a second receiver.
        PrefsStore.InitReferrerUtils();

        Assert.Single(Regex.Matches(Output, "new com.refermanager.InstallReferrerReceiver"));
        Assert.Contains("com.refermanager.InstallReferrerReceiver.GetRefer()", Output);
        // The Java side's answer is not "empty", so it is stored.
        Assert.Null(PrefsStore.ReferValue);
    }
}
