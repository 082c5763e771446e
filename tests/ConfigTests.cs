/*
 * Checks how ConfigMessageHandlers turns an encrypted ProtocolMessage into the stored config and
 * announces the result through the ConfigLoaded event. It also checks that TripleDesCipher
 * round-trips and reads damaged text. Announce records the announced data, and its sentinel
 * "nothing" tells no announcement apart from a null one. The listener is added in the constructor
 * and removed in Dispose, so it does not outlive its test.
 */
using Xunit;

public class ConfigTests : SceneTest
{
    /// <summary>
    /// 24 characters, the same length as the settings' KeyConfig checked in SettingsTests.
    /// </summary>
    private const string Key = "abcdefghijklmnopqrstuvwx";

    private object announced = "nothing";

    public ConfigTests()
    {
        EventBus.AddListener(EventBus.ConfigLoaded, Announce);
    }

    private void Announce(object data)
    {
        announced = data;
    }

    private static void Handle(MessageType type, string json)
    {
        // The JSON is encrypted with the settings key, as the server would send it.
        ConfigMessageHandlers.HandleMessage(new ProtocolMessage { Type = type, Payload = Encrypt(json) });
    }

    [Fact]
    public void AnOkMessageSetsAndAnnouncesTheConfig()
    {
        Handle(MessageType.OK, CasinoJson);

        Assert.Equal(CasinoUrl, ConfigStore.Current.redirect);
        Assert.False(ConfigStore.Current.isDemo);
        Assert.Same(ConfigStore.Current, announced);
    }

    [Fact]
    public void AConfigOfTheCurrentModeIsIgnored()
    {
        // Already in casino mode, so an incoming casino config keeps the old object and announces
        // nothing, though the valid config is still logged.
        Config current = new Config { isDemo = false, redirect = "https://casino.example/old" };
        ConfigStore.SetConfig(current);

        Handle(MessageType.OK, CasinoJson);

        Assert.Same(current, ConfigStore.Current);
        Assert.Equal("nothing", announced);
        Assert.Contains("[Config] Now we have valid config", Output);
    }

    /// <summary>
    /// JSON without a game entry, text that is not JSON, and an Error message even with a good
    /// config: each case leaves the store empty and announces null.
    /// </summary>
    [Theory]
    [InlineData(MessageType.OK, "{\"other\":{}}", "[init] game not found")]
    [InlineData(MessageType.OK, "not json", "[init] config is null")]
    [InlineData(MessageType.Error, CasinoJson, "[init] status Error")]
    public void AMessageWithoutAConfigIsLoggedAndAnnouncedAsNull(MessageType type, string json, string log)
    {
        Handle(type, json);

        Assert.Contains(log, Output);
        Assert.Null(announced);
        Assert.Null(ConfigStore.Current);
    }

    [Fact]
    public void TheCipherRoundTripsAndReadsSpacesForPlusAndMissingPadding()
    {
        string text = "three";
        string cipher = TripleDesCipher.EncryptText(text, Key);
        // Spaces stand in for '+' and the '=' padding is dropped, as happens when '+' is read as a
        // space in a URL query; the next two asserts make sure the cipher has both, so the
        // mangling really changes it.
        string mangled = cipher.Replace('+', ' ').TrimEnd('=');

        Assert.Contains("+", cipher);
        Assert.EndsWith("=", cipher);
        Assert.Equal(text, TripleDesCipher.DecryptText(cipher, Key));
        Assert.Equal(text, TripleDesCipher.DecryptText(mangled, Key));
    }

    public override void Dispose()
    {
        EventBus.RemoveListener(EventBus.ConfigLoaded, Announce);
        base.Dispose();
    }
}
