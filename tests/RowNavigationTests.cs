using Hellmets.UI.Screens;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;
using Direction = UnityEngine.UIElements.NavigationMoveEvent.Direction;

namespace Hellmets.Tests
{
    public class RowNavigationTests
    {
        private readonly VisualElement _container = new VisualElement();

        public RowNavigationTests()
        {
            // On the document's panel, so that focus works.
            ShippedView.Load().rootVisualElement.Add(_container);
            RowNavigation.Attach(_container);
            // Rows at y 0, 30 and 60, each button 50 px wide.
            Add("a", 0, 0);
            Add("b", 100, 0);
            Add("c", 0, 30);
            Add("d", 110, 30).style.visibility = Visibility.Hidden;
            Add("e", 70, 30);
            Add("f", 100, 60).SetEnabled(false);
            Add("g", 0, 60);
        }

        private Button Add(string name, float x, float y)
        {
            Button button = new Button { name = name, layout = new Rect(x, y, 50, 20) };
            _container.Add(button);
            return button;
        }

        private string Move(string from, Direction direction)
        {
            Button start = _container.Q<Button>(from);
            start.Focus();
            NavigationMoveEvent evt = NavigationMoveEvent.GetPooled(direction);
            start.SendEvent(evt);
            Assert.True(evt.isPropagationStopped);
            return start.focusController.focusedElement.name;
        }

        [Fact]
        public void UpAndDownFocusTheClosestInTheNearestRow()
        {
            // From b (center x 125) the hidden d (135) is skipped for e (95).
            Assert.Equal("e", Move("b", Direction.Down));
            // From e the disabled f (125) is skipped for g (25).
            Assert.Equal("g", Move("e", Direction.Down));
            // The row just above g, not the top one.
            Assert.Equal("c", Move("g", Direction.Up));
            // On the last row the event is consumed and focus stays.
            Assert.Equal("g", Move("g", Direction.Down));
        }
    }
}
