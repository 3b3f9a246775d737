// Stand-in for DOTween's shortcut extension methods (DG.Tweening): the DOxxx calls the game makes on
// Transform, RectTransform, Image and CanvasGroup, each a tween from the current value to the end value.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// These shortcuts ease linearly, while DOTween's default ease is OutQuad, so midway values
    /// differ from the real library though start and end values match.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 s = target.localScale;
                return p => target.localScale = s + (endValue - s) * p;
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 s = target.position;
                return p => target.position = s + (endValue - s) * p;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float s = target.localPosition.y;
                return p => { Vector3 v = target.localPosition; v.y = s + (endValue - s) * p; target.localPosition = v; };
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float s = target.anchoredPosition.y;
                return p => { Vector2 v = target.anchoredPosition; v.y = s + (endValue - s) * p; target.anchoredPosition = v; };
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector2 s = target.anchoredPosition;
                return p => target.anchoredPosition = s + (endValue - s) * p;
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float s = target.fillAmount;
                return p => target.fillAmount = s + (endValue - s) * p;
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float s = target.alpha;
                return p => target.alpha = s + (endValue - s) * p;
            });
        }
    }
}
