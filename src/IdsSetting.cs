/*
 * Holds a set of identifier strings, flags and a URL list as a Unity ScriptableObject asset,
 * reached through a lazily created shared instance. String getters return trimmed values, so
 * whitespace around entries never reaches callers, while the list and flags come back as stored.
 */
using System.Collections.Generic;
using UnityEngine;
public class IdsSetting : ScriptableObject
{
	private const string APSettingsAssetName = "IdsSetting";
	private const string cbSettingsPath = "Resources";
	private const string cbSettingsAssetExtension = ".asset";
	/// <summary>
	/// Cached by Instance; null until first access.
	/// </summary>
	private static IdsSetting instance;
	[SerializeField]
	private bool isValidationURL;
	[SerializeField]
	private bool isIcoCreate;
	[SerializeField]
	private string _FlurryId = string.Empty;
	[SerializeField]
	private string _OneSignalKey = string.Empty;
	[SerializeField]
	private string _OneSignalProject = string.Empty;
	[SerializeField]
	private string _YandexMetrics = string.Empty;
	[SerializeField]
	private string _GameConfig = string.Empty;
	[SerializeField]
	private string _keyConfig = string.Empty;
	[SerializeField]
	private List<string> disableURLs = new List<string>();
	[SerializeField]
	private string _iconName = string.Empty;
	public string YandexMetrics
	{
		get
		{
			return _YandexMetrics.Trim();
		}
	}
	public string Flurry
	{
		get
		{
			return _FlurryId.Trim();
		}
	}
	public List<string> DisableURLs
	{
		get
		{
			return disableURLs;
		}
	}
	public string GameConfig
	{
		get
		{
			return _GameConfig.Trim();
		}
	}
	public string KeyConfig
	{
		get
		{
			return _keyConfig.Trim();
		}
	}
	public static IdsSetting Instance
	{
		get
		{
			if (instance == null)
			{
				// Looks for an asset named IdsSetting in any Resources folder; the as cast yields
				// null if it is missing or of another type.
				instance = (Resources.Load(APSettingsAssetName) as IdsSetting);
				if (instance == null)
				{
					// Fallback object with empty strings and false flags, so getters return empty
					// values instead of failing.
					instance = ScriptableObject.CreateInstance<IdsSetting>();
				}
			}
			return instance;
		}
	}
	public string IconName
	{
		get
		{
			return _iconName.Trim();
		}
	}
	public string OneSignalKey
	{
		get
		{
			return _OneSignalKey.Trim();
		}
	}
	public bool IsIcoCreate
	{
		get
		{
			return isIcoCreate;
		}
	}
	public bool IsValidationURL
	{
		get
		{
			return isValidationURL;
		}
	}
	public string OneSignalProject
	{
		get
		{
			return _OneSignalProject.Trim();
		}
	}
}
