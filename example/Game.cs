// The start: the host's part of the engine. It builds the scenes (Scenes.cs), starts at the main menu and
// plays typed commands: touches at world points, clicks of the scene's UI buttons, waiting, and show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using admob;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A UI button of a scene: a click calls a method of its target by name, with the typed value, else the
/// button's own argument.
/// </summary>
public class Button : MonoBehaviour
{
    /// <summary>
    /// The component whose method a click invokes; Click looks the method up on this object's
    /// runtime type, so the method may come from any script.
    /// </summary>
    public Component target;
    /// <summary>
    /// Matched by name only: Click takes the first public method with this name, so overloads are
    /// not told apart.
    /// </summary>
    public string method;
    /// <summary>
    /// Passed to every parameter of the method when the click command carries no typed value of its
    /// own.
    /// </summary>
    public string argument;
}

/// <summary>
/// Keeps the held fingers between commands, so down, move, up, click and wait all share one touch
/// state across input lines.
/// </summary>
public static class Game
{
    /// <summary>
    /// Printed once at start and again for any unknown command word.
    /// </summary>
    public const string Help = "commands: down x y [x y] | move x y [x y] | up | click name[#n] [value] | wait seconds | show | quit";

    // Where the fingers are held, on the screen.
    static readonly List<Vector2> fingers = new List<Vector2>();

    /// <summary>
    /// Each line is run in full before the next one is read. The loop checks Application.quit
    /// before it reads another line.
    /// </summary>
    public static void Main()
    {
        // The screen size: $SCREEN as widthxheight, 1920x1080 by default.
        string[] screen = (Environment.GetEnvironmentVariable("SCREEN") ?? "1920x1080").Split('x');
        // A value such as 1280x720 gives a width of 1280 and a height of 720. The size is set
        // before Start, so the first frame and the camera mapping already use it.
        Screen.width = int.Parse(screen[0]);
        Screen.height = int.Parse(screen[1]);
        Start();
        Console.WriteLine(Help);
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;) Run(line);
    }

    /// <summary>
    /// Resets the engine, the ads and the fingers before the scenes are registered, so calling
    /// Start again begins from a clean state. Scene 0 is the main menu, the first scene that
    /// Scenes.Register adds. One frame then runs so its objects are set up before the first
    /// command.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Admob.Reset();
        fingers.Clear();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so extra spaces between numbers do no harm. A first word
        // starting with # marks the line as a comment.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            case "down":
            case "move":
                var points = new List<Vector2>();
                // Numbers are read as world x y pairs, and the i + 1 bound drops an odd one at the
                // end: "down 1 2 3" gives a single point. Each pair is mapped to screen pixels
                // through the main camera, as a real finger would be.
                for (int i = 1; i + 1 < w.Length; i += 2)
                    points.Add(Camera.main.WorldToScreenPoint(new Vector3(Number(w[i]), Number(w[i + 1]))));
                Touch(w[0] == "down" ? TouchPhase.Began : TouchPhase.Moved, points);
                break;
            case "up":
                // The fingers end where they were last held. The list is copied first because
                // Touch clears and refills fingers.
                Touch(TouchPhase.Ended, fingers.ToList());
                fingers.Clear();
                // An extra frame with no touches, so scripts see the fingers gone after the frame
                // in which they ended.
                Engine.Frame();
                break;
            case "click":
                // Up to two words after the name become the value, joined by a space. For example
                // "click Place 1 2" passes "1 2", which Argument can read as a Vector3. Any
                // further words are ignored.
                Click(w[1], w.Length > 2 ? w[2] + (w.Length > 3 ? " " + w[3] : "") : null);
                // Fingers that are still held are reported as stationary during the click's frame,
                // so a drag in progress is not seen as a release.
                Engine.Frame(Held());
                break;
            case "wait":
                // Seconds are turned into a whole count of fixed steps. With a fixedDeltaTime of
                // 0.02, "wait 1" runs 50 frames, and a wait shorter than half a step runs none.
                for (int i = Mathf.RoundToInt(Number(w[1]) / Time.fixedDeltaTime); i > 0; i--) Engine.Frame(Held());
                break;
            case "show":
                Console.Write(Show());
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same way whatever the host's locale is.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Builds one touch per point, with finger ids in order. Each delta is measured from the same
    /// finger's last position; it is zero on Began or for a finger that was not held before.
    /// Example: a finger held at (100, 100) that moves to (110, 90) gets a delta of (10, -10).
    /// </summary>
    static void Touch(TouchPhase phase, List<Vector2> points)
    {
        var touches = new Touch[points.Count];
        for (int i = 0; i < points.Count; i++)
            touches[i] = new Touch
            {
                fingerId = i,
                position = points[i],
                deltaPosition = phase == TouchPhase.Began || i >= fingers.Count ? Vector2.zero : points[i] - fingers[i],
                phase = phase
            };
        // The held list is replaced only after the deltas are worked out, because they read the
        // old positions.
        fingers.Clear();
        fingers.AddRange(points);
        Engine.Frame(touches);
    }

    /// <summary>
    /// Reports every held finger as Stationary at its stored position, for frames that carry no new
    /// touch command.
    /// </summary>
    static Touch[] Held() => fingers.Select((p, i) => new Touch { fingerId = i, position = p, phase = TouchPhase.Stationary }).ToArray();

    /// <summary>The active objects, parents before their children.</summary>
    public static IEnumerable<GameObject> Active()
    {
        // Walks depth-first and yields a parent before its children. It follows only children that
        // are active themselves.
        IEnumerable<GameObject> Tree(Transform t) =>
            new[] { t.gameObject }.Concat(t.Cast<Transform>().Where(c => c.gameObject.activeSelf).SelectMany(Tree));
        // ToList takes all the active roots at once, before any tree is walked.
        return Engine.objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList().SelectMany(g => Tree(g.transform));
    }

    /// <summary>Clicks the n-th active object of that name: its button, then its pointer handlers.</summary>
    public static void Click(string name, string value = null)
    {
        // "name#n" picks the n-th match counting from 1, so Tile#3 is the third active Tile in
        // Active order. Without # the first match is used.
        string[] parts = name.Split('#');
        GameObject go = Active().Where(g => g.name == parts[0]).Skip(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0).FirstOrDefault();
        // An unknown name, or an n beyond the number of matches, only prints a message.
        if (go == null)
        {
            Console.WriteLine("nothing active is called " + name);
            return;
        }
        try
        {
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                MethodInfo m = button.target.GetType().GetMethods().First(x => x.Name == button.method);
                // Each parameter receives the same string converted to its own type. A method with
                // no parameters gets an empty array, so any value is ignored.
                object[] args = m.GetParameters().Select(p => Argument(value ?? button.argument, p.ParameterType)).ToArray();
                m.Invoke(button.target, args);
            }
            // The pointer handlers run whether or not a Button was found, Up before Click, both
            // with a fresh event for the current EventSystem.
            var data = new PointerEventData(EventSystem.current);
            go.GetComponent<IPointerUpHandler>()?.OnPointerUp(data);
            go.GetComponent<IPointerClickHandler>()?.OnPointerClick(data);
        }
        catch (TargetInvocationException e)
        {
            // Only exceptions thrown inside the invoked method are caught here. They are logged by
            // their inner exception, and the command loop goes on.
            Debug.LogException(e.InnerException);
        }
    }

    static object Argument(string s, Type type)
    {
        // Every type except Vector3 goes through Convert.ChangeType, so "2" becomes int 2 for a
        // scene index.
        if (type != typeof(Vector3)) return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        // A Vector3 value is written as space-separated numbers, and only x and y are read: "1 2"
        // gives (1, 2, 0).
        float[] v = s.Split(' ').Select(Number).ToArray();
        return new Vector3(v[0], v[1]);
    }

    /// <summary>The scene's active objects with their positions (but for the UI), turns, scales, cameras, texts, colours and lines.</summary>
    public static string Show()
    {
        var text = new StringBuilder("scene " + Engine.scenes[Engine.scene].name + "\n");
        foreach (GameObject go in Active())
        {
            // The depth counts ancestors, and indents by two spaces per level. The root found on
            // the way up also tells UI objects apart, because they sit under an object named
            // Canvas.
            int depth = 0;
            Transform root = go.transform;
            for (; root.parent != null; root = root.parent) depth++;
            text.Append(new string(' ', depth * 2) + go.name);
            if (root.name != "Canvas") text.Append(" at " + (Vector2)go.transform.position);
            Vector3 turn = go.transform.eulerAngles;
            // An angle within half a degree of 0 or 360 counts as no turn. The z angle prints as a
            // plain turn, while x and y name their axis.
            foreach (var (about, angle) in new[] { ("", turn.z), (" about x", turn.x), (" about y", turn.y) })
                if (Math.Abs(angle) > 0.5f && Math.Abs(angle - 360) > 0.5f) text.Append($" turned{about} {angle:F0}");
            if (go.transform.localScale != Vector3.one) text.Append(" scale " + go.transform.localScale);
            if (go.GetComponent<Camera>() is Camera cam)
                text.Append($" size {cam.orthographicSize:F2} rect ({cam.rect.x:F3}, {cam.rect.y:F3}, {cam.rect.width:F3}, {cam.rect.height:F3})");
            // Line renderers are skipped here and reported by their points further down.
            if (go.GetComponent<Renderer>() is Renderer renderer && !(renderer is LineRenderer)) text.Append(" " + renderer.material.color);
            if (go.GetComponent<Light>() is Light light) text.Append(" light " + light.color);
            if (go.GetComponent<Text>() is Text label) text.Append($" \"{label.text}\"");
            if (go.GetComponent<Image>() is Image image)
                text.Append((image.sprite != null ? " sprite " + image.sprite.name : "") + (image.color.r != 1 || image.color.b != 1 ? " " + image.color : ""));
            // An empty line prints nothing. Otherwise the point count and the last point are
            // shown.
            if (go.GetComponent<LineRenderer>() is LineRenderer line && line.positionCount > 0)
                text.Append($" line of {line.positionCount} to {(Vector2)line.GetPosition(line.positionCount - 1)}");
            text.Append('\n');
        }
        if (Admob.Instance().banners.Count > 0) text.Append("banner shown\n");
        return text.ToString();
    }
}
