/*
 * Builds a height grid from a text resource: blank lines are dropped, the first row fixes the
 * width, and each value lands at [x, z]. For rows "0 1 2" and "3 4 5", width is 3 and heights[2,
 * 1] is 5.
 */
using System;
using UnityEngine;

namespace Hellmets.Core.Maps
{
    public static class MapCatalog
    {
        /// <summary>
        /// Reads Resources/Maps/&lt;mapName&gt;: one line a z row, the first line z = 0, heights
        /// apart by spaces.
        /// </summary>
        public static bool TryBuild(string mapName, out MapData map)
        {
            map = null;
            TextAsset asset = Resources.Load<TextAsset>("Maps/" + mapName);
            if (!asset) return false;
            string[] rows = asset.text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            // A later row with fewer values throws; extra values are ignored, and byte.Parse
            // throws outside 0 to 255.
            int width = rows[0].Split(' ', StringSplitOptions.RemoveEmptyEntries).Length;
            byte[,] heights = new byte[width, rows.Length];
            for (int z = 0; z < rows.Length; z++)
            {
                string[] values = rows[z].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                for (int x = 0; x < width; x++) heights[x, z] = byte.Parse(values[x]);
            }
            map = new MapData { HeightMap = heights };
            return true;
        }
    }
}
