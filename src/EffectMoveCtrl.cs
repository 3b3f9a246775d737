using UnityEngine;

/// <summary>
/// Follows a target at a vertical offset, optionally copying its scale.
/// </summary>
public class EffectMoveCtrl : MonoBehaviour
{
    private Transform owener;
    private float height;
    private bool isUseScale = true;

    public void SetTarget(Transform owener, float height = 0f, bool isUseScale = true)
    {
        this.owener = owener;
        this.height = height;
        this.isUseScale = isUseScale;
    }

    private void Update()
    {
        // No target means no movement, so a fresh instance stays where it was placed.
        if (owener == null)
        {
            return;
        }
        // Hides itself when the target is inactive but still moves this frame.
        if (!owener.gameObject.activeSelf)
        {
            transform.gameObject.SetActive(false);
        }

        transform.position = owener.position + Vector3.up * height;

        if (isUseScale)
        {
            transform.localScale = owener.transform.localScale;
        }
    }

}
