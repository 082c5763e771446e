public static class ConfigStore
{
    /// <summary>
    /// The config last set; CurrentConfig is the same one.
    /// </summary>
    public static Config Current { get; private set; }

    public static Config CurrentConfig => Current;

    public static void SetConfig(Config config)
    {
        Current = config;
    }

    /// <summary>
    /// Unix time in seconds.
    /// </summary>
    public static int GetTimestamp()
    {
        return (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
