/*
 * Checks that a map preview is baked from the catalog's height map, is cached per map name and is
 * baked again once the cached texture is destroyed, and that unknown or blank names give no
 * preview. Also checks that map descriptions come from localization text, with an empty string for
 * unknown maps.
 */
using Hellmets.Core.Maps;
using Hellmets.Services;
using Hellmets.UI.Screens;
using UnityEngine;
using Xunit;

namespace Hellmets.Tests
{
    public class MapTests
    {
        [Fact]
        public void PreviewIsBakedFromTheMapAndCached()
        {
            Texture2D preview = MapPreviewProvider.Get("Desert");
            Assert.True(MapCatalog.TryBuild("Desert", out MapData map));
            // The file's first line is z = 0.
            Assert.Equal(new byte[] { 6, 7, 6 }, new[] { map.HeightMap[0, 0], map.HeightMap[1, 0], map.HeightMap[0, 1] });
            // Pixel-for-pixel equal to baking the height map directly, so the provider adds
            // nothing of its own.
            Assert.Equal(Minimap.BakeTerrainTexture(map.HeightMap).GetPixels32(), preview.GetPixels32());
            Assert.Equal((24, 16), (preview.width, preview.height));
            // A second call returns the same instance, which shows the result is cached.
            Assert.Same(preview, MapPreviewProvider.Get("Desert"));

            Object.Destroy(preview);
            Texture2D baked = MapPreviewProvider.Get("Desert");
            // Unity's bool conversion is false for a destroyed object, so this passes only if the
            // provider replaced the dead cached texture.
            Assert.True(baked && baked != preview);

            Assert.Null(MapPreviewProvider.Get("Atlantis"));
            Assert.Null(MapPreviewProvider.Get(" "));
        }

        [Fact]
        public void DescriptionComesFromTheLowercasedKey()
        {
            Assert.StartsWith("Low dunes", MapPreviewProvider.DescriptionOf("Desert"));
            Assert.Equal("", MapPreviewProvider.DescriptionOf("Atlantis"));
            Assert.Equal("", MapPreviewProvider.DescriptionOf(""));
            // A missing localization key comes back as the key itself, unlike DescriptionOf, which
            // gives an empty string for an unknown map.
            Assert.Equal("no.such.key", Localization.Get("no.such.key"));
        }
    }
}
