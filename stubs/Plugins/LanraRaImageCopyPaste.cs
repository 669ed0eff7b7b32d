// Stands in for the studio's native image plug-in (a phone-side bridge that pasted one texture's
// pixels into another in native code, faster than Unity's own calls). Here the same paste is done
// in managed code through Texture2D's pixel arrays, so the costume atlas the game builds holds the
// pasted images.
using UnityEngine;

public static class LanraRaImageCopyPaste
{
	/// <summary>
	/// Pastes the whole of source into target with source's bottom-left pixel at (x, y); pixels
	/// falling outside target are dropped. With apply the target is uploaded at once; callers that
	/// paste many images pass false and call Apply themselves after the last one.
	/// </summary>
	public static void ImageCopyPaste(Texture2D target, Texture2D source, int x, int y, bool apply)
	{
		if (target == null || source == null)
			return;
		Color[] targetPixels = target.GetPixels(0);
		Color[] sourcePixels = source.GetPixels(0);
		int targetWidth = target.width;
		int targetHeight = target.height;
		int sourceWidth = source.width;
		int sourceHeight = source.height;
		if (targetPixels.Length < targetWidth * targetHeight || sourcePixels.Length < sourceWidth * sourceHeight)
			return;
		for (int row = 0; row < sourceHeight; row++)
		{
			int ty = y + row;
			if (ty < 0 || ty >= targetHeight)
				continue;
			for (int col = 0; col < sourceWidth; col++)
			{
				int tx = x + col;
				if (tx < 0 || tx >= targetWidth)
					continue;
				targetPixels[ty * targetWidth + tx] = sourcePixels[row * sourceWidth + col];
			}
		}
		target.SetPixels(targetPixels, 0);
		if (apply)
			target.Apply();
	}
}
