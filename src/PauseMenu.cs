/*
 * Runs the in-game pause overlay, whose main panel and settings panel are shown one at a time.
 * Bind must be called before anything else: it wires the buttons, binds the shared settings panel,
 * fills the localized labels and hides the overlay. Opening and closing raise OpenStateChanged.
 * Leaving goes through the confirmation box before LeaveConfirmed fires, and all focus moves are
 * scheduled rather than immediate.
 */
using System;
using Hellmets.Services;
using Hellmets.Services.Interfaces;
using UnityEngine.UIElements;

namespace Hellmets.UI.Screens
{
    public class PauseMenu
    {
        private readonly IConfirmationBox _confirmationBox;
        private readonly SettingsPanel _settings;

        private VisualElement _overlay;
        private VisualElement _mainPanel;
        private VisualElement _settingsPanel;
        private Button _continueButton;
        private Button _settingsButton;
        private Button _leaveButton;
        private Button _closeSettingsButton;

        public event Action<bool> OpenStateChanged;
        public event Action LeaveConfirmed;

        /// <summary>
        /// Set only by Open and Close.
        /// </summary>
        public bool IsOpen { get; private set; }

        public PauseMenu(IConfirmationBox confirmationBox, SettingsPanel settings)
        {
            _confirmationBox = confirmationBox;
            _settings = settings;
        }

        public void Bind(VisualElement root)
        {
            _overlay = root.Q<VisualElement>("pauseMenu");
            _mainPanel = root.Q<VisualElement>("pauseMainPanel");
            _settingsPanel = root.Q<VisualElement>("pauseSettingsPanel");
            _continueButton = root.Q<Button>("continueButton");
            _settingsButton = root.Q<Button>("pauseSettingsButton");
            _leaveButton = root.Q<Button>("leaveGameButton");
            _closeSettingsButton = root.Q<Button>("closePauseSettingsButton");

            _continueButton.clicked += Close;
            _settingsButton.clicked += () => ShowSettings(true);
            _closeSettingsButton.clicked += () => ShowSettings(false);
            _leaveButton.clicked += AskToLeave;
            _settings.Bind(root);
            RefreshLocalizedText();

            _overlay.style.display = DisplayStyle.None;
        }

        public void RefreshLocalizedText()
        {
            _continueButton.text = Localization.Get("ui.continue");
            _settingsButton.text = Localization.Get("ui.settings");
            _leaveButton.text = Localization.Get("pause.leavegame");
            _closeSettingsButton.text = Localization.Get("ui.back");
            _settings.RefreshLocalizedText();
        }

        /// <summary>
        /// Steps back one layer per call. An open confirmation box is cancelled first, then the
        /// settings panel returns to the main panel, and only then does the menu close; a closed
        /// menu opens.
        /// </summary>
        public void Toggle()
        {
            if (_confirmationBox.TryCancel()) return;
            if (!IsOpen) { Open(); return; }
            if (_settingsPanel.style.display == DisplayStyle.Flex) ShowSettings(false);
            else Close();
        }

        public void Open()
        {
            if (IsOpen) return;
            _overlay.style.display = DisplayStyle.Flex;
            // Every opening starts on the main panel, even if the menu was closed while settings
            // were showing. IsOpen is still false here, so focus lands on Continue.
            ShowSettings(false);
            IsOpen = true;
            OpenStateChanged?.Invoke(true);
        }

        public void Close()
        {
            if (!IsOpen) return;
            // Cleared before the event is raised so listeners see the menu as closed.
            IsOpen = false;
            _overlay.style.display = DisplayStyle.None;
            OpenStateChanged?.Invoke(false);
        }

        /// <summary>
        /// Swaps which panel is displayed and moves focus to match. Settings get their default
        /// target after a reset. Returning to an open menu focuses the Settings button that led
        /// there, while the first view after Open focuses Continue.
        /// </summary>
        private void ShowSettings(bool value)
        {
            _settingsPanel.style.display = value ? DisplayStyle.Flex : DisplayStyle.None;
            _mainPanel.style.display = value ? DisplayStyle.None : DisplayStyle.Flex;
            if (value)
            {
                _settings.Reset();
                FocusDeferred(_settings.DefaultFocusTarget);
            }
            else FocusDeferred(IsOpen ? _settingsButton : _continueButton);
        }

        private void AskToLeave()
        {
            // Cancelling refocuses the Leave button so keyboard or gamepad focus is not lost.
            _confirmationBox.Show(
                Localization.Get("pause.leaveconfirm.title"),
                Localization.Get("pause.leaveconfirm.body"),
                ConfirmationSeverity.Warning,
                OnLeaveConfirmed,
                () => FocusDeferred(_leaveButton),
                Localization.Get("pause.leaveconfirm.confirm"),
                Localization.Get("ui.cancel"));
        }

        private void OnLeaveConfirmed()
        {
            // The menu closes first, so listeners receive OpenStateChanged(false) before
            // LeaveConfirmed.
            Close();
            LeaveConfirmed?.Invoke();
        }

        public void FocusDefault() => FocusDeferred(_continueButton);

        /// <summary>
        /// Focus is applied on the element's next scheduler run, and only if the element is then
        /// still in a panel and enabled; a null target is ignored.
        /// </summary>
        private static void FocusDeferred(VisualElement target)
        {
            if (target == null) return;
            target.schedule.Execute(() =>
            {
                if (target.panel != null && target.enabledInHierarchy) target.Focus();
            });
        }
    }
}
