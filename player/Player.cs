// The host example: does the Unity player's part for the app's scripts. It registers the main
// scene, runs its frames and turns the commands read from stdin into input (see the README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Player
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Registers the main scene as 0, "Main", starts it and runs its first frames, which open home.</summary>
    public static void Start()
    {
        Engine.RegisterScene(0, "Main", BuildMain);
        Engine.Start("Main");
        Engine.Frame();
        Engine.Frame();
    }

    static void BuildMain()
    {
        var app = new GameObject("Main");
        app.AddComponent<Main>();
        app.AddComponent<DetectLeaveApp>();
        app.AddComponent<DoubleClickEscapeQuitApp>();
        var camera = new GameObject("ARCamera");
        camera.AddComponent<SDCardDataSetLoader>().VideoManager = new GameObject("VideoManager");
        camera.AddComponent<LoadRes>();
    }

    /// <summary>Runs one command of the README's table; each runs at least one frame.</summary>
    public static void Run(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        try
        {
            Command(a);
        }
        catch (Exception e) when (e is NullReferenceException || e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("Bad command: " + line);
        }
        Engine.Frame();
    }

    static void Command(string[] a)
    {
        switch (a[0])
        {
            case "click":
                var target = Find(a[1]);
                foreach (var handler in target?.GetComponentsInChildren<IPointerClickHandler>(false).Where(h => ((Component)h).gameObject == target).ToList() ?? new())
                {
                    handler.OnPointerClick(new PointerEventData());
                }
                break;
            case "key":
                Engine.Key = Enum.Parse<KeyCode>(a[1]);
                break;
            case "wait":
                for (int i = (int)Math.Round(F(a[1]) * 60); i > 1; i--) Engine.Frame();
                break;
            case "drag":
                Gesture(new[] { V(a[1], a[2]) }, new[] { V(a[3], a[4]) });
                break;
            case "pinch":
                float x = F(a[1]), y = F(a[2]), d0 = F(a[3]) / 2, d1 = F(a[4]) / 2;
                Gesture(new[] { new Vector2(x - d0, y), new Vector2(x + d0, y) }, new[] { new Vector2(x - d1, y), new Vector2(x + d1, y) });
                break;
            case "scroll":
                Find(a[1]).GetComponent<ScrollRect>().verticalNormalizedPosition = F(a[2]);
                break;
            case "pause":
                Engine.Broadcast("OnApplicationFocus", false);
                Engine.Broadcast("OnApplicationPause", true);
                break;
            case "resume":
                Engine.Broadcast("OnApplicationPause", false);
                Engine.Broadcast("OnApplicationFocus", true);
                break;
            case "see":
                if (!Vuforia.TrackerManager.See(a[1])) Console.WriteLine("Camera: no active image target " + a[1]);
                break;
            case "link":
                ((UniWebView)Object.FindObjectsOfType(typeof(UniWebView))[0]).Load(a[1]);
                break;
            case "show":
                foreach (var root in Engine.Objects.Where(g => g.transform.parent == null && g.activeInHierarchy)) Show(root.transform, "");
                break;
            default:
                throw new ArgumentException(a[0]);
        }
    }

    /// <summary>The active objects whose path ends with the name, oldest first.</summary>
    public static IEnumerable<GameObject> FindAll(string name) => Engine.Objects.Where(g => g.activeInHierarchy && ("/" + Engine.PathOf(g)).EndsWith("/" + name));

    /// <summary>The newest active object whose path ends with the name.</summary>
    public static GameObject Find(string name)
    {
        var found = FindAll(name).LastOrDefault();
        if (found == null) Console.WriteLine("No active object " + name);
        return found;
    }

    /// <summary>Mouse and touches press at the starts, move to the ends over half a second, and release.</summary>
    static void Gesture(Vector2[] from, Vector2[] to)
    {
        var last = from;
        for (int i = 0; i <= 31; i++)
        {
            float t = Math.Min(i, 30) / 30f;
            var now = from.Select((p, k) => new Vector2(p.x + (to[k].x - p.x) * t, p.y + (to[k].y - p.y) * t)).ToArray();
            var previous = last;
            Engine.Touches = now.Select((p, k) => new Touch
            {
                position = p,
                deltaPosition = p - previous[k],
                phase = i == 0 ? TouchPhase.Began : i == 31 ? TouchPhase.Ended : TouchPhase.Moved
            }).ToArray();
            Engine.MouseDown = i == 0;
            Engine.MouseHeld = i < 31;
            Engine.MouseUp = i == 31;
            Engine.MousePosition = new Vector2(now.Average(p => p.x), now.Average(p => p.y));
            last = now;
            if (i < 31) Engine.Frame();
        }
    }

    static void Show(Transform t, string indent)
    {
        var p = t.localPosition;
        string line = indent + t.name + FormattableString.Invariant($" ({p.x:0.##}, {p.y:0.##})");
        if (t.localEulerAngles.x != 0 || t.localEulerAngles.y != 0 || t.localEulerAngles.z != 0) line += " rotation " + t.localEulerAngles;
        if (t.localScale.x != 1 || t.localScale.y != 1 || t.localScale.z != 1) line += " scale " + t.localScale;
        var text = t.GetComponent<Text>();
        if (text) line += " \"" + text.text + "\"";
        var web = t.GetComponent<UniWebView>();
        if (web) line += web.shown ? " [web view shown]" : " [web view hidden]";
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf) Show(child, indent + "  ");
        }
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static Vector2 V(string x, string y) => new Vector2(F(x), F(y));
}
