// Stand-in for Unity's UI (UnityEngine.UI: Graphic, Text, Image, RawImage, Slider, Button), its events
// (UnityEngine.Events: UnityEvent, UnityAction) and pointer handler interfaces (UnityEngine.EventSystems).
// Nothing is drawn: the components hold what the scripts set; the host reads them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; } = FontStyle.Normal;
    }

    public class Image : Graphic { }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    // value stays within minValue..maxValue.
    public class Slider : Behaviour
    {
        float min, max = 1, current;
        public float minValue { get => min; set { min = value; current = Mathf.Clamp(current, min, max); } }
        public float maxValue { get => max; set { max = value; current = Mathf.Clamp(current, min, max); } }
        /// <summary>
        /// Setting value here only clamps it; Unity's Slider also raises onValueChanged when the
        /// value changes.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
