// Engine stand-in (Unity): UnityEvent, the event system and the UI components.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        // There is no pointer: nothing is ever under it.
        public bool IsPointerOverGameObject() => false;
        void OnEnable() => current = this;
        void OnDisable() { if (current == this) current = null; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float m_FillAmount = 1f;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp(value, 0f, 1f); }
        /// <summary>
        /// Unity's Image divides the sprite size by its pixels-per-unit ratio and rounds it; this
        /// stub copies rect.size unchanged.
        /// </summary>
        public void SetNativeSize() { if (sprite) rectTransform.sizeDelta = sprite.rect.size; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        Image m_Image;
        // The graphic the selectable tints: the Image on its own object.
        public Image image { get => m_Image ? m_Image : m_Image = GetComponent<Image>(); set => m_Image = value; }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        bool m_IsOn;
        ToggleGroup m_Group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public ToggleGroup group
        {
            get => m_Group;
            set { m_Group = value; if (m_IsOn) NotifyGroup(); }
        }

        // Fires onValueChanged when the value changes; in a group, switching one on switches the
        // others off, and the last one stays on unless the group allows all off.
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group && m_Group.isActiveAndEnabled && isActiveAndEnabled
                    && (m_IsOn || !m_Group.allowSwitchOff && !m_Group.Toggles().Any(t => t.m_IsOn)))
                {
                    m_IsOn = true;
                    NotifyGroup();
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        void NotifyGroup()
        {
            if (m_Group && m_Group.isActiveAndEnabled && isActiveAndEnabled)
                foreach (Toggle t in m_Group.Toggles()) if (t != this) t.isOn = false;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal IEnumerable<Toggle> Toggles() => FindObjectsOfType<Toggle>().Where(t => t.group == this);
    }

    public class InputField : Selectable
    {
        string m_Text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get => m_Text;
            // Unlike Unity's InputField, no character limit or content type is applied to the
            // value set.
            set
            {
                value ??= "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(m_Text);
            }
        }
    }

    public class Slider : Selectable
    {
        float m_Value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>
        /// Unlike Unity's Slider, there is no minValue, maxValue or wholeNumbers here.
        /// </summary>
        public float value
        {
            get => m_Value;
            set
            {
                value = Mathf.Clamp(value, 0f, 1f);   // the default range 0..1
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(m_Value);
            }
        }
    }
}
