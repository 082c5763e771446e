/*
 * Reads a referrer string from an Android Java receiver class and stores it in PlayerPrefs, where
 * ReferValue reads it back.
 */
using UnityEngine;

public class PrefsStore {
	private static UnityEngine.AndroidJavaObject referrerReceiver = null; 

	public static void InitReferrerUtils ()
	{
		UnityEngine.Debug.LogError ("[ReferrerUtils] Initialization");
		if (referrerReceiver == null) {
			referrerReceiver = new UnityEngine.AndroidJavaObject ("com.refermanager.InstallReferrerReceiver");
		}
		string returnStr = referrerReceiver.CallStatic<string> ("GetRefer");
		// The sentinel "empty" leaves any previously stored value untouched.
		if (returnStr != "empty") {
			PlayerPrefs.SetString (ReferKey, returnStr);
		}
	}

	public static string ReferValue {
		get {
			return PlayerPrefs.GetString (ReferKey, "empty");
		}
	}

	private const string ReferKey = "FIELD_REFER";
}
