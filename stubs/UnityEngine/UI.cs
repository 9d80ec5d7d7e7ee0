// A plain stand-in for the Unity engine's UI and events, which are not rebuilt here: values,
// listeners and pointer handlers; nothing is drawn.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call) { calls += call; }
        public void Invoke() { calls?.Invoke(); }
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) { calls += call; }
        public void Invoke(T0 arg0) { calls?.Invoke(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public RaycastResult pointerCurrentRaycast;
    }

    public class UIBehaviour : Component
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Text : UIBehaviour
    {
        public string text = "";
    }

    public class Image : UIBehaviour
    {
        public float fillAmount = 1;
    }

    public class Toggle : UIBehaviour
    {
        public bool isOn;
    }

    public class Button : UIBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new();

        public void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }

    /// <summary>
    /// A drag sets the value from where the pointer is across the slider's width.
    /// </summary>
    public class Slider : UIBehaviour, IDragHandler
    {
        private float current;
        public float minValue;
        public float maxValue = 1;
        public UnityEvent<float> onValueChanged = new();

        public float value
        {
            get => current;
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            value = minValue + ((eventData.position.x - rectTransform.position.x) / rectTransform.sizeDelta.x + 0.5f) * (maxValue - minValue);
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// A placeholder, so that the namespace exists.
    /// </summary>
    public class AudioMixer : Object
    {
    }
}
