// Stand-in pieces of the AppMetrica plug-in (an analytics service, not rebuilt) that AppMetricaBridge
// uses: AppMetrica.Instance is the one AppMetricaBridge, the plug-in's Android side.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class AppMetrica
{
    public static AppMetricaBridge Instance { get; } = new AppMetricaBridge();
}

public abstract class MetricaPluginBase
{
}

public class YandexAppMetricaConfig
{
    public string ApiKey;
    public Coordinates Location;
    public string AppVersion;
    public bool? TrackLocationEnabled;
    public int? SessionTimeout;
    public bool? ReportCrashesEnabled;
    public bool? LoggingEnabled;
    public bool? CollectInstalledApps;
    public YandexAppMetricaPreloadInfo PreloadInfo;
}

public class YandexAppMetricaPreloadInfo
{
    public string TrackingId;
    public Dictionary<string, string> AdditionalInfo;
}

/// <summary>A location: latitude and longitude.</summary>
public class Coordinates
{
    public double Latitude;
    public double Longitude;
}

public static class JavaObjectConverter
{
    public static AndroidJavaObject FromLocation(Coordinates location)
    {
        AndroidJavaObject javaLocation = new AndroidJavaObject("android.location.Location", string.Empty);
        javaLocation.Call("setLatitude", location.Latitude);
        javaLocation.Call("setLongitude", location.Longitude);
        return javaLocation;
    }
}

namespace YMMJSONUtils
{
    public static class JSONEncoder
    {
        public static string Encode(object value) => JsonConvert.SerializeObject(value);
    }
}
