/*
 * Keeps two string settings in a Unity ScriptableObject that is loaded lazily from a Resources
 * asset, or created in memory when that asset is missing. Static getters and the reset read and
 * write through that one shared instance.
 */
using UnityEngine;

public class OneSignalSetting : ScriptableObject
{
	private const string APSettingsAssetName = "OneSignalSetting";
	private const string cbSettingsPath = "Resources";
	private const string cbSettingsAssetExtension = ".asset";

	private const string appId = "app";
	private const string appKey = "key";

	[SerializeField]
	public string AppId = "app";
	
	[SerializeField]
	public string KeyId = "key";
	
	private static OneSignalSetting instance;

	private static OneSignalSetting Instance
	{
		get
		{
			if (instance == null)
			{
				// If no asset of this name and type is found, the result is null, and a fresh
				// in-memory instance with the field defaults is created instead.
				instance = Resources.Load(APSettingsAssetName) as OneSignalSetting;
				if (instance == null)
				{
					instance = CreateInstance<OneSignalSetting>();
				}
			}
			return instance;
		}
	}

	public static string GetAppIdOrDefault()
	{
		if (Instance.AppId.Equals(appId))
		{
			return appId;
		}
		return Instance.AppId;
	}

	public static string GetKeyOrDefault()
	{
		if (Instance.KeyId.Equals(appKey))
		{
			return appKey;
		}
		return Instance.KeyId;
	}

	/// <summary>
	/// Restores the field defaults, calling each setter only when the value differs.
	/// </summary>
	public static void ResetInstanceDefaults()
	{
		if (!Instance.AppId.Equals(appId))
		{
			Instance.SetInstanceAppIdNotify(appId);
		}
		if (!Instance.KeyId.Equals(appKey))
		{
			Instance.SetInstanceKeyId(appKey);
		}
	}

	/// <summary>
	/// Writes to the shared Instance rather than to this object, so calling it on any instance
	/// changes the shared settings.
	/// </summary>
	public void SetInstanceAppIdNotify(string value)
	{
		if (!Instance.AppId.Equals(value))
		{
			Instance.AppId = value;
			MarkDirty();
		}
	}

	public void SetInstanceKeyId(string value)
	{
		if (!Instance.KeyId.Equals(value))
		{
			Instance.KeyId = value;
			MarkDirty();
		}
	}

	private static void MarkDirty()
	{
	}
}
