// Engine stand-in (Unity is not rebuilt): the UI components, their events and clicks, without drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { calls.ToList().ForEach(c => ((UnityAction)c)()); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { calls.ToList().ForEach(c => ((UnityAction<T0>)c)(arg0)); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public class PointerEventData { }
    public class EventSystem : Behaviour { public int pixelDragThreshold = 10; }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.rect.size; }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        private bool _isOn;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (value && group != null)
                    foreach (var other in Engine.Live().SelectMany(g => g.GetComponents<Toggle>()).Where(t => t.group == group && t != this))
                        other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable && !(isOn && group != null)) isOn = !isOn;
        }
    }

    public class ToggleGroup : Behaviour { }

    public class ScrollRect : Behaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        private Vector2 _position = new Vector2(0, 1);

        /// <summary>
        /// Here the position is a stored, clamped pair with no content or viewport behind it. Unity
        /// derives it from the content's bounds.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get { return _position; }
            set
            {
                value = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
                if (value.x == _position.x && value.y == _position.y) return;
                _position = value;
                onValueChanged.Invoke(value);
            }
        }

        public float horizontalNormalizedPosition { get { return _position.x; } set { normalizedPosition = new Vector2(value, _position.y); } }
        public float verticalNormalizedPosition { get { return _position.y; } set { normalizedPosition = new Vector2(_position.x, value); } }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize, spacing;
    }

    public class AspectRatioFitter : Behaviour { public float aspectRatio = 1; }
    public class CanvasScaler : Behaviour { public Vector2 referenceResolution = new Vector2(1080, 1920); }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options = new List<OptionData>();
        /// <summary>
        /// Setting value here only stores it. Unity's Dropdown would clamp it, refresh the caption
        /// and raise onValueChanged.
        /// </summary>
        public int value;
        public Text captionText;
        public void RefreshShownValue() { if (captionText != null) captionText.text = value < options.Count ? options[value].text : ""; }
    }
}
