// Stand-in for Unity's UI, events and event system (UnityEngine.UI, .Events, .EventSystems): only the members the game calls.
using System;

namespace UnityEngine.UI {
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable { }
    /// <summary>
    /// Unlike Unity's Slider, value is never clamped to its range, and maxValue starts at 0, not 1.
    /// </summary>
    public class Slider : Selectable { public float maxValue, value; }
    public class Toggle : Selectable { public bool isOn; }
    public class ScrollRect : Behaviour { public RectTransform content; }
}

namespace UnityEngine.Events {
    public class UnityEvent {
        event Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems {
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public class PointerEventData { public Vector2 delta; }
}
