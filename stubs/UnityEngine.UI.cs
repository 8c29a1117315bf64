// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and pointer events (UnityEngine.EventSystems).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // Every listener added is kept and called in turn.
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        /// <summary>
        /// Listeners can only be added here, with no RemoveListener or persistent calls, while
        /// Unity's UnityEvent has both.
        /// </summary>
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }

    public class UnityEvent<T0, T1>
    {
        readonly List<UnityAction<T0, T1>> calls = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) => calls.Add(call);
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> call in calls.ToArray()) call(arg0, arg1); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }

    public class Image : Graphic
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : Behaviour
    {
        public static Selectable selected;
        public bool interactable = true;
        /// <summary>
        /// Select here only records this selectable in a static field, while Unity selects it
        /// through the EventSystem and sends selection events.
        /// </summary>
        public void Select() => selected = this;
    }

    public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }
    public class Slider : Selectable { public float value; }

    public class InputField : Selectable
    {
        public string text = "";
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }
}
