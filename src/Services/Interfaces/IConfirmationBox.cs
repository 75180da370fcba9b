using System;

namespace Hellmets.Services.Interfaces
{
    public interface IConfirmationBox
    {
        // False when the box was not showing.
        bool TryCancel();

        void Show(string title, string body, ConfirmationSeverity severity, Action onConfirm, Action onCancel, string confirmText, string cancelText);
    }
}
