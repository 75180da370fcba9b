/*
 * Holds the match as public fields: grid size, two height maps, and one array per entity kind with
 * a live count beside it. GetBaseById searches only the live bases.
 */
using Hellmets.Core.ECS.Types;

namespace Hellmets.Core.ECS.Entities
{
    /// <summary>
    /// The match state. Each array may hold spare slots: only its first count entries are live.
    /// </summary>
    public class World
    {
        public int _width;
        public int _height;
        public byte[,] _heightMap;
        public byte[,] _visualHeightMap;

        public BaseState[] _bases;
        public int _baseCount;
        public BoxState[] _boxes;
        public int _boxCount;
        public ItemState[] _items;
        public int _itemCount;
        public ProjectileState[] _projectiles;
        public int _projectileCount;
        public VehicleState[] _vehicles;
        public int _vehicleCount;
        public HellmetState[] _hellmets;
        public int _hellmetCount;

        /// <summary>
        /// Returns a copy of the first live base with that id, so changes to it don't reach _bases;
        /// an id that is not found gives default and false.
        /// </summary>
        public bool GetBaseById(byte id, out BaseState baseState)
        {
            for (int i = 0; i < _baseCount; i++)
            {
                if (_bases[i]._id != id) continue;
                baseState = _bases[i];
                return true;
            }
            baseState = default;
            return false;
        }
    }
}
