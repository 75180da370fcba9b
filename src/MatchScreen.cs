using Hellmets.Core.ECS.Entities;
using UnityEngine;
using UnityEngine.UIElements;
using Vector3 = System.Numerics.Vector3;

namespace Hellmets.UI.Screens
{
    /// <summary>
    /// Binds the minimap and the pause menu to the UIDocument beside it. The match sets world
    /// and center, the point that the minimap follows.
    /// </summary>
    public class MatchScreen : MonoBehaviour
    {
        public World world;
        public Vector3 center;

        private Minimap _minimap;
        private PauseMenu _pauseMenu;

        private void OnEnable()
        {
            VisualElement root = GetComponent<UIDocument>().rootVisualElement;
            ConfirmationBox confirmationBox = new ConfirmationBox();
            confirmationBox.Bind(root);
            _pauseMenu = new PauseMenu(confirmationBox, new SettingsPanel());
            _pauseMenu.Bind(root);
            // The game stops while the menu is open; the minimap's alert blinks on unscaled time.
            _pauseMenu.OpenStateChanged += open => Time.timeScale = open ? 0f : 1f;
            _pauseMenu.LeaveConfirmed += Application.Quit;
            RowNavigation.Attach(root.Q<VisualElement>("pauseMenu"));
            root.RegisterCallback<NavigationCancelEvent>(evt => _pauseMenu.Toggle(), TrickleDown.NoTrickleDown);
            _minimap = new Minimap();
            _minimap.Bind(root);
        }

        private void Start()
        {
            _minimap.Build(world);
        }

        private void Update()
        {
            _minimap.Render(world, center);
        }

        private void OnDestroy()
        {
            _minimap.Dispose();
        }
    }
}
