/// <summary>
/// A game of the lobby, as Games.json lists it.
/// </summary>
public class GameItem
{
    public int Id { get; set; }
    public string NameIco { get; set; }
    public int Cost { get; set; }
    public bool Locked { get; set; }
    public string UrlGame { get; set; }
}
