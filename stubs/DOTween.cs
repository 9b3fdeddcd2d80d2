// Stand-in for DOTween (DG.Tweening), which no registry here serves: the calls the planks and FloatTween make.
// A tween is a component on the object it moves: it runs in Update on scaled time and stops with its object.
using UnityEngine;

namespace DG.Tweening;

public enum LoopType { Yoyo }

public enum Ease { Linear, OutQuad }

public static class ShortcutExtensions
{
    public static Tweener DOMoveX(this Transform target, float endValue, float duration) => Tweener.Make(target, 0, endValue, duration);
    public static Tweener DOMoveY(this Transform target, float endValue, float duration) => Tweener.Make(target, 1, endValue, duration);
}

public class Tweener : MonoBehaviour
{
    int axis, loops = 1;
    float from, to, duration, elapsed;
    bool yoyo;
    Ease ease = Ease.OutQuad;

    internal static Tweener Make(Transform target, int axis, float endValue, float duration)
    {
        var tween = target.gameObject.AddComponent<Tweener>();
        (tween.axis, tween.to, tween.duration) = (axis, endValue, duration);
        tween.from = axis == 0 ? target.position.x : target.position.y;
        return tween;
    }

    // -1 loops forever; a yoyo plays every second loop backwards.
    public Tweener SetLoops(int loops, LoopType loopType)
    {
        (this.loops, yoyo) = (loops, loopType == LoopType.Yoyo);
        return this;
    }

    public Tweener SetEase(Ease ease)
    {
        this.ease = ease;
        return this;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        int loop = (int)(elapsed / duration);
        float part = elapsed / duration - loop;
        if (loops >= 0 && loop >= loops) (loop, part) = (loops - 1, 1);
        if (yoyo && loop % 2 == 1) part = 1 - part;
        if (ease == Ease.OutQuad) part = part * (2 - part);
        float value = from + (to - from) * part;
        if (axis == 0) transform.position.x = value;
        else transform.position.y = value;
    }
}
