using UnityEngine;
using static TimeManager;

/// <summary>
/// Follows a target's position, scale and rotation and returns itself to the pool after destroyTime
/// seconds.
/// </summary>
public class RunEffectCtrl : MonoBehaviour
{
    private Transform owener;
    private float height;

    public void SetTarget(Transform owener, float height = 0f, float destroyTime = 1)
    {
        this.owener = owener;
        this.height = height;
        // Invoke is string based, so renaming Close silently stops the timed collection.
        Invoke("Close", destroyTime);
    }

    private void Update()
    {
        if (owener == null)
        {
            return;
        }
        if (!owener.gameObject.activeSelf)
        {
            // Collects early when the target is hidden; CancelInvoke stops a second collection.
            Close();
            transform.gameObject.SetActive(false);
        }
        transform.position = owener.position + Vector3.up * height;


        transform.localScale = owener.transform.localScale;

        transform.rotation = owener.transform.rotation;
    }

    private void Close()
    {
        CancelInvoke();
        ModuleManager.Instance.effectManager.CollectEffect(gameObject);
    }

}
