// Stand-in for the Unity engine: the uGUI components (UnityEngine.UI: Graphic, Image, Text, Selectable, Button, Toggle, Slider)
// and UnityEngine.CanvasGroup. They hold their state (as Unity's serialized fields) and report it to EnginePlayer.Show.
// As in uGUI, a getter reads its field even after Destroy; setters and CanvasGroup.alpha go through the engine and refuse then.
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;

        public float alpha { get => this.Live().m_Alpha; set => this.Live().m_Alpha = Mathf.Clamp01(value); }

        internal override string ShowState() => m_Alpha != 1f ? "[alpha=" + Engine.Num(m_Alpha) + "]" : null;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get => m_Color; set => this.Live().m_Color = value; }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => this.Live().m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => this.Live().m_FillAmount = Mathf.Clamp01(value); }

        internal override string ShowState() =>
            "[img " + ColorUtility.ShowHex(color) + (m_Sprite != null ? " sprite=" + m_Sprite.name : "")
            + (m_FillAmount < 1f ? " fill=" + Engine.Num(m_FillAmount) : "") + (enabled ? "" : " off") + "]";
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;

        public Text() { color = new Color(50 / 255f, 50 / 255f, 50 / 255f); }

        public virtual string text { get => m_Text; set => this.Live().m_Text = value ?? ""; }
        public int fontSize { get => m_FontSize; set => this.Live().m_FontSize = value; }

        internal override string ShowState() =>
            "\"" + m_Text.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "") + "\" " + ColorUtility.ShowHex(color) + (enabled ? "" : " off");
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get => m_Interactable; set => this.Live().m_Interactable = value; }

        /// <summary>
        /// Usable looks at no CanvasGroup, whereas in uGUI a parent CanvasGroup with interactable
        /// off also makes a Selectable non-interactable.
        /// </summary>
        internal bool Usable => isActiveAndEnabled && m_Interactable;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => this.Live().m_OnClick = value; }

        internal override string ShowState() => Usable ? "[btn]" : "[btn disabled]";
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn { get => m_IsOn; set => this.Live().Set(value, true); }

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (notify) onValueChanged.Invoke(value);
        }

        internal override string ShowState() => m_IsOn ? "[on]" : "[off]";
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get => m_OnValueChanged; set => this.Live().m_OnValueChanged = value; }
        public float minValue { get => m_MinValue; set { this.Live().m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { this.Live().m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { this.Live().m_WholeNumbers = value; Set(m_Value, true); } }
        public float value { get => m_Value; set => this.Live().Set(value, true); }

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (notify) m_OnValueChanged.Invoke(v);
        }

        internal override string ShowState() => "[slider=" + Engine.Num(m_Value) + "]";
    }
}
