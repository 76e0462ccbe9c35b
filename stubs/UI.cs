// Stand-in for the Unity engine: UnityEngine.UI and UnityEngine.Events. Nothing is drawn; the host
// taps buttons and flips toggles through their events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public Color color = Color.white;

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
        public bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : MonoBehaviour
    {
        float current, max = 1f;
        /// <summary>
        /// Setting minValue does not re-clamp the current value, unlike Unity's Slider. Here only
        /// setting value or maxValue clamps.
        /// </summary>
        public float minValue;

        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, max); } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
    }

    public class ScrollRect : MonoBehaviour { }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }
}

namespace UnityEngine.UI.Extensions
{
    // Stand-in for the UI Extensions page scroller (HorizontalScrollSnap): no dragging, only pages.
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public static HorizontalScrollSnap instance;
        public int _currentScreen;
        public UnityEvent<int> OnSelectionPageChangedEvent = new UnityEvent<int>();

        void OnEnable()
        {
            instance = this;
        }

        // HOST: shows the page, as a swipe does.
        public void GoToScreen(int screenIndex)
        {
            _currentScreen = screenIndex;
            OnSelectionPageChangedEvent.Invoke(screenIndex);
        }
    }
}
