// Stand-in for the Unity engine: PlayerPrefs kept in a JSON file (RACE_PREFS_FILE), written on each set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedPath;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("RACE_PREFS_FILE");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".racegame", "playerprefs.json");
                return path;
            }
        }

        static Store Load()
        {
            string path = FilePath;
            // The file is cached per path. Changing RACE_PREFS_FILE between calls switches to that
            // file's contents, but edits made to the current file by other processes are not read
            // back.
            if (store == null || path != loadedPath)
            {
                store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                loadedPath = path;
            }
            return store;
        }

        static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            Store s = Load();
            s.Ints.Remove(key);
            s.Floats.Remove(key);
            s.Strings.Remove(key);
            values[key] = value;
            string dir = Path.GetDirectoryName(Path.GetFullPath(loadedPath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(loadedPath, JsonSerializer.Serialize(s));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Load().Ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Load().Floats.TryGetValue(key, out float v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Load().Strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(Load().Ints, key, value); }
        public static void SetFloat(string key, float value) { Set(Load().Floats, key, value); }
        public static void SetString(string key, string value) { Set(Load().Strings, key, value); }

        public static bool HasKey(string key)
        {
            Store s = Load();
            return s.Ints.ContainsKey(key) || s.Floats.ContainsKey(key) || s.Strings.ContainsKey(key);
        }
    }
}
