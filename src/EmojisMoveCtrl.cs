using UnityEngine;

/// <summary>
/// Follows a target at a height, keeping a fixed uniform scale.
/// </summary>
public class EmojisMoveCtrl : MonoBehaviour
{
    private Transform owener;
    private float height;
    private float scale;

    public void SetTarget(Transform owener, float scale = 1f,float height = 0f)
    {
        this.owener = owener;
        this.height = height;
        this.scale = scale;
    }

    private void Update()
    {
        if (owener == null)
        {
            return;
        }
        if (!owener.gameObject.activeSelf)
        {
            transform.gameObject.SetActive(false);
        }
        transform.position = owener.position + Vector3.up * height;

        // The scale is absolute and does not follow the target's scale.
        transform.localScale = Vector3.one * scale;
    }

}
