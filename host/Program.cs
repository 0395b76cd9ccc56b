/*
 * Drives the game from standard input. Start registers the scenes that Scenes builds, loads
 * "start" and runs its first frame. Main then hands each input line to Run until the input ends,
 * Run answers false on quit, or the game sets Engine.quit. Run turns a command into Input keys or
 * axes held over a number of Engine frames of 0.02 seconds each, clicks a button by invoking its
 * handler through Engine.Frame, or prints the UI list from Screen or one object from Describe. Bad
 * arguments are reported and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds the scenes, runs the frame loop and takes typed commands, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        // Engine.quit is tested before each read, so once the game quits, for example through
        // Application.Quit, no further line is waited for.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            if (!Run(line)) break;
        // Tells the game quitting apart from the input ending or a quit command.
        Console.WriteLine(Engine.quit ? "(the game quit)" : "(bye)");
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.LoadScene("start");
        Engine.Frame(); // the start scene picks the next one in its first frame
    }

    static void Frames(float seconds)
    {
        // Seconds become whole frames of 0.02 s, rounded to even on a tie: 1 gives 50 frames,
        // while 0.01 gives 0.5 and so no frame at all. The loop also stops as soon as the game
        // quits.
        for (int i = (int)Math.Round(seconds / 0.02f); i > 0 && !Engine.quit; i--) Engine.Frame();
    }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string line)
    {
        // Empty entries are dropped, so runs of spaces do not shift the argument positions; a
        // blank line does nothing.
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return true;
        // Everything after the command, rejoined with single spaces, so a name with a space such
        // as "Main Camera" reaches Click or Describe whole; null when there is none.
        string arg = a.Length > 1 ? string.Join(" ", a.Skip(1)) : null;
        try
        {
            switch (a[0])
            {
                case "click": Click(arg); break;
                case "press":
                    // The key is held for exactly one frame and then released. A missing key name
                    // throws IndexOutOfRangeException and an unknown one ArgumentException, and
                    // both are caught below.
                    Input.SetKey(Input.ToKeyCode(a[1]), true);
                    Engine.Frame();
                    Input.SetKey(Input.ToKeyCode(a[1]), false);
                    break;
                case "hold":
                    Input.SetKey(Input.ToKeyCode(a[1]), true);
                    Frames(Number(a[2]));
                    Input.SetKey(Input.ToKeyCode(a[1]), false);
                    break;
                case "axis":
                    // The last two words are the value and the seconds, and the rest is the axis
                    // name. For "axis Mouse Y 0.5 1", Take(5 - 3 = 2) gives "Mouse Y", which is
                    // set to 0.5 for 50 frames and then back to 0.
                    string axis = string.Join(" ", a.Skip(1).Take(a.Length - 3)); // "Mouse Y" holds a space
                    Input.SetAxis(axis, Number(a[a.Length - 2]));
                    Frames(Number(a[a.Length - 1]));
                    Input.SetAxis(axis, 0);
                    break;
                case "wait": Frames(Number(a[1])); break;
                case "show": Console.Write(arg == null ? Screen() : Describe(arg)); break;
                case "quit": return false;
                default: Console.WriteLine("commands: click NAME, press KEY, hold KEY SECONDS, axis NAME VALUE SECONDS, wait SECONDS, show [NAME], quit"); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Only a missing argument, an unparsable number or an unknown key name lands here;
            // exceptions from the game's own scripts are not caught.
            Console.WriteLine("bad command: " + line);
        }
        return true;
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Click(string name)
    {
        // Only an active, interactable button counts, and the first match in Engine.objects wins,
        // so an inactive or non-interactable object of the same name is passed over.
        GameObject go = Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<Button>() != null && g.GetComponent<Button>().interactable);
        if (go == null) { Console.WriteLine("no active button " + name); return; }
        // Selecting the button first lets a handler shared by several buttons, such as
        // btnGameType1 for location1 to location6, find out which one was clicked.
        EventSystem.current.currentSelectedGameObject = go;
        Engine.Frame(go.GetComponent<Button>().onClick.Invoke);
    }

    /// <summary>The screen: every active UI element, one a line.</summary>
    public static string Screen()
    {
        var s = new System.Text.StringBuilder("scene " + Application.loadedLevelName + "\n");
        // Only objects with a RectTransform, which Scenes creates through Ui, count as screen
        // elements.
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy && g.transform is RectTransform))
        {
            s.Append("  " + g.name);
            if (g.GetComponent<Text>() is Text t) s.Append(" \"" + t.text + "\"");
            // " hidden" means the Image component is disabled while its object is active; alpha is
            // printed only when it is below 1.
            if (g.GetComponent<Image>() is Image i)
                s.Append((i.enabled ? "" : " hidden") + (i.sprite != null ? " sprite=" + i.sprite.name : "") + (i.color.a < 1 ? " alpha=" + i.color.a.ToString(CultureInfo.InvariantCulture) : ""));
            if (g.GetComponent<Button>() is Button b && !b.interactable) s.Append(" not-interactable");
            if (g.GetComponent<Scrollbar>() is Scrollbar sb) s.Append(" size=" + sb.size.ToString("F2", CultureInfo.InvariantCulture));
            var r = (RectTransform)g.transform;
            // Anchors are printed only when they differ from the full stretch (0,0)-(1,1).
            if (r.anchorMin.x != 0 || r.anchorMin.y != 0 || r.anchorMax.x != 1 || r.anchorMax.y != 1) s.Append(" anchors=" + r.anchorMin + "-" + r.anchorMax);
            s.Append("\n");
        }
        return s.ToString();
    }

    /// <summary>One object: active, position, tag, layer, components.</summary>
    public static string Describe(string name)
    {
        // When GameObject.Find gives null, the first object of that name in Engine.objects is used
        // instead.
        GameObject g = GameObject.Find(name) ?? Engine.objects.FirstOrDefault(o => o.name == name);
        if (g == null) return "no object " + name + "\n";
        var s = new System.Text.StringBuilder(g.name + (g.activeInHierarchy ? " active" : " inactive") + " position=" + g.transform.position
            + " rotation=" + g.transform.eulerAngles + " tag=" + g.tag + " layer=" + g.layer + "\n");
        foreach (Component c in g.GetComponents<Component>())
        {
            string state = c is Behaviour b && !b.enabled ? " (disabled)" : "";
            if (c is Animation an && an.isPlaying) state += " playing " + an.clip;
            if (c is AudioSource au && au.isPlaying) state += " playing";
            if (c is Gun gun) state += " AmmoPack=" + gun.AmmoPack;
            if (c is Text text) state += " \"" + text.text + "\"";
            if (c is DoorScript d) state += " CanUse=" + d.CanUse + " DoorStatus=" + d.DoorStatus;
            s.Append("  " + c.GetType().Name + state + "\n");
        }
        return s.ToString();
    }
}
