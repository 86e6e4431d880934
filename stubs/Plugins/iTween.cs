// Stand-in for the iTween tweening plug-in: a small working replacement with the calls the game
// makes. MoveTo along a path of transforms, MoveBy, RotateBy (in fractions of a turn), Stop and
// Hash; keys are read without regard to case; time, delay, the easings linear, easeInOutExpo and
// easeInOutBack, loop type pingPong, and oncomplete sent to oncompletetarget at the end.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutExpo, easeInOutBack }
    public enum LoopType { none, loop, pingPong }

    Hashtable args;
    Vector3[] points;
    float[] lengths;
    Vector3 moveBy, rotateBy;
    Vector3 startPosition;
    Quaternion startRotation;
    float duration, delay, elapsed;
    EaseType ease;
    LoopType loop;
    bool forward = true, running;

    public static Hashtable Hash(params object[] pairs)
    {
        var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args).SetPath(); }
    public static void MoveBy(GameObject target, Hashtable args) { var t = Launch(target, args); t.moveBy = t.Amount(); }
    public static void RotateBy(GameObject target, Hashtable args) { var t = Launch(target, args); t.rotateBy = t.Amount() * 360f; }

    public static void Stop(GameObject target)
    {
        foreach (var t in target.GetComponents<iTween>()) { t.running = false; Destroy(t); }
    }

    static iTween Launch(GameObject target, Hashtable args)
    {
        var t = target.AddComponent<iTween>();
        t.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        t.duration = t.Number("time", 1f);
        t.delay = t.Number("delay", 0f);
        // Without an easetype the tween is linear here, while iTween defaults to easeOutExpo;
        // names other than the three listed also fall back to linear.
        t.ease = t.Enum("easetype", EaseType.linear);
        t.loop = t.Enum("looptype", LoopType.none);
        t.running = true;
        return t;
    }

    Vector3 Amount() { return new Vector3(Number("x", 0f), Number("y", 0f), Number("z", 0f)); }

    float Number(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

    T Enum<T>(string key, T fallback) where T : struct
    {
        object v = args[key];
        if (v is T t) return t;
        return v != null && System.Enum.TryParse(v.ToString(), true, out T parsed) ? parsed : fallback;
    }

    void SetPath()
    {
        object path = args["path"];
        // Nodes are joined by straight segments at constant speed, whereas iTween runs a curved
        // path through them; MoveTo given position or x/y/z instead of path leaves the object
        // still here.
        var nodes = path is Transform[] ts ? ts.Select(x => x.position) : path is Vector3[] vs ? vs : new Vector3[0];
        points = new[] { transform.position }.Concat(nodes).ToArray();
        lengths = new float[points.Length];
        for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
    }

    void Start()
    {
        startPosition = transform.position;
        startRotation = transform.localRotation;
    }

    void Update()
    {
        if (!running) return;
        if (delay > 0) { delay -= Time.deltaTime; return; }
        elapsed += Time.deltaTime;
        float p = Mathf.Clamp01(duration > 0 ? elapsed / duration : 1f);
        Apply(Ease(forward ? p : 1f - p));
        if (p < 1f) return;
        if (loop == LoopType.none)
        {
            running = false;
            object target = args["oncompletetarget"] ?? gameObject;
            if (args["oncomplete"] is string message && target is GameObject go)
            {
                if (args.ContainsKey("oncompleteparams")) go.SendMessage(message, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
                else go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            }
            Destroy(this);
            return;
        }
        elapsed = 0;
        if (loop == LoopType.pingPong) forward = !forward;
    }

    void Apply(float t)
    {
        if (points != null)
        {
            float d = t * lengths[lengths.Length - 1];
            int i = 1;
            while (i < points.Length - 1 && lengths[i] < d) i++;
            if (points.Length == 1) return;
            float seg = lengths[i] - lengths[i - 1];
            transform.position = Vector3.Lerp(points[i - 1], points[i], seg > 0 ? (d - lengths[i - 1]) / seg : 1f);
        }
        if (moveBy != Vector3.zero) transform.position = startPosition + startRotation * moveBy * t;
        if (rotateBy != Vector3.zero) transform.localRotation = startRotation * Quaternion.Euler(rotateBy * t);
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeInOutExpo:
                if (t <= 0f || t >= 1f) return t;
                return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
            case EaseType.easeInOutBack:
                const float c = 1.70158f * 1.525f;
                return t < 0.5f
                    ? (Mathf.Pow(2f * t, 2f) * ((c + 1f) * 2f * t - c)) / 2f
                    : (Mathf.Pow(2f * t - 2f, 2f) * ((c + 1f) * (t * 2f - 2f) + c) + 2f) / 2f;
            default:
                return t;
        }
    }
}
