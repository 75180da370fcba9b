using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

// The engine's statics (time scale, volume, match data) are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hellmets.Tests
{
    internal static class ShippedView
    {
        // The shipped view in a UIDocument of its own, as the engine loads it.
        public static UIDocument Load()
        {
            UIDocument document = new GameObject("Screen").AddComponent<UIDocument>();
            document.visualTreeAsset = Resources.Load<VisualTreeAsset>("UI/MatchScreen");
            return document;
        }

        public static List<VisualElement> ShownMarkers(this VisualElement root) =>
            root.Q<VisualElement>("minimapContent").Children()
                .Where(e => e.ClassListContains("minimap-marker") && e.style.display == DisplayStyle.Flex).ToList();

        public static void Submit(this VisualElement element) => element.SendEvent(NavigationSubmitEvent.GetPooled());
    }
}
