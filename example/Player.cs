// The player's commands: each turns into the taps, presses and waits that a player would make
// on the device, and runs the frames they take.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player
{
    private const int DragSteps = 10;

    /// <summary>Runs one command line; returns false for an unknown command.</summary>
    public static bool Run(string line)
    {
        string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#"))
            return true;
        switch (a[0])
        {
            case "tap": Tap(a[1]); return true;
            case "drag": Drag(a[1], Num(a[2]), Num(a[3])); return true;
            case "hold": Hold(a[1], Num(a[2])); return true;
            case "press": Press(a[1], a.Length > 2 ? a[2] : null); return true;
            case "event": Event(a[1], a[2]); return true;
            case "tilt": Tilt(Num(a[1])); return true;
            case "wait": Wait(Num(a[1])); return true;
            case "pause": Pause(); return true;
            case "resume": Resume(); return true;
            case "pref": Pref(a[1], string.Join(" ", a.Skip(2))); return true;
            case "look": Engine.Report(Look()); return true;
        }
        return false;
    }

    private static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>The active object of that name, one with an enabled collider first.</summary>
    public static GameObject Find(string name)
    {
        GameObject found = null;
        foreach (var go in Engine.AllObjects())
        {
            if (go.name != name || !go.activeInHierarchy)
                continue;
            var c2 = go.GetComponent<Collider2D>();
            var c3 = go.GetComponent<Collider>();
            if ((c2 != null && c2.enabled) || (c3 != null && c3.enabled))
                return go;
            if (found == null)
                found = go;
        }
        return found;
    }

    public static bool OnScreen(Vector3 p)
    {
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    private static GameObject Target(string name)
    {
        GameObject go = Find(name);
        if (go == null)
            Engine.Report("there is no " + name + " to touch");
        else if (!OnScreen(go.transform.position))
        {
            Engine.Report(name + " is not on the screen");
            go = null;
        }
        return go;
    }

    private static void Touch(TouchPhase phase)
    {
        Engine.Touches = new[] { new Touch(phase, Engine.MousePosition) };
    }

    /// <summary>A tap: the finger moves onto the object, presses for a frame, and lifts.</summary>
    public static void Tap(string name)
    {
        Hold(name, 0);
    }

    /// <summary>Presses on the object, keeps it pressed for the time given, and lifts.</summary>
    public static void Hold(string name, float seconds)
    {
        GameObject go = Target(name);
        if (go == null)
            return;
        Engine.MousePosition = go.transform.position;
        Engine.Frame();
        Engine.MouseHeld = true;
        Touch(TouchPhase.Began);
        Engine.Frame();
        if (seconds > 0)
            Engine.Run(seconds);
        Engine.MouseHeld = false;
        Touch(TouchPhase.Ended);
        Engine.Frame();
    }

    /// <summary>Presses on the object, moves the finger to (x, y) over a few frames, and lifts.</summary>
    public static void Drag(string name, float x, float y)
    {
        GameObject go = Target(name);
        if (go == null)
            return;
        Vector3 from = go.transform.position;
        Vector3 to = new Vector3(x, y, from.z);
        Engine.MousePosition = from;
        Engine.Frame();
        Engine.MouseHeld = true;
        Touch(TouchPhase.Began);
        Engine.Frame();
        for (int i = 1; i <= DragSteps; i++)
        {
            Engine.MousePosition = Vector3.Lerp(from, to, i / (float)DragSteps);
            Touch(TouchPhase.Moved);
            Engine.Frame();
        }
        Engine.MouseHeld = false;
        Touch(TouchPhase.Ended);
        Engine.Frame();
    }

    /// <summary>A UI button: calls the method on the scene's script of that type, an active one first
    /// (a button's target may be a hidden popup's script), while the scene's button for it, if it has
    /// one, is shown and enabled.</summary>
    public static void Press(string target, string arg)
    {
        string key = Kit.Key(target, arg);
        string[] parts = target.Split('.');
        MonoBehaviour script = null;
        foreach (var go in Engine.AllObjects())
        {
            foreach (var mb in go.GetComponents<MonoBehaviour>())
                if (mb.GetType().Name == parts[0] && (script == null || (go.activeInHierarchy && !script.gameObject.activeInHierarchy)))
                    script = mb;
        }
        MethodInfo method = script == null ? null : script.GetType().GetMethod(parts[1],
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
            arg == null ? Type.EmptyTypes : new[] { typeof(string) }, null);
        if (method == null)
        {
            Engine.Report("there is no button " + key);
            return;
        }
        if (!Kit.Pressable(key))
        {
            Engine.Report(key + " can't be pressed now");
            return;
        }
        Engine.Report("press " + key);
        try
        {
            method.Invoke(script, arg == null ? null : new object[] { arg });
        }
        catch (TargetInvocationException e)
        {
            Engine.Exceptions.Add(target + ": " + e.InnerException);
            Engine.Report("exception in " + target + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
        Engine.Frame();
    }

    /// <summary>An animation event: the clip calls the method on the object's scripts.</summary>
    public static void Event(string name, string method)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            Engine.Report("there is no " + name);
            return;
        }
        go.SendMessage(method);
        Engine.Frame();
    }

    public static void Tilt(float y)
    {
        Engine.Acceleration = new Vector3(0, y, 0);
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    public static void Pause()
    {
        Engine.Broadcast("OnApplicationPause", true);
    }

    public static void Resume()
    {
        Engine.Broadcast("OnApplicationPause", false);
        Engine.Frame();
    }

    /// <summary>A saved preference as the device holds it: a whole number is saved as an int.</summary>
    public static void Pref(string key, string value)
    {
        int i;
        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            PlayerPrefs.SetInt(key, i);
        else
            PlayerPrefs.SetString(key, value);
    }

    /// <summary>A shown object as `look` lists it: its name and its label's text (or its child label's, as the cut-in's title); null while it is hidden or fully transparent.</summary>
    private static string Seen(GameObject g)
    {
        var widget = g.GetComponent<UIWidget>();
        var sprite = g.GetComponent<SpriteRenderer>();
        if ((widget != null && widget.color.a <= 0) || (sprite != null && (!sprite.enabled || sprite.color.a <= 0)))
            return null;
        var label = g.GetComponent<UILabel>();
        for (int i = 0; label == null && i < g.transform.childCount; i++)
            label = g.transform.GetChild(i).GetComponent<UILabel>();
        return g.name + (label != null && label.text != string.Empty ? " \"" + label.text + "\"" : "");
    }

    /// <summary>What the player sees: the scene, dialogue, close-ups, items, popups and what can be tapped.</summary>
    public static string Look()
    {
        var s = new StringBuilder();
        s.Append("scene " + Application.loadedLevelName + string.Format(CultureInfo.InvariantCulture, " at {0:0.00} s", Time.timeSinceLevelLoad));
        StageLook.Describe(s);
        var shown = Kit.Shown.Where(g => g != null && g.activeInHierarchy).Select(Seen).Where(n => n != null).ToList();
        if (shown.Count > 0)
            s.Append("\n  shown: " + string.Join(", ", shown));
        var tappable = new List<string>();
        foreach (var go in Engine.AllObjects())
        {
            Vector3 p = go.transform.position;
            if (go.activeInHierarchy && go.layer != StageFrame.UILayer && OnScreen(p) && Engine.HitAt(p) == go && go.GetComponents<MonoBehaviour>().Length > 0)
                tappable.Add(go.name);
        }
        if (tappable.Count > 0)
            s.Append("\n  tappable: " + string.Join(", ", tappable));
        return s.ToString();
    }
}
