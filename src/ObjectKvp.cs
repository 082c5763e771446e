/// <summary>
/// A string key paired with a string value, marked serializable.
/// </summary>
[System.Serializable]
public class ObjectKvp
{
    public string Key;
    public string Value;

    public ObjectKvp(string key, string value)
    {
        Key = key;
        Value = value;
    }
}
