// Stand-in for Unity's Texture, Texture2D, Material and Resources: textures are plain pixel buffers (the art is missing, there is no renderer).
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		private static readonly Rgba32 ScreenColour = new Rgba32(128, 128, 128, 255);

		private readonly Rgba32[] m_pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_pixels = new Rgba32[width * height];
		}

		/// <summary>
		/// Paints the covered area flat grey, where Unity copies screen pixels.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int right = System.Math.Min(width, destX + (int)source.width);
			int top = System.Math.Min(height, destY + (int)source.height);
			for (int y = System.Math.Max(0, destY); y < top; y++)
			{
				for (int x = System.Math.Max(0, destX); x < right; x++)
					m_pixels[(height - 1 - y) * width + x] = ScreenColour;
			}
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			using (Image<Rgba32> image = ToImage())
			using (MemoryStream stream = new MemoryStream())
			{
				image.SaveAsPng(stream);
				return stream.ToArray();
			}
		}

		internal Image<Rgba32> ToImage()
		{
			return Image.LoadPixelData<Rgba32>(m_pixels, width, height);
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Material(string name)
		{
			this.name = name;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Any path gives a fresh blank 4x4 texture, where Unity gives null when no asset is found.
		/// </summary>
		public static Object Load(string path)
		{
			Texture2D texture = new Texture2D(4, 4);
			texture.name = path;
			return texture;
		}

		public static void UnloadAsset(Object asset)
		{
		}
	}
}
