// Stand-in for the iTween plug-in: each tween is a component on the tweened object that
// interpolates in game time (linear easing), then sends its oncomplete message. A new tween of the
// same kind on an object replaces the old one. Hashtable keys are matched without regard to case.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only linear exists, so any easetype or looptype in the hash is ignored. iTween eases with
    /// easeOutExpo by default and honours loops.
    /// </summary>
    public enum EaseType { linear }
    public enum LoopType { none }

    [NonSerialized] string kind;
    [NonSerialized] Hashtable args;
    [NonSerialized] float duration, elapsed;
    [NonSerialized] bool paused, stopped;
    [NonSerialized] Vector3 from, to;
    [NonSerialized] Vector3[] path;
    [NonSerialized] Color[] colorsFrom;
    [NonSerialized] Color colorTo;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void MoveBy(GameObject target, Vector3 amount, float time) { Launch(target, "moveby", Hash("amount", amount, "time", time)); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, "color", Hash("alpha", alpha, "time", time)); }
    public static void FadeFrom(GameObject target, float alpha, float time) { Launch(target, "color", Hash("alpha", alpha, "time", time, "from", true)); }
    public static void ColorTo(GameObject target, Color color, float time) { Launch(target, "color", Hash("color", color, "time", time)); }

    public static void Stop(GameObject target) { Stop(target, false); }
    public static void Stop(GameObject target, bool includechildren)
    {
        foreach (iTween t in Tweens(target, includechildren)) t.Finish(false);
    }
    public static void Pause(GameObject target) { foreach (iTween t in Tweens(target, false)) t.paused = true; }
    public static void Resume(GameObject target) { foreach (iTween t in Tweens(target, false)) t.paused = false; }

    static IEnumerable<iTween> Tweens(GameObject target, bool includeChildren)
    {
        return (includeChildren ? target.GetComponentsInChildren<iTween>(true) : target.GetComponents<iTween>()).Where(t => !t.stopped);
    }

    /// <summary>The dense points of the smooth curve through the nodes (first nodes[0], last the last node).</summary>
    public static List<Vector3> GetDrawPath(Vector3[] nodes)
    {
        List<Vector3> points = new List<Vector3>();
        int count = nodes.Length * 20;
        for (int i = 0; i <= count; i++) points.Add(PointOnPath(nodes, i / (float)count));
        return points;
    }

    /// <summary>A Catmull-Rom curve through every node, with the ends extended straight.</summary>
    static Vector3 PointOnPath(Vector3[] nodes, float t)
    {
        if (nodes.Length == 1) return nodes[0];
        int sections = nodes.Length - 1;
        int s = Math.Min((int)Math.Floor(t * sections), sections - 1);
        float u = t * sections - s;
        Vector3 p1 = nodes[s], p2 = nodes[s + 1];
        Vector3 p0 = s > 0 ? nodes[s - 1] : p1 + (p1 - p2);
        Vector3 p3 = s + 2 < nodes.Length ? nodes[s + 2] : p2 + (p2 - p1);
        return .5f * ((-p0 + 3f * p1 - 3f * p2 + p3) * (u * u * u) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (-p0 + p2) * u + 2f * p1);
    }

    static float PathLength(Vector3[] nodes)
    {
        List<Vector3> points = GetDrawPath(nodes);
        float length = 0;
        for (int i = 1; i < points.Count; i++) length += Vector3.Distance(points[i - 1], points[i]);
        return length;
    }

    static void Launch(GameObject target, string kind, Hashtable raw)
    {
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry e in raw) args[e.Key.ToString().ToLowerInvariant()] = e.Value;
        foreach (iTween old in Tweens(target, false).Where(t => t.kind == kind || t.kind == "moveby" && kind == "move").ToList()) old.Finish(false);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.Begin();
    }

    static float Number(object o) { return Convert.ToSingle(o); }

    void Begin()
    {
        Transform t = transform;
        switch (kind)
        {
            case "move":
                from = t.position;
                if (args.ContainsKey("path"))
                {
                    List<Vector3> nodes = ((Vector3[])args["path"]).ToList();
                    if (nodes[0] != from) nodes.Insert(0, from);
                    path = nodes.ToArray();
                    to = path[path.Length - 1];
                }
                else to = Target(from, "position");
                break;
            case "moveby":
                from = t.position;
                to = from + (Vector3)args["amount"];
                break;
            case "scale":
                from = t.localScale;
                to = Target(from, "scale");
                break;
            case "rotate":
                from = t.eulerAngles;
                to = Target(from, "rotation");
                break;
            case "color":
                Color[] current = Colors();
                Color first = current.Length > 0 ? current[0] : Color.white;
                colorTo = args.ContainsKey("color") ? (Color)args["color"] : new Color(first.r, first.g, first.b, Number(args["alpha"]));
                if (args.ContainsKey("from"))
                {
                    // FadeFrom: jump to the given alpha, then return to the colours the object had.
                    colorsFrom = current.Select(c => new Color(c.r, c.g, c.b, colorTo.a)).ToArray();
                    SetColors(colorsFrom);
                    colorTo = first;
                }
                else colorsFrom = current;
                break;
        }
        // A delay key is ignored here, while iTween waits that long before it starts.
        if (args.ContainsKey("time")) duration = Number(args["time"]);
        else if (args.ContainsKey("speed"))
            duration = (path != null ? PathLength(path) : Vector3.Distance(from, to)) / Number(args["speed"]);
        else duration = 1;
    }

    Vector3 Target(Vector3 current, string key)
    {
        Vector3 v = args.ContainsKey(key) ? (args[key] is Transform ? ((Transform)args[key]).position : (Vector3)args[key]) : current;
        if (args.ContainsKey("x")) v.x = Number(args["x"]);
        if (args.ContainsKey("y")) v.y = Number(args["y"]);
        if (args.ContainsKey("z")) v.z = Number(args["z"]);
        return v;
    }

    Color[] Colors()
    {
        List<Color> colors = new List<Color>();
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
            colors.Add(r is SpriteRenderer ? ((SpriteRenderer)r).color : r.material.color);
        return colors.ToArray();
    }

    void SetColors(Color[] colors)
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length && i < colors.Length; i++)
        {
            if (renderers[i] is SpriteRenderer) ((SpriteRenderer)renderers[i]).color = colors[i];
            else renderers[i].material.color = colors[i];
        }
    }

    void Apply(float p)
    {
        Transform t = transform;
        switch (kind)
        {
            case "move":
                t.position = path != null ? PointOnPath(path, p) : Vector3.LerpUnclamped(from, to, p);
                break;
            case "moveby": t.position = Vector3.LerpUnclamped(from, to, p); break;
            case "scale": t.localScale = Vector3.LerpUnclamped(from, to, p); break;
            case "rotate": t.eulerAngles = Vector3.LerpUnclamped(from, to, p); break;
            case "color": SetColors(colorsFrom.Select(c => Color.Lerp(c, colorTo, p)).ToArray()); break;
        }
    }

    void Update()
    {
        if (stopped || paused) return;
        elapsed += Time.deltaTime;
        if (elapsed + 1e-4f < duration) { Apply(elapsed / duration); return; }
        Apply(1);
        Finish(true);
    }

    void Finish(bool complete)
    {
        if (stopped) return;
        stopped = true;
        Destroy(this);
        if (!complete || !args.ContainsKey("oncomplete")) return;
        object target = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] : gameObject;
        GameObject receiver = target as GameObject ?? ((Component)target).gameObject;
        receiver.SendMessage((string)args["oncomplete"], args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Stand-in for iTweenPath: a named list of nodes, found by GetPath while enabled in the scene.</summary>
public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    static iTweenPath Named(string requestedName)
    {
        foreach (GameObject go in EngineHost.SceneObjects())
            foreach (iTweenPath p in go.GetComponents<iTweenPath>())
                if (go.activeInHierarchy && p.enabled && string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase)) return p;
        Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
        return null;
    }

    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath p = Named(requestedName);
        return p == null ? null : p.nodes.ToArray();
    }

    public static Vector3[] GetPathReversed(string requestedName)
    {
        iTweenPath p = Named(requestedName);
        if (p == null) return null;
        List<Vector3> copy = new List<Vector3>(p.nodes);
        copy.Reverse();
        return copy.ToArray();
    }
}
