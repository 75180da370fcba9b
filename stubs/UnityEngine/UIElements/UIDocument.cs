// A stand-in for Unity's UI Toolkit: a UI document and the UXML asset it is built from.
using System;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine.UIElements
{
    public class UIDocument : MonoBehaviour
    {
        private VisualElement _root;

        public VisualTreeAsset visualTreeAsset;

        public VisualElement rootVisualElement
        {
            get
            {
                // The tree is built on first read and kept, so a later visualTreeAsset change is
                // ignored here, unlike Unity, which rebuilds it.
                if (_root == null)
                {
                    _root = visualTreeAsset.Instantiate();
                    _root._panel = new Panel();
                }
                return _root;
            }
        }

        private void Update() => VisualElement.RunScheduled();

        private class Panel : IPanel
        {
            public FocusController focusController { get; } = new FocusController();
        }
    }

    public class VisualTreeAsset : Object
    {
        private readonly string _uxml;

        internal VisualTreeAsset(string uxml) { _uxml = uxml; }

        /// <summary>
        /// Instantiate gives a plain VisualElement root here, unlike Unity, which returns a
        /// TemplateContainer.
        /// </summary>
        public VisualElement Instantiate() => Build(XElement.Parse(_uxml), new VisualElement());

        private static VisualElement Build(XElement node, VisualElement element)
        {
            // Each attribute sets the property of its name: low-value sets lowValue.
            foreach (XAttribute attribute in node.Attributes())
            {
                PropertyInfo property = element.GetType().GetProperty(attribute.Name.LocalName.Replace("-", ""),
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                property?.SetValue(element, Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
            }
            // A tag names its element type: ui:Button is a Button.
            foreach (XElement child in node.Elements())
            {
                Type type = typeof(VisualElement).Assembly.GetType("UnityEngine.UIElements." + child.Name.LocalName);
                element.Add(Build(child, (VisualElement)Activator.CreateInstance(type)));
            }
            return element;
        }
    }
}
