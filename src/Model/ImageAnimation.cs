/*
 * Loads each file as a frame at its own size, keeping order; a missing file adds a null frame.
 */
using System.Collections;


namespace CastomLauncher.Model
{
	class ImageAnimation
	{
		// ファイル順のアニメーション画像、元のサイズのまま
		public ArrayList getAnimImage(string[] files)
		{
			ArrayList images = new ArrayList();
			foreach (string file in files)
			{
				images.Add(FileThumbnailExtractor.GetThumbnail(file, 0, 0));
			}
			return images;
		}
	}
}
