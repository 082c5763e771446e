// Stand-in for the OneSignal push service (not rebuilt): each tag is printed.
using UnityEngine;

public static class OneSignalController
{
    /// <summary>The push user id, one made per run.</summary>
    public static string UserId { get; } = System.Guid.NewGuid().ToString("N");

    public static void SendTag(string key, string value)
    {
        Debug.Log("[OneSignal] tag " + key + " = " + value);
    }
}
