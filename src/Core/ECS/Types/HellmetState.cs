/*
 * A hellmet: owning base id, byte health and world position.
 */
using System.Numerics;

namespace Hellmets.Core.ECS.Types
{
    public struct HellmetState
    {
        public byte _baseId;
        public byte _health;
        public Vector3 _position;
    }
}
