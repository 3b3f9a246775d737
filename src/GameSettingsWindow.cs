/*
 * Presents seven on/off switches, each mirroring one boolean in StaticConstVariable.settings.
 * Every change writes the settings through settingsManager.Write() and shows a child named "Close"
 * on that switch whenever its flag is off. RegisterUIEvent wires the BackBtn button and then calls
 * Init, which attaches each switch's listener before syncing the switch to its stored flag.
 * OnEnable re-places the window at a side offset and hands it to the animation manager each time
 * it appears. The remaining overrides only forward to BaseWindow.
 */
using Game.View;
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameSettingsWindow : BaseWindow
{
    /// <summary>
    /// The constructor only fills BaseWindow fields: the window type, no scene type, the resident
    /// flag and the resource path string in resName.
    /// </summary>
    public GameSettingsWindow()
    {
        selfType = WindowType.GameSettingsWindow;
        scenesType = ScenesType.None;
        resident = true;
        resName = "SettingsWindow/GameSettingsWindow";
    }
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    protected override void Awake()
    {
        base.Awake();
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
        // Local x is reset to 2000 on every enable, keeping y and z, so the 0.3 move handed to
        // GotoCenter always starts from the same offset rather than from wherever the previous
        // showing ended.
        transform.localPosition = new Vector3(2000, transform.localPosition.y, transform.localPosition.z);
        ModuleManager.Instance.animationManager.GotoCenter(transform, 0.3f);
    }
    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Buttons are matched by GameObject name, so a button renamed in the prefab gets no
        // handler, and any name without a case is left alone.
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "BackBtn":
                    buttonList[i].onClick.AddListener(delegate ()
                    {
                        CloseMyself();
                    });
                    break;
            }
        }

        // Init runs only after the buttons are wired. Each named child must carry a Toggle,
        // because GetComponent returns null otherwise and the member access that follows throws.
        Init();
    }

    private void Init()
    {
        // Each of the seven blocks follows one pattern. It finds the toggle, adds a listener that
        // stores the new value, persists it and flips the Close child, and then sets the Close
        // child and isOn from the stored flag.
        Toggle HideUseNumberToggle = TransformHelper.FindChildByName(transform, "HideUseNumberToggle").GetComponent<Toggle>();
        HideUseNumberToggle.onValueChanged.AddListener(delegate (bool value)
        {
            StaticConstVariable.settings.isHideUseNumber = value;
            ModuleManager.Instance.settingsManager.Write();
            if (StaticConstVariable.settings.isHideUseNumber)
            {
                TransformHelper.FindChildByName(HideUseNumberToggle.transform, "Close").gameObject.SetActive(false);
            }
            else
            {
                TransformHelper.FindChildByName(HideUseNumberToggle.transform, "Close").gameObject.SetActive(true);
            }
        });

        // The overlay is set here directly because assigning isOn below only fires onValueChanged
        // when the value actually changes; if the toggle already matches the stored flag the
        // listener never runs, and without this the overlay would keep its prefab state.
        if (StaticConstVariable.settings.isHideUseNumber)
        {
            TransformHelper.FindChildByName(HideUseNumberToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(HideUseNumberToggle.transform, "Close").gameObject.SetActive(true);
        }
        // When the stored flag differs from the toggle's current state, this assignment fires the
        // listener above, which stores the same value and calls Write() once more. For example, a
        // prefab toggle that is off with a stored true runs the listener with true and hides Close
        // again.
        HideUseNumberToggle.isOn = StaticConstVariable.settings.isHideUseNumber;

        // Same pattern, bound to settings.isHighLightOnlyNumber and the child named
        // HighLightOnlyNumberToggle.
        Toggle HighLightOnlyNumberToggle = TransformHelper.FindChildByName(transform, "HighLightOnlyNumberToggle").GetComponent<Toggle>();
        HighLightOnlyNumberToggle.onValueChanged.AddListener(delegate (bool value)
        {
            StaticConstVariable.settings.isHighLightOnlyNumber = value;
            ModuleManager.Instance.settingsManager.Write();
            if (StaticConstVariable.settings.isHighLightOnlyNumber)
            {
                TransformHelper.FindChildByName(HighLightOnlyNumberToggle.transform, "Close").gameObject.SetActive(false);
            }
            else
            {
                TransformHelper.FindChildByName(HighLightOnlyNumberToggle.transform, "Close").gameObject.SetActive(true);
            }
        });

        if (StaticConstVariable.settings.isHighLightOnlyNumber)
        {
            TransformHelper.FindChildByName(HighLightOnlyNumberToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(HighLightOnlyNumberToggle.transform, "Close").gameObject.SetActive(true);
        }
        HighLightOnlyNumberToggle.isOn = StaticConstVariable.settings.isHighLightOnlyNumber;

        // Same pattern for settings.isSameNote; the lookup name and the flag are separate strings
        // and members, so both must match the prefab and the settings class.
        Toggle SameNoteToggle = TransformHelper.FindChildByName(transform, "SameNoteToggle").GetComponent<Toggle>();
        SameNoteToggle.onValueChanged.AddListener(delegate (bool value)
        {
            StaticConstVariable.settings.isSameNote = value;
            ModuleManager.Instance.settingsManager.Write();
            if (StaticConstVariable.settings.isSameNote)
            {
                TransformHelper.FindChildByName(SameNoteToggle.transform, "Close").gameObject.SetActive(false);
            }
            else
            {
                TransformHelper.FindChildByName(SameNoteToggle.transform, "Close").gameObject.SetActive(true);
            }
        });

        if (StaticConstVariable.settings.isSameNote)
        {
            TransformHelper.FindChildByName(SameNoteToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(SameNoteToggle.transform, "Close").gameObject.SetActive(true);
        }
        SameNoteToggle.isOn = StaticConstVariable.settings.isSameNote;

        // Same pattern for settings.isSameNumber.
        Toggle SameNumberToggle = TransformHelper.FindChildByName(transform, "SameNumberToggle").GetComponent<Toggle>();
        SameNumberToggle.onValueChanged.AddListener(delegate (bool value)
        {
            StaticConstVariable.settings.isSameNumber = value;
            ModuleManager.Instance.settingsManager.Write();
            if (StaticConstVariable.settings.isSameNumber)
            {
                TransformHelper.FindChildByName(SameNumberToggle.transform, "Close").gameObject.SetActive(false);
            }
            else
            {
                TransformHelper.FindChildByName(SameNumberToggle.transform, "Close").gameObject.SetActive(true);
            }
        });

        if (StaticConstVariable.settings.isSameNumber)
        {
            TransformHelper.FindChildByName(SameNumberToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(SameNumberToggle.transform, "Close").gameObject.SetActive(true);
        }
        SameNumberToggle.isOn = StaticConstVariable.settings.isSameNumber;

        // The child name RowClumnAreaToggle and the flag isRowClumnArea are used as spelled;
        // changing either spelling on only one side breaks the lookup or the build.
        Toggle RowClumnAreaToggle = TransformHelper.FindChildByName(transform, "RowClumnAreaToggle").GetComponent<Toggle>();
        RowClumnAreaToggle.onValueChanged.AddListener(delegate (bool value)
        {
            StaticConstVariable.settings.isRowClumnArea = value;
            ModuleManager.Instance.settingsManager.Write();
            if (StaticConstVariable.settings.isRowClumnArea)
            {
                TransformHelper.FindChildByName(RowClumnAreaToggle.transform, "Close").gameObject.SetActive(false);
            }
            else
            {
                TransformHelper.FindChildByName(RowClumnAreaToggle.transform, "Close").gameObject.SetActive(true);
            }
        });

        if (StaticConstVariable.settings.isRowClumnArea)
        {
            TransformHelper.FindChildByName(RowClumnAreaToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(RowClumnAreaToggle.transform, "Close").gameObject.SetActive(true);
        }
        RowClumnAreaToggle.isOn = StaticConstVariable.settings.isRowClumnArea;

        // Same pattern for settings.isReomveNote, again with the spelling used by the prefab
        // child.
        Toggle ReomveNoteToggle = TransformHelper.FindChildByName(transform, "ReomveNoteToggle").GetComponent<Toggle>();
        ReomveNoteToggle.onValueChanged.AddListener(delegate (bool value)
        {
            StaticConstVariable.settings.isReomveNote = value;
            ModuleManager.Instance.settingsManager.Write();
            if (StaticConstVariable.settings.isReomveNote)
            {
                TransformHelper.FindChildByName(ReomveNoteToggle.transform, "Close").gameObject.SetActive(false);
            }
            else
            {
                TransformHelper.FindChildByName(ReomveNoteToggle.transform, "Close").gameObject.SetActive(true);
            }
        });

        if (StaticConstVariable.settings.isReomveNote)
        {
            TransformHelper.FindChildByName(ReomveNoteToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(ReomveNoteToggle.transform, "Close").gameObject.SetActive(true);
        }
        ReomveNoteToggle.isOn = StaticConstVariable.settings.isReomveNote;

        // Last block; once ErrorTipsToggle is synced, Init ends without touching any other state.
        Toggle ErrorTipsToggle = TransformHelper.FindChildByName(transform, "ErrorTipsToggle").GetComponent<Toggle>();
        ErrorTipsToggle.onValueChanged.AddListener(delegate (bool value)
        {
            StaticConstVariable.settings.isErrorTips = value;
            ModuleManager.Instance.settingsManager.Write();
            if (StaticConstVariable.settings.isErrorTips)
            {
                TransformHelper.FindChildByName(ErrorTipsToggle.transform, "Close").gameObject.SetActive(false);
            }
            else
            {
                TransformHelper.FindChildByName(ErrorTipsToggle.transform, "Close").gameObject.SetActive(true);
            }
        });

        if (StaticConstVariable.settings.isErrorTips)
        {
            TransformHelper.FindChildByName(ErrorTipsToggle.transform, "Close").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(ErrorTipsToggle.transform, "Close").gameObject.SetActive(true);
        }
        ErrorTipsToggle.isOn = StaticConstVariable.settings.isErrorTips;
    }
}
