// The start: plays the Unity player's part for scene "1q4w", driven by commands on standard input.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        // The reader thread moves input lines into the blocking collection, so the frame loop
        // never waits on the console. CompleteAdding at the end of input lets IsCompleted end the
        // loop once the queue is empty.
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        Start();
        Print();
        var clock = Stopwatch.StartNew();
        // The loop stops when a script calls Application.Quit, or when input has closed and every
        // queued command has run.
        for (double last = 0; !Engine.quit && !lines.IsCompleted;)
        {
            // This gives roughly thirty frames a second, and a real command always waits for the
            // next frame.
            Thread.Sleep(33);
            // At most one command runs per frame. Only a "key" command returns keys, and those are
            // held for this frame alone.
            var keys = lines.TryTake(out var command) ? Do(command) : new KeyCode[0];
            var now = clock.Elapsed.TotalSeconds;
            // The frame gets the real time elapsed since the last frame, for example 0.034
            // seconds, and that becomes Time.deltaTime.
            Engine.Frame((float)(now - last), keys);
            last = now;
            // command is null when TryTake found nothing, so idle frames print nothing.
            if (command != null) Print();
        }
    }

    /// <summary>Registers scene "1q4w" for LoadLevel and starts the player on it.</summary>
    public static void Start()
    {
        // The builder is registered before Start because Engine.Load looks the scene up in this
        // dictionary, and LoadLevel reloads it the same way.
        Engine.scenes["1q4w"] = Build;
        Engine.Start("1q4w");
    }

    /// <summary>Scene "1q4w": only the objects that the scripts look up or that carry their clicks.</summary>
    static void Build()
    {
        Add("Camera", null, typeof(cam_script));
        Add("bg", null, typeof(UI2DSprite));
        // The start, score and exit buttons are children of menu, so hiding menu also stops Find
        // from reaching any of them.
        var menu = Add("menu", null, typeof(Animation), typeof(menu));
        foreach (var t in new[] { typeof(startquiz), typeof(startquiz1), typeof(startquiz2), typeof(startquiz3), typeof(startquiz4), typeof(startquiz5), typeof(showscore), typeof(b_exit) })
            Add(t.Name, menu, t);
        var sound = Add("sound", null, typeof(changeSound));
        foreach (var icon in new[] { "sound_on", "sound_off" })
            Add(icon, sound, typeof(UISprite)).GetComponent<UISprite>().spriteName = icon;
        var sv = Add("sv");
        Add("q_text", sv, typeof(UILabel));
        // q_sprite starts disabled, so Print leaves it out until a script enables it.
        Add("q_sprite", sv, typeof(UISprite)).GetComponent<UISprite>().enabled = false;
        Add("back", null, typeof(backtomenu));
        // The inner Add creates the parent "time" first, so hiding "time" also hides the ltime
        // label.
        Add("ltime", Add("time"), typeof(UILabel));
        Add("lright", Add("right_answer"), typeof(UILabel));
        var container1 = Add("container1");
        for (var i = 1; i <= 4; i++)
            Add("l" + i, Add("answer" + i, container1, typeof(click1), typeof(UIButton)), typeof(UILabel));
        var container2 = Add("container2");
        Add("restart_quiz", container2, typeof(restart_quiz));
        Add("b_replay", container2, typeof(b_replay));
        var container3 = Add("container3");
        Add("lplayername", container3, typeof(UILabel));
        Add("submitscore", container3, typeof(submitscore), typeof(submit_value));
        var highscore = Add("highscore");
        Add("lscore1", highscore, typeof(UILabel));
        Add("clearscore", highscore, typeof(clearscore));
        Add("a_ok", null, typeof(AudioSource));
        Add("a_err", null, typeof(AudioSource));
        Add("timepost_add", null, typeof(timepost_add));
    }

    /// <summary>
    /// The parent is set before any component is added, so each component's Awake, which runs
    /// inside AddComponent, already sees the hierarchy.
    /// </summary>
    static GameObject Add(string name, GameObject parent = null, params Type[] components)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        foreach (var c in components) g.AddComponent(c);
        return g;
    }

    /// <summary>One command line, as NGUI or a scene's event would act on it; returns the keys held for the frame.</summary>
    public static KeyCode[] Do(string command)
    {
        // The split keeps at most four parts, so the text after a "send" message name stays whole.
        var w = command.Split(' ', 4);
        try
        {
            switch (w[0])
            {
                case "click": GameObject.Find(w[1]).SendMessage("OnClick"); break;
                // The text starts after "type ", the name and one space, which is 6 plus the
                // name's length. "type lplayername Ann Lee" therefore sets "Ann Lee".
                case "type": GameObject.Find(w[1]).GetComponent<UILabel>().text = command.Substring(6 + w[1].Length); break;
                case "key": return new[] { Enum.Parse<KeyCode>(w[1]) };
                case "send": GameObject.Find(w[1]).SendMessage(w[2], w[3]); break;
            }
        }
        catch (Exception)
        {
            Console.WriteLine("no such object or command: " + command);
        }
        // An unknown first word matches no case and returns no keys, and it prints no message.
        return new KeyCode[0];
    }

    /// <summary>The active labels, the enabled sprites, the background and the active objects that take a click.</summary>
    static void Print()
    {
        Console.WriteLine("----");
        foreach (var l in GameObject.FindObjectsOfType<UILabel>()) Console.WriteLine(l.name + ": " + l.text.TrimEnd());
        foreach (var s in GameObject.FindObjectsOfType<UISprite>().Where(s => s.enabled))
            Console.WriteLine(s.name + ": sprite " + s.spriteName + ", atlas " + (s.atlas?.name ?? "none") + ", scale " + s.transform.localScale.x);
        // When there is no bg object or no sprite, this prints an empty name instead of failing.
        Console.WriteLine("bg: " + GameObject.Find("bg")?.GetComponent<UI2DSprite>().sprite2D?.name);
        var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        // A behaviour counts as a button when its type has any instance method named OnClick,
        // public or private, and its object is active.
        Console.WriteLine("buttons: " + string.Join(" ", GameObject.FindObjectsOfType<MonoBehaviour>()
            .Where(b => b.GetType().GetMethod("OnClick", flags) != null).Select(b => b.name)));
    }
}
