// The host: does what Unity's player does. It builds the scenes, loads Play, then reads typed
// commands from standard input, one a line, runs frames and prints what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns each text command into messages, input state and frames on Engine, then answers with a
/// line of text; Show prints the active hierarchy so the effect of each command can be read back.
/// </summary>
public static class Host
{
    /// <summary>
    /// The scenes must be registered before LoadScene can find "Play"; the one frame after it lets
    /// the loaded scene run once before the first command is read.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Play");
        Engine.Frame();
    }

    public static void Main()
    {
        Start();
        string line;
        // Reads until end of input, when ReadLine returns null; blank lines are skipped and every
        // other line is trimmed and answered with Run's result, which for show spans several
        // lines.
        while ((line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) Console.WriteLine(Run(line.Trim()));
    }

    /// <summary>Runs one command and returns what it did.</summary>
    public static string Run(string command)
    {
        // Splits at the first space only, so "drag 1,2 3,4" gives the command "drag" and rest "1,2
        // 3,4", spaces kept.
        string[] words = command.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap": return Tap(rest);
            // Each space-separated x,y pair becomes one point, so "drag 0,0 10,5" drags through
            // (0,0) and then (10,5).
            case "drag": return Drag(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Point).ToArray());
            // Escape is held down for one frame and released in the next, so code that polls the
            // key sees it pressed and then let go.
            case "back":
                Engine.Key(KeyCode.Escape, true);
                Engine.Frame();
                Engine.Key(KeyCode.Escape, false);
                Engine.Frame();
                return "back";
            // A missing or non-numeric duration makes float.Parse throw, and nothing here catches
            // it.
            case "wait": return Wait(float.Parse(rest, CultureInfo.InvariantCulture));
            case "hit": return Contact(rest, "Enter");
            case "part": return Contact(rest, "Exit");
            case "show": return Show();
            default: return "unknown command: " + words[0];
        }
    }

    /// <summary>The active object of that name; "NAME#2" is the second of that name.</summary>
    public static GameObject Find(string name)
    {
        // "Tab#2" finds the second "Tab" in hierarchy order. If the text after # is not a number,
        // TryParse sets k to 0 and the whole name is searched; Skip(-1) skips nothing, so "#0"
        // also returns the first match. hash > 0 leaves a leading # in the name.
        int k = 1, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
        return Tree().Where(g => g.name == name).Skip(k - 1).FirstOrDefault();
    }

    /// <summary>
    /// The active objects depth-first, each parent before its children, with the depth that Walk
    /// pairs to each dropped.
    /// </summary>
    static IEnumerable<GameObject> Tree() => Walk(0).Select(x => x.Item1);

    /// <summary>
    /// Starts from the parentless objects in Engine.Objects order, then visits children by index;
    /// an inactive object is filtered out before recursion, so its whole subtree is skipped.
    /// </summary>
    static IEnumerable<(GameObject, int)> Walk(int depth, Transform t = null) =>
        (t == null ? Engine.Objects.Where(g => g.transform.parent == null).Select(g => g.transform) : Enumerable.Range(0, t.childCount).Select(t.GetChild))
            .Where(c => c.gameObject.activeInHierarchy).SelectMany(c => new[] { (c.gameObject, depth) }.Concat(Walk(depth + 1, c)));

    /// <summary>
    /// A disabled BoxCollider blocks the tap, but an object without one still gets OnClick. The
    /// frame after the message lets the click's effects run before the reply.
    /// </summary>
    public static string Tap(string name)
    {
        GameObject g = Find(name);
        if (g == null) return "no active object " + name;
        BoxCollider box = g.GetComponent<BoxCollider>();
        if (box != null && !box.enabled) return name + " does not respond (its collider is disabled)";
        g.SendMessage("OnClick");
        Engine.Frame();
        return "tapped " + name;
    }

    /// <summary>
    /// Each point is held for one frame and the pointer is then released at the last point, so n
    /// points take n + 1 frames.
    /// </summary>
    public static string Drag(params Vector2[] points)
    {
        if (points.Length == 0) return "drag needs points";
        foreach (Vector2 p in points)
        {
            Engine.Pointer(p, true);
            Engine.Frame();
        }
        Engine.Pointer(points[points.Length - 1], false);
        Engine.Frame();
        return "dragged " + string.Join(" ", points);
    }

    /// <summary>
    /// Expects "x,y" with invariant-culture numbers; text without a comma throws on xy[1].
    /// </summary>
    static Vector2 Point(string text)
    {
        string[] xy = text.Split(',');
        return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
    }

    public static string Wait(float seconds)
    {
        // One frame counts as 0.02 s, rounded to the nearest count: 1 s runs 50 frames, and 0.5 s
        // runs 25.
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Engine.Frame();
        return "waited " + seconds + " s";
    }

    /// <summary>The physics engine reports that two objects touch ("Enter") or separate ("Exit").</summary>
    public static string Contact(string names, string phase)
    {
        // Anything other than exactly two names leaves a and b null and gives the "no active
        // objects" reply.
        string[] ab = names.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject a = ab.Length == 2 ? Find(ab[0]) : null, b = ab.Length == 2 ? Find(ab[1]) : null;
        if (a == null || b == null) return "no active objects " + names;
        // One trigger collider on either side makes both sides get trigger messages; otherwise
        // both get collision messages. "hit Ball Zone" with the zone's trigger collider sends
        // OnTriggerEnter2D to both objects.
        bool trigger = a.GetComponents<Collider2D>().Concat(b.GetComponents<Collider2D>()).Any(c => c.isTrigger);
        // Each object is told about the other, a first and then b.
        foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) })
        {
            // The other's first Collider2D is passed, or null if it has none.
            if (trigger) self.SendMessage("OnTrigger" + phase + "2D", other.GetComponent<Collider2D>());
            else self.SendMessage("OnCollision" + phase + "2D", new Collision2D(other));
        }
        Engine.Frame();
        return (phase == "Enter" ? "hit " : "parted ") + names;
    }

    /// <summary>The screen as text: the scene, then each active object that shows something.</summary>
    public static string Show()
    {
        // Objects that add nothing are left out, but their depth still indents their shown
        // children by 2 + 2 × depth spaces.
        StringBuilder s = new StringBuilder("scene " + Engine.SceneName);
        foreach ((GameObject g, int depth) in Walk(0))
        {
            List<string> parts = new List<string>();
            foreach (Component c in g.GetComponents<Component>())
            {
                // "(red)" appears only when the label's color equals Color.red exactly.
                if (c is UILabel l) parts.Add("label \"" + l.text + "\"" + (l.color == Color.red ? " (red)" : ""));
                if (c is UISprite sp) parts.Add("sprite " + sp.spriteName);
                if (c is UI2DSprite picture) parts.Add("sprite " + picture.sprite2D);
                if (c is Text t) parts.Add("text \"" + t.text + "\"");
                // UILine prints its positions plus the quad count of its mesh; LineRenderer prints
                // only its positions, cut to 2D.
                if (c is UILine line) parts.Add("line " + string.Join(" ", Enumerable.Range(0, line.numPositions).Select(i => line.GetPosition(i))) + " (" + line.mesh.quads.Count + " quads)");
                if (c is LineRenderer r) parts.Add("line " + string.Join(" ", Enumerable.Range(0, r.positionCount).Select(i => (Vector2)r.GetPosition(i))));
                if (c is Rigidbody2D body) parts.Add("body " + (body.isKinematic ? "kinematic" : "dynamic") + " mass " + body.mass.ToString("0.###", CultureInfo.InvariantCulture) + " velocity " + body.velocity);
                if (c is RawImage image) parts.Add("rect " + image.uvRect);
                // Tweened and scrolling objects print their local position as a 2D point.
                if (c is TweenPosition || c is UIScrollView) parts.Add("at " + (Vector2)g.transform.localPosition);
                if (c is AudioSource music) parts.Add("music " + (music.enabled ? "on" : "off"));
            }
            if (parts.Count > 0) s.Append("\n" + new string(' ', 2 + 2 * depth) + g.name + ": " + string.Join(", ", parts));
        }
        return s.ToString();
    }
}
