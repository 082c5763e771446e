/*
 * Wraps calls into an Android Java plugin object that is created lazily, together with the current
 * Unity activity, and shared through static fields; each public call initializes them first if
 * that has not happened yet.
 */
using UnityEngine;

public class NativePluginBridge{
  private static AndroidJavaObject pluginObject;
  private static AndroidJavaObject activity = null;

  private static bool initialized;

  public static bool HasInfoPlugin() {
    if (!initialized) {
      InitializeSystemProperty();
    }
    // The plugin returns 1 or 0; any other value is logged and treated as false.
    int returnValue = pluginObject.Call<int>("GetInfo", activity);
    if (returnValue == 1) {
      return true;
    } else if (returnValue == 0) {
      return false;
    } else {
      Debug.LogError("[jar] not found com.info.plugin.Info");
      return false;
    }
  }

  public static void SetShortcutIcon(string value) {
    if (!initialized) {
      InitializeSystemProperty();
    }
    // Passes the activity, the given value and the icon name from IdsSetting.
    pluginObject.Call("ShortcutIcon", activity, value, IdsSetting.Instance.IconName);
  }

  public static string GetMacAddress() {
    if (!initialized) {
      InitializeSystemProperty();
    }
    return pluginObject.Call<string>("GetMacAddress");
  }

  public static void InitializeSystemProperty() {
    UnityEngine.Debug.LogError ("[SystemProperty] Initialization");
		activity = new UnityEngine.AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<UnityEngine.AndroidJavaObject> ("currentActivity");
		pluginObject = new UnityEngine.AndroidJavaObject ("com.timecheck.Info");
		initialized = true;
  }
}
