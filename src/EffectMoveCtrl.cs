/*
 * Makes this object follow an owner transform every frame at a vertical offset, optionally copying
 * the owner's scale. It hides itself when the owner is inactive.
 */
using UnityEngine;

public class EffectMoveCtrl : MonoBehaviour
{
    private Transform owner;
    private float height;
    private bool isUseScale = true;

    public void SetTarget(Transform owner, float height = 0f, bool isUseScale = true)
    {
        this.owner = owner;
        this.height = height;
        this.isUseScale = isUseScale;
    }

    private void Update()
    {
        if (owner == null)
        {
            return;
        }
        // Hides the object but does not return. Position and scale are still updated in this same
        // frame.
        if (!owner.gameObject.activeSelf)
        {
            transform.gameObject.SetActive(false);
        }

        // height is in world units along the up axis. For example, 2 places the effect 2 units
        // above the owner.
        transform.position = owner.position + Vector3.up * height;

        if (isUseScale)
        {
            transform.localScale = owner.transform.localScale;
        }
    }

}
