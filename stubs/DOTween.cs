// Stand-in for DOTween (DG.Tweening), not the library: tweens that the engine stand-in's frame
// loop advances, each ending exactly on its end value before its OnComplete runs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Plugins.Options {
public struct NoOptions { }
}

namespace DG.Tweening {
public enum Ease { Linear, OutBounce }

public class Tween {
    internal static readonly List<Tween> running = new();
    internal readonly UnityEngine.Object target;
    readonly float duration;
    readonly Action<float> apply;
    float elapsed;
    Ease ease;
    Action complete;
    internal bool killed;

    internal Tween(UnityEngine.Object target, float duration, Action<float> apply) {
        this.target = target;
        this.duration = duration;
        this.apply = apply;
        running.Add(this);
    }

    public Tween SetEase(Ease e) {
        ease = e;
        return this;
    }

    public Tween OnComplete(Action action) {
        complete = action;
        return this;
    }

    internal static void Step(float dt) {
        foreach (var t in running.ToArray()) {
            if (t.killed || !t.target) {
                running.Remove(t);
                continue;
            }
            t.elapsed += dt;
            float p = t.elapsed / t.duration;
            if (p < 1) {
                t.apply(t.ease == Ease.OutBounce ? Bounce(p) : p);
                continue;
            }
            running.Remove(t);
            t.apply(1);
            t.complete?.Invoke();
        }
    }

    static float Bounce(float p) {
        const float k = 7.5625f, d = 2.75f;
        if (p < 1 / d) return k * p * p;
        if (p < 2 / d) return k * (p -= 1.5f / d) * p + 0.75f;
        if (p < 2.5f / d) return k * (p -= 2.25f / d) * p + 0.9375f;
        return k * (p -= 2.625f / d) * p + 0.984375f;
    }
}

public static class ShortcutExtensions {
    public static void Kill(this Tween t) {
        if (t != null) t.killed = true;
    }

    public static void DOKill(this Transform t) => Tween.running.ForEach(w => w.killed |= w.target == t);

    public static Tween DOScale(this Transform t, Vector3 end, float duration) {
        var start = t.localScale;
        return new Tween(t, duration, e => t.localScale = Vector3.Lerp(start, end, e));
    }

    // Rises jumpPower above the straight path in each jump and lands on the end position.
    public static Tween DOJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration, bool snapping) {
        var start = t.position;
        return new Tween(t, duration, e => {
            float j = e * numJumps % 1;
            t.position = Vector3.Lerp(start, end, e) + Vector3.up * (jumpPower * 4 * j * (1 - j));
        });
    }

    public static Tween DOColor(this Image image, Color end, float duration) {
        var start = image.color;
        return new Tween(image, duration, e => image.color = start * (1 - e) + end * e);
    }

    public static Tween DOPivotX(this RectTransform t, float end, float duration) {
        var start = t.pivot.x;
        return new Tween(t, duration, e => t.pivot.x = start * (1 - e) + end * e);
    }

    public static Tween DOShakeScale(this Transform t, float duration, float strength, int vibrato, float randomness, bool fadeOut) {
        var start = t.localScale;
        return new Tween(t, duration, e => t.localScale = start + UnityEngine.Random.insideUnitSphere * (strength * (1 - e)));
    }

    public static Tween DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut) {
        var start = t.localPosition;
        return new Tween(t, duration, e => t.localPosition = start + UnityEngine.Random.insideUnitSphere * (strength * (1 - e)));
    }
}
}
