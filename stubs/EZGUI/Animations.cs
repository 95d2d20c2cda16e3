// Stand-in for the EZ GUI toolkit's animations (EZAnimation and its Do(...) kinds). Each runs on the frame
// loop: it moves its subject between the start and end values, applies the end value once its delay and
// duration have passed, then calls the completion delegate once; never inside Do itself. A negative
// duration repeats until End() or Stop(), which finish at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EZAnimation
{
    public enum ANIM_MODE { By, From, To, FromTo }

    public delegate float Interpolator(float time, float start, float delta, float duration);
    public delegate void CompletionDelegate(EZAnimation anim);

    static readonly List<EZAnimation> playing = new List<EZAnimation>();
    static bool hooked;

    protected object subject;
    float duration;
    float delay;
    float elapsed;
    bool begun;
    Interpolator interpolator;
    CompletionDelegate startDelegate;
    CompletionDelegate endDelegate;
    float[] from;
    float[] to;

    public bool running { get; private set; }
    public float Duration { get { return duration; } }
    public object GetSubject() { return subject; }

    // Values of the subject as numbers, so that every kind interpolates alike.
    protected virtual float[] Read() { return new float[0]; }
    protected virtual void Write(float[] values) { }

    protected static float[] Values(Vector3 v) { return new float[] { v.x, v.y, v.z }; }
    protected static float[] Values(Color c) { return new float[] { c.r, c.g, c.b, c.a }; }
    protected static Vector3 ToVector3(float[] f) { return new Vector3(f[0], f[1], f[2]); }
    protected static Color ToColor(float[] f) { return new Color(f[0], f[1], f[2], f[3]); }

    protected T Start<T>(object subject, ANIM_MODE mode, float[] start, float[] dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel) where T : EZAnimation
    {
        this.subject = subject;
        float[] current = Read();
        if (mode == ANIM_MODE.To)
        {
            if (dest == null) { dest = start; }
            start = current;
        }
        else if (mode == ANIM_MODE.From && dest == null) { dest = current; }
        else if (mode == ANIM_MODE.By)
        {
            float[] by = dest == null ? start : dest;
            start = dest == null ? current : start;
            dest = new float[start.Length];
            for (int i = 0; i < start.Length; i++) { dest[i] = start[i] + by[i]; }
        }
        from = start;
        to = dest;
        interpolator = interp;
        duration = dur;
        this.delay = delay;
        startDelegate = startDel;
        endDelegate = endDel;
        running = true;
        if (!hooked)
        {
            hooked = true;
            FrameLoop.LateFrame += TickAll;
        }
        playing.Add(this);
        return (T)this;
    }

    static void TickAll()
    {
        foreach (EZAnimation anim in playing.ToArray()) { anim.Tick(Time.deltaTime); }
    }

    void Tick(float deltaTime)
    {
        if (!running) { return; }
        // An animation whose subject was destroyed stops, without calling its delegates.
        UnityEngine.Object target = subject as UnityEngine.Object;
        if (!ReferenceEquals(target, null) && target.IsDestroyed)
        {
            running = false;
            playing.Remove(this);
            return;
        }
        elapsed += deltaTime;
        if (elapsed < delay) { return; }
        if (!begun)
        {
            begun = true;
            if (startDelegate != null) { startDelegate(this); }
        }
        float t = elapsed - delay;
        float length = Math.Abs(duration);
        if (duration >= 0f && t >= length) { End(); return; }
        if (length > 0f)
        {
            Write(Blend(interpolator(t % length, 0f, 1f, length)));
        }
    }

    float[] Blend(float fraction)
    {
        float[] values = new float[from.Length];
        for (int i = 0; i < values.Length; i++) { values[i] = from[i] + (to[i] - from[i]) * fraction; }
        return values;
    }

    public void End()
    {
        if (!running) { return; }
        running = false;
        playing.Remove(this);
        Write(to);
        if (endDelegate != null) { endDelegate(this); }
    }

    public void Stop() { End(); }

    #region Easing (time, start, change, duration)
    public static float linear(float t, float b, float c, float d) { return c * t / d + b; }

    public static float cubicIn(float t, float b, float c, float d)
    {
        t /= d;
        return c * t * t * t + b;
    }

    public static float cubicOut(float t, float b, float c, float d)
    {
        t = t / d - 1f;
        return c * (t * t * t + 1f) + b;
    }

    public static float cubicInOut(float t, float b, float c, float d)
    {
        t /= d / 2f;
        if (t < 1f) { return c / 2f * t * t * t + b; }
        t -= 2f;
        return c / 2f * (t * t * t + 2f) + b;
    }

    public static float bounceOut(float t, float b, float c, float d)
    {
        t /= d;
        if (t < 1f / 2.75f) { return c * (7.5625f * t * t) + b; }
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return c * (7.5625f * t * t + 0.75f) + b; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return c * (7.5625f * t * t + 0.9375f) + b; }
        t -= 2.625f / 2.75f;
        return c * (7.5625f * t * t + 0.984375f) + b;
    }

    public static float elasticIn(float t, float b, float c, float d)
    {
        if (t <= 0f) { return b; }
        t /= d;
        if (t >= 1f) { return b + c; }
        float p = d * 0.3f;
        t -= 1f;
        return -(c * Mathf.Pow(2f, 10f * t) * Mathf.Sin((t * d - p / 4f) * (2f * Mathf.PI) / p)) + b;
    }

    public static float elasticOut(float t, float b, float c, float d)
    {
        if (t <= 0f) { return b; }
        t /= d;
        if (t >= 1f) { return b + c; }
        float p = d * 0.3f;
        return c * Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * d - p / 4f) * (2f * Mathf.PI) / p) + c + b;
    }
    #endregion
}

// The kinds that move one vector of a GameObject's transform.
public abstract class AnimateTransform<T> : EZAnimation where T : AnimateTransform<T>, new()
{
    protected Transform Target { get { return ((GameObject)subject).transform; } }
    protected abstract Vector3 Vector { get; set; }
    protected override float[] Read() { return Values(Vector); }
    protected override void Write(float[] values) { Vector = ToVector3(values); }

    public static T Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay = 0f, CompletionDelegate startDel = null, CompletionDelegate endDel = null)
    {
        return new T().Start<T>(sub, mode, Values(dest), null, interp, dur, delay, startDel, endDel);
    }

    public static T Do(GameObject sub, ANIM_MODE mode, Vector3 start, Vector3 dest, Interpolator interp, float dur, float delay = 0f, CompletionDelegate startDel = null, CompletionDelegate endDel = null)
    {
        return new T().Start<T>(sub, mode, Values(start), Values(dest), interp, dur, delay, startDel, endDel);
    }
}

public class AnimatePosition : AnimateTransform<AnimatePosition>
{
    protected override Vector3 Vector { get { return Target.localPosition; } set { Target.localPosition = value; } }
}

public class AnimateScale : AnimateTransform<AnimateScale>
{
    protected override Vector3 Vector { get { return Target.localScale; } set { Target.localScale = value; } }
}

public class AnimateRotation : AnimateTransform<AnimateRotation>
{
    protected override Vector3 Vector { get { return Target.localEulerAngles; } set { Target.localEulerAngles = value; } }
}

// The kinds that fade the colour of a sprite or a text.
public abstract class FadeColor<T, S> : EZAnimation where T : FadeColor<T, S>, new() where S : class
{
    protected S Target { get { return (S)subject; } }
    protected abstract Color Tint { get; set; }
    protected override float[] Read() { return Values(Tint); }
    protected override void Write(float[] values) { Tint = ToColor(values); }

    public static T Do(S sub, ANIM_MODE mode, Color dest, Interpolator interp, float dur, float delay = 0f, CompletionDelegate startDel = null, CompletionDelegate endDel = null)
    {
        return new T().Start<T>(sub, mode, Values(dest), null, interp, dur, delay, startDel, endDel);
    }

    public static T Do(S sub, ANIM_MODE mode, Color start, Color dest, Interpolator interp, float dur, float delay = 0f, CompletionDelegate startDel = null, CompletionDelegate endDel = null)
    {
        return new T().Start<T>(sub, mode, Values(start), Values(dest), interp, dur, delay, startDel, endDel);
    }
}

public class FadeSprite : FadeColor<FadeSprite, SpriteRoot>
{
    protected override Color Tint { get { return Target.Color; } set { Target.SetColor(value); } }
}

public class FadeText : FadeColor<FadeText, SpriteText>
{
    protected override Color Tint { get { return Target.Color; } set { Target.SetColor(value); } }
}

/// <summary>
/// This FadeTextAlpha has no Do, so it can never be started, while EZ GUI's own FadeTextAlpha
/// offers a Do that fades a text's alpha.
/// </summary>
public class FadeTextAlpha : EZAnimation
{
}

// Crash and Shake jolt their subject about its place and leave it where it was.
public class Crash : EZAnimation
{
    Vector3 home;
    Vector3 magnitude;

    protected override float[] Read() { return new float[] { 0f }; }
    protected override void Write(float[] values)
    {
        float left = 1f - values[0];
        ((GameObject)subject).transform.localPosition = home + Vector3.Scale(magnitude, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0f)) * left;
        if (left <= 0f) { ((GameObject)subject).transform.localPosition = home; }
    }

    public static Crash Do(GameObject sub, Vector3 magnitude, float dur, float delay = 0f, CompletionDelegate startDel = null, CompletionDelegate endDel = null)
    {
        Crash crash = new Crash();
        crash.home = sub.transform.localPosition;
        crash.magnitude = magnitude;
        return crash.Start<Crash>(sub, ANIM_MODE.FromTo, new float[] { 0f }, new float[] { 1f }, linear, dur, delay, startDel, endDel);
    }
}

public class Shake : EZAnimation
{
    Vector3 home;
    Vector3 magnitude;
    int oscillations;

    protected override float[] Read() { return new float[] { 0f }; }
    protected override void Write(float[] values)
    {
        float swing = Mathf.Sin(values[0] * oscillations * 2f * Mathf.PI);
        ((GameObject)subject).transform.localPosition = home + magnitude * swing;
    }

    public static Shake Do(GameObject sub, Vector3 magnitude, int oscillations, float dur, float delay = 0f, CompletionDelegate startDel = null, CompletionDelegate endDel = null)
    {
        Shake shake = new Shake();
        shake.home = sub.transform.localPosition;
        shake.magnitude = magnitude;
        shake.oscillations = oscillations;
        return shake.Start<Shake>(sub, ANIM_MODE.FromTo, new float[] { 0f }, new float[] { 1f }, linear, dur, delay, startDel, endDel);
    }
}
