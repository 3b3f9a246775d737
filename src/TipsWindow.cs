/*
 * Shows short tip messages one at a time. Init only appends to a queue. A coroutine started in
 * Awake on monoMgr checks the queue every 0.4 seconds without end and takes the oldest message. It
 * fills a pooled copy of the Item child with that message, fades it out and returns it to the pool
 * when the fade ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Game.View;

public class TipsWindow : BaseWindow
{
    public TipsWindow()
    {
        this.selfType = WindowType.TipsWindow;
        this.scenesType = ScenesType.Tips;
        this.resident = true;
        this.resName = "TipsWindow/" + "TipsWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.monoMgr.StartCoroutine(Loop());
    }
    const string key = "TipsWindow";
    readonly WaitForSeconds wait = new WaitForSeconds(0.4f);
    private List<string> queue = new List<string>();

    IEnumerator Loop()
    {
        while (true)
        {
            if(queue.Count> 0)
            {
                Print.Log("queue.Count  " + queue.Count);
                // Moves the window to the end of its siblings, so the tip draws over sibling UI.
                transform.SetAsLastSibling();

                // Tips leave first in, first out. Each pass takes at most one, so three tips added
                // in one frame appear about 0, 0.4 and 0.8 seconds apart.
                string tips = queue[0];
                queue.RemoveAt(0);
                var item = Helper.TransformHelper.FindChildByName(transform, "Item").gameObject;
                var obj = ModuleManager.Instance.poolManager.CreateObject(key, item, transform);

                Helper.TransformHelper.FindChildByName(obj.transform, "ContentText").GetComponent<Text>().text = tips;

                // Alpha is set back to 1 before each fade, because a reused pooled object may
                // still hold a faded value.
                obj.GetComponent<CanvasGroup>().alpha = 1;
                ModuleManager.Instance.animationManager.TipsDisable(obj.GetComponent<CanvasGroup>(), ()=> {
                    ModuleManager.Instance.poolManager.CollectObject(obj, transform);
                });
            }
            yield return wait;
        }
    }


    protected override void OnAddListener()
    {
        base.OnAddListener();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
    }

    public void Init(string content)
    {
        queue.Add(content);

    }

}
