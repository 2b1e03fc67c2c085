// Stand-in for the iTween tween library (not the library itself), written from the game's calls:
// a tween is a MonoBehaviour on its target that eases scale, position or a value over game time
// and removes itself when done.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInSine, easeOutSine, easeInOutExpo, easeOutBounce, easeOutElastic }
    public enum LoopType { none, loop }

    enum Kind { Scale, Move, Value, Punch }

    Kind kind;
    Hashtable args;
    Vector3 start, end;
    float time = 1, delay, elapsed;
    bool begun;
    /// <summary>
    /// Without an easetype, Scale and Move tweens ease with easeOutSine in this stub, whereas
    /// iTween's default is easeOutExpo.
    /// </summary>
    EaseType ease = EaseType.easeOutSine;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, Kind.Value, args);
    public static void PunchPosition(GameObject target, Hashtable args) => Launch(target, Kind.Punch, args);

    /// <summary>Places the object at the given values now and moves it back to where it stood.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Vector3 stood = target.transform.localPosition;
        target.transform.localPosition = Target(args, stood);
        args["x"] = stood.x;
        args["y"] = stood.y;
        args["z"] = stood.z;
        Launch(target, Kind.Move, args);
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("easetype")) tween.ease = (EaseType)args["easetype"];
        else if (kind == Kind.Value || kind == Kind.Punch) tween.ease = EaseType.linear;
    }

    static Vector3 Target(Hashtable args, Vector3 current)
    {
        // Reads only a scale Vector3 or x, y and z here. iTween itself also takes a position for
        // MoveTo and an amount for PunchPosition, and this stub ignores both.
        if (args["scale"] is Vector3 scale) return scale;
        return new Vector3(Axis(args, "x", current.x), Axis(args, "y", current.y), Axis(args, "z", current.z));
    }

    static float Axis(Hashtable args, string key, float current) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;

    Vector3 Current
    {
        // MoveTo and MoveFrom move localPosition in this stub, while iTween moves the world
        // position unless islocal is true.
        get => kind == Kind.Scale ? transform.localScale : transform.localPosition;
        set { if (kind == Kind.Scale) transform.localScale = value; else transform.localPosition = value; }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun) Begin();
        float t = Math.Min(1f, time <= 0 ? 1f : (elapsed - delay) / time);
        Apply(t);
        if (t < 1) return;
        if (args["looptype"] is LoopType looped && looped == LoopType.loop) elapsed = delay;
        else Destroy(this);
    }

    void Begin()
    {
        begun = true;
        if (kind == Kind.Value)
        {
            start.x = Convert.ToSingle(args["from"]);
            end.x = Convert.ToSingle(args["to"]);
        }
        else
        {
            start = Current;
            end = kind == Kind.Punch ? start + Target(args, Vector3.zero) : Target(args, start);
        }
    }

    void Apply(float t)
    {
        if (kind == Kind.Punch)
        {
            // A knock that swings back and forth and dies away, ending where it started.
            float swing = t >= 1 ? 0 : (float)(Math.Sin(t * Math.PI * 4) * (1 - t));
            Current = start + (end - start) * swing;
            return;
        }
        float eased = Ease(ease, t);
        if (kind != Kind.Value) { Current = t >= 1 ? end : start + (end - start) * eased; return; }
        float value = t >= 1 ? end.x : start.x + (end.x - start.x) * eased;
        GameObject receiver = args["onupdatetarget"] as GameObject ?? gameObject;
        foreach (MonoBehaviour behaviour in receiver.components.OfType<MonoBehaviour>().ToList())
        {
            MethodInfo method = behaviour.GetType().GetMethod((string)args["onupdate"], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) continue;
            Type parameter = method.GetParameters()[0].ParameterType;
            method.Invoke(behaviour, new[] { parameter == typeof(int) ? (object)(int)Math.Round(value) : value });
        }
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
            case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInOutExpo:
                if (t <= 0 || t >= 1) return t;
                return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
            case EaseType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
            case EaseType.easeOutElastic:
                if (t <= 0 || t >= 1) return t;
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
            default: return t;
        }
    }
}
