/*
 * Keeps string key/value entries in a serializable list of ObjectKvp items and gives the
 * UnityDictionary base UnityKeyValuePair copies of them, converting in both directions. The getter
 * builds a new pair list on every read, the setter replaces the whole stored list, and
 * SetKeyValuePair edits the stored list in place.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectDictionary : UnityDictionary<string>
{
    public List<ObjectKvp> values = new List<ObjectKvp>();

    protected override List<UnityKeyValuePair<string, string>> KeyValuePairs
    {
        get
        {
            // A null list becomes empty, so reading then returns an empty pair list.
            if (values == null) values = new List<ObjectKvp>();
            var pairs = new List<UnityKeyValuePair<string, string>>();
            foreach (var item in values)
            {
                pairs.Add(ToKeyValuePair(item));
            }
            return pairs;
        }
        set
        {
            if (value == null)
            {
                values = new List<ObjectKvp>();
                return;
            }
            values = new List<ObjectKvp>();
            foreach (var item in value)
            {
                values.Add(ToObjectKvp(item));
            }
        }
    }

    public UnityKeyValuePair<string, string> ToKeyValuePair(ObjectKvp entry)
    {
        return new UnityKeyValuePair<string, string>(entry.Key, entry.Value);
    }

    public ObjectKvp ToObjectKvp(UnityKeyValuePair<string, string> pair)
    {
        return new ObjectKvp(pair.Key, pair.Value);
    }

    protected override void SetKeyValuePair(string key, string value)
    {
        // This is a linear search that takes the first entry whose key is equal.
        int i = values.FindIndex(entry => entry.Key == key);
        if (i != -1)
        {
            // A null value for an existing key removes that entry.
            if (value == null)
            {
                values.RemoveAt(i);
                return;
            }
            values[i] = new ObjectKvp(key, value);
            return;
        }
        // An unmatched key is appended at the end, so entries stay in insertion order.
        values.Add(new ObjectKvp(key, value));
    }
}
