/*
 * One base: id, out flag and two grid cells.
 */
namespace Hellmets.Core.ECS.Types
{
    public struct BaseState
    {
        public byte _id;
        public bool _isOut;
        public GridPosition _constructionSurface;
        public GridPosition _baseHousePosition;
    }
}
