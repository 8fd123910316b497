// Stand-in for the Unity engine (not the real one): the device (Application, SystemInfo), PlayerPrefs in
// a file, JsonUtility handed on to LitJson, Resources from what a host registered, scene loading, and
// WWW/WWWForm as a real HTTP POST.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using LitJson;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for the device, storage, JSON, asset and web services. Device values are plain
    /// writable fields. PlayerPrefs loads a JSON file of strings tagged s or i on first use and
    /// rewrites the file on every set. JsonUtility strips nulls and hands on to LitJson. Resources
    /// serves only what a host registered. WWW blocks on the first read of error or text until the
    /// POST ends.
    /// </summary>
    public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxPlayer, Android, IPhonePlayer }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Unknown }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // The host stands in for a phone.
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate;

        /// <summary>Prints the address instead of opening it.</summary>
        public static void OpenURL(string url) => Engine.Log("[open] " + url);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Built from the machine name, unlike Unity, which reports an identifier of the device
        /// itself.
        /// </summary>
        public static string deviceUniqueIdentifier = "device-" + Environment.MachineName;
    }

    /// <summary>Kept in a file (FilePath), written on each change.</summary>
    public static class PlayerPrefs
    {
        private static string filePath = "game.prefs";
        private static Dictionary<string, string> values;

        public static string FilePath
        {
            get => filePath;
            set { filePath = value; values = null; }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(filePath)
                        ? JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(filePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(filePath, JsonMapper.ToJson(values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static void SetInt(string key, int value) => Set(key, "i" + value);
        public static string GetString(string key) => Values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : string.Empty;
        public static int GetInt(string key) => Values.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : 0;
    }

    public static class JsonUtility
    {
        /// <summary>As Unity's, a null leaves the field at its default (LitJson alone refuses null for a number).</summary>
        public static T FromJson<T>(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            DropNulls(data);
            return JsonMapper.ToObject<T>(data.ToJson());
        }

        private static void DropNulls(JsonData data)
        {
            if (data == null) return;
            if (data.IsObject)
            {
                foreach (string key in data.Keys.ToList())
                {
                    if (data[key] == null) ((System.Collections.IDictionary)data).Remove(key);
                    else DropNulls(data[key]);
                }
            }
            else if (data.IsArray)
            {
                for (int i = 0; i < data.Count; i++) DropNulls(data[i]);
            }
        }

        public static string ToJson(object obj) => JsonMapper.ToJson(obj);
    }

    /// <summary>Serves what the host registered under each path: prefabs and placeholder art.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) Engine.MakeAsset(go);
            assets[path] = asset;
        }

        internal static void Clear() => assets.Clear();

        public static Object Load(string path) => assets.TryGetValue(path, out Object a) ? a : null;

        public static Object Load(string path, Type type)
        {
            Object a = Load(path);
            return a != null && type.IsInstanceOfType(a) ? a : null;
        }
    }

    /// <summary>The form fields of a POST.</summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    /// <summary>A real HTTP POST of the form; error is null on success and text is the body.</summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly System.Threading.Tasks.Task<HttpResponseMessage> request;
        private string body;
        private string failure;
        private bool finished;

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try { request = client.PostAsync(url, new FormUrlEncodedContent(form.fields)); }
            catch (Exception e) { failure = e.Message; finished = true; }
        }

        public string url { get; }
        public bool isDone => finished || request.IsCompleted;
        public string error { get { Wait(); return failure; } }
        public string text { get { Wait(); return body ?? string.Empty; } }

        internal void Wait()
        {
            if (finished) return;
            finished = true;
            try
            {
                HttpResponseMessage response = request.GetAwaiter().GetResult();
                body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e.GetBaseException().Message;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}
