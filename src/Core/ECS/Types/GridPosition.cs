namespace Hellmets.Core.ECS.Types
{
    /// <summary>
    /// A cell of the world grid. _y runs along the world's Z axis.
    /// </summary>
    public struct GridPosition
    {
        public int _x;
        public int _y;
    }
}
