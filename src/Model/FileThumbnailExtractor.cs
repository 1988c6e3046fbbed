using System.IO;
using System.Windows.Media.Imaging;


namespace CastomLauncher.Model
{
	static class FileThumbnailExtractor
	{
		/// <summary>
		/// Decodes the image at width x height (0 keeps the image's own size); null when there is
		/// no file. The file is read whole and closed, and the image is frozen for use across
		/// threads.
		/// </summary>
		public static BitmapSource GetThumbnail(string path, int width, int height)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return null;
			}
			BitmapImage bitmap = new BitmapImage();
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				bitmap.BeginInit();
				bitmap.CacheOption = BitmapCacheOption.OnLoad;
				bitmap.DecodePixelWidth = width;
				bitmap.DecodePixelHeight = height;
				bitmap.StreamSource = stream;
				bitmap.EndInit();
			}
			bitmap.Freeze();
			return bitmap;
		}
	}
}
