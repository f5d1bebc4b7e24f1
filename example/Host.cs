// The stand-in host: does Unity's part for the game's scripts. It runs frames (Start once
// before a behaviour's first Update, then Update), delivers taps (OnClick) and calls, and prints
// the active scene tree.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host
{
    /// <summary>
    /// Holds the behaviours that have already been given Start; the set only grows, so a behaviour
    /// is started at most once, even if its object is deactivated and activated again.
    /// </summary>
    private readonly HashSet<MonoBehaviour> _started = new HashSet<MonoBehaviour>();

    /// <summary>
    /// What the scripts threw during frames; each is printed, and the frames go on.
    /// </summary>
    public readonly List<Exception> Errors = new List<Exception>();

    /// <summary>
    /// Each frame gathers behaviours again from all current roots, so objects made during one frame
    /// are picked up at the next; within a frame, every newly alive behaviour gets Start before any
    /// behaviour gets Update.
    /// </summary>
    public void RunFrames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                behaviours.AddRange(root.transform.GetComponentsInChildren<MonoBehaviour>());
            }
            foreach (MonoBehaviour b in behaviours)
            {
                // Alive is tested first, so an inactive behaviour is not recorded and still gets
                // Start in the first frame it is active.
                if (Alive(b) && _started.Add(b))
                {
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                // Checked again because a Start, or an earlier Update in this frame, may have
                // destroyed or deactivated it.
                if (Alive(b))
                {
                    Call(b, "Update");
                }
            }
        }
    }

    private static bool Alive(MonoBehaviour b)
    {
        // Uses the object's bool test, then needs the object and all its parents to be active.
        return b && b.gameObject.activeInHierarchy;
    }

    private void Call(MonoBehaviour b, string method)
    {
        // Looks only for a parameterless Start or Update of any access; a private one declared on
        // a base class is not found, and a behaviour without one is skipped quietly.
        MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (m == null)
        {
            return;
        }
        try
        {
            m.Invoke(b, null);
        }
        catch (TargetInvocationException e)
        {
            // Only exceptions thrown inside the script are caught and kept; the frame goes on with
            // the next behaviour.
            Errors.Add(e.InnerException);
            Console.WriteLine(e.InnerException);
        }
    }

    /// <summary>
    /// The active object of that name, or null.
    /// </summary>
    public GameObject Find(string name)
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            // Matches by exact name; the first root with a match decides, and the first match
            // within it wins, so a duplicated name such as Message-Label reaches one object only.
            Transform found = root.transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == name);
            if (found != null)
            {
                return found.gameObject;
            }
        }
        return null;
    }

    private GameObject FindOrThrow(string name)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            throw new ArgumentException("no active object named " + name);
        }
        return go;
    }

    public void Click(string name)
    {
        // Every component with an OnClick gets it; an exception from one is rethrown to the
        // caller, not added to Errors.
        FindOrThrow(name).SendMessage("OnClick");
    }

    /// <summary>
    /// Calls a public method of one of the object's components, as other game code would; the
    /// arguments are converted to its parameter types.
    /// </summary>
    public object Send(string name, string method, params string[] args)
    {
        foreach (Component c in FindOrThrow(name).GetComponents<Component>())
        {
            // Every public method of that name, overloads included, is tried on every component in
            // order; the first whose parameters accept the arguments is called.
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == method))
            {
                object[] values = Convert(m.GetParameters(), args);
                if (values == null)
                {
                    continue;
                }
                try
                {
                    // The method's return value is passed back, which is null for a void method.
                    return m.Invoke(c, values);
                }
                catch (TargetInvocationException e)
                {
                    // Rethrows the script's own exception with its stack, so the caller sees it
                    // instead of a TargetInvocationException.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
        throw new ArgumentException("no method " + method + " on " + name + " takes " + args.Length + " arguments like these");
    }

    /// <summary>
    /// null when the arguments don't fit the parameters.
    /// </summary>
    private static object[] Convert(ParameterInfo[] parameters, string[] args)
    {
        // Example: for (int a, string b = "x"), the arguments ["3"] fit and b gets "x", while []
        // does not fit, since a has no default.
        if (args.Length > parameters.Length || parameters.Skip(args.Length).Any(p => !p.IsOptional))
        {
            return null;
        }
        object[] values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type t = parameters[i].ParameterType;
            if (i >= args.Length)
            {
                values[i] = parameters[i].DefaultValue;
            }
            else if (args[i] == "null" && !t.IsValueType)
            {
                values[i] = null;
            }
            else if (t == typeof(string))
            {
                values[i] = args[i];
            }
            else
            {
                int n;
                float f;
                bool b;
                // Invariant culture is used, so 1.5 parses as a float in any locale; an int
                // parameter rejects 1.5, which rules the method out.
                if (t == typeof(int) && int.TryParse(args[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                {
                    values[i] = n;
                }
                else if (t == typeof(float) && float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                {
                    values[i] = f;
                }
                else if (t == typeof(bool) && bool.TryParse(args[i], out b))
                {
                    values[i] = b;
                }
                else
                {
                    // Any other parameter type, or a word that doesn't parse, rules the method
                    // out.
                    return null;
                }
            }
        }
        return values;
    }

    /// <summary>
    /// The active scene tree: names, local positions, label text, sprite names and alpha.
    /// </summary>
    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Show(root.transform, 0, sb);
        }
        // TrimEnd drops the newline that follows the last object.
        return sb.ToString().TrimEnd('\n');
    }

    private static void Show(Transform t, int depth, StringBuilder sb)
    {
        // An inactive object is left out together with its whole subtree.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        // Two spaces of indent per depth, then the name and localPosition, e.g. "  MainView (0, 0,
        // 0)".
        sb.Append(' ', depth * 2).Append(t.name).Append(' ').Append(t.localPosition);
        UILabel label = t.gameObject.GetComponent<UILabel>();
        if (label != null)
        {
            // Newlines in label text are written as \n, so each object stays on one line.
            sb.Append(" text \"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
        }
        UISprite sprite = t.gameObject.GetComponent<UISprite>();
        if (sprite != null && sprite.spriteName != null)
        {
            sb.Append(" sprite ").Append(sprite.spriteName);
        }
        UIWidget widget = t.gameObject.GetComponent<UIWidget>();
        if (widget != null)
        {
            sb.Append(" alpha ").Append(widget.alpha.ToString(CultureInfo.InvariantCulture));
        }
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), depth + 1, sb);
        }
    }

    /// <summary>
    /// Runs one command line and returns what it did.
    /// </summary>
    public string Execute(string line)
    {
        string[] words = Split(line);
        if (words.Length == 0)
        {
            return "";
        }
        // A known word with the wrong number or kind of arguments falls through to the usage text,
        // as does an unknown word; errors from click and send are thrown, not returned.
        switch (words[0])
        {
            case "click":
                if (words.Length == 2)
                {
                    Click(words[1]);
                    return "clicked " + words[1];
                }
                break;
            case "send":
                if (words.Length >= 3)
                {
                    object result = Send(words[1], words[2], words.Skip(3).ToArray());
                    // A non-null result is appended through its ToString.
                    return "sent " + words[2] + " to " + words[1] + (result == null ? "" : ": " + result);
                }
                break;
            case "frames":
                int n;
                if (words.Length == 2 && int.TryParse(words[1], out n))
                {
                    RunFrames(n);
                    return "ran " + n + " frames";
                }
                break;
            case "show":
                return Show();
        }
        return "commands: click NAME | send NAME METHOD [ARGS] | frames N | show";
    }

    /// <summary>
    /// Splits on spaces; double quotes keep text with spaces together.
    /// </summary>
    private static string[] Split(string line)
    {
        var words = new List<string>();
        StringBuilder word = null;
        bool quoted = false;
        foreach (char ch in line)
        {
            // Quote marks are dropped and toggle quoting; starting a word here means that a pair
            // of quotes with nothing between them gives an empty argument.
            if (ch == '"')
            {
                quoted = !quoted;
                word = word ?? new StringBuilder();
            }
            else if (ch == ' ' && !quoted)
            {
                if (word != null)
                {
                    words.Add(word.ToString());
                }
                word = null;
            }
            else
            {
                word = (word ?? new StringBuilder()).Append(ch);
            }
        }
        // With an unclosed quote, the rest of the line stays in the last word.
        if (word != null)
        {
            words.Add(word.ToString());
        }
        return words.ToArray();
    }
}
