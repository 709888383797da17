// Unity stand-in: Resources read from the Resources folder beside the program, and PlayerPrefs kept in one file there.
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>The first file PATH.* that gives that type: an image a Sprite, a .prefab a GameObject, any other a TextAsset; else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            foreach (var file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                var ext = Path.GetExtension(file);
                var asset = ext == ".prefab" ? Prefab(file) : ext == ".png" || ext == ".jpg" ? new Sprite() : (Object)new TextAsset { text = File.ReadAllText(file) };
                asset.name = Path.GetFileNameWithoutExtension(file);
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        // A prefab here is a text file naming one component type a line; its object is not in the scene.
        static GameObject Prefab(string file)
        {
            var prefab = new GameObject(Path.GetFileNameWithoutExtension(file));
            GameObject.scene.Remove(prefab);
            foreach (var type in File.ReadAllLines(file).Where(l => l.Trim() != ""))
                prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type.Trim())).First(t => t != null));
            return prefab;
        }
    }

    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static readonly Dictionary<string, string> values = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key) { return HasKey(key) ? int.Parse(values[key]) : 0; }

        public static string GetString(string key) { return HasKey(key) ? values[key] : ""; }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(values)); }
    }
}
