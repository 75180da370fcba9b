/*
 * A projectile, held as just its world position.
 */
using System.Numerics;

namespace Hellmets.Core.ECS.Types
{
    public struct ProjectileState
    {
        public Vector3 _position;
    }
}
