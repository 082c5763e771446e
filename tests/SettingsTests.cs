/*
 * Checks the settings singletons: IdsSetting is read from its asset, while OneSignalSetting and
 * FlurrySetting, which have no asset, start with defaults that a setter called on any new instance
 * changes for all.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : SceneTest
{
    [Fact]
    public void TheIdsSettingIsReadFromItsAsset()
    {
        IdsSetting settings = IdsSetting.Instance;

        Assert.Equal("http://127.0.0.1:8765/config", settings.GameConfig);
        Assert.Equal(24, settings.KeyConfig.Length);
        Assert.True(settings.IsValidationURL);
        Assert.True(settings.IsIcoCreate);
        Assert.Equal(new[] { "logout" }, settings.DisableURLs);
        Assert.Equal("Casino", settings.IconName);
    }

    [Fact]
    public void SettingsWithoutAnAssetKeepTheirDefaultsAndChangeTheSharedInstance()
    {
        Assert.Equal("app", OneSignalSetting.GetAppIdOrDefault());
        Assert.Equal("key", OneSignalSetting.GetKeyOrDefault());
        // Values set through new instances reach the shared settings, so ResetInstanceDefaults
        // must bring back the defaults.
        ScriptableObject.CreateInstance<OneSignalSetting>().SetInstanceAppIdNotify("onesignal-id");
        ScriptableObject.CreateInstance<OneSignalSetting>().SetInstanceKeyId("onesignal-key");
        OneSignalSetting.ResetInstanceDefaults();
        Assert.Equal("app", OneSignalSetting.GetAppIdOrDefault());
        Assert.Equal("key", OneSignalSetting.GetKeyOrDefault());
        Assert.Equal("app", FlurrySetting.GetInstanceAppId());
        try
        {
            ScriptableObject.CreateInstance<FlurrySetting>().SetInstanceAppId("flurry-id");
            Assert.Equal("flurry-id", FlurrySetting.GetInstanceAppId());
        }
        finally
        {
            // Restores the Flurry app id, since the shared value would otherwise carry into later
            // tests.
            ScriptableObject.CreateInstance<FlurrySetting>().SetInstanceAppId("app");
        }
    }
}
