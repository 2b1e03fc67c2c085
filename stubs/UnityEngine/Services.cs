// Stand-in for the Unity engine's PlayerPrefs, scene manager and games service (not the engine
// itself). PlayerPrefs are saved to a JSON file: PLAYERPREFS, else playerprefs.json. Social signs in
// a local player and records what is reported.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";

        static Dictionary<string, object> Values => values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                .ToDictionary(p => p.Key, p => p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString())
            : new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        /// <summary>
        /// Each Set or DeleteKey rewrites the whole file at once, unlike Unity, which writes
        /// PlayerPrefs to disk only on Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }

    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: signed in the local player");
            // Sign-in always succeeds at once, with no network or account involved.
            callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        /// <summary>The last score or progress reported under each id.</summary>
        public static Dictionary<string, double> reported = new Dictionary<string, double>();

        public static void ReportScore(long score, string board, Action<bool> callback) => Report(board, score, callback);
        public static void ReportProgress(string achievement, double progress, Action<bool> callback) => Report(achievement, progress, callback);
        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard shown");
        public static void ShowAchievementsUI() => Debug.Log("Social: achievements shown");

        static void Report(string id, double value, Action<bool> callback)
        {
            reported[id] = value;
            Debug.Log("Social: reported " + value + " to " + id);
            // Every report calls back with true straight away; nothing is sent to a games service.
            callback?.Invoke(true);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>Scenes are built by builders that the host registers by name; a load happens at the end of the frame.</summary>
    public static class SceneManager
    {
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active, pending;
        static AsyncOperation loading;

        public static void Register(string name, Action builder) => builders[name] = builder;
        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string name)
        {
            if (builders.ContainsKey(name)) pending = name;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            if (!builders.ContainsKey(name)) { LoadScene(name); return null; }
            return loading = new AsyncOperation { scene = name };
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the named scene.</summary>
        public static void Load(string name)
        {
            GameLoop.Unload();
            active = name;
            GameLoop.Build(builders[name]);
        }

        internal static void EndOfFrame()
        {
            if (loading != null)
            {
                if (loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                else if (loading.allowSceneActivation) { pending = loading.scene; loading.progress = 1; loading = null; }
            }
            if (pending == null) return;
            string name = pending;
            pending = null;
            Load(name);
        }
    }
}
