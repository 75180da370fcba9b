/*
 * Draws a scrolling top-down minimap in UI Toolkit: a baked terrain image with colored markers for
 * bases, loose boxes, items, projectiles, vehicles, living hellmets and an optional base alert.
 * Bind must run first to find the elements. Build then sizes the content and bakes the terrain for
 * a world. Render is called repeatedly to shift the content so the given center sits mid-view and
 * to reposition markers drawn from a pool that grows on demand, hiding entries a frame does not
 * use.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Hellmets.Core.ECS.Entities;
using Hellmets.Core.ECS.Types;
using Hellmets.Game;
using UnityEngine;
using UnityEngine.UIElements;
using Color = UnityEngine.Color;
using Vector3 = System.Numerics.Vector3;

namespace Hellmets.UI.Screens
{
    public class Minimap
    {
        private const float PixelsPerUnit = 3.5f;
        private const float HellmetSize = 7f;
        private const float BoxSize = 4f;
        private const float ItemSize = 5f;
        private const float VehicleSize = 8f;
        private const float BaseSize = 10f;
        private const float AlertSize = 15f;
        private const float AlertPulseSize = 7f;
        private const float AlertBlinksPerSecond = 3f;
        private const float AlertEdgeMargin = 12f;
        private const float ProjectileSize = 5f;

        private static readonly Color AlertColorA = new Color(1f, 0.1f, 0.05f);
        private static readonly Color AlertColorB = Color.white;
        private static readonly Color BoxColor = new Color(0.85f, 0.8f, 0.62f);
        private static readonly Color VehicleColor = new Color(0.32f, 0.8f, 0.62f);
        private static readonly Color ItemColor = new Color(0.35f, 0.35f, 0.85f);
        private static readonly Color ProjectileColor = new Color(0.8f, 0.35f, 0.35f);
        private static readonly Color DeadBaseColor = new Color(0.35f, 0.35f, 0.35f);

        /// <summary>
        /// Marker pool; entries at indexes below _usedMarkers are in use for the current Render.
        /// </summary>
        private readonly List<VisualElement> _markers = new();

        private VisualElement _view;
        private VisualElement _content;
        private Image _terrain;
        private Texture2D _terrainTexture;
        private int _usedMarkers;
        /// <summary>
        /// Base whose alert is shown; 0 means no alert.
        /// </summary>
        private byte _alertBaseId;
        /// <summary>
        /// World depth from the last Build, used by ToContentY to flip world Z into content Y.
        /// </summary>
        private float _mapDepth;

        public void Bind(VisualElement root)
        {
            _view = root.Q<VisualElement>("minimap");
            _content = root.Q<VisualElement>("minimapContent");
            _terrain = root.Q<Image>("minimapTerrain");
        }

        public void Build(World world)
        {
            if (_content == null) return;
            // Destroys the texture from a previous Build so rebuilding does not leak it.
            ReleaseTexture();
            int width = world._width;
            int depth = world._height;
            _mapDepth = depth;
            _content.style.width = width * PixelsPerUnit;
            _content.style.height = depth * PixelsPerUnit;
            _terrainTexture = BakeTerrainTexture(world._visualHeightMap ?? world._heightMap);
            _terrain.image = _terrainTexture;
        }

        /// <summary>
        /// Normalizes heights between the map's own minimum and maximum and blends from dark green
        /// at the lowest to red at the highest. It is static, so it also serves map previews, and
        /// the caller owns the returned texture.
        /// </summary>
        public static Texture2D BakeTerrainTexture(byte[,] heightMap)
        {
            int width = heightMap.GetLength(0);
            int depth = heightMap.GetLength(1);

            byte min = byte.MaxValue, max = byte.MinValue;
            for (int x = 0; x < width; x++)
            {
                for (int z = 0; z < depth; z++)
                {
                    byte h = heightMap[x, z];
                    if (h < min) min = h;
                    if (h > max) max = h;
                }
            }
            // Kept at least 1 so a flat map divides safely and renders entirely in the low color.
            int range = Mathf.Max(1, max - min);

            Texture2D texture = new Texture2D(width, depth, TextureFormat.RGBA32, false)
            {
                filterMode = FilterMode.Bilinear,
                wrapMode = TextureWrapMode.Clamp
            };
            Color32[] pixels = new Color32[width * depth];
            for (int x = 0; x < width; x++)
            {
                for (int z = 0; z < depth; z++)
                {
                    float t = (heightMap[x, z] - min) / (float)range;
                    // Row z holds depth z, and Unity texture rows start at the bottom, which
                    // matches the flipped Z of ToContentY. Example: with heights 10 to 50, a
                    // height of 30 gives t = 0.5.
                    pixels[z * width + x] = Color.Lerp(new Color(0.17f, 0.20f, 0.16f), new Color(0.8f, 0.22f, 0.22f), t);
                }
            }
            texture.SetPixels32(pixels);
            texture.Apply(updateMipmaps: false);
            return texture;
        }

        public void Render(World world, Vector3 center)
        {
            // Does nothing until Bind has found the content and Build has baked a texture.
            if (_content == null || _terrainTexture == null) return;

            float viewWidth = _view.resolvedStyle.width;
            float viewHeight = _view.resolvedStyle.height;
            // Layout may not be resolved on early frames, so this skips until the view has a real
            // width.
            if (float.IsNaN(viewWidth) || viewWidth <= 0f) return;

            // Example: a 300-pixel-wide view centered on X 40 shifts the content by 150 - 140 = 10
            // pixels.
            _content.style.translate = new Translate(
                viewWidth * 0.5f - center.X * PixelsPerUnit,
                viewHeight * 0.5f - ToContentY(center.Z));

            // Markers are reused in call order, so later placements sit after earlier ones in the
            // content and draw on top; the alert is placed last.
            _usedMarkers = 0;

            for (int b = 0; b < world._baseCount; b++)
            {
                BaseState baseState = world._bases[b];
                // An eliminated base shows only its construction surface, in gray; a live base
                // shows both surface and house in its team color.
                if (baseState._isOut)
                {
                    Place(baseState._constructionSurface._x, baseState._constructionSurface._y, BaseSize, DeadBaseColor, square: true);
                    continue;
                }
                Place(baseState._constructionSurface._x, baseState._constructionSurface._y, BaseSize, TeamColor(baseState._id), square: true);
                Place(baseState._baseHousePosition._x, baseState._baseHousePosition._y, BaseSize, TeamColor(baseState._id), square: true);
            }
            for (int b = 0; b < world._boxCount; b++)
            {
                BoxState box = world._boxes[b];
                // Boxes carried by a hellmet are skipped.
                if (box._hellmetId != 0) continue;
                Place(box._position.X, box._position.Z, BoxSize, BoxColor, square: true);
            }
            for (int i = 0; i < world._itemCount; i++)
            {
                ItemState item = world._items[i];
                Place(item._position.X, item._position.Z, ItemSize, ItemColor, square: true);
            }

            for (int p = 0; p < world._projectileCount; p++)
            {
                ProjectileState projectile = world._projectiles[p];
                Place(projectile._position.X, projectile._position.Z, ProjectileSize, ProjectileColor, square: false);
            }
            for (int v = 0; v < world._vehicleCount; v++)
            {
                VehicleState vehicle = world._vehicles[v];
                Place(vehicle._position.X, vehicle._position.Z, VehicleSize, VehicleColor, square: true);
            }
            for (int i = 0; i < world._hellmetCount; i++)
            {
                HellmetState hellmet = world._hellmets[i];
                if (hellmet._health == 0) continue;
                Place(hellmet._position.X, hellmet._position.Z, HellmetSize, TeamColor(hellmet._baseId), square: false);
            }

            PlaceBaseAlert(world, center, viewWidth, viewHeight);

            // Hides pool entries left over from a frame that placed more markers.
            for (int i = _usedMarkers; i < _markers.Count; i++)
                _markers[i].style.display = DisplayStyle.None;
        }

        public void Dispose()
        {
            ReleaseTexture();
        }

        public void SetBaseAlert(byte baseId)
        {
            _alertBaseId = baseId;
        }

        /// <summary>
        /// Pins the alert base's house inside the visible area, inset by AlertEdgeMargin pixels, so
        /// an off-screen base shows at the edge nearest to it. Example: a 200-pixel-wide view
        /// allows (100 - 12) / 3.5 ≈ 25.1 world units on each side of the center.
        /// </summary>
        private void PlaceBaseAlert(World world, Vector3 center, float viewWidth, float viewHeight)
        {
            if (_alertBaseId == 0) return;
            world.GetBaseById(_alertBaseId, out BaseState baseState);

            float halfWidth = Mathf.Max(0f, viewWidth * 0.5f - AlertEdgeMargin) / PixelsPerUnit;
            float halfHeight = Mathf.Max(0f, viewHeight * 0.5f - AlertEdgeMargin) / PixelsPerUnit;
            float x = Mathf.Clamp(baseState._baseHousePosition._x, center.X - halfWidth, center.X + halfWidth);
            float z = Mathf.Clamp(baseState._baseHousePosition._y, center.Z - halfHeight, center.Z + halfHeight);

            // Phase runs from 0 to 1 three times a second. Through each cycle the marker shrinks
            // from 22 to 15 pixels, and it switches color halfway.
            float phase = Mathf.Repeat(Time.unscaledTime * AlertBlinksPerSecond, 1f);
            float size = AlertSize + AlertPulseSize * (1f - phase);
            Place(x, z, size, phase < 0.5f ? AlertColorA : AlertColorB, square: true);
        }

        private void ReleaseTexture()
        {
            if (!_terrainTexture) return;
            if (_terrain != null) _terrain.image = null;
            UnityEngine.Object.Destroy(_terrainTexture);
            _terrainTexture = null;
        }

        private static Color TeamColor(byte baseId)
        {
            Color[] colors = MatchData.Instance ? MatchData.Instance.colors : null;
            // Base ids are 1-based, so id 2 takes colors[1]. Id 0, ids past the array, or missing
            // match data give white.
            return colors != null && baseId >= 1 && baseId <= colors.Length ? colors[baseId - 1] : Color.white;
        }

        private void Place(float worldX, float worldZ, float size, Color color, bool square)
        {
            VisualElement marker = Take();
            marker.style.width = size;
            marker.style.height = size;
            marker.style.backgroundColor = color;
            // Squares keep a 1-pixel corner radius; circles use half the size.
            float radius = square ? 1f : size * 0.5f;
            marker.style.borderTopLeftRadius = radius;
            marker.style.borderTopRightRadius = radius;
            marker.style.borderBottomLeftRadius = radius;
            marker.style.borderBottomRightRadius = radius;
            // Offsets by half the size so the marker is centered on the world point.
            marker.style.translate = new Translate(
                worldX * PixelsPerUnit - size * 0.5f,
                ToContentY(worldZ) - size * 0.5f);
        }

        private float ToContentY(float worldZ)
        {
            return (_mapDepth - worldZ) * PixelsPerUnit;
        }

        private VisualElement Take()
        {
            if (_usedMarkers < _markers.Count)
            {
                VisualElement reused = _markers[_usedMarkers++];
                reused.style.display = DisplayStyle.Flex;
                return reused;
            }

            // Ignores picking so markers do not take pointer events.
            VisualElement created = new VisualElement { pickingMode = PickingMode.Ignore };
            created.AddToClassList("minimap-marker");
            _content.Add(created);
            _markers.Add(created);
            _usedMarkers++;
            return created;
        }
    }
}
