/*
 * A box's reward: a kind plus item, super-hellmet and vehicle fields.
 */
namespace Hellmets.Core.ECS.Types
{
    public struct BoxReward
    {
        public BoxRewardKind Kind;
        public ItemType Item;
        public bool IsSuperHellmet;
        public VehicleType Vehicle;
    }
}
