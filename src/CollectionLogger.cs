/*
 * Casts an untyped object to a generic List or Dictionary, then logs every element through Unity's
 * error log or passes each element to a callback.
 */
using UnityEngine;

public class CollectionLogger
{
	public static void LogListItems<T1> (object list)
	{
		var items = list as System.Collections.Generic.List<T1>;

		items.ForEach (delegate(T1 item) {
			UnityEngine.Debug.LogError (item);
		});
	}

	public static void ForEachItem<T1> (object list, System.Action<T1> callback)
	{
		var items = list as System.Collections.Generic.List<T1>;
		items.ForEach (item => callback (item));
	}

	public static void LogDictionary<T1, T2> (object dictionary)
	{
		var entries = dictionary as System.Collections.Generic.Dictionary<T1, T2> ;

		foreach (var entry in entries) {
			// Each entry becomes one line: the key, a space, then the value.
			UnityEngine.Debug.LogError (entry.Key + " " + entry.Value);
		}
	}
}
