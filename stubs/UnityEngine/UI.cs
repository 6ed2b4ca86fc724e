// Stand-in for the engine's UI parts (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems,
// TMPro): no layout and no drawing; the host calls the pointer handlers where the event system would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite;
        public float alphaHitTestMinimumThreshold;
        /// <summary>Clamped to 0..1, as the engine does.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text;
        public Font font;
        public int fontSize = 14;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>No layout engine: there is nothing to rebuild.</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text;
    }
}
