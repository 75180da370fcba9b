/*
 * A vehicle, held as just its world position.
 */
using System.Numerics;

namespace Hellmets.Core.ECS.Types
{
    public struct VehicleState
    {
        public Vector3 _position;
    }
}
