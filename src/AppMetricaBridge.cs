/*
 * Forwards analytics calls from Unity to the Android metrics SDK through JNI, calling static
 * methods on one cached Java class reference. A caller must first run InitializeMetrica, which
 * builds a full config, or ActivateWithAPIKey, which activates with only a key; both set that
 * reference and hand the current Unity activity to the SDK. Every later member checks the
 * reference and passes its arguments to the Java static method of the matching name. Location
 * values and event payloads are converted to Java objects or JSON strings on the way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppMetricaBridge : MetricaPluginBase
{
    /// <summary>
    /// Stays null until InitializeMetrica or ActivateWithAPIKey runs. Until then every other
    /// member does nothing, and the getters return false, 0 or null.
    /// </summary>
    private AndroidJavaClass ymmAppMetricaClass;

    /// <summary>
    /// Each builder setter returns the builder, but the result is discarded because the calls
    /// change the same builder object. Only options the caller set are applied, so unset ones keep
    /// the SDK defaults.
    /// </summary>
    public void InitializeMetrica(YandexAppMetricaConfig config)
    {
        ymmAppMetricaClass = new AndroidJavaClass("com.yandex.metrica.YandexMetrica");
        using(var ymmConfigClass = new AndroidJavaClass("com.yandex.metrica.YandexMetricaConfig"))
        {
            var ymmConfigBuilder = ymmConfigClass.CallStatic<AndroidJavaObject>("newConfigBuilder", config.ApiKey);
            if(config.Location != null)
            {
                ymmConfigBuilder.Call<AndroidJavaObject>("setLocation", JavaObjectConverter.FromLocation(config.Location));
            }
            if(config.AppVersion != null)
            {
                ymmConfigBuilder.Call<AndroidJavaObject>("setAppVersion", config.AppVersion);
            }
            if(config.TrackLocationEnabled.HasValue)
            {
                ymmConfigBuilder.Call<AndroidJavaObject>("setTrackLocationEnabled", config.TrackLocationEnabled.Value);
            }
            if(config.SessionTimeout.HasValue)
            {
                ymmConfigBuilder.Call<AndroidJavaObject>("setSessionTimeout", config.SessionTimeout.Value);
            }
            if(config.ReportCrashesEnabled.HasValue)
            {
                ymmConfigBuilder.Call<AndroidJavaObject>("setReportCrashesEnabled", config.ReportCrashesEnabled.Value);
            }
            // A null or false LoggingEnabled makes no call at all, because the builder call takes
            // no argument and can only switch logging on.
            if(config.LoggingEnabled ?? false)
            {
                ymmConfigBuilder.Call<AndroidJavaObject>("setLogEnabled");
            }
            if(config.CollectInstalledApps.HasValue)
            {
                ymmConfigBuilder.Call<AndroidJavaObject>("setCollectInstalledApps", config.CollectInstalledApps.Value);
            }
            if(config.PreloadInfo != null)
            {
                using(var ymmPreloadInfoClass = new AndroidJavaClass("com.yandex.metrica.PreloadInfo"))
                {
                    var ymmPreloadInfoBuilder = ymmPreloadInfoClass.CallStatic<AndroidJavaObject>("newBuilder", config.PreloadInfo.TrackingId);
                    // Each extra pair is added with its own builder call before the preload info
                    // is built and attached below.
                    foreach(KeyValuePair<string, string> preloadInfoExtra in config.PreloadInfo.AdditionalInfo)
                    {
                        ymmPreloadInfoBuilder.Call<AndroidJavaObject>("setAdditionalParams", preloadInfoExtra.Key, preloadInfoExtra.Value);
                    }
                    ymmConfigBuilder.Call<AndroidJavaObject>("setPreloadInfo", ymmPreloadInfoBuilder.Call<AndroidJavaObject>("build"));
                }
            }
            // Native crash reporting is switched off on every config, and YandexAppMetricaConfig
            // has no option that changes this.
            ymmConfigBuilder.Call<AndroidJavaObject>("setReportNativeCrashesEnabled", false);
            using(var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                // The config is built only here, after all options are applied, and activation
                // uses the activity that Unity currently exposes.
                ymmAppMetricaClass.CallStatic("activate", activity, ymmConfigBuilder.Call<AndroidJavaObject>("build"));
            }
        }
    }

    /// <summary>
    /// Activates with the API key alone and skips every config option that InitializeMetrica can
    /// apply.
    /// </summary>
    public void ActivateWithAPIKey(string apiKey)
    {
        ymmAppMetricaClass = new AndroidJavaClass("com.yandex.metrica.YandexMetrica");
        using(var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            ymmAppMetricaClass.CallStatic("activate", activity, apiKey);
        }
    }

    public void SetSessionTimeout(uint sessionTimeout)
    {
        if(ymmAppMetricaClass != null)
        {
            // In C#'s default unchecked context, a timeout above int.MaxValue wraps to a negative
            // int in this cast.
            ymmAppMetricaClass.CallStatic("setSessionTimeout", (int)sessionTimeout);
        }
    }

    /// <summary>
    /// Both accessors read and write the SDK's runtime setting directly, so the value can differ
    /// from what the config passed at initialization.
    /// </summary>
    public bool CollectInstalledApps
    {
        get
        {
            if(ymmAppMetricaClass != null)
            {
                return ymmAppMetricaClass.CallStatic<bool>("getCollectInstalledApps");
            }
            return false;
        }
        set
        {
            if(ymmAppMetricaClass != null)
            {
                ymmAppMetricaClass.CallStatic("setCollectInstalledApps", value);
            }
        }
    }

    public void EnableLogging()
    {
        if(ymmAppMetricaClass != null)
        {
            ymmAppMetricaClass.CallStatic("setLoggingEnabled");
        }
    }

    public int LibraryApiLevel
    {
        get
        {
            if(ymmAppMetricaClass != null)
            {
                return ymmAppMetricaClass.CallStatic<int>("getLibraryApiLevel");
            }
            return 0;
        }
    }

    public string LibraryVersion
    {
        get
        {
            if(ymmAppMetricaClass != null)
            {
                return ymmAppMetricaClass.CallStatic<string>("getLibraryVersion");
            }
            return null;
        }
    }

    public void SetLocation(Coordinates location)
    {
        if(ymmAppMetricaClass != null)
        {
            // Uses the same Coordinates conversion as the config path in InitializeMetrica.
            ymmAppMetricaClass.CallStatic("setLocation", JavaObjectConverter.FromLocation(location));
        }
    }

    public void SetTrackLocationEnabled(bool enabled)
    {
        if(ymmAppMetricaClass != null)
        {
            ymmAppMetricaClass.CallStatic("setTrackLocationEnabled", enabled);
        }
    }

    public void SetReportCrashesEnabled(bool reportCrashesEnabled)
    {
        if(ymmAppMetricaClass != null)
        {
            ymmAppMetricaClass.CallStatic("setReportCrashesEnabled", reportCrashesEnabled);
        }
    }

    public void SetCustomAppVersion(string customAppVersion)
    {
        if(ymmAppMetricaClass != null)
        {
            ymmAppMetricaClass.CallStatic("setCustomAppVersion", customAppVersion);
        }
    }

    public void ReportEvent(string eventName)
    {
        if(ymmAppMetricaClass != null)
        {
            ymmAppMetricaClass.CallStatic("reportEvent", eventName);
        }
    }

    /// <summary>
    /// The Hashtable is serialized to a JSON string, so the Java side receives text, not a map, and
    /// its values must be types the encoder can write.
    /// </summary>
    public void ReportEvent(string eventName, Hashtable eventValue)
    {
        if(ymmAppMetricaClass != null)
        {
            ymmAppMetricaClass.CallStatic("reportEvent", eventName, YMMJSONUtils.JSONEncoder.Encode(eventValue));
        }
    }

    public void ReportThrowable(string errorName, string stackTrace)
    {
        if(ymmAppMetricaClass != null)
        {
            // The Java Throwable carries the C# stack trace as its message, with a leading
            // newline, and errorName is passed as a separate argument to reportError.
            var throwableObject = new AndroidJavaObject("java.lang.Throwable", "\n" + stackTrace);
            ymmAppMetricaClass.CallStatic("reportError", errorName, throwableObject);
        }
    }

    /// <summary>
    /// Reads the current Unity activity at call time and reports it as resumed to the SDK, which
    /// pairs with PauseActivity below.
    /// </summary>
    public void ResumeActivity()
    {
        if(ymmAppMetricaClass != null)
        {
            using(var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                ymmAppMetricaClass.CallStatic("onResumeActivity", activity);
            }
        }
    }

    /// <summary>
    /// Reports the current Unity activity as paused and mirrors ResumeActivity, so calls to the two
    /// should alternate with the app's focus changes.
    /// </summary>
    public void PauseActivity()
    {
        if(ymmAppMetricaClass != null)
        {
            using(var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                ymmAppMetricaClass.CallStatic("onPauseActivity", activity);
            }
        }
    }

    /// <summary>
    /// Key and value are passed as strings with no checks for null or duplicate keys, so the SDK's
    /// own handling applies to them.
    /// </summary>
    public void SetEnvironmentValue(string key, string value)
    {
        if(ymmAppMetricaClass != null)
        {
            ymmAppMetricaClass.CallStatic("setEnvironmentValue", key, value);
        }
    }
}
