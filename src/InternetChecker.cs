using UnityEngine;

public static class InternetChecker
{
    public static bool IsInternet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static bool KICNOPCGDBA()
    {
        return IsInternet();
    }

    public static bool FGAFJKCCLJO()
    {
        return IsInternet();
    }
}
