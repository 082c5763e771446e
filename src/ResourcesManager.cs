/*
 * Loads sprites by name from Icons under Resources; a missing sprite gives null.
 */
using UnityEngine;

public static class ResourcesManager
{
    public static Sprite GetIcon(string name)
    {
        return Resources.Load<Sprite>("Icons/" + name);
    }
}
