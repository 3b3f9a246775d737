/*
 * Keeps an emoji at a fixed height above its owner and at a constant uniform scale, and hides it
 * when the owner becomes inactive.
 */
using UnityEngine;

public class EmojisMoveCtrl : MonoBehaviour
{
    private Transform owner;
    private float height;
    private float scale;

    /// <summary>
    /// Parameter order is scale, then height. CreateEmoji passes (target, scale, 2f).
    /// </summary>
    public void SetTarget(Transform owner, float scale = 1f,float height = 0f)
    {
        this.owner = owner;
        this.height = height;
        this.scale = scale;
    }

    private void Update()
    {
        if (owner == null)
        {
            return;
        }
        if (!owner.gameObject.activeSelf)
        {
            transform.gameObject.SetActive(false);
        }
        transform.position = owner.position + Vector3.up * height;

        // The scale ignores the owner's own scale. For example, scale 1.5 always gives (1.5, 1.5,
        // 1.5).
        transform.localScale = Vector3.one * scale;
    }

}
