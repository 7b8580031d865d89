// The commands typed on standard input: frames to run, taps, swipes, keys and button clicks, and what
// the screen and the saved values show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns each typed line into engine actions; every command that feeds input first queues or
/// presses it and then runs frames, so the game handles the input inside a real frame.
/// </summary>
internal static class Commands
{
    /// <summary>
    /// Every number is parsed and printed with the invariant culture, so "seconds 1.5" means one
    /// and a half seconds whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    /// <summary>A fresh start of the game: the engine is cleared and scene 0 is loaded.</summary>
    internal static void Start()
    {
        // Reset comes first so that Register and scene 0 start from an empty engine; the one frame
        // at the end lets the new scene's start-up code run before the first command is read.
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// Stops early once the game has asked to quit; a count of zero or less runs no frame.
    /// </summary>
    internal static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quitRequested; i++) Engine.Frame();
    }

    /// <summary>Runs one command line; false once the program is to end.</summary>
    internal static bool Execute(string line)
    {
        // RemoveEmptyEntries makes runs of spaces act as one separator.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped and keep the program running.
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        try
        {
            switch (words[0])
            {
                // A missing argument throws IndexOutOfRangeException, which the catch below
                // reports.
                case "frames": Frames(int.Parse(words[1], Invariant)); break;
                // Seconds become frames at 60 per second, rounded: "seconds 0.5" runs 30 frames,
                // and "seconds 0.01" gives 0.6, which rounds to 1.
                case "seconds": Frames((int)Math.Round(float.Parse(words[1], Invariant) * 60)); break;
                case "tap":
                    // With both x and y it taps that screen point; with fewer words it taps the
                    // screen's centre, so a lone x is ignored.
                    var point = words.Length > 2 ? new Vector2(float.Parse(words[1], Invariant), float.Parse(words[2], Invariant)) : new Vector2(Screen.width / 2f, Screen.height / 2f);
                    Engine.Queue(() => LeanTouch.Tap(point));
                    Frames(1);
                    break;
                case "swipe": Swipe(words[1]); break;
                case "key":
                    // Name matching is case-sensitive, so "key Space" parses but "key space"
                    // throws.
                    if (!Enum.TryParse(words[1], out KeyCode key)) throw new ArgumentException("no key " + words[1]);
                    Input.Press(key);
                    Frames(2);
                    break;
                case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
                case "load":
                    Engine.LoadScene(int.Parse(words[1], Invariant));
                    Frames(1);
                    break;
                case "show": Show(); break;
                case "prefs":
                    foreach (var pair in PlayerPrefs.values) Console.WriteLine(pair.Key + " = " + Convert.ToString(pair.Value, Invariant));
                    break;
                // Ends the program at once, without running a frame.
                case "quit": return false;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Only format, missing-word and argument errors reach this point; the line is echoed
            // and the program goes on. Any other exception leaves Execute.
            Console.WriteLine("bad command: " + line.Trim() + " (" + e.Message + ")");
        }
        // The program also ends when frames run by an ordinary command made the game request quit.
        return !Engine.quitRequested;
    }

    /// <summary>
    /// Each direction is a fixed 300-unit drag with y pointing up; any other word throws, and
    /// Execute reports it.
    /// </summary>
    static void Swipe(string direction)
    {
        Vector2 delta;
        switch (direction)
        {
            case "left": delta = new Vector2(-300, 0); break;
            case "right": delta = new Vector2(300, 0); break;
            case "up": delta = new Vector2(0, 300); break;
            case "down": delta = new Vector2(0, -300); break;
            default: throw new ArgumentException("no swipe " + direction);
        }
        Engine.Queue(() => LeanTouch.Swipe(delta));
        Frames(1);
    }

    /// <summary>What a UI button does: calls a public method of the live component, then a frame runs.</summary>
    static void Click(string target, string argument)
    {
        // The method is whatever follows the last dot and the type everything before it; for
        // example, "AudioController._PlayOneShot" splits into AudioController and _PlayOneShot.
        int dot = target.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("click needs TYPE.METHOD");
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        // Takes the first matching component in World order, comparing only the class name without
        // its namespace, and only on objects active in the hierarchy, so hidden panels cannot be
        // clicked.
        var component = Engine.World().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
            .FirstOrDefault(c => c.GetType().Name == typeName);
        if (component == null)
        {
            Console.WriteLine("no live " + typeName);
            return;
        }
        // Matches on name and parameter count only: no argument selects a parameterless overload,
        // and an argument selects one with a single parameter. If several match, the first that
        // reflection returns is used.
        var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (method == null)
        {
            Console.WriteLine(typeName + " has no public method " + methodName + (argument == null ? "()" : "(int)"));
            return;
        }
        // A non-numeric argument throws FormatException, which Execute reports as a bad command.
        object[] arguments = argument == null ? null : new object[] { int.Parse(argument, Invariant) };
        Engine.Call(() => method.Invoke(component, arguments));
        Frames(1);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.activeScene);
        Console.WriteLine("timeScale " + Time.timeScale.ToString(Invariant));
        foreach (var go in Engine.World().Where(g => g.layer == Scenes.UiLayer && g.activeInHierarchy))
        {
            string value = "";
            // When an object has several widgets, the later check wins: a Scrollbar overrides a
            // Slider, which overrides an Image, which overrides a Text.
            if (go.GetComponent<Text>() is Text text) value = " \"" + text.text + "\"";
            if (go.GetComponent<Image>() is Image image) value = " fill " + image.fillAmount.ToString("0.00", Invariant) + (image.sprite != null ? " sprite " + image.sprite.name : "");
            if (go.GetComponent<Slider>() is Slider slider) value = " value " + slider.value.ToString("0.00", Invariant);
            if (go.GetComponent<Scrollbar>() is Scrollbar bar) value = " size " + bar.size.ToString("0.00", Invariant);
            Console.WriteLine("  " + go.name + value);
        }
        // Only root objects are listed, so children such as the player's body parts and the
        // segments' coins do not appear.
        foreach (var go in Engine.World().Where(g => g.transform.parent == null && g.layer != Scenes.UiLayer && g.activeInHierarchy))
        {
            Vector3 at = go.transform.position;
            float turn = go.transform.eulerAngles.y;
            string line = string.Format(Invariant, "  {0} {1:0.00} {2:0.00} {3:0.00}", go.name, at.x, at.y, at.z);
            // A y rotation is shown only when it is at least 0.005, so a value that would print as
            // 0.00 is left out.
            if (Math.Abs(turn) >= 0.005f) line += " y rotation " + turn.ToString("0.00", Invariant);
            if (go.GetComponent<Animator>() is Animator animator && !animator.enabled) line += " animator off";
            if (go.GetComponent<GetListItem>() is GetListItem list) line += " list " + list.list.Length;
            Console.WriteLine(line);
        }
        var manager = UnityEngine.Object.FindObjectOfType<GameManager>();
        var player = GameObject.FindWithTag(TAGS.player)?.GetComponent<PlayerControl>();
        // Player lines appear only while both a GameManager and a player-tagged object with
        // PlayerControl exist.
        if (manager != null && player != null)
        {
            Vector3 p = player.transform.position;
            Console.WriteLine(string.Format(Invariant, "player {0:0.00} {1:0.00} {2:0.00}", p.x, p.y, p.z));
            // Reads the third shared material of the first Renderer under the player; Run gives
            // the model six materials, so index 2 exists. A material with no texture prints
            // nothing after "outfit".
            Console.WriteLine("outfit " + player.GetComponentsInChildren<Renderer>()[0].sharedMaterials[2].mainTexture?.name);
            Console.WriteLine("health " + player.heathPlayer.ToString(Invariant));
            Console.WriteLine("run " + (manager.gameStatus ? "on" : "off"));
        }
    }
}
