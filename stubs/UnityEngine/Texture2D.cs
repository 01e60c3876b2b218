// Stand-in for Unity's Texture2D: an RGBA8 image in memory, readable from the (blank) screen and encodable as PNG.
namespace UnityEngine
{
    /// <summary>An image of width x height RGBA pixels.</summary>
    public sealed class Texture2D : Object
    {
        private readonly int m_width, m_height;
        private readonly byte[] m_pixels;

        /// <summary>A transparent black texture.</summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = width;
            m_height = height;
            m_pixels = new byte[width * height * 4];
        }

        /// <summary>Width in pixels.</summary>
        public int width { get { return m_width; } }
        /// <summary>Height in pixels.</summary>
        public int height { get { return m_height; } }

        /// <summary>
        /// Copies screen pixels into the texture at (destX, destY). Nothing is ever drawn, so the screen is
        /// transparent black and so are the pixels read.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = (int)source.width, h = (int)source.height;
            for (int y = destY; y < destY + h && y < m_height; y++)
            {
                for (int x = destX; x < destX + w && x < m_width; x++)
                {
                    System.Array.Clear(m_pixels, (y * m_width + x) * 4, 4);
                }
            }
        }

        /// <summary>Uploads the pixels (nothing to do here).</summary>
        public void Apply() { }

        /// <summary>The texture as a PNG file (RGBA, 8 bits per channel).</summary>
        public byte[] EncodeToPNG() { return Png.Encode(m_width, m_height, m_pixels); }
    }
}
