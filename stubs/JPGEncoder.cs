// Stand-in for the JPGEncoder script: encodes a Texture2D as JPEG through ImageSharp.
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;
using UnityEngine;

public class JPGEncoder
{
	private readonly byte[] m_bytes;

	public JPGEncoder(Texture2D texture, float quality)
	{
		using (Image<Rgba32> image = texture.ToImage())
		using (MemoryStream stream = new MemoryStream())
		{
			image.SaveAsJpeg(stream, new JpegEncoder { Quality = Math.Clamp((int)quality, 1, 100) });
			m_bytes = stream.ToArray();
		}
		// isDone is already true when the constructor returns. The script can encode on a worker
		// thread and set it later.
		isDone = true;
	}

	public bool isDone { get; private set; }

	public byte[] GetBytes()
	{
		return m_bytes;
	}
}
