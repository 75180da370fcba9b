/*
 * Exercises the Minimap against a 40 by 20 world drawn at 3.5 px per cell in a 200 by 100 view.
 * Render centres the content on a world point and shows one marker per live entity. Base and
 * hellmet colours come from the match's team colours, with white used once MatchData is gone. A
 * base alert is clamped inside the view and blinks in colour and size. The texture bake spreads
 * the map's own lowest to highest heights over a fixed colour ramp.
 */
using System.Collections.Generic;
using System.Linq;
using Hellmets.Core.ECS.Entities;
using Hellmets.Core.ECS.Types;
using Hellmets.Game;
using Hellmets.UI.Screens;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;
using Vector3 = System.Numerics.Vector3;

namespace Hellmets.Tests
{
    public class MinimapTests
    {
        /// <summary>
        /// Team colours: index 0 for base id 1 and index 1 for base id 2, as the expected marker
        /// colours show.
        /// </summary>
        private static readonly Color Red = new Color(1f, 0f, 0f), Blue = new Color(0f, 0f, 1f);

        private readonly VisualElement _root = ShippedView.Load().rootVisualElement;
        private readonly Minimap _minimap = new Minimap();
        private readonly MatchData _matchData = new GameObject("Match").AddComponent<MatchData>();
        /// <summary>
        /// The second box, carried by a hellmet, and the zero-health second hellmet are expected to
        /// draw nothing, giving 8 markers in all. Base 2 is out and is expected in grey.
        /// </summary>
        private readonly World _world = new World
        {
            _width = 40,
            _height = 20,
            _heightMap = new byte[40, 20],
            _bases = new[] { new BaseState { _id = 1, _baseHousePosition = new GridPosition { _x = 4, _y = 5 } }, new BaseState { _id = 2, _isOut = true } },
            _baseCount = 2,
            _boxes = new[] { new BoxState { _position = new Vector3(10, 0, 10) }, new BoxState { _hellmetId = 3 } },
            _boxCount = 2,
            _items = new ItemState[1],
            _itemCount = 1,
            _projectiles = new ProjectileState[1],
            _projectileCount = 1,
            _vehicles = new VehicleState[1],
            _vehicleCount = 1,
            _hellmets = new[] { new HellmetState { _baseId = 2, _health = 5, _position = new Vector3(20, 0, 10) }, new HellmetState() },
            _hellmetCount = 2
        };

        public MinimapTests()
        {
            // The layout is set before Bind, so the minimap sees a usable width from the start.
            _root.Q<VisualElement>("minimap").layout = new Rect(0, 0, 200, 100);
            _minimap.Bind(_root);
            _matchData.colors = new[] { Red, Blue };
        }

        [Fact]
        public void RenderDrawsWhatIsLiveAroundTheCenter()
        {
            // Nothing before Build, nor while the view has no width.
            _minimap.Render(_world, Vector3.Zero);
            _minimap.Build(_world);
            // A zero layout stands for a view with no width yet.
            _root.Q<VisualElement>("minimap").layout = default;
            _minimap.Render(_world, Vector3.Zero);
            Assert.Empty(_root.ShownMarkers());

            _root.Q<VisualElement>("minimap").layout = new Rect(0, 0, 200, 100);
            _minimap.Render(_world, new Vector3(20, 0, 10));

            // (20, 10) sits mid-view: 100 - 20 * 3.5 and 50 - (20 - 10) * 3.5.
            Translate content = _root.Q<VisualElement>("minimapContent").style.translate;
            Assert.Equal((30f, 15f), (content.x, content.y));
            // Base 1's surface and house, base 2's surface, box, item, projectile, vehicle, hellmet.
            List<VisualElement> markers = _root.ShownMarkers();
            Assert.Equal(8, markers.Count);
            // Both of base 1's markers are red, and base 2, being out, is grey.
            Assert.Equal(new[] { Red, Red, new Color(0.35f, 0.35f, 0.35f) }, markers.Take(3).Select(m => m.style.backgroundColor));
            VisualElement hellmet = markers[7];
            Assert.Equal((Blue, 3.5f), (hellmet.style.backgroundColor, hellmet.style.borderTopLeftRadius));
            // (20 * 3.5 - 3.5, (20 - 10) * 3.5 - 3.5): a 7 px dot centred on the cell.
            Assert.Equal((66.5f, 31.5f), (hellmet.style.translate.x, hellmet.style.translate.y));

            Object.Destroy(_matchData);
            _minimap.Render(_world, new Vector3(20, 0, 10));
            // Without MatchData there are no team colours, so markers fall back to white.
            Assert.Equal(Color.white, _root.ShownMarkers()[0].style.backgroundColor);
        }

        [Fact]
        public void BaseAlertIsClampedIntoTheViewAndBlinks()
        {
            _minimap.Build(_world);
            _minimap.SetBaseAlert(1);
            Time.unscaledTime = 0f;
            // Content x is 100 - 35 * 3.5 = -22.5. House x 4 gives 14 - 22.5 = -8.5, which is off
            // the view's left edge.
            _minimap.Render(_world, new Vector3(35, 0, 15));

            // Base 1's house, far to the left, shows 12 px inside the view's left edge.
            VisualElement alert = _root.ShownMarkers().Last();
            float contentX = _root.Q<VisualElement>("minimapContent").style.translate.x;
            Assert.Equal(12f, contentX + alert.style.translate.x + alert.style.width * 0.5f, 3);
            // At time 0 the alert is red and 22 px wide.
            Assert.Equal((new Color(1f, 0.1f, 0.05f), 22f), (alert.style.backgroundColor, alert.style.width));

            // 0.25 s is phase 0.75: the white half, 15 + 7 * 0.25 px.
            Time.unscaledTime = 0.25f;
            _minimap.Render(_world, new Vector3(35, 0, 15));
            Assert.Equal((Color.white, 16.75f), (alert.style.backgroundColor, alert.style.width));

            _minimap.SetBaseAlert(0);
            _minimap.Render(_world, new Vector3(35, 0, 15));
            // With alert id 0 the alert marker is hidden, leaving the usual 8.
            Assert.Equal(8, _root.ShownMarkers().Count);
        }

        [Fact]
        public void BakeTerrainTextureSpansTheMapsOwnHeights()
        {
            // Three wide, two deep: [x, z].
            Texture2D texture = Minimap.BakeTerrainTexture(new byte[,] { { 20, 120 }, { 70, 20 }, { 20, 20 } });
            Color32[] pixels = texture.GetPixels32();
            Color32 low = new Color32(43, 51, 41, 255);
            Assert.Equal((3, 2), (texture.width, texture.height));
            // Pixel z * 3 + x: the lowest point, halfway, and the highest at z = 1.
            Assert.Equal(new[] { low, new Color32(124, 54, 48, 255), new Color32(204, 56, 56, 255) }, new[] { pixels[0], pixels[1], pixels[3] });
            // A flat map has a zero span, and every pixel gets the low colour.
            Assert.All(Minimap.BakeTerrainTexture(new byte[2, 2]).GetPixels32(), pixel => Assert.Equal(low, pixel));
        }
    }
}
