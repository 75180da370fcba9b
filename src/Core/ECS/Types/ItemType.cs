/*
 * Item types; none are declared, so the default is 0.
 */
namespace Hellmets.Core.ECS.Types
{
    public enum ItemType
    {
    }
}
