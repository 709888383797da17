// Unity stand-in: the player loop that the host drives, and the static services that the scripts call.
namespace UnityEngine
{
    /// <summary>The part of the Unity player that runs frames; the host builds scenes and drives it.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static string level;

        /// <summary>The player starting: an empty world, the volume at 1, then the scene loaded.</summary>
        public static void Start(string scene)
        {
            GameObject.scene.Clear();
            quit = false;
            level = null;
            AudioListener.volume = 1;
            Load(scene);
        }

        /// <summary>One frame of that many seconds with those keys held: new Starts, Updates and coroutines, then a level load.</summary>
        public static void Frame(float seconds, params KeyCode[] keys)
        {
            Time.deltaTime = seconds;
            Input.held = keys;
            StartAll();
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(Runs))
            {
                Object.Call(b, "Update");
                foreach (var c in b.coroutines.ToArray())
                    if (!(c.Current is WWW www && !www.isDone) && !c.MoveNext()) b.coroutines.Remove(c);
            }
            Input.held = new KeyCode[0];
            if (level == null) return;
            var name = level;
            level = null;
            GameObject.scene.RemoveAll(g => !g.kept);
            Load(name);
        }

        // Builds the scene and starts it, so that no click or Update reaches a behaviour before its Start.
        static void Load(string scene)
        {
            scenes[scene]();
            StartAll();
        }

        static void StartAll()
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => Runs(b) && !b.started))
            {
                b.started = true;
                Object.Call(b, "Start");
            }
        }

        static bool Runs(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }
    }

    public static class Application
    {
        public static void Quit() { Engine.quit = true; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.level = name; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode[] held = new KeyCode[0];

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }
}
