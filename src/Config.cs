/// <summary>
/// The "game" object of the server's config; the fields keep the JSON's names.
/// </summary>
public class Config
{
    public bool isDemo;
    public string redirect;
}
