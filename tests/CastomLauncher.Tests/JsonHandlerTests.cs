/*
 * Checks that saving tags replaces the earlier ItemInfo.json and loads back in order, and that a
 * folder without the file yields empty tags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CastomLauncher.Model;
using Xunit;


namespace CastomLauncher.Tests
{
	public class JsonHandlerTests : IDisposable
	{
		private readonly string itemDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

		public void Dispose()
		{
			Directory.Delete(itemDir, true);
		}

		[Fact]
		public void SavedTagsReplaceTheOldFileAndLoadBack()
		{
			JsonHandler jsonHandler = new JsonHandler();
			jsonHandler.SaveItemInfo(itemDir, new ItemInfo() { Tags = new List<string>() { "old" } });
			// The second save must overwrite, not append, so only RPG and Action remain.
			jsonHandler.SaveItemInfo(itemDir, new ItemInfo() { Tags = new List<string>() { "RPG", "Action" } });

			Assert.Equal(new[] { "RPG", "Action" }, jsonHandler.LoadItemInfo(itemDir).Tags);
		}

		[Fact]
		public void FolderWithoutItemInfoLoadsWithNoTags()
		{
			// The fresh temp folder has no ItemInfo.json, so LoadItemInfo returns a new ItemInfo
			// with an empty list.
			Assert.Empty(new JsonHandler().LoadItemInfo(itemDir).Tags);
		}
	}
}
