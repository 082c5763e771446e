/*
 * Keeps an app id in a ScriptableObject that is loaded once from Resources and cached in a static
 * field; both accessors read and write that shared instance.
 */
using UnityEngine;

public class FlurrySetting : ScriptableObject
{
    const string APSettingsAssetName = "FlurrySetting";
    const string cbSettingsPath = "Resources";
    const string cbSettingsAssetExtension = ".asset";

    [SerializeField]
    public string AppId = "app";


    static FlurrySetting instance;

    static FlurrySetting Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load(APSettingsAssetName) as FlurrySetting;
                if (instance == null)
                {
                    // With no asset found, an in-memory default holding "app" is used instead.
                    instance = ScriptableObject.CreateInstance<FlurrySetting>();
                }
            }

            return instance;
        }
    }

    public static string GetInstanceAppId()
    {
        if (Instance.AppId.Equals("app"))
        {
            return "app";
        }
        return Instance.AppId;
    }

    /// <summary>
    /// Writes to the cached shared instance, not to the object it is called on.
    /// </summary>
    public void SetInstanceAppId(string value)
    {
        if (!Instance.AppId.Equals(value))
        {
            Instance.AppId = value;
        }
    }
}
