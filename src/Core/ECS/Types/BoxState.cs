using System.Numerics;

namespace Hellmets.Core.ECS.Types
{
    public struct BoxState
    {
        /// <summary>
        /// The hellmet carrying the box; 0 while it lies on the ground.
        /// </summary>
        public byte _hellmetId;
        public Vector3 _position;
    }
}
