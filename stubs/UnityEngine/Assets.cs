// A stand-in for Unity: assets and the Resources folder, with only the members the project calls.
// There is no image decoder, so Resources never finds a texture.
using System;
using System.IO;
using System.Linq;
using UnityEngine.UIElements;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        private Color32[] _pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color32[width * height];
        }

        public int width { get; }
        public int height { get; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }

        public void SetPixels32(Color32[] colors) => _pixels = (Color32[])colors.Clone();

        public Color32[] GetPixels32() => (Color32[])_pixels.Clone();

        // There is no GPU to upload the pixels to.
        public void Apply(bool updateMipmaps) { }
    }

    public enum TextureFormat { RGBA32 }

    public enum FilterMode { Bilinear }

    public enum TextureWrapMode { Clamp }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Maps/Desert is the file Resources/Maps/Desert.* beside the program.
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (typeof(T) == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file)) as T;
            if (typeof(T) == typeof(VisualTreeAsset) && file.EndsWith(".uxml")) return new VisualTreeAsset(File.ReadAllText(file)) as T;
            return null;
        }
    }
}
