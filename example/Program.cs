// The host's part of the game, what Unity's player and the scene file do: it builds the lobby scene,
// runs frames and turns typed lines into the player's input: "tap <object name>", "rotate", "quit"
// (end of input quits too). With a URL and the expected text as arguments it runs the reachability
// example scene instead.
using System;
using System.Linq;
using System.Reflection;
using Assets.InternetReachabilityVerifier;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            RunReachabilityScene(args[0], args.Length > 1 ? args[1] : string.Empty);
            return;
        }
        GameView[] tiles = BuildLobbyScene();
        Application.RunFrame();
        ShowLobby(tiles);
        for (string line = string.Empty; line != null && line != "quit";)
        {
            line = Console.ReadLine();
            Play(line);
            Application.RunFrame();
            ShowLobby(tiles);
        }
        Application.Quit();
    }

    public static GameView[] BuildLobbyScene()
    {
        GameCore core = new GameObject("GameCore").AddComponent<GameCore>();
        CoinsView coins = new GameObject("Coins").AddComponent<CoinsView>();
        Serialize(coins, "tf_coins", new GameObject("CoinsText").AddComponent<Text>());
        Serialize(coins, "btn_buy", new GameObject("BuyButton").AddComponent<Button>());
        GameView[] tiles = new GameView[3];
        for (int i = 0; i < tiles.Length; i++)
        {
            string name = "Game" + (i + 1);
            tiles[i] = new GameObject(name).AddComponent<GameView>();
            Serialize(tiles[i], "_buttonGame", new GameObject(name + "Button").AddComponent<Button>());
            Serialize(tiles[i], "_icoGame", new GameObject(name + "Icon").AddComponent<Image>());
            Serialize(tiles[i], "_costField", new GameObject(name + "Cost").AddComponent<Text>());
            GameObject locker = new GameObject(name + "Lock");
            locker.AddComponent<RectTransform>();
            Serialize(tiles[i], "_lockerInfo", locker);
        }
        Serialize(core, "_coinsView", coins);
        Serialize(core, "_gameViews", tiles);
        return tiles;
    }

    /// <summary>Sets a [SerializeField] field, as loading the scene file does.</summary>
    private static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static void Play(string line)
    {
        string[] words = (line ?? string.Empty).Split(' ', 2);
        if (words[0] == "rotate")
        {
            Screen.SetResolution(Screen.height, Screen.width, true);
        }
        else if (words[0] == "tap" && words.Length > 1)
        {
            Button button = GameObject.Find(words[1])?.GetComponent<Button>();
            if (button == null)
            {
                Console.WriteLine("[Host] no button named " + words[1]);
                return;
            }
            button.onClick.Invoke();
        }
    }

    /// <summary>Draws the lobby: the coins and each tile with its cost and lock.</summary>
    private static void ShowLobby(GameView[] tiles)
    {
        string coins = GameObject.Find("CoinsText").GetComponent<Text>().text;
        Console.WriteLine("[Lobby] coins " + coins + " | " + string.Join(" | ", tiles.Select(tile =>
            tile.gameObject.name + " cost " + tile.CostField.text + (GameObject.Find(tile.gameObject.name + "Lock") != null ? " locked" : " open"))));
    }

    public static void RunReachabilityScene(string url, string expectedData)
    {
        GameObject scene = new GameObject("CustomIRVExample");
        scene.AddComponent<CustomIRVExample>();
        InternetReachabilityVerifier verifier = scene.GetComponent<InternetReachabilityVerifier>();
        verifier.customMethodURL = url;
        verifier.customMethodExpectedData = expectedData;
        Application.RunFrame();
        Application.Quit();
    }
}
