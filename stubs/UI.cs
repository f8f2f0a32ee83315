// Stand-in for the Unity engine's UI: texts, images, sliders, buttons and their events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners added at run time, and the persistent ones that the host wires as the scene files
    // would: RemoveAllListeners leaves those.
    public class UnityEventBase<T>
    {
        readonly List<T> persistent = new List<T>(), runtime = new List<T>();
        public void AddListener(T call) { runtime.Add(call); }
        public void AddPersistentListener(T call) { persistent.Add(call); }
        public void RemoveAllListeners() { runtime.Clear(); }
        protected List<T> Calls() { List<T> all = new List<T>(persistent); all.AddRange(runtime); return all; }
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (UnityAction call in Calls()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Calls()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    // value stays within minValue and maxValue; onValueChanged fires when it changes.
    public class Slider : MonoBehaviour
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float min, max = 1f, current;

        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, min, max);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
