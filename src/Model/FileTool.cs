using System;
using System.IO;


namespace CastomLauncher.Model
{
	static class FileTool
	{
		/// <summary>
		/// Full paths of the files in dirPath that match pattern, in name order so that
		/// animation frames play in order; none when dirPath does not exist.
		/// </summary>
		public static string[] SearchFile(string dirPath, string pattern)
		{
			if (!Directory.Exists(dirPath))
			{
				return new string[0];
			}
			string[] files = Directory.GetFiles(Path.GetFullPath(dirPath), pattern);
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			return files;
		}
	}
}
