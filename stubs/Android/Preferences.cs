// Stand-in for Android's SharedPreferences (Android.Content.ISharedPreferences and
// AndroidX.Preference.PreferenceManager): the values persist as JSON in a file of the app's data
// folder (Context.DataDir), written on Apply/Commit. A typed get of a key holding another type
// throws, as on Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        bool Contains(string key);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        void Apply();
        bool Commit();
    }

    internal class FileSharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        private static readonly Dictionary<string, FileSharedPreferences> opened = new Dictionary<string, FileSharedPreferences>();
        private readonly string path;
        private readonly Dictionary<string, JsonElement> values;

        private FileSharedPreferences(string path)
        {
            this.path = path;
            values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                : new Dictionary<string, JsonElement>();
        }

        internal static FileSharedPreferences Open(string name)
        {
            string path = Path.Combine(Context.DataDir, name + ".json");
            lock (opened)
            {
                if (!opened.TryGetValue(path, out var prefs))
                    opened[path] = prefs = new FileSharedPreferences(path);
                return prefs;
            }
        }

        private T Get<T>(string key, T defValue, JsonValueKind kind, Func<JsonElement, T> read)
        {
            lock (values)
            {
                if (!values.TryGetValue(key, out JsonElement value))
                    return defValue;
                bool isBool = value.ValueKind == JsonValueKind.True || value.ValueKind == JsonValueKind.False;
                if (kind == JsonValueKind.True ? !isBool : value.ValueKind != kind)
                    throw new InvalidCastException("The preference " + key + " holds another type");
                return read(value);
            }
        }

        private ISharedPreferencesEditor Put<T>(string key, T value)
        {
            lock (values)
                values[key] = JsonSerializer.SerializeToElement(value);
            return this;
        }

        /// <summary>
        /// The editor is the preferences object itself, so every Put, Remove or Clear shows in
        /// reads at once. On Android, an editor holds its changes until Apply or Commit.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;
        public string GetString(string key, string defValue) => Get(key, defValue, JsonValueKind.String, v => v.GetString());
        public int GetInt(string key, int defValue) => Get(key, defValue, JsonValueKind.Number, v => v.GetInt32());
        public long GetLong(string key, long defValue) => Get(key, defValue, JsonValueKind.Number, v => v.GetInt64());
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue, JsonValueKind.True, v => v.GetBoolean());
        public float GetFloat(string key, float defValue) => Get(key, defValue, JsonValueKind.Number, v => v.GetSingle());
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        /// <summary>
        /// A null value is kept as a JSON null, and a later GetString of that key throws. On
        /// Android, putString with null removes the key.
        /// </summary>
        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
        public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
        public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
        public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
        public ISharedPreferencesEditor Remove(string key) { lock (values) values.Remove(key); return this; }
        /// <summary>
        /// Clear empties the values when it is called, so Puts made earlier in the same chain are
        /// lost. On Android, Clear runs first at commit, whatever its place in the chain.
        /// </summary>
        public ISharedPreferencesEditor Clear() { lock (values) values.Clear(); return this; }
        /// <summary>
        /// The file is written before Apply returns, while Android's Apply writes to disk in the
        /// background.
        /// </summary>
        public void Apply() => Commit();

        public bool Commit()
        {
            lock (values)
                File.WriteAllText(path, JsonSerializer.Serialize(values));
            return true;
        }
    }
}

namespace AndroidX.Preference
{
    public static class PreferenceManager
    {
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context) =>
            Android.Content.FileSharedPreferences.Open("com.telrirex.Packages_Tracker_preferences");
    }
}
