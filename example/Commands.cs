/*
 * Turns one text command into actions on the running scene and returns what to print: an empty
 * string on success, or a line starting with "error:". Execute splits the line into a lowercase
 * command word and the rest, passes both to Run, and turns any exception into an error line. Run
 * finds objects by name through Find and FindTwo, which walk the active scene in hierarchy order
 * with SceneObjects. The pointer commands share the static hovered object, so what enter, exit,
 * click and rclick do depends on what earlier commands left hovered. Show builds a text snapshot
 * of visible UI text and images, the hero, objects with health, and the camera, daylight, lamps
 * and music.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's input: one command line in, the text it prints out. The UI commands act on the named
/// object the way the scene's event wiring (Button onClick, EventTrigger, pointer handlers) would.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Appended to the unknown-command error at the end of Run.
    /// </summary>
    public const string Help =
        "commands: wait S | key NAME | click NAME | rclick NAME | enter NAME | exit NAME | drag FROM TO | " +
        "move X Z | attack X Z | hit PARTICLE TARGET | resolution W H | show | quit";

    /// <summary>The object the pointer is over (set by enter/rclick, cleared by exit).</summary>
    static GameObject hovered;

    public static string Execute(string line)
    {
        // Null input counts as empty. Blank lines and lines starting with # print nothing, so a
        // command script may carry comments.
        line = (line ?? "").Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return "";
        // Only the first space separates command from argument. For "drag Monster Green Hero" the
        // command is "drag" and the argument is "Monster Green Hero", which FindTwo splits later.
        int space = line.IndexOf(' ');
        string cmd = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        try
        {
            // A scene loaded by the command has started before the screen shows it.
            var marker = SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault();
            // Only the command word is lowercased. Object names in arg keep their case, and Find
            // compares them exactly.
            string output = Run(cmd.ToLowerInvariant(), arg);
            // A Unity object destroyed along with its scene compares false, so a missing marker
            // means the command switched scenes. If the scene had no root objects before the
            // command, marker is null and the two frames run as well.
            if (!marker && !Host.QuitRequested)
            {
                Host.Frame(); // Start of the scene's objects
                Host.Frame(); // Start of what they spawned in their first Update
            }
            return output;
        }
        catch (Exception e)
        {
            // Methods invoked by reflection in Call report their exceptions wrapped in
            // TargetInvocationException; the inner exception names the real error.
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            return "error: " + e.GetType().Name + ": " + e.Message + "\n";
        }
    }

    static string Run(string cmd, string arg)
    {
        GameObject go, other;
        float a, b;
        switch (cmd)
        {
            case "wait":
                // Invariant culture makes "0.5" parse the same under any locale. Negative
                // durations are refused.
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out a) || a < 0)
                    return "error: wait needs a number of seconds\n";
                Host.Run(a);
                return "";
            case "key":
                KeyCode key;
                // A lone digit names a number-row key, so "3" becomes "Alpha3". Longer names such
                // as "space" or "Escape" match KeyCode case-insensitively.
                string keyName = arg.Length == 1 && char.IsDigit(arg[0]) ? "Alpha" + arg : arg;
                // Enum.TryParse also accepts numeric strings such as "27" as raw enum values. The
                // int.TryParse test turns those away, so only key names pass.
                if (arg.Length == 0 || !Enum.TryParse(keyName, true, out key) || int.TryParse(keyName, out _))
                    return "error: unknown key '" + arg + "'\n";
                Host.PressKey(key);
                Host.Frame();
                return "";
            case "click":
                if (!Find(arg, out go)) return NoObject(arg);
                var button = go.GetComponent<Button>();
                if (!button) return "error: '" + arg + "' is not a button\n";
                // The pointer comes onto the button for the click and, unless it was there, leaves as `exit` does.
                bool over = hovered && Chain(hovered).Contains(go);
                if (!over) PointerTo(go);
                // Invoking onClick runs the registered listeners straight away, between the
                // pointer enter and exit.
                button.onClick.Invoke();
                if (!over) PointerOff(go);
                Host.Frame();
                return "";
            case "rclick":
                if (!Find(arg, out go)) return NoObject(arg);
                PointerTo(go);
                // Mouse button 1 is the right button. Hover moves onto the object first and stays
                // there afterwards, and two frames run after the press.
                Host.PressMouse(1);
                Host.Frame();
                Host.Frame();
                return "";
            case "enter":
                if (!Find(arg, out go)) return NoObject(arg);
                PointerTo(go);
                Host.Frame();
                return "";
            case "exit":
                if (!Find(arg, out go)) return NoObject(arg);
                PointerOff(go);
                Host.Frame();
                return "";
            case "drag":
                if (!FindTwo(arg, out go, out other)) return "error: drag needs two object names (FROM TO)\n";
                // The source gets mDrag, the target mDrop, and only then the source mEndDrag.
                // Scripts without a given method are passed over by Call.
                Call(go, "mDrag");
                Call(other, "mDrop");
                Call(go, "mEndDrag");
                Host.Frame();
                return "";
            case "move":
            case "attack":
                if (!TwoNumbers(arg, out a, out b)) return "error: " + cmd + " needs X Z\n";
                if (!Camera.main) return "error: no main camera\n";
                // X and Z are world coordinates on the plane y = 0. For "move 10 5" the pointer is
                // placed where the point (10, 0, 5) appears in the main camera's view.
                Host.MousePosition = Camera.main.WorldToScreenPoint(new Vector3(a, 0, b));
                // move presses the right button (1), attack the left button (0).
                Host.PressMouse(cmd == "move" ? 1 : 0);
                Host.Frame();
                return "";
            case "hit":
                if (!FindTwo(arg, out go, out other)) return "error: hit needs PARTICLE TARGET\n";
                // Of same-named particles (clones), the one aimed at the target hits it.
                go = SceneObjects().FirstOrDefault(o => o.name == go.name && o.activeInHierarchy && o.GetComponent<ParticleDmgScript>()
                         && o.GetComponent<ParticleDmgScript>().objectTargeted == other) ?? go;
                // SendMessage calls OnParticleCollision with the target on each script of the
                // particle object that defines it.
                go.SendMessage("OnParticleCollision", other);
                Host.Frame();
                return "";
            case "resolution":
                if (!TwoNumbers(arg, out a, out b) || a < 1 || b < 1) return "error: resolution needs W H\n";
                // The casts truncate, so "1280.9 720" sets 1280 by 720; values below 1 were
                // refused above. The false argument keeps the window out of full screen.
                Screen.SetResolution((int)a, (int)b, false);
                return "";
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return "";
            default:
                return "error: unknown command '" + cmd + "' (" + Help + ")\n";
        }
    }

    static string NoObject(string name) => "error: no object named '" + name + "'\n";

    static bool TwoNumbers(string arg, out float a, out float b)
    {
        // Removing empty entries means "3   4" still gives two parts. Anything other than exactly
        // two parts fails.
        var parts = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Both out values must be assigned even when the count test fails and neither TryParse
        // runs.
        a = b = 0;
        return parts.Length == 2
            && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out a)
            && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out b);
    }

    // ---------------------------------------------------------------- finding objects by name

    /// <summary>Every object of the active scene, depth first, inactive ones included.</summary>
    public static IEnumerable<GameObject> SceneObjects()
    {
        // Roots are pushed in reverse and children from last to first, so the pops come out in
        // hierarchy order: a root, then its first child and that child's whole subtree, then the
        // next child.
        var stack = new Stack<Transform>();
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects().Reverse())
            stack.Push(root.transform);
        while (stack.Count > 0)
        {
            var t = stack.Pop();
            // The sequence is lazy, so a transform destroyed between two steps compares false here
            // and is skipped.
            if (!t) continue;
            yield return t.gameObject;
            for (int i = t.childCount - 1; i >= 0; i--)
                stack.Push(t.GetChild(i));
        }
    }

    /// <summary>The first active object with that name, else the first inactive one.</summary>
    public static GameObject Find(string name)
    {
        // Names compare exactly and case-sensitively. With no match at all the result is null.
        GameObject inactive = null;
        foreach (var go in SceneObjects())
        {
            if (go.name != name) continue;
            if (go.activeInHierarchy) return go;
            if (!inactive) inactive = go;
        }
        return inactive;
    }

    /// <summary>
    /// True when some object in the active scene has exactly this name.
    /// </summary>
    static bool Find(string name, out GameObject go) => (go = Find(name)) != null;

    /// <summary>Two names separated by a space; names may contain spaces, so every split is tried.</summary>
    static bool FindTwo(string arg, out GameObject first, out GameObject second)
    {
        first = second = null;
        // Splits are tried from the leftmost space rightwards, and the first pair that both
        // resolve wins. "Monster Green Hero" tries "Monster" with "Green Hero", then "Monster
        // Green" with "Hero". On false, first may still hold an object; callers read the outputs
        // only on true.
        for (int i = arg.IndexOf(' '); i > 0; i = arg.IndexOf(' ', i + 1))
            if (Find(arg.Substring(0, i).Trim(), out first) && Find(arg.Substring(i + 1).Trim(), out second))
                return true;
        return false;
    }

    // ---------------------------------------------------------------- pointer events

    /// <summary>The objects a pointer over go is over: go and its ancestors (UI events reach the
    /// parents too), plus the hover detectors in its children (an enemy's MouseOverDetector).</summary>
    static List<GameObject> Chain(GameObject go)
    {
        // The list starts with go and its ancestors, in order from go up to its root.
        var list = new List<GameObject>();
        for (var t = go.transform; t; t = t.parent)
            list.Add(t.gameObject);
        // Inactive detectors are included too. A detector already in the list, such as one on go
        // itself, is not added twice.
        foreach (var mod in go.GetComponentsInChildren<MouseOverDetector>(true))
            if (!list.Contains(mod.gameObject)) list.Add(mod.gameObject);
        return list;
    }

    /// <summary>Moves the pointer onto go: exits what it leaves, enters what it reaches.</summary>
    static void PointerTo(GameObject go)
    {
        // Exits are sent before enters, and only objects whose membership changes get an event.
        // Moving from a button to its sibling exits the old button but leaves their shared parent
        // entered.
        var now = Chain(go);
        var before = hovered ? Chain(hovered) : new List<GameObject>();
        Pointer(before.Where(o => !now.Contains(o)), false);
        Pointer(now.Where(o => !before.Contains(o)), true);
        hovered = go;
    }

    /// <summary>Moves the pointer off go and its parents.</summary>
    static void PointerOff(GameObject go)
    {
        // Exit goes to the whole chain of go, whether or not it was entered. hovered is cleared
        // only when go is hovered itself or lies on hovered's chain, for instance as its parent.
        Pointer(Chain(go), false);
        if (hovered && Chain(hovered).Contains(go)) hovered = null;
    }

    static void Pointer(IEnumerable<GameObject> objects, bool enter)
    {
        // The objects are collected before any handler runs, and destroyed ones are skipped.
        foreach (var o in objects.ToList())
        {
            if (!o) continue;
            // Each object gets its own PointerEventData, built without an EventSystem.
            var data = new PointerEventData(null);
            foreach (var mb in o.GetComponents<MonoBehaviour>())
            {
                if (enter && mb is IPointerEnterHandler eh) eh.OnPointerEnter(data);
                if (!enter && mb is IPointerExitHandler xh) xh.OnPointerExit(data);
            }
            // After the interface handlers, mEnter or mExit runs on each script that has it, as an
            // EventTrigger entry would.
            Call(o, enter ? "mEnter" : "mExit");
        }
    }

    /// <summary>Calls a public parameterless method on each script of go that has it (an EventTrigger entry).</summary>
    static void Call(GameObject go, string method)
    {
        foreach (var mb in go.GetComponents<MonoBehaviour>())
        {
            // Only a public instance method with exactly this name and no parameters matches.
            // Every script on go that has one is called, in component order.
            var m = mb.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            // An exception thrown inside the method arrives wrapped in TargetInvocationException,
            // which Execute unwraps.
            if (m != null) m.Invoke(mb, null);
        }
    }

    // ---------------------------------------------------------------- show

    /// <summary>True when the graphic can be seen: active, enabled and no ancestor scaled to zero.</summary>
    static bool Visible(Behaviour g)
    {
        // After these checks, the loop walks from the graphic's own transform up to the root. A
        // scale of exactly zero on any axis hides the graphic.
        if (!g || !g.enabled || !g.gameObject.activeInHierarchy) return false;
        for (var t = g.transform; t; t = t.parent)
        {
            var s = t.localScale;
            if (s.x == 0 || s.y == 0 || s.z == 0) return false;
        }
        return true;
    }

    /// <summary>
    /// One decimal per axis: (12.34, 0, -3) prints as "(12.3, 0.0, -3.0)".
    /// </summary>
    static string P(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", v.x, v.y, v.z);

    /// <summary>
    /// At most one decimal, and none for whole numbers: 12.34 gives "12.3", 50 gives "50".
    /// </summary>
    static string F(float f) => f.ToString("0.#", CultureInfo.InvariantCulture);

    static string Show()
    {
        var sb = new StringBuilder();
        sb.Append("== ").Append(SceneManager.GetActiveScene().name).Append(" ==\n");
        var objects = SceneObjects().ToList();
        foreach (var go in objects)
        {
            foreach (var t in go.GetComponents<Text>())
                if (Visible(t))
                    sb.Append("  ").Append(go.name).Append(": ").Append((t.text ?? "").Replace("\n", " | ")).Append('\n');
            foreach (var r in go.GetComponents<RawImage>())
                if (Visible(r) && r.texture)
                    sb.Append("  [").Append(go.name).Append("] ").Append(r.texture.name).Append('\n');
        }
        // Only the first active object named Minimap counts. The icons are the Images on it and
        // its active children.
        var minimap = objects.FirstOrDefault(o => o.name == "Minimap" && o.activeInHierarchy);
        if (minimap)
            sb.Append("  minimap icons: ").Append(minimap.GetComponentsInChildren<Image>().Length).Append('\n');
        foreach (var go in objects)
        {
            if (!go.activeInHierarchy) continue;
            var oc = go.GetComponent<OcerlordController>();
            var hs = go.GetComponent<HealthScript>();
            // Objects with neither script are not listed. OcerlordController marks the hero and
            // takes precedence over a HealthScript on the same object.
            if (!oc && !hs) continue;
            sb.Append("  * ").Append(go.name);
            // Runestone and totem lines carry no level.
            if (oc)
                sb.Append(" (hero, lvl ").Append(oc.lvl).Append(oc.sword && oc.sword.activeSelf ? ", sword and shield" : ", no sword").Append(')');
            else if (!hs.runestone && !hs.totem)
                sb.Append(" (lvl ").Append(hs.level).Append(')');
            sb.Append(" at ").Append(P(go.transform.position)).Append(" health ");
            // The hero's maximum is its base HP plus the slot vitality bonus, printed unformatted.
            // Other objects print current and maximum health through F.
            if (oc)
                sb.Append(F(oc.healthPoint)).Append('/').Append(oc.baseHP + oc.slotVitalityBonus).Append(oc.isDead ? " DEAD" : "");
            else
                sb.Append(F(hs.healthPoint)).Append('/').Append(F(hs.maxHealth)).Append(hs.isDead ? " DEAD" : "");
            var skinned = go.GetComponent<SkinnedMeshRenderer>();
            var mesh = go.GetComponent<MeshRenderer>();
            // Out of view means the object has a SkinnedMeshRenderer or MeshRenderer that is
            // disabled.
            if ((skinned && !skinned.enabled) || (mesh && !mesh.enabled))
                sb.Append(" [out of view]");
            sb.Append('\n');
        }
        // What else the player sees and hears: camera, daylight, lamps, music.
        var world = new List<string>();
        if (Camera.main) world.Add("camera " + P(Camera.main.transform.position));
        // Only the first SunScript in hierarchy order decides between day and night.
        var sun = objects.Select(o => o.GetComponent<SunScript>()).FirstOrDefault(s => s);
        if (sun) world.Add(sun.isDay ? "day" : "night");
        // Lamps without a Light are ignored. The count puts enabled lights over all lamps, for
        // example "lamps lit 1/2".
        var lamps = objects.Select(o => o.GetComponent<LightScript>()).Where(l => l && l.l).ToList();
        if (lamps.Count > 0) world.Add("lamps lit " + lamps.Count(l => l.l.enabled) + "/" + lamps.Count);
        // The first AudioSource that has a clip stands for the music.
        var audio = objects.Select(o => o.GetComponent<AudioSource>()).FirstOrDefault(s => s && s.clip);
        if (audio) world.Add("music " + audio.clip.name + " volume " + audio.volume.ToString("0.00", CultureInfo.InvariantCulture));
        // The bracketed line is left out when none of these exist.
        if (world.Count > 0) sb.Append("  (").Append(string.Join(", ", world)).Append(")\n");
        return sb.ToString();
    }
}
