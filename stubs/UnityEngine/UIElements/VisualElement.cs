// A stand-in for Unity's UI Toolkit: the element tree, with only the members the project calls.
// The engine does layout, so the host sets each element's layout rect itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.UIElements
{
    public class VisualElement
    {
        private static readonly List<Action> s_scheduled = new List<Action>();

        private readonly List<VisualElement> _children = new List<VisualElement>();
        private readonly HashSet<string> _classes = new HashSet<string>();
        private readonly List<Action<EventBase>> _callbacks = new List<Action<EventBase>>();
        private bool _enabledSelf = true;
        internal IPanel _panel;

        public string name { get; set; }
        public VisualElement parent { get; private set; }
        public PickingMode pickingMode { get; set; }
        public Style style { get; } = new Style();
        public ResolvedStyle resolvedStyle => new ResolvedStyle { width = layout.width, height = layout.height, display = style.display, visibility = style.visibility };
        /// <summary>
        /// Settable here, unlike Unity, where layout is read-only and filled in by the layout
        /// engine.
        /// </summary>
        public Rect layout { get; set; }
        public bool focusable { get; set; }
        public IPanel panel => _panel ?? parent?.panel;
        public FocusController focusController => panel?.focusController;
        public bool enabledInHierarchy => _enabledSelf && (parent == null || parent.enabledInHierarchy);
        public bool canGrabFocus => focusable && enabledInHierarchy && IsDisplayed;
        public VisualElementScheduler schedule { get; } = new VisualElementScheduler();

        // A layout of (10, 5) inside a parent at (100, 50) is at (110, 55).
        public Rect worldBound => parent == null ? layout : Offset(parent.worldBound);

        private Rect Offset(Rect origin) => new Rect(layout.x + origin.x, layout.y + origin.y, layout.width, layout.height);

        private bool IsDisplayed => style.display != DisplayStyle.None && (parent == null || parent.IsDisplayed);

        /// <summary>
        /// A child that already has a parent stays in that parent's list here, unlike Unity, which
        /// removes it from the old parent first.
        /// </summary>
        public void Add(VisualElement child)
        {
            child.parent = this;
            _children.Add(child);
        }

        public IEnumerable<VisualElement> Children() => _children;

        public void AddToClassList(string className) => _classes.Add(className);

        public bool ClassListContains(string className) => _classes.Contains(className);

        public void SetEnabled(bool value) => _enabledSelf = value;

        public void Focus()
        {
            // Only the focused element changes here; Unity also sends blur and focus events.
            if (canGrabFocus && panel != null) focusController.focusedElement = this;
        }

        /// <summary>
        /// TrickleDown is ignored and every callback runs in the bubble pass, unlike Unity, which
        /// first runs trickle-down callbacks from the root toward the target.
        /// </summary>
        public void RegisterCallback<T>(EventCallback<T> callback, TrickleDown useTrickleDown = TrickleDown.NoTrickleDown) where T : EventBase
        {
            _callbacks.Add(evt => { if (evt is T typed) callback(typed); });
        }

        // The event reaches this element's callbacks, then each parent's, until one stops it.
        public void SendEvent(EventBase evt)
        {
            evt.target = this;
            for (VisualElement element = this; element != null && !evt.isPropagationStopped; element = element.parent)
                foreach (Action<EventBase> callback in element._callbacks.ToArray()) callback(evt);
        }

        public class VisualElementScheduler
        {
            // Runs on the next UIDocument Update, not at once.
            public void Execute(Action action) => s_scheduled.Add(action);
        }

        internal static void RunScheduled()
        {
            Action[] due = s_scheduled.ToArray();
            s_scheduled.Clear();
            foreach (Action action in due) action();
        }
    }

    public class Style
    {
        public float width, height;
        public Color backgroundColor;
        public float borderTopLeftRadius, borderTopRightRadius, borderBottomLeftRadius, borderBottomRightRadius;
        public Translate translate;
        public DisplayStyle display;
        public Visibility visibility;
    }

    public struct ResolvedStyle
    {
        public float width, height;
        public DisplayStyle display;
        public Visibility visibility;
    }

    public struct Translate
    {
        public float x, y;

        public Translate(float x, float y) => (this.x, this.y) = (x, y);
    }

    public enum DisplayStyle { Flex, None }

    public enum Visibility { Visible, Hidden }

    public enum PickingMode { Position, Ignore }

    public interface IPanel
    {
        FocusController focusController { get; }
    }

    public class FocusController
    {
        public VisualElement focusedElement { get; internal set; }

        // The stand-in has no default navigation to keep the event from.
        public void IgnoreEvent(EventBase evt) { }
    }

    public static class UQueryExtensions
    {
        // Depth first, the element itself included.
        public static T Q<T>(this VisualElement element, string name) where T : VisualElement
        {
            if (element is T match && element.name == name) return match;
            foreach (VisualElement child in element.Children())
            {
                T found = child.Q<T>(name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
