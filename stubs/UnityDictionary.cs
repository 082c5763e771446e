// Stand-in for the serializable-dictionary helper that ObjectDictionary extends (outside code).
using System.Collections.Generic;

public abstract class UnityDictionary<TValue>
{
    protected abstract List<UnityKeyValuePair<string, TValue>> KeyValuePairs { get; set; }

    protected abstract void SetKeyValuePair(string key, TValue value);

    /// <summary>Gets the first pair's value for the key (default when absent); sets through SetKeyValuePair.</summary>
    public TValue this[string key]
    {
        get
        {
            UnityKeyValuePair<string, TValue> pair = KeyValuePairs.Find(p => p.Key == key);
            return pair == null ? default(TValue) : pair.Value;
        }
        set
        {
            SetKeyValuePair(key, value);
        }
    }
}

public class UnityKeyValuePair<TKey, TValue>
{
    public UnityKeyValuePair(TKey key, TValue value)
    {
        Key = key;
        Value = value;
    }

    public TKey Key { get; }

    public TValue Value { get; }
}
