/*
 * Reports whether the device has any network path, not whether the internet actually answers.
 */
using UnityEngine;

public static class InternetChecker
{
    public static bool IsInternet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
