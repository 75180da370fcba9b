/*
 * How strongly a confirmation warns; Warning is the only value declared.
 */
namespace Hellmets.Services.Interfaces
{
    public enum ConfirmationSeverity
    {
        Warning
    }
}
