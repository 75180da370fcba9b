// Plays the engine's part for the match screen: a match on the Desert map, the layout the engine
// would give, then one frame for each line of standard input, a key: cancel, submit, up or down.
// Ends at the end of input, or when the game quits.
using System;
using System.Linq;
using Hellmets.Core.ECS.Entities;
using Hellmets.Core.ECS.Types;
using Hellmets.Core.Maps;
using Hellmets.Game;
using Hellmets.UI.Screens;
using UnityEngine;
using UnityEngine.UIElements;
using Vector3 = System.Numerics.Vector3;

// Added first, so its Awake, which AddComponent runs at once, sets MatchData.Instance before the
// screen exists.
new GameObject("Match").AddComponent<MatchData>().colors = new[] { new Color(0.2f, 0.4f, 1f), new Color(1f, 0.6f, 0.1f) };
// The result is not checked; the world below reads map.HeightMap, so the Desert map must load.
MapCatalog.TryBuild("Desert", out MapData map);
GameObject screen = new GameObject("MatchScreen");
// Set before MatchScreen is added: adding it runs OnEnable at once, which builds the tree from
// this asset.
screen.AddComponent<UIDocument>().visualTreeAsset = Resources.Load<VisualTreeAsset>("UI/MatchScreen");
MatchScreen matchScreen = screen.AddComponent<MatchScreen>();
matchScreen.center = At(12, 8);
// Each count equals its array length, so all slots are live; hellmet 2 has health 0, left at
// default.
matchScreen.world = new World
{
    _width = map.HeightMap.GetLength(0),
    _height = map.HeightMap.GetLength(1),
    _heightMap = map.HeightMap,
    _bases = new[] { new BaseState { _id = 1, _baseHousePosition = new GridPosition { _x = 3, _y = 3 } }, new BaseState { _id = 2, _isOut = true } },
    _baseCount = 2,
    _boxes = new[] { new BoxState { _position = At(12, 8) } },
    _boxCount = 1,
    _items = new[] { new ItemState { _position = At(9, 11) } },
    _itemCount = 1,
    _projectiles = new[] { new ProjectileState { _position = At(14, 9) } },
    _projectileCount = 1,
    _vehicles = new[] { new VehicleState { _position = At(16, 6) } },
    _vehicleCount = 1,
    _hellmets = new[] { new HellmetState { _baseId = 1, _health = 100, _position = At(6, 5) }, new HellmetState { _baseId = 2, _position = At(18, 11) } },
    _hellmetCount = 2
};

// The engine's layout pass: the minimap's view, and one row for each control of the pause menu.
VisualElement root = screen.GetComponent<UIDocument>().rootVisualElement;
root.Q<VisualElement>("minimap").layout = new Rect(0, 0, 160, 100);
string[] rows = { "continueButton", "pauseSettingsButton", "leaveGameButton", "volumeSlider", "closePauseSettingsButton", "confirmationConfirmButton", "confirmationCancelButton" };
// Rows are 30 apart and 24 tall: leaveGameButton, index 2, spans y 60 to 84.
for (int row = 0; row < rows.Length; row++) root.Q<VisualElement>(rows[row]).layout = new Rect(0, 30 * row, 200, 24);

bool quit = false;
Application.quitting += () => quit = true;
// Sent only after world is set, since Start builds the minimap from it.
screen.SendMessage("Start");
string key;
while (!quit && (key = Console.ReadLine()) != null)
{
    // An unknown key gives null: no event is sent, but the frame still runs.
    EventBase evt = key.Trim() switch
    {
        "cancel" => NavigationCancelEvent.GetPooled(),
        "submit" => NavigationSubmitEvent.GetPooled(),
        "up" => NavigationMoveEvent.GetPooled(NavigationMoveEvent.Direction.Up),
        "down" => NavigationMoveEvent.GetPooled(NavigationMoveEvent.Direction.Down),
        _ => null
    };
    // With nothing focused the event goes to the root; either way it bubbles to the root, whose
    // cancel callback toggles the pause menu.
    if (evt != null) (root.focusController.focusedElement ?? root).SendEvent(evt);
    // One 60 Hz frame, advanced even while timeScale is 0.
    Time.unscaledTime += 1f / 60f;
    // UIDocument was added first, so this frame's scheduled actions run before MatchScreen renders
    // the minimap.
    screen.SendMessage("Update");
    bool Shows(string name) => root.Q<VisualElement>(name).style.display == DisplayStyle.Flex;
    // Markers counts only minimap-marker children of minimapContent whose own display is Flex.
    Console.WriteLine((Shows("pauseMenu") ? "menu: open (" + (Shows("pauseSettingsPanel") ? "settings" : "main") + ")" : "menu: closed")
        + (Shows("confirmationBox") ? " | confirm: " + root.Q<Label>("confirmationTitle").text : "")
        + " | focus: " + (root.focusController.focusedElement?.name ?? "none") + " | timeScale: " + Time.timeScale
        + " | markers: " + root.Q<VisualElement>("minimapContent").Children().Count(e => e.ClassListContains("minimap-marker") && e.style.display == DisplayStyle.Flex));
}

static Vector3 At(float x, float z) => new Vector3(x, 0, z);
