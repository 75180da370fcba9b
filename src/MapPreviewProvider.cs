/*
 * Supplies a preview texture and a localized description for a map by name. Textures come from
 * Resources, or are baked from the map's height data when no asset exists, and are kept in a
 * static cache keyed by name.
 */
using Hellmets.Core.Maps;
using Hellmets.Services;
using UnityEngine;
namespace Hellmets.UI.Screens
{
    public static class MapPreviewProvider
    {
        public const string ResourcesFolder = "MapPreviews";

        private static readonly System.Collections.Generic.Dictionary<string, Texture2D> s_cache = new();
        public static Texture2D Get(string mapName)
        {
            if (string.IsNullOrWhiteSpace(mapName)) return null;
            // A null or destroyed cached entry fails the truth check, so the lookup runs again.
            if (s_cache.TryGetValue(mapName, out Texture2D cached) && cached) return cached;
            Texture2D texture = Resources.Load<Texture2D>(ResourcesFolder + "/" + mapName);
            if (!texture && MapCatalog.TryBuild(mapName, out MapData map))
                texture = Minimap.BakeTerrainTexture(map.VisualHeightMap ?? map.HeightMap);
            s_cache[mapName] = texture;
            return texture;
        }
        public static string DescriptionOf(string mapName)
        {
            if (string.IsNullOrWhiteSpace(mapName)) return string.Empty;
            string key = "map." + mapName.ToLowerInvariant() + ".description";
            return Localization.Has(key) ? Localization.Get(key) : string.Empty;
        }
    }
}
