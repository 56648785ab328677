/*
 * Reads commands from standard input one line at a time and drives the Host with them. Each line
 * is split into words, with a double-quoted phrase kept whole, and the first word picks the
 * action. Object names are looked up through Host.Find. Scenes.Register must run before the first
 * Load so that scene names resolve to builders. An exception from one command is printed, and the
 * loop goes on to the next line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Plays the host's part: loads a scene (MainMenu, or the first argument), then runs the typed
/// commands listed in README, one a line, until quit or the end of input. A name with spaces
/// goes in double quotes.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Invariant culture on both settings means float parsing and the numbers printed by string
        // concatenation read "0.5" and never "0,5", whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        // ReadLine gives null at the end of input, which ends the loop; "quit" is compared after
        // trimming, so surrounding spaces still quit.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot run \"" + line.Trim() + "\": " + e.Message);
            }
        }
    }

    public static void Run(string line)
    {
        // Each match is either a quoted run or a run of non-spaces, and the quotes are then
        // trimmed off. For example, call "Main Camera" Go 1 gives [call, Main Camera, Go, 1]; a
        // bare "" gives an empty word.
        string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "load":
                // The rest of the words are rejoined with single spaces, so load City Test scaled
                // works without quotes, but runs of spaces collapse to one.
                Load(string.Join(" ", words.Skip(1)));
                break;
            case "call":
                // A missing object or method word throws an index error, which Main catches and
                // prints; any words after the method are joined and typed by Arg.
                Need(words[1]).SendMessage(words[2], words.Length > 3 ? Arg(string.Join(" ", words.Skip(3))) : null);
                break;
            case "trigger":
                Host.Trigger(Need(words[1]), Need(words[2]));
                break;
            case "collide":
                Host.Collide(Need(words[1]), Need(words[2]));
                break;
            case "wait":
                Host.Run(Num(words[1]));
                break;
            case "hold":
                // The key name is parsed ignoring case, so uparrow works; the key is held only
                // while the given seconds of frames run.
                KeyCode key = Enum.Parse<KeyCode>(words[1], true);
                Host.Hold(key, true);
                Host.Run(Num(words[2]));
                Host.Hold(key, false);
                break;
            case "move":
                // The sixth word is optional; without it seconds is 0 and the object is placed at
                // once.
                Move(Need(words[1]).transform, new Vector3(Num(words[2]), Num(words[3]), Num(words[4])), words.Length > 5 ? Num(words[5]) : 0);
                break;
            case "show":
                Show(Need(words[1]));
                break;
            case "prefs":
                foreach (var pref in Host.Prefs)
                    Console.WriteLine(pref.Key + " (" + (pref.Value is int ? "int" : pref.Value is float ? "float" : "string") + ") = " + pref.Value);
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Loads the scene and runs its first frame, where its scripts start.
    /// </summary>
    public static void Load(string scene)
    {
        Host.Load(scene);
        // Load has already woken the scene; this one frame runs each script's Start.
        Host.Step();
    }

    static GameObject Need(string path)
    {
        GameObject go = Host.Find(path);
        if (go == null)
            throw new ArgumentException("no object " + path);
        return go;
    }

    static float Num(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A whole number, a number, a list of objects such as Enemy1,Enemy2, or else text.
    /// </summary>
    static object Arg(string text)
    {
        // Whole numbers are tried first, so "3" stays an int while "2.5" becomes a float.
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int whole))
            return whole;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
            return number;
        // Every comma-separated part is looked up. A list is returned only when there is a comma
        // and every part is found, so Enemy1,Ghost falls back to text, as does a single name.
        GameObject[] list = text.Split(',').Select(name => Host.Find(name)).ToArray();
        return text.Contains(',') && list.All(go => go != null) ? list : text;
    }

    /// <summary>
    /// Puts the object there, or carries it there over the given seconds while frames run.
    /// </summary>
    static void Move(Transform t, Vector3 to, float seconds)
    {
        Vector3 from = t.position;
        // One second gives round(1 / 0.02) = 50 frames, each advancing 1/50 of the way; zero
        // seconds gives no frames.
        int frames = (int)Math.Round(seconds / Host.FrameTime);
        for (int i = 1; i <= frames; i++)
        {
            t.position = from + (to - from) * ((float)i / frames);
            Host.Step();
        }
        // Setting the target exactly covers the zero-frame case and any float drift in the last
        // step.
        t.position = to;
    }

    static string Paint(Material material)
    {
        // A missing material counts as amount 0, so nothing extra is printed for it.
        float amount = material ? material.GetFloat(Shader.PropertyToID("_MotionAmount")) : 0;
        return material + (amount != 0 ? " _MotionAmount " + amount : "");
    }

    static void Show(GameObject go)
    {
        Transform t = go.transform;
        // An object whose own flag is on but that is inactive in the hierarchy is marked as having
        // an inactive parent.
        Console.WriteLine(go.name + ": active " + go.activeSelf + (go.activeSelf && !go.activeInHierarchy ? " (parent inactive)" : "")
            + ", position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale);
        // Transforms and colliders are skipped because Scenes.Obj gives every object one.
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform || c is Collider)))
        {
            // UILabel derives from UIWidget, so its case must come first or labels would print
            // only their colour.
            string detail = c switch
            {
                UILabel label => "text \"" + label.text + "\", colour " + label.color,
                UIWidget widget => "colour " + widget.color,
                UnityEngine.UI.Text text => "text \"" + text.text + "\"",
                UISlider slider => "value " + slider.value,
                UIToggle toggle => "value " + toggle.value,
                Camera camera => "aspect " + camera.aspect,
                Rigidbody body => "angular velocity " + body.angularVelocity,
                Animator animator => "controller " + animator.runtimeAnimatorController,
                Renderer renderer => "materials " + string.Join(", ", renderer.materials.Select(Paint)),
                _ => ""
            };
            // Only Behaviours have an enabled flag, so other components are never marked disabled.
            string disabled = c is Behaviour b && !b.enabled ? " (disabled)" : "";
            Console.WriteLine("  " + c.GetType().Name + disabled + (detail == "" ? "" : ": " + detail));
        }
    }
}
