namespace Hellmets.Core.Maps
{
    public class MapData
    {
        /// <summary>
        /// Heights by [x, z].
        /// </summary>
        public byte[,] HeightMap { get; set; }

        /// <summary>
        /// Null where the map has no heights of its own for drawing.
        /// </summary>
        public byte[,] VisualHeightMap { get; set; }
    }
}
