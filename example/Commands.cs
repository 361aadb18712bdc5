/*
 * Reads typed commands one line at a time and turns each into a call on EngineHost or a reflective
 * look into scene objects. Run hands lines to Execute, which dispatches on the first word. Find,
 * FindMethod and Show locate objects, methods and members by name, and Format prints values.
 * Numbers are parsed and printed with the invariant culture, so a decimal point is always a dot. A
 * failing command is logged as an error line, and the next line still runs.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The typed commands of the example: one a line (see README).
public static class Commands
{
    /// <summary>
    /// DeclaredOnly limits each lookup to one type's own members, which is why FindMethod and Show
    /// climb BaseType themselves; NonPublic lets private members be reached.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Run(TextReader input)
    {
        string line;
        // QuitRequested is checked before each read, so no line is read after a quit.
        while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
            Execute(line);
    }

    public static void Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        // After Trim the line is non-empty, so w[0] exists; a missing later word throws
        // IndexOutOfRangeException, which is logged as missing arguments.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest1 = Rest(line, 1), rest2 = Rest(line, 2), rest3 = Rest(line, 3);
        try
        {
            switch (w[0])
            {
                case "frames": EngineHost.Frames(int.Parse(w[1], Inv)); break;
                case "press": EngineHost.Press(rest1); break;
                case "hold": EngineHost.Hold(rest1); break;
                case "release": EngineHost.Release(rest1); break;
                // The last word is the value and the words between name the axis, so "axis Mouse X
                // 0.5" sets "Mouse X" to 0.5.
                case "axis": EngineHost.SetAxis(string.Join(" ", w, 1, w.Length - 2), float.Parse(w[w.Length - 1], Inv)); break;
                case "mouse": EngineHost.SetMouse(float.Parse(w[1], Inv), float.Parse(w[2], Inv)); break;
                case "send": Send(w[1], w[2], w.Length > 3 ? rest3 : null); break;
                case "type": Type(w[1], rest2); break;
                case "show": Show(w[1], w[2], w[3]); break;
                case "screen":
                    foreach (Text t in Active().SelectMany(o => o.GetComponents<Text>()))
                        EngineHost.Log(t.gameObject.name + ": " + t.text);
                    break;
                case "gizmos": DrawGizmos(); break;
                default: EngineHost.Log("error: unknown command: " + line); break;
            }
        }
        catch (IndexOutOfRangeException) { EngineHost.Log("error: missing arguments: " + line); }
        catch (FormatException) { EngineHost.Log("error: bad number: " + line); }
        catch (Exception e) { EngineHost.Log("error: " + line + ": " + e); }
    }

    // the text after the first n words
    static string Rest(string line, int n)
    {
        string s = line;
        for (int i = 0; i < n; i++)
        {
            // Each pass drops one word and the spaces after it, so "send Player Damage 25" with n
            // = 3 gives "25"; with fewer than n words the result is empty.
            int sp = s.IndexOf(' ');
            if (sp < 0) return "";
            s = s.Substring(sp + 1).TrimStart();
        }
        return s;
    }

    static GameObject[] Active()
    {
        return EngineHost.SceneObjects.Where(o => o != null && o.activeInHierarchy).ToArray();
    }

    static GameObject Find(string name, bool activeOnly)
    {
        // With duplicate names the first active match wins; inactive objects are searched only
        // when activeOnly is false.
        GameObject go = Active().FirstOrDefault(o => o.name == name);
        if (go == null && !activeOnly) go = EngineHost.SceneObjects.FirstOrDefault(o => o != null && o.name == name);
        if (go == null) EngineHost.Log("error: no " + (activeOnly ? "active " : "") + "object named " + name);
        return go;
    }

    static void Send(string objName, string method, string arg)
    {
        GameObject go = Find(objName, true);
        if (go == null) return;
        bool found = false;
        // Every component with a matching method is called, not only the first.
        foreach (Component c in go.GetComponents<Component>())
        {
            MethodInfo m = FindMethod(c.GetType(), method, arg != null);
            if (m == null) continue;
            found = true;
            ParameterInfo[] ps = m.GetParameters();
            // With no argument, a one-parameter method gets its type's default, 0 or null; a given
            // argument is converted with the invariant culture, so "25" becomes 25f for a float
            // parameter.
            object[] args = ps.Length == 0 ? null
                : new[] { arg == null ? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null)
                                      : Convert.ChangeType(arg, ps[0].ParameterType, Inv) };
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
        if (!found) EngineHost.Log("error: no method " + method + " on " + objName);
    }

    static MethodInfo FindMethod(Type t, string name, bool withArg)
    {
        for (; t != null; t = t.BaseType)
        {
            // The nearest type in the chain with any candidate of at most one parameter wins.
            // There the arity matching withArg is preferred, else the first candidate, so an
            // argument given to a parameterless method is dropped.
            MethodInfo[] ms = t.GetMethods(All).Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
            if (ms.Length > 0) return ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms[0];
        }
        return null;
    }

    static void Type(string objName, string text)
    {
        GameObject go = Find(objName, true);
        if (go == null) return;
        Text t = go.GetComponent<Text>();
        if (t == null) EngineHost.Log("error: " + objName + " has no Text");
        else t.text = text;
    }

    static void Show(string objName, string compName, string member)
    {
        GameObject go = Find(objName, false);
        if (go == null) return;
        // "GameObject" names the object itself; any other name picks the first component whose
        // short type name equals it.
        object c = compName == "GameObject" ? go : go.GetComponents<Component>().FirstOrDefault(k => k.GetType().Name == compName);
        if (c == null) { EngineHost.Log("error: " + objName + " has no " + compName); return; }
        for (Type t = c.GetType(); t != null; t = t.BaseType)
        {
            // At each level a field is tried before a property of that name.
            FieldInfo f = t.GetField(member, All);
            PropertyInfo p = f == null ? t.GetProperty(member, All) : null;
            if (f == null && p == null) continue;
            object v = f != null ? f.GetValue(c) : p.GetValue(c);
            EngineHost.Log(objName + " " + compName + " " + member + " = " + Format(v));
            return;
        }
        EngineHost.Log("error: " + compName + " has no member " + member);
    }

    static string Format(object v)
    {
        if (v == null) return "null";
        if (v is string s) return s;
        // Lists are joined element by element through Format, so List<int> { 30, 0, 0 } prints as
        // "30, 0, 0".
        if (v is IList e) return string.Join(", ", e.Cast<object>().Select(Format));
        if (v is IFormattable f) return f.ToString(null, Inv);
        return v.ToString();
    }

    static void DrawGizmos()
    {
        // The behaviours are collected into an array before any call, so objects that a call
        // creates or activates do not join this pass.
        foreach (MonoBehaviour b in Active().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
        {
            MethodInfo m = FindMethod(b.GetType(), "OnDrawGizmos", false);
            if (m == null) continue;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
        foreach (Gizmos.Shape shape in Gizmos.drawn) EngineHost.Log(shape.ToString());
        // Clearing makes the next gizmos command log only the shapes its own calls drew.
        Gizmos.drawn.Clear();
    }
}
