// Stands in for Unity's UI controls and layout components (Selectable, Slider, InputField,
// ScrollRect, LayoutElement, the layout groups). Shell: they keep the values they are given.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
    }

    public class Slider : Selectable
    {
        float m_Value;
        /// <summary>
        /// Changing minValue or maxValue doesn't clamp the current value again here, unlike Unity's
        /// Slider.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public float value
        {
            get => wholeNumbers ? Mathf.Round(m_Value) : m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                m_Value = wholeNumbers ? Mathf.Round(v) : v;
            }
        }
    }

    public class InputField : Selectable
    {
        string m_Text = "";
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public int characterLimit { get; set; }
        public TouchScreenKeyboardType keyboardType { get; set; }
        public string text
        {
            get => m_Text;
            set
            {
                string v = value ?? "";
                m_Text = characterLimit > 0 && v.Length > characterLimit ? v.Substring(0, characterLimit) : v;
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        Vector2 m_Normalized;
        public RectTransform content { get; set; }
        public Vector2 velocity { get; set; }
        /// <summary>
        /// Only stored here; Unity's ScrollRect derives these from the content bounds and moves the
        /// content.
        /// </summary>
        public float horizontalNormalizedPosition { get => m_Normalized.x; set => m_Normalized.x = value; }
        public float verticalNormalizedPosition { get => m_Normalized.y; set => m_Normalized.y = value; }
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1;
        public float minHeight { get; set; } = -1;
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}

namespace UnityEngine
{
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
    }
}
