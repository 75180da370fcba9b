/*
 * Drives a MatchScreen on the shipped view through Unity's Start and Update messages. The first
 * Update draws the minimap, with one marker for the world's single item. Cancel events then toggle
 * the pause, seen through Time.timeScale. A third cancel reopens the menu, and leaving through the
 * confirmation box ends with quitting and with the time scale back at 1. Destroying the object
 * clears the minimap terrain image.
 */
using Hellmets.Core.ECS.Entities;
using Hellmets.Core.ECS.Types;
using Hellmets.UI.Screens;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

namespace Hellmets.Tests
{
    public class MatchScreenTests
    {
        [Fact]
        public void CancelPausesTheMatchAndLeavingQuits()
        {
            UIDocument document = ShippedView.Load();
            VisualElement root = document.rootVisualElement;
            // Without a nonzero layout, the minimap draws no markers.
            root.Q<VisualElement>("minimap").layout = new Rect(0, 0, 100, 100);
            document.gameObject.AddComponent<MatchScreen>().world =
                new World { _width = 8, _height = 8, _heightMap = new byte[8, 8], _items = new ItemState[1], _itemCount = 1 };
            bool quit = false;
            // Application.quitting is the only sign that leaving the match quit the game.
            Application.quitting += () => quit = true;

            document.gameObject.SendMessage("Start");
            document.gameObject.SendMessage("Update");
            Assert.Single(root.ShownMarkers());
            root.SendEvent(NavigationCancelEvent.GetPooled());
            Assert.Equal(0f, Time.timeScale);
            root.SendEvent(NavigationCancelEvent.GetPooled());
            Assert.Equal(1f, Time.timeScale);

            root.SendEvent(NavigationCancelEvent.GetPooled());
            root.Q<Button>("leaveGameButton").Submit();
            root.Q<Button>("confirmationConfirmButton").Submit();
            Assert.True(quit);
            // Quitting from the pause still restores normal time.
            Assert.Equal(1f, Time.timeScale);

            Object.Destroy(document.gameObject);
            Assert.Null(root.Q<Image>("minimapTerrain").image);
        }
    }
}
