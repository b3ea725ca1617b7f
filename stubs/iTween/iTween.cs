// Small replacement for iTween: Hash builds the argument table and ScaleTo eases the object's
// local scale to "scale" over "time" seconds ("linear" or "easeOutBounce"), on the frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBounce }

    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;
    bool running;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = target.transform.localScale;
        tween.to = (Vector3)args["scale"];
        tween.duration = Convert.ToSingle(args["time"]);
        // An easetype that is not an EaseType value, such as a name string, gives linear here;
        // iTween also reads names and defaults to easeOutExpo.
        tween.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
        tween.elapsed = 0f;
        tween.running = true;
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        float t = Math.Min(1f, elapsed / duration);
        transform.localScale = from + (to - from) * (ease == EaseType.easeOutBounce ? Bounce(t) : t);
        running = t < 1f;
    }

    static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
        if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
        return n * (t -= 2.625f / d) * t + 0.984375f;
    }
}
