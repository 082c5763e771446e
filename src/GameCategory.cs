/// <summary>
/// Values for GameCore.GameActive: Lobby, Slots or NoInternet.
/// </summary>
public enum GameCategory
{
    Lobby,
    Slots,
    NoInternet
}
