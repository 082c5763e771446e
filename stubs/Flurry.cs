// Stand-in for the Flurry analytics service (not rebuilt): each event is printed.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        /// <summary>The one T, on a GameObject of its own.</summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public class Flurry : MonoSingleton<Flurry>
    {
        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Debug.Log("[Flurry] " + eventName + " " + string.Join(", ", parameters));
        }
    }
}
