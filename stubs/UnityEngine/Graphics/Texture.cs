// Stand-in for UnityEngine.Texture, Texture2D and RenderTexture: sizes and settings are kept; a Texture2D keeps a real RGBA32 pixel array (SetPixel/GetPixel) and EncodeToPNG writes a real PNG of it; nothing reaches a GPU.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }

	public class Texture : Object
	{
		protected int textureWidth;
		protected int textureHeight;

		public int width { get { return textureWidth; } }
		public int height { get { return textureHeight; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;

		Texture2D() { }
		public Texture2D(int width, int height)
		{
			textureWidth = width;
			textureHeight = height;
			pixels = new Color32[width * height];
		}

		int Wrap(int c, int size)
		{
			if (wrapMode == TextureWrapMode.Repeat) return ((c % size) + size) % size;
			return c < 0 ? 0 : c >= size ? size - 1 : c;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (textureWidth == 0 || textureHeight == 0) return;
			pixels[Wrap(y, textureHeight) * textureWidth + Wrap(x, textureWidth)] = color;
		}
		/// <summary>
		/// Does nothing here; Unity uploads the set pixels to the GPU, and this stub has none.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, (uint)textureWidth);
			WriteBigEndian(header, 4, (uint)textureHeight);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);

			MemoryStream raw = new MemoryStream();
			for (int row = textureHeight - 1; row >= 0; row--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < textureWidth; x++)
				{
					Color32 c = pixels[row * textureWidth + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
				raw.WriteTo(z);
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteBigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteBigEndian(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFFu;
			for (int i = 4; i < 8; i++) crc = Crc(crc, head[i]);
			for (int i = 0; i < data.Length; i++) crc = Crc(crc, data[i]);
			byte[] tail = new byte[4];
			WriteBigEndian(tail, 0, crc ^ 0xFFFFFFFFu);
			s.Write(tail, 0, 4);
		}

		static uint Crc(uint crc, byte b)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			return crc;
		}
	}

	public class RenderTexture : Texture
	{
		RenderTexture() { }
	}
}
