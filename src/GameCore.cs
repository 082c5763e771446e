/*
 * Runs the lobby scene. Awake restores the player's data from PlayerPrefs, sets up analytics and
 * subscribes to ConfigLoaded. Start sets the screen state, fills the coins view and each tile view
 * from the Games resource, then starts the config request. That request's result reaches
 * ConfigMessageHandlers as an OK or Error message, and OnConfigLoaded acts on whatever
 * ConfigLoaded delivers. Update polls the orientation and broadcasts each change, and the player's
 * data is written back on Awake, on pause and on quit.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The scene's root: it keeps the player's data, fills the lobby and asks the server for the config,
/// which either opens the casino page or keeps the player on the lobby.
/// </summary>
public class GameCore : MonoBehaviour
{
    private const string UserDataKey = "USER_DATA";

    [SerializeField] private CoinsView _coinsView;
    [SerializeField] private GameView[] _gameViews;

    private ScreenState _screenState;

    public static GameCore Instance { get; private set; }

    public static GameCategory GameActive { get; set; }

    public UserInfo UserData { get; private set; }

    public SlotManager WebView { get; private set; }

    private void Awake()
    {
        Instance = this;
        // Saved data is JSON under USER_DATA; a first run starts with a new UserInfo.
        UserData = PlayerPrefs.HasKey(UserDataKey)
            ? JsonConvert.DeserializeObject<UserInfo>(PlayerPrefs.GetString(UserDataKey))
            : new UserInfo();
        WebView = new SlotManager();

        AnalyticsEventTracker.Subscribe();
        AnalyticsEventTracker.OnInstall();
        SaveUserData();

        AppMetrica.Instance.ActivateWithAPIKey(IdsSetting.Instance.YandexMetrics);
        // The listener is added in Awake, before Start sends the request, so it is in place
        // whenever ConfigLoaded is dispatched later.
        EventBus.AddListener(EventBus.ConfigLoaded, OnConfigLoaded);
    }

    private void Start()
    {
        _screenState = GetScreenState();
        _coinsView.Initialization(UserData.Coins);

        List<GameItem> games = JsonConvert.DeserializeObject<List<GameItem>>(Resources.Load<TextAsset>("Games").text);
        // The games list is indexed by view, so the Games resource must hold at least as many
        // entries as there are views (three in the host's scene), or games[i] throws.
        for (int i = 0; i < _gameViews.Length; i++)
        {
            // A game bought before stays open.
            games[i].Locked = games[i].Locked && !UserData.OpenGamesIds.Contains(games[i].Id);
            _gameViews[i].Initialization(games[i], _screenState);
        }

        CoroutineManager.Instance.StartCoroutine(LoadConfig());
    }

    private IEnumerator LoadConfig()
    {
        WWW request = new WWW(IdsSetting.Instance.GameConfig);
        yield return request;

        // A null error means success, and the page text becomes the payload; otherwise the error
        // text does.
        ProtocolMessage message = request.error == null
            ? new ProtocolMessage { Type = MessageType.OK, Payload = request.text }
            : new ProtocolMessage { Type = MessageType.Error, Payload = request.error };
        ConfigMessageHandlers.HandleMessage(message);
    }

    private void OnConfigLoaded(object data)
    {
        Config config = data as Config;
        if (config == null)
        {
            // Data that is not a Config still enters the game, but it opens no page and creates no
            // icon.
            EventBus.Dispatch(EventBus.EnterGame, null);
            return;
        }

        // Only a non-demo config opens the casino page at its redirect URL; a demo config keeps
        // the player on the lobby.
        if (!config.isDemo)
        {
            WebView.CreateGameSlot(ProductConstants.CasinoName, config.redirect);
        }
        EventBus.Dispatch(EventBus.EnterGame, config);
        EventBus.Dispatch(EventBus.CreateIcon, config);
    }

    private void Update()
    {
        ScreenState state = GetScreenState();
        // This dispatches only on a change: after the host's rotate, 1080x1920 becomes 1920x1080,
        // so Landscape is sent once.
        if (state != _screenState)
        {
            _screenState = state;
            EventBus.Dispatch(EventBus.ScreenStateChanged, state);
        }
    }

    private static ScreenState GetScreenState()
    {
        // Equal width and height counts as Portrait.
        return Screen.width > Screen.height ? ScreenState.Landscape : ScreenState.Portrait;
    }

    private void SaveUserData()
    {
        PlayerPrefs.SetString(UserDataKey, JsonConvert.SerializeObject(UserData));
    }

    private void OnApplicationPause(bool paused)
    {
        // The data is saved on pausing only, not on resuming.
        if (paused)
        {
            SaveUserData();
        }
    }

    private void OnApplicationQuit()
    {
        SaveUserData();
    }

    private void OnDestroy()
    {
        EventBus.RemoveListener(EventBus.ConfigLoaded, OnConfigLoaded);
        AnalyticsEventTracker.Unsubscribe();
        UserData.ClearUser();
    }
}
