/*
 * Checks that FileTool.SearchFile returns only pattern matches, sorted by name, and nothing for a
 * missing folder.
 */
using System;
using System.IO;
using CastomLauncher.Model;
using Xunit;


namespace CastomLauncher.Tests
{
	public class FileToolTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance per test, so each test gets its own random temp folder,
		/// removed in Dispose.
		/// </summary>
		private readonly string skinDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

		public void Dispose()
		{
			Directory.Delete(skinDir, true);
		}

		[Fact]
		public void SearchFileFindsMatchingFramesInNameOrder()
		{
			foreach (string name in new[] { "Nomal_1.png", "DD_0.png", "Nomal_0.png", "Nomal_2.jpg" })
			{
				File.WriteAllText(Path.Combine(skinDir, name), "");
			}

			// The jpg and the DD file fall outside the pattern, and Nomal_0 comes first though
			// written after Nomal_1.
			Assert.Equal(new[] { Path.Combine(skinDir, "Nomal_0.png"), Path.Combine(skinDir, "Nomal_1.png") }, FileTool.SearchFile(skinDir, "Nomal_*.png"));
		}

		[Fact]
		public void SearchFileInMissingFolderFindsNone()
		{
			Assert.Empty(FileTool.SearchFile(Path.Combine(skinDir, "NoSkin"), "DD_*.png"));
		}
	}
}
