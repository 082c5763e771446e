/// <summary>
/// Turns event-bus notifications into analytics events for two back ends and into push-notification
/// tags. OnEnterGame increments login counters on the shared GameCore user data before it reports
/// them. OnUrlChanged keeps a RegisterURL that OnCreateIcon prefers as the shortcut target.
/// OnCreateIcon parses InstallDate as an integer, so OnInstall must record it first. Subscribe and
/// Unsubscribe add and remove the same three listeners.
/// </summary>
public class AnalyticsEventTracker {
    public static void OnUrlChanged(object data) {
        // A null data argument makes this call throw.
        string url = data.ToString();
        // The first URL containing "autologin" is stored only while RegisterURL is empty, and
        // later ones are ignored until a "logout" URL clears it. A URL containing both words is
        // stored and then cleared within the same call.
        if (url.Contains("autologin") && GameCore.Instance.UserData.RegisterURL == string.Empty) {
            GameCore.Instance.UserData.RegisterURL = url;
        }
        if (url.Contains("logout") && GameCore.Instance.UserData.RegisterURL != string.Empty) {
            GameCore.Instance.UserData.RegisterURL = string.Empty;
        }
    }
    public static void SendValidationState(int state) {
        System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
        parameters.Add("state", state.ToString());
        // The install timestamp is read from ConfigStore again for each back end rather than
        // cached.
        parameters.Add("install", ConfigStore.GetTimestamp().ToString());
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent(ValidationStateEvent, parameters);
        System.Collections.Hashtable attributes = new System.Collections.Hashtable();
        attributes.Add("state", state.ToString());
        attributes.Add("install", ConfigStore.GetTimestamp().ToString());
        AppMetrica.Instance.ReportEvent(ValidationStateEvent, attributes);
        // The push tag reuses the event name as its key, with the state as its value.
        OneSignalController.SendTag(ValidationStateEvent, state.ToString());
    }
    public static void OnEnterGame(object data = null) {
        Config config = data as Config;
        if (config == null) {
            UnityEngine.Debug.LogError("[EventsManager] EnterGame config is null");
            return;
        }
        // Real and demo entries keep separate counters and event names. Real entries send the
        // current config's redirect string as "social", while demo entries send the literal
        // "demo".
        if (!config.isDemo) {
            GameCore.Instance.UserData.CountLoginCasino++;
            LogCountedEvent(StartGameEvent, ConfigStore.CurrentConfig.redirect, GameCore.Instance.UserData.CountLoginCasino);
            LogUniqueEvent(UniqueStartGameEvent, ConfigStore.CurrentConfig.redirect);
        } else {
            GameCore.Instance.UserData.CountLoginDemo++;
            LogCountedEvent(StartLobbyEvent, "demo", GameCore.Instance.UserData.CountLoginDemo);
            LogUniqueEvent(UniqueStartLobbyEvent, "demo");
        }
        // The daily counter resets to 1 when the stored day of year differs from today's (stored
        // 40, today 41 gives 1). Otherwise it increments.
        if (GameCore.Instance.UserData.CurrentDayOfYear != System.DateTime.Now.DayOfYear) {
            GameCore.Instance.UserData.CurrentDayOfYear = System.DateTime.Now.DayOfYear;
            GameCore.Instance.UserData.CountLoginThisDay = 1;
        } else {
            GameCore.Instance.UserData.CountLoginThisDay++;
        }
        // All three tags are sent on every entry, including the unchanged counter of the mode not
        // used this time.
        OneSignalController.SendTag(DemoLoginTag, GameCore.Instance.UserData.CountLoginDemo.ToString());
        OneSignalController.SendTag(CasinoLoginTag, GameCore.Instance.UserData.CountLoginCasino.ToString());
        OneSignalController.SendTag(DayLoginTag, GameCore.Instance.UserData.CountLoginThisDay.ToString());
    }
    public static void Subscribe() {
        EventBus.AddListener(EventBus.EnterGame, OnEnterGame);
        EventBus.AddListener(EventBus.CreateIcon, OnCreateIcon);
        EventBus.AddListener(EventBus.UrlChanged, OnUrlChanged);
    }
    /// <summary>
    /// The same event and attributes go to both back ends, with the count converted to a string.
    /// </summary>
    public static void LogCountedEvent(string eventName, string social, int count) {
        System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
        parameters.Add("social", social);
        parameters.Add("count", count.ToString());
        parameters.Add("install", ConfigStore.GetTimestamp().ToString());
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent(eventName, parameters);
        System.Collections.Hashtable attributes = new System.Collections.Hashtable();
        attributes.Add("social", social);
        attributes.Add("count", count.ToString());
        attributes.Add("install", ConfigStore.GetTimestamp().ToString());
        AppMetrica.Instance.ReportEvent(eventName, attributes);
    }
    public static void LogUniqueEvent(string eventName, string social) {
        // The event name doubles as the PlayerPrefs key, so a unique event is reported at most
        // once while that key exists. The key is written before reporting, so a failed report is
        // not retried.
        if (UnityEngine.PlayerPrefs.HasKey(eventName)) {
            return;
        }
        UnityEngine.PlayerPrefs.SetInt(eventName, 1);
        System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
        parameters.Add("social", social);
        parameters.Add("install", ConfigStore.GetTimestamp().ToString());
        Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent(eventName, parameters);
        System.Collections.Hashtable attributes = new System.Collections.Hashtable();
        attributes.Add("social", social);
        attributes.Add("install", ConfigStore.GetTimestamp().ToString());
        AppMetrica.Instance.ReportEvent(eventName, attributes);
    }
    public static void OnCreateIcon(object data) {
        if (!IdsSetting.Instance.IsIcoCreate) {
            return;
        }
        if (UnityEngine.PlayerPrefs.HasKey(CreateIconKey)) {
            return;
        }
        // int.Parse throws if InstallDate is empty or not numeric, for example before OnInstall
        // has run. Until the elapsed time exceeds IconDelaySeconds the create_ico key stays unset,
        // so later CreateIcon events check again.
        if (ConfigStore.GetTimestamp() - int.Parse(GameCore.Instance.UserData.InstallDate) > IconDelaySeconds) {
            // Without a captured autologin URL, the target is the config redirect with the push
            // user id appended as subId.
            string url = GameCore.Instance.UserData.RegisterURL == string.Empty ? ConfigStore.CurrentConfig.redirect + "&subId=" + OneSignalController.UserId : GameCore.Instance.UserData.RegisterURL;
            NativePluginBridge.SetShortcutIcon(url);
            UnityEngine.PlayerPrefs.SetInt(CreateIconKey, 1);
        }
    }
    public static void Unsubscribe() {
        EventBus.RemoveListener(EventBus.EnterGame, OnEnterGame);
        EventBus.RemoveListener(EventBus.CreateIcon, OnCreateIcon);
        EventBus.RemoveListener(EventBus.UrlChanged, OnUrlChanged);
    }
    private static string DemoLoginTag = "lobbi_main";
    private static string CasinoLoginTag = "lobbi_game";
    private static string DayLoginTag = "enter_game_this_day";
    private static string CreateIconKey = "create_ico";
    private static string ValidationStateEvent = "validation_state";
    /// <summary>
    /// This is compared with a difference of two GetTimestamp values, so it shares that method's
    /// unit.
    /// </summary>
    private static int IconDelaySeconds = 432000;
    private static string UniqueStartLobbyEvent = "UNIC_START_LOBBY";
    private static string UniqueStartGameEvent = "Unic_START_GAME";
    private static string StartLobbyEvent = "START_LOBBY";
    private static string StartGameEvent = "START_GAME";
    public static void OnInstall(object data = null) {
        // The "install" preference acts as a first-run flag, so InstallDate is written once and
        // later calls leave it unchanged.
        if (UnityEngine.PlayerPrefs.GetInt("install", 0) == 0) {
            UnityEngine.PlayerPrefs.SetInt("install", 1);
            GameCore.Instance.UserData.InstallDate = ConfigStore.GetTimestamp().ToString();
        }
    }
    public AnalyticsEventTracker() {
    }
}
