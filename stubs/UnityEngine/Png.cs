// Part of the stand-in for Unity's engine: writes RGBA8 PNG files and reads a PNG's size from its header.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>Minimal PNG writer (zlib via ZLibStream, CRC-32 by table) and IHDR size reader.</summary>
    internal static class Png
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] s_crcTable;

        /// <summary>Encodes width x height RGBA pixels stored bottom row first (Unity's order) as a PNG.</summary>
        internal static byte[] Encode(int width, int height, byte[] rgba)
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0); // filter: none
                raw.Write(rgba, y * width * 4, width * 4);
            }
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                raw.Position = 0;
                raw.CopyTo(z);
            }

            var header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;  // bits per channel
            header[9] = 6;  // colour type: RGBA
            var png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Width and height from a PNG file's IHDR chunk; false when it is not a PNG.</summary>
        internal static bool ReadSize(byte[] file, out int width, out int height)
        {
            width = height = 0;
            if (file.Length < 24) return false;
            for (int i = 0; i < Signature.Length; i++)
            {
                if (file[i] != Signature[i]) return false;
            }
            if (Encoding.ASCII.GetString(file, 12, 4) != "IHDR") return false;
            width = (int)ReadBigEndian(file, 16);
            height = (int)ReadBigEndian(file, 20);
            return true;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            var buffer = new byte[12 + data.Length];
            WriteBigEndian(buffer, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, buffer, 4);
            Array.Copy(data, 0, buffer, 8, data.Length);
            WriteBigEndian(buffer, 8 + data.Length, Crc(buffer, 4, 4 + data.Length));
            s.Write(buffer, 0, buffer.Length);
        }

        private static uint Crc(byte[] data, int offset, int count)
        {
            if (s_crcTable == null)
            {
                s_crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    s_crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFFu;
            for (int i = offset; i < offset + count; i++) crc = s_crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }

        private static void WriteBigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static uint ReadBigEndian(byte[] b, int at)
        {
            return (uint)(b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]);
        }
    }
}
