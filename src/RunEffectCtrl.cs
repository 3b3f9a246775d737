/*
 * Makes an effect follow an owner's position, scale and rotation, and returns it to the effect
 * pool after a timeout or when the owner is deactivated.
 */
using UnityEngine;
using static TimeManager;

public class RunEffectCtrl : MonoBehaviour
{
    private Transform owner;
    private float height;

    public void SetTarget(Transform owner, float height = 0f, float destroyTime = 1)
    {
        this.owner = owner;
        this.height = height;
        // Invoke schedules Close after destroyTime seconds, for example 1 s by default.
        Invoke("Close", destroyTime);
    }

    private void Update()
    {
        if (owner == null)
        {
            return;
        }
        if (!owner.gameObject.activeSelf)
        {
            // Close cancels the pending Invoke, so an effect closed here is not collected a second
            // time when the timer fires.
            Close();
            transform.gameObject.SetActive(false);
        }
        transform.position = owner.position + Vector3.up * height;


        transform.localScale = owner.transform.localScale;

        transform.rotation = owner.transform.rotation;
    }

    private void Close()
    {
        // Cancels every pending Invoke on this component before the effect is handed back to the
        // pool.
        CancelInvoke();
        ModuleManager.Instance.effectManager.CollectEffect(gameObject);
    }

}
