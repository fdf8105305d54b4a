// Not iTween: a small working replacement of the iTween members that the game's scripts call
// (Hash, MoveUpdate, ValueTo, EaseType), running on the Unity stand-in's frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutBounce }

    Hashtable args;
    float elapsed;

    /// <summary>A Hashtable of the key/value pairs given one after the other.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves the axes named by "x", "y", "z" toward those values by the share deltaTime / "time" of the distance left.</summary>
    public static void MoveUpdate(GameObject target, Hashtable args)
    {
        float share = Math.Min(1, Time.deltaTime / Number(args, "time", 1));
        Vector3 p = target.transform.position;
        target.transform.position = new Vector3(p.x + (Number(args, "x", p.x) - p.x) * share,
                                                p.y + (Number(args, "y", p.y) - p.y) * share,
                                                p.z + (Number(args, "z", p.z) - p.z) * share);
    }

    /// <summary>After "delay", over "time", eases from "from" to "to", sending "onupdate" each frame and "oncomplete" at the end.</summary>
    public static void ValueTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;

    void Update()
    {
        elapsed += args["ignoretimescale"] is true ? Time.unscaledDeltaTime : Time.deltaTime;
        float delay = Number(args, "delay", 0), time = Number(args, "time", 1);
        if (elapsed < delay)
            return;
        float t = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
        float from = Number(args, "from", 0), to = Number(args, "to", 0);
        if (args["onupdate"] is string onupdate)
            gameObject.SendMessage(onupdate, from + (to - from) * Ease(args["easetype"], t));
        if (t < 1)
            return;
        Destroy(this);
        if (args["oncomplete"] is string oncomplete)
            ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(oncomplete, null);
    }

    static float Number(Hashtable args, string key, float otherwise) => args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;

    // Linear, or bounces that grow toward the middle and settle after it.
    static float Ease(object type, float t)
    {
        if (!(type is EaseType.easeInOutBounce))
            return t;
        return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
    }

    static float Bounce(float t) => 1 - Math.Abs(MathF.Cos(t * MathF.PI * 1.5f)) * (1 - t) * (1 - t);
}
