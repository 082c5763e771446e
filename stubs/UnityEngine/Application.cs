// Stand-in for the Unity engine (Unity is not rebuilt): the player's loop, the device's state and the
// engine's services (PlayerPrefs, Resources, Debug). The example host and the tests drive its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>The device's state, read from this machine's network interfaces; a test or the host may turn it.</summary>
        public static NetworkReachability internetReachability { get; set; } =
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        /// <summary>
        /// A PersistentData folder beside the program; Unity gives a per-application user data
        /// folder instead.
        /// </summary>
        public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "PersistentData");

        /// <summary>One frame over the live, active behaviours: Start once before the first Update, then Update, then OnGUI.</summary>
        public static void RunFrame()
        {
            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b != null && !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (string message in new[] { "Update", "OnGUI" })
            {
                foreach (MonoBehaviour behaviour in behaviours.Where(b => b != null && b.gameObject.activeSelf))
                {
                    behaviour.Send(message);
                }
            }
        }

        /// <summary>Sends OnApplicationQuit, then destroys the scene's objects, as the player does on its way out.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                behaviour.Send("OnApplicationQuit");
            }
            foreach (GameObject obj in GameObject.live.ToList())
            {
                Object.Destroy(obj);
            }
        }

        private static List<MonoBehaviour> ActiveBehaviours() => GameObject.live.Where(obj => obj.activeSelf).SelectMany(obj => obj.Behaviours()).ToList();
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;

        public static int height { get; private set; } = 1920;

        /// <summary>
        /// The sizes change at once and fullscreen is ignored; in Unity the switch happens only
        /// when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void Log(object message, Object context)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Written exactly like Log, while Unity marks errors apart from plain messages.
        /// </summary>
        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Kept in a file under persistentDataPath, so the values last from one start to the next.</summary>
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static readonly Dictionary<string, string> prefs = File.Exists(file)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;

        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
            // The file is written on every set, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            Save();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Save();
        }

        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonConvert.SerializeObject(prefs));
        }
    }

    /// <summary>Reads the Resources folder beside the program: .asset files in Unity's YAML, .json text and .png sprites.</summary>
    public static class Resources
    {
        private static string PathOf(string path, string extension) => Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);

        public static Object Load(string path)
        {
            string file = PathOf(path, ".asset");
            if (!File.Exists(file))
            {
                return null;
            }
            Object asset = null;
            IList list = null;
            // Only fields indented two spaces and their dash list items are read, unlike Unity's
            // loader, which reads any serialized asset.
            foreach (string line in File.ReadAllLines(file).Where(l => l.StartsWith("  ")))
            {
                if (line.StartsWith("  - "))
                {
                    list?.Add(line.Substring(4).Trim());
                    continue;
                }
                int colon = line.IndexOf(':');
                string key = line.Substring(2, colon - 2);
                string value = line.Substring(colon + 1).Trim();
                if (key == "m_EditorClassIdentifier")
                {
                    // "Assembly-CSharp::IdsSetting" names the class and the assembly it is in.
                    string[] names = value.Split("::");
                    asset = ScriptableObject.CreateInstance(Type.GetType(names[1] + ", " + names[0], true));
                    continue;
                }
                FieldInfo field = asset?.GetType().GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field == null)
                {
                    continue;
                }
                if (typeof(IList).IsAssignableFrom(field.FieldType))
                {
                    list = (IList)Activator.CreateInstance(field.FieldType);
                    field.SetValue(asset, list);
                }
                else
                {
                    field.SetValue(asset, field.FieldType == typeof(bool) ? value == "1" : Convert.ChangeType(value, field.FieldType));
                }
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            bool sprite = typeof(T) == typeof(Sprite);
            string file = PathOf(path, sprite ? ".png" : ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            // A sprite holds no image data in this stub, while Unity loads the picture.
            Object asset = sprite ? new Sprite() : new TextAsset(File.ReadAllText(file));
            asset.name = Path.GetFileName(path);
            return (T)asset;
        }
    }
}
