/*
 * An item on the map, held as its world position.
 */
using System.Numerics;

namespace Hellmets.Core.ECS.Types
{
    public struct ItemState
    {
        public Vector3 _position;
    }
}
