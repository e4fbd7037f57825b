// Stand-in for DOTween (DG.Tweening): a plain replacement with the one shortcut src/ uses, run by the
// engine stand-in's frames.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 start = target.localScale;
            Vector3 end = new Vector3(endValue, endValue, endValue);
            Engine.Animate(target, duration, f => target.localScale = Vector3.Lerp(start, end, f));
        }
    }
}
