/*
 * Checks three helpers: ObjectDictionary's keyed set, replace and remove, CollectionLogger's
 * per-item output and callbacks, and the recreation of CoroutineManager after it is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HelperTests : SceneTest
{
    [Fact]
    public void ObjectDictionarySetsReplacesAndRemovesByKey()
    {
        ObjectDictionary dictionary = new ObjectDictionary();
        // A missing key reads as null rather than throwing.
        Assert.Null(dictionary["a"]);

        dictionary["a"] = "1";
        dictionary["b"] = "2";
        dictionary["a"] = "3";
        Assert.Equal("3", dictionary["a"]);
        Assert.Equal(2, dictionary.values.Count);

        // Assigning null removes the entry, leaving only "b".
        dictionary["a"] = null;
        Assert.Null(dictionary["a"]);
        Assert.Equal("2", dictionary["b"]);
        Assert.Single(dictionary.values);

        ObjectDictionary assigned = new ObjectDictionary();
        assigned["b"] = "0";
        // KeyValuePairs is a non-public instance property; setting it twice shows that each
        // assignment replaces the whole content, so the earlier "b" and the first "a" are gone.
        PropertyInfo pairs = typeof(ObjectDictionary).GetProperty("KeyValuePairs", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        pairs.SetValue(assigned, new List<UnityKeyValuePair<string, string>> { new UnityKeyValuePair<string, string>("a", "1") });
        pairs.SetValue(assigned, new List<UnityKeyValuePair<string, string>> { new UnityKeyValuePair<string, string>("a", "2") });
        Assert.Equal("2", assigned["a"]);
        Assert.Null(assigned["b"]);
        Assert.Single(assigned.values);
    }

    [Fact]
    public void CollectionLoggerLogsEachItemAndNeedsTheExactCollectionType()
    {
        List<int> seen = new List<int>();

        CollectionLogger.LogListItems<int>(new List<int> { 4, 5 });
        CollectionLogger.LogDictionary<string, int>(new Dictionary<string, int> { { "k", 6 } });
        CollectionLogger.ForEachItem<int>(new List<int> { 7 }, seen.Add);

        // Each list item is printed on its own line, and a dictionary entry as its key and value
        // separated by a space.
        Assert.Equal(new[] { "4", "5", "k 6" }, Output.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        Assert.Equal(new[] { 7 }, seen);
        Assert.Throws<NullReferenceException>(() => CollectionLogger.LogListItems<int>(new[] { 1 }));
    }

    [Fact]
    public void CoroutineManagerIsMadeAgainAfterItIsDestroyed()
    {
        CoroutineManager first = CoroutineManager.Instance;
        Assert.Same(first, CoroutineManager.Instance);

        // The stub's Destroy acts at once, so the next Instance call must see the old manager as
        // gone and make a new one.
        UnityEngine.Object.Destroy(first.gameObject);
        CoroutineManager second = CoroutineManager.Instance;

        Assert.NotSame(first, second);
        // != goes through the engine Object operator, which treats a destroyed object as null,
        // unlike Assert.NotNull.
        Assert.True(second != null);
        Assert.NotNull(GameObject.Find("CoroutineManager"));
    }
}
