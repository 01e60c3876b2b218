// Stand-in for Unity's Resources: loads TextAssets (.csv, .txt) and Sprites/Texture2Ds (.png) from the Resources folder beside the build.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Assets loaded by name from &lt;build folder&gt;/Resources.</summary>
    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> s_loaded = new Dictionary<(Type, string), Object>();

        /// <summary>
        /// The asset of that name (no extension): a TextAsset from name.csv or name.txt, a Texture2D or Sprite from
        /// name.png (size from the PNG header); null when missing. The same asset is returned each time.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (s_loaded.TryGetValue((typeof(T), path), out Object cached) && cached != null) return cached as T;
            Object asset = LoadFile(typeof(T), Path.Combine(AppContext.BaseDirectory, "Resources", path));
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
                s_loaded[(typeof(T), path)] = asset;
            }
            return asset as T;
        }

        private static Object LoadFile(Type type, string basePath)
        {
            if (type == typeof(TextAsset))
            {
                foreach (string ext in new[] { ".csv", ".txt" })
                {
                    if (File.Exists(basePath + ext)) return new TextAsset(File.ReadAllText(basePath + ext));
                }
            }
            if ((type == typeof(Texture2D) || type == typeof(Sprite)) && File.Exists(basePath + ".png"))
            {
                if (!Png.ReadSize(File.ReadAllBytes(basePath + ".png"), out int w, out int h)) return null;
                var texture = new Texture2D(w, h, TextureFormat.RGBA32, false) { name = Path.GetFileName(basePath) };
                if (type == typeof(Texture2D)) return texture;
                return Sprite.Create(texture, new Rect(0f, 0f, w, h), new Vector2(0.5f, 0.5f));
            }
            return null;
        }
    }
}
