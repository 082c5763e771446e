/*
 * Holds one player's coin balance, login counters, install date, register URL and list of opened
 * game ids, and serves as the wallet through GetBalance and AddBalance. The constructor subscribes
 * to the event bus for add-coins and open-game events, and ClearUser removes both subscriptions.
 * Every balance change goes through the Coins setter, which broadcasts the new total.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserInfo : IWallet
{
    private int _coins;
    private int _countLoginDemo;

    private int _countLoginCasino;

    private int _countLoginThisDay;
    private int _currentDayOfYear;
    private string _installDate = string.Empty;

    private List<int> _openGamesIds = new List<int>();
    private string _registerURL = string.Empty;

    public UserInfo()
    {
        Debug.LogError("create user");
        EventBus.AddListener(EventBus.OpenGameEvent, OpenGames);
        EventBus.AddListener(EventBus.AddCoinsEvent, AddCoins);
    }

    public string InstallDate
    {
        get => _installDate;
        set => _installDate = value;
    }

    public int Coins
    {
        get => _coins;
        // Dispatches CoinsChangedEvent with the new total on every assignment, even when the value
        // is unchanged. AddBalance and AddCoins both route through here.
        set
        {
            _coins = value;
            EventBus.Dispatch(EventBus.CoinsChangedEvent, _coins);
        }
    }

    public List<int> OpenGamesIds
    {
        get => _openGamesIds;
        set => _openGamesIds = value;
    }

    public int CountLoginDemo
    {
        get => _countLoginDemo;
        set => _countLoginDemo = value;
    }

    public int CountLoginCasino
    {
        get => _countLoginCasino;
        set => _countLoginCasino = value;
    }

    public int CountLoginThisDay
    {
        get => _countLoginThisDay;
        set => _countLoginThisDay = value;
    }

    public int CurrentDayOfYear
    {
        get => _currentDayOfYear;
        set => _currentDayOfYear = value;
    }

    public string RegisterURL
    {
        get => _registerURL;
        set => _registerURL = value;
    }

    /// <summary>
    /// Removes only the two listeners added in the constructor; coins, counters and ids are left as
    /// they are.
    /// </summary>
    public void ClearUser()
    {
        EventBus.RemoveListener(EventBus.AddCoinsEvent, AddCoins);
        EventBus.RemoveListener(EventBus.OpenGameEvent, OpenGames);
    }

    public int GetBalance()
    {
        return Coins;
    }

    public void AddBalance(int count)
    {
        Coins += count;
    }

    private void AddCoins(object data)
    {
        // Null data, or data that is not a PayItem, logs an error and leaves the balance
        // unchanged.
        PayItem payItem = data as PayItem;
        if (payItem == null)
        {
            Debug.LogError("[UserInfo] payitem not found");
            return;
        }

        Coins += payItem.Value;
    }

    private void OpenGames(object info)
    {
        // The unboxing cast throws if info is not a boxed int.
        int id = (int)info;
        // The Contains check keeps ids unique: opening game 3 twice stores 3 only once.
        if (!OpenGamesIds.Contains(id))
        {
            OpenGamesIds.Add(id);
        }
    }
}
