/*
 * Keeps a snow effect at a fixed offset from a target, which defaults to the main camera, and
 * resets its tilt each time the effect is enabled.
 */
using UnityEngine;

public class SnowEffectMoveCtrl : MonoBehaviour
{
    public Transform target;
    private Vector3 offset = new Vector3(23.5f, -3.5f, 30);


    private void OnEnable()
    {
        transform.localEulerAngles = new Vector3(40, 0, 0);
    }

    /// <summary>
    /// LateUpdate runs after camera movement in Update, so the snow does not lag a frame. On the
    /// frame the target is first taken from Camera.main, positioning is skipped.
    /// </summary>
    private void LateUpdate()
    {
        if (target == null)
        {
            target = Camera.main.transform;
            return;
        }
        transform.position = target.position + offset;
    }
}
