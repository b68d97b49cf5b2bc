using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// The app's settings: a JSON object (key → value) in settings.json in the app's data folder,
    /// read on each Get so values written by others are seen.
    /// </summary>
    public static class SettingsStore
    {
        private static readonly object fileLock = new object();

        public static string FilePath
        {
            get
            {
                return Path.Combine(AppStorage.DataFolder, "settings.json");
            }
        }

        public static T Get<T>(string _key, T _default = default)
        {
            lock (fileLock)
            {
                var token = Load()[_key];
                return token == null || token.Type == JTokenType.Null ? _default : token.ToObject<T>();
            }
        }

        public static void Set<T>(string _key, T _value)
        {
            lock (fileLock)
            {
                var settings = Load();
                settings[_key] = _value == null ? JValue.CreateNull() : JToken.FromObject(_value);
                File.WriteAllText(FilePath, settings.ToString(Formatting.Indented));
            }
        }

        private static JObject Load()
        {
            return File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
        }
    }
}
