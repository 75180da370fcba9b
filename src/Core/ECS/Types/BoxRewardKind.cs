/*
 * The four kinds of box reward, numbered 0 to 3.
 */
namespace Hellmets.Core.ECS.Types
{
    public enum BoxRewardKind
    {
        Item,
        ItemMix,
        Hellmet,
        Vehicle
    }
}
