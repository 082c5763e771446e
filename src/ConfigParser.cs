using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ConfigParser : Hashtable
{
    public bool IsEmpty => Count == 0;

    /// <summary>
    /// Gives the top-level fields of a JSON object, each value as its JSON text. Text that is no JSON
    /// object gives an empty table. The three other arguments are not read.
    /// </summary>
    public static ConfigParser Parse(string json, int mode, bool flagA, bool flagB)
    {
        ConfigParser table = new ConfigParser();
        JObject root;
        try
        {
            root = JObject.Parse(json);
        }
        catch (JsonReaderException)
        {
            return table;
        }
        foreach (JProperty property in root.Properties())
        {
            table[property.Name] = property.Value.ToString(Formatting.None);
        }
        return table;
    }
}
