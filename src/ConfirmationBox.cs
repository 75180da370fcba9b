/*
 * Runs a modal confirm-or-cancel box found in the UI tree. Bind looks up its five elements by
 * name, wires both buttons and hides the box; Show fills the texts, keeps the two callbacks and
 * displays it; a button or TryCancel hides it again and runs the matching callback. Bind must come
 * first, as every other member uses the elements it finds.
 */
using System;
using Hellmets.Services.Interfaces;
using UnityEngine.UIElements;

namespace Hellmets.UI.Screens
{
    public class ConfirmationBox : IConfirmationBox
    {
        private VisualElement _box;
        private Label _title;
        private Label _body;
        private Button _confirmButton;
        private Button _cancelButton;
        private Action _onConfirm;
        private Action _onCancel;

        private bool IsShown => _box.style.display == DisplayStyle.Flex;

        public void Bind(VisualElement root)
        {
            _box = root.Q<VisualElement>("confirmationBox");
            _title = root.Q<Label>("confirmationTitle");
            _body = root.Q<Label>("confirmationBody");
            _confirmButton = root.Q<Button>("confirmationConfirmButton");
            _cancelButton = root.Q<Button>("confirmationCancelButton");

            _confirmButton.clicked += Confirm;
            _cancelButton.clicked += Cancel;
            _box.style.display = DisplayStyle.None;
        }

        /// <summary>
        /// A second Show replaces the callbacks of the first, so only the latest pair can run.
        /// </summary>
        public void Show(string title, string body, ConfirmationSeverity severity, Action onConfirm, Action onCancel, string confirmText, string cancelText)
        {
            _title.text = title;
            _body.text = body;
            _confirmButton.text = confirmText;
            _cancelButton.text = cancelText;
            _onConfirm = onConfirm;
            _onCancel = onCancel;
            // Warning becomes the USS class confirmation-warning.
            _box.AddToClassList("confirmation-" + severity.ToString().ToLowerInvariant());
            _box.style.display = DisplayStyle.Flex;
            // Cancel is focused so that a stray submit never confirms.
            _cancelButton.Focus();
        }

        /// <summary>
        /// When the box is hidden it runs no callback and returns false, so the caller can pass the
        /// key on.
        /// </summary>
        public bool TryCancel()
        {
            if (!IsShown) return false;
            Cancel();
            return true;
        }

        // The box hides first, so that a callback may show it again.
        private void Confirm()
        {
            _box.style.display = DisplayStyle.None;
            _onConfirm?.Invoke();
        }

        private void Cancel()
        {
            _box.style.display = DisplayStyle.None;
            _onCancel?.Invoke();
        }
    }
}
