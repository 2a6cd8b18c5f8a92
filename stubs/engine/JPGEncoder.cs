// Stand-in of the JPGEncoder script: encodes a texture's pixels as a real JPEG through SkiaSharp, at once.
using SkiaSharp;
using UnityEngine;

public class JPGEncoder
{
	readonly byte[] bytes;

	public bool isDone { get { return true; } }

	public JPGEncoder(Texture2D texture, float quality)
	{
		bytes = texture.Encode(SKEncodedImageFormat.Jpeg, (int)quality);
	}

	public byte[] GetBytes() { return bytes; }
}
