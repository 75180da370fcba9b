/*
 * Replaces UI Toolkit's up and down navigation inside a container so focus moves row by row,
 * landing on the focusable element in the next row that is horizontally closest to the current
 * one. All decisions use the elements' on-screen bounds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
namespace Hellmets.UI.Screens
{
    public static class RowNavigation
    {
        /// <summary>
        /// Pixels by which an element's vertical center may differ from the row's and still count
        /// as part of it.
        /// </summary>
        private const float RowTolerance = 6f;
        public static void Attach(VisualElement container, System.Func<VisualElement, VisualElement> remap = null)
        {
            // A null container attaches nothing.
            container?.RegisterCallback<NavigationMoveEvent>((NavigationMoveEvent evt) =>
            {
                OnNavigationMove(container, evt, remap);
            }, TrickleDown.NoTrickleDown);
        }
        private static void OnNavigationMove(VisualElement container, NavigationMoveEvent evt, System.Func<VisualElement, VisualElement> remap)
        {
            NavigationMoveEvent.Direction direction = evt.direction;
            if (direction != NavigationMoveEvent.Direction.Down && direction != NavigationMoveEvent.Direction.Up) return;
            VisualElement current = evt.target as VisualElement;
            if (current == null) return;
            VisualElement target = FindInNextRow(container, current, direction == NavigationMoveEvent.Direction.Down);
            // Remap may swap the chosen element for another; if it returns null, nothing is
            // focused.
            if (target != null && remap != null) target = remap(target);
            if (target != null) target.Focus();
            // The event is consumed even when no row was found, so focus stays put instead of
            // falling back to default navigation.
            evt.StopPropagation();
            current.focusController?.IgnoreEvent(evt);
        }
        /// <summary>
        /// Works in two passes. It first finds the nearest element lying wholly beyond the current
        /// one in the given direction, with 1 pixel of overlap allowed. Among elements whose center
        /// lies within RowTolerance of that element's center, it then picks the one with the
        /// closest horizontal center. Example: with the current element centered at x 100 and row
        /// members at x 40 and 120, the one at 120 wins.
        /// </summary>
        public static VisualElement FindInNextRow(VisualElement container, VisualElement current, bool down)
        {
            Rect bound = current.worldBound;
            List<VisualElement> candidates = new List<VisualElement>();
            CollectNavigable(container, candidates);
            VisualElement firstInRow = null;
            foreach (VisualElement e in candidates)
            {
                if (e == current) continue;
                Rect r = e.worldBound;
                bool nextRow = down ? r.yMin >= bound.yMax - 1f : r.yMax <= bound.yMin + 1f;
                if (!nextRow) continue;
                if (firstInRow != null)
                {
                    bool closer = down ? r.yMin < firstInRow.worldBound.yMin : r.yMax > firstInRow.worldBound.yMax;
                    if (!closer) continue;
                }
                firstInRow = e;
            }
            if (firstInRow == null) return null;
            float rowY = firstInRow.worldBound.center.y;
            VisualElement best = null;
            float bestDistance = float.MaxValue;
            foreach (VisualElement e in candidates)
            {
                if (e == current) continue;
                if (Mathf.Abs(e.worldBound.center.y - rowY) > RowTolerance) continue;
                float distance = Mathf.Abs(e.worldBound.center.x - bound.center.x);
                if (distance < bestDistance) { best = e; bestDistance = distance; }
            }
            return best;
        }
        /// <summary>
        /// Searches depth-first and skips hidden, undisplayed or disabled subtrees. A focusable
        /// element with positive width is taken without searching its children, while a zero-width
        /// one is searched through.
        /// </summary>
        public static void CollectNavigable(VisualElement element, List<VisualElement> result)
        {
            if (element == null || element.resolvedStyle.display == DisplayStyle.None
                || element.resolvedStyle.visibility == Visibility.Hidden || !element.enabledInHierarchy)
                return;
            if (element.focusable && element.canGrabFocus)
            {
                if (element.worldBound.width > 0f) { result.Add(element); return; }
            }
            foreach (VisualElement child in element.Children()) CollectNavigable(child, result);
        }
    }
}
