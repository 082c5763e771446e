using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the engine's scene, PlayerPrefs, the event bus and the settings: each starts on a
/// clean device with the network up, reads what the game printed, and quits the scene at its end.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected const string CasinoUrl = "https://casino.example/autologin?player=1";
    protected const string CasinoJson = "{\"game\":{\"isDemo\":false,\"redirect\":\"" + CasinoUrl + "\"}}";
    protected const string DemoJson = "{\"game\":{\"isDemo\":true,\"redirect\":\"\"}}";

    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();
    private readonly List<GameView> tiles = new List<GameView>();

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    protected string Output => output.ToString();

    /// <summary>The host's lobby scene; its tiles leave the event bus when the test ends.</summary>
    protected void BuildLobby()
    {
        tiles.AddRange(Host.BuildLobbyScene());
    }

    protected static string Encrypt(string json) => TripleDesCipher.EncryptText(json, IdsSetting.Instance.KeyConfig);

    /// <summary>Answers one request on the settings' config address, as the config server does.</summary>
    protected static HttpListener ServeConfig(string json)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(new Uri(IdsSetting.Instance.GameConfig).GetLeftPart(UriPartial.Authority) + "/");
        listener.Start();
        listener.GetContextAsync().ContinueWith(request =>
        {
            using (HttpListenerResponse response = request.Result.Response)
            {
                response.OutputStream.Write(Encoding.UTF8.GetBytes(Encrypt(json)));
            }
        });
        return listener;
    }

    protected static void Tap(string name)
    {
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
    }

    public virtual void Dispose()
    {
        tiles.ForEach(tile => tile.DestroyGame());
        Application.Quit();
        PlayerPrefs.DeleteAll();
        ConfigStore.SetConfig(null);
        Screen.SetResolution(1080, 1920, true);
        GameCore.GameActive = GameCategory.Lobby;
        PaymentManager.Instance.PaysInTest = false;
        Console.SetOut(console);
    }
}
