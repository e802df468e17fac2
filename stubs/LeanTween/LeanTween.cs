// Stand-in for the LeanTween library: scale, scaleY, moveLocalX and moveLocalY tweens over game time
// with the named eases, and cancel.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only four eases here. LeanTween's own enum has many more.
/// </summary>
public enum LeanTweenType { linear, easeOutSine, easeInOutSine, easeOutBounce }

public class LTDescr
{
    internal GameObject target;
    internal Action<float> apply;
    internal float duration, elapsed;
    internal LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    internal float Eased(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
            case LeanTweenType.easeOutBounce:
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
        }
        return t;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject go, float time, Func<float> start, float end, Action<float> set)
    {
        if (!Engine.frameHooks.Contains(Tick))
        {
            tweens.Clear();
            Engine.frameHooks.Add(Tick);
        }
        float from = start();
        LTDescr d = new LTDescr { target = go, duration = time };
        d.apply = t => set(from + (end - from) * d.Eased(t));
        tweens.Add(d);
        return d;
    }

    static void Tick()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!d.target) { tweens.Remove(d); continue; }
            d.elapsed += Time.deltaTime;
            float t = d.duration > 0 ? Mathf.Clamp01(d.elapsed / d.duration) : 1f;
            d.apply(t);
            if (t >= 1f) tweens.Remove(d);
        }
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.localScale;
        return Add(go, time, () => 0f, 1f, t => go.transform.localScale = from + (to - from) * t);
    }

    public static LTDescr scaleY(GameObject go, float to, float time)
    {
        return Add(go, time, () => go.transform.localScale.y, to, v => go.transform.localScale = new Vector3(go.transform.localScale.x, v, go.transform.localScale.z));
    }

    public static LTDescr moveLocalX(GameObject go, float to, float time)
    {
        return Add(go, time, () => go.transform.localPosition.x, to, v => go.transform.localPosition = new Vector3(v, go.transform.localPosition.y, go.transform.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        return Add(go, time, () => go.transform.localPosition.y, to, v => go.transform.localPosition = new Vector3(go.transform.localPosition.x, v, go.transform.localPosition.z));
    }

    public static void cancel(GameObject go)
    {
        tweens.RemoveAll(d => d.target == go);
    }
}
