// Working replacement for the iTween tweening library: MoveTo ("position" or "path") and ScaleTo
// ("scale") over "time" with "easetype" and "looptype", stepped in Update; Stop ends them.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutCubic }
    public enum LoopType { none, loop }

    Vector3[] points;
    bool scale;
    float time, elapsed;
    EaseType ease;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.position;
        Vector3[] path = args["path"] as Vector3[];
        // A path is followed in straight segments, whereas iTween bends it into a curve.
        Vector3[] points = path != null ? Prepend(from, path) : new[] { from, (Vector3)args["position"] };
        Launch(target, points, false, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, new[] { target.transform.localScale, (Vector3)args["scale"] }, true, args);
    }

    public static void Stop(GameObject target)
    {
        foreach (Component c in target.components.ToArray())
            if (c is iTween t && t.enabled)
            {
                t.enabled = false;
                Destroy(t);
            }
    }

    static Vector3[] Prepend(Vector3 first, Vector3[] rest)
    {
        Vector3[] all = new Vector3[rest.Length + 1];
        all[0] = first;
        rest.CopyTo(all, 1);
        return all;
    }

    static void Launch(GameObject target, Vector3[] points, bool scale, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.points = points;
        t.scale = scale;
        t.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        // With no easetype given, motion eases out cubically, where iTween defaults to
        // easeOutExpo.
        t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutCubic;
        t.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = Mathf.Clamp01(time <= 0 ? 1 : elapsed / time);
        if (ease == EaseType.easeOutCubic) p = 1 - Mathf.Pow(1 - p, 3);
        // Piecewise linear along the points.
        float f = p * (points.Length - 1);
        int i = Mathf.FloorToInt(f);
        Vector3 v = i >= points.Length - 1 ? points[points.Length - 1] : Vector3.Lerp(points[i], points[i + 1], f - i);
        if (scale) transform.localScale = v; else transform.position = v;
        if (elapsed < time) return;
        if (loop == LoopType.loop) elapsed = 0;
        else { enabled = false; Destroy(this); }
    }
}
