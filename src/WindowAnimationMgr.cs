using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Short tweens for windows: popups scale in, pages slide to the centre, notices fade out.
/// </summary>
public class WindowAnimationMgr : MonoSingleton<WindowAnimationMgr>
{
    /// <summary>
    /// Scales t from 0.8 to 1 over 0.2 s, then calls onComplete.
    /// </summary>
    public void OpenWindowAnimation(Transform t, Action onComplete = null)
    {
        t.localScale = Vector3.one * 0.8f;
        t.DOScale(Vector3.one, 0.2f).onComplete = () => onComplete?.Invoke();
    }

    /// <summary>
    /// Slides the RectTransform's anchored position to (0, 0); callers park it at x 2000 first.
    /// </summary>
    public void GotoCenter(Transform t, float duration)
    {
        t.GetComponent<RectTransform>().DOAnchorPos(Vector2.zero, duration);
    }

    /// <summary>
    /// Holds a notice for 1 s, fades it out over 0.5 s, then calls onComplete.
    /// </summary>
    public void TipsDisable(CanvasGroup canvasGroup, Action onComplete = null)
    {
        canvasGroup.DOFade(1, 1f).onComplete = () =>
        {
            canvasGroup.DOFade(0, 0.5f).onComplete = () => onComplete?.Invoke();
        };
    }
}
