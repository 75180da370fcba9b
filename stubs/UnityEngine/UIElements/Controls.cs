// A stand-in for Unity's UI Toolkit: the controls and events the project uses, with only the
// members it calls.
using System;

namespace UnityEngine.UIElements
{
    public class TextElement : VisualElement
    {
        public string text { get; set; }
    }

    public class Label : TextElement { }

    public class Button : TextElement
    {
        public event Action clicked;

        public Button()
        {
            focusable = true;
            // Only a submit event raises clicked here, unlike Unity, where a pointer click does
            // too.
            RegisterCallback<NavigationSubmitEvent>(evt => clicked?.Invoke());
        }
    }

    public class Image : VisualElement
    {
        public Texture image { get; set; }
    }

    public class Slider : VisualElement
    {
        private float _value;

        public Slider() { focusable = true; }

        public string label { get; set; }
        public float lowValue { get; set; }
        public float highValue { get; set; }

        public float value
        {
            get => _value;
            set
            {
                // Values outside lowValue to highValue are kept as given here, unlike Unity, whose
                // slider clamps them.
                if (value == _value) return;
                ChangeEvent<float> evt = new ChangeEvent<float> { previousValue = _value, newValue = value };
                _value = value;
                SendEvent(evt);
            }
        }

        public void SetValueWithoutNotify(float newValue) => _value = newValue;

        public void RegisterValueChangedCallback(EventCallback<ChangeEvent<float>> callback) => RegisterCallback(callback);
    }

    public delegate void EventCallback<in T>(T evt);

    public enum TrickleDown { NoTrickleDown, TrickleDown }

    public abstract class EventBase
    {
        public VisualElement target { get; internal set; }
        public bool isPropagationStopped { get; private set; }

        public void StopPropagation() => isPropagationStopped = true;
    }

    public abstract class EventBase<T> : EventBase where T : EventBase<T>, new()
    {
        public static T GetPooled() => new T();
    }

    public class NavigationMoveEvent : EventBase<NavigationMoveEvent>
    {
        public enum Direction { Left, Up, Right, Down }

        public Direction direction { get; private set; }

        public static NavigationMoveEvent GetPooled(Direction direction) => new NavigationMoveEvent { direction = direction };
    }

    public class NavigationSubmitEvent : EventBase<NavigationSubmitEvent> { }

    public class NavigationCancelEvent : EventBase<NavigationCancelEvent> { }

    public class ChangeEvent<T> : EventBase<ChangeEvent<T>>
    {
        public T previousValue { get; internal set; }
        public T newValue { get; internal set; }
    }
}
