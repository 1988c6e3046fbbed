/*
 * Reads and writes an item's tags as indented JSON in ItemInfo.json inside the item's folder.
 */
using System.IO;
using Newtonsoft.Json;


namespace CastomLauncher.Model
{
	class JsonHandler
	{
		public static string ItemInfoName { get; } = "ItemInfo.json";

		public ItemInfo LoadItemInfo(string dirPath)
		{
			string filePath = Path.Combine(dirPath, ItemInfoName);
			// ItemInfo.jsonがない項目はタグなし
			if (!File.Exists(filePath))
			{
				return new ItemInfo();
			}
			return JsonConvert.DeserializeObject<ItemInfo>(File.ReadAllText(filePath));
		}

		public void SaveItemInfo(string dirPath, ItemInfo itemInfo)
		{
			// WriteAllText replaces any existing file whole, so a save never merges with earlier
			// tags.
			File.WriteAllText(Path.Combine(dirPath, ItemInfoName), JsonConvert.SerializeObject(itemInfo, Formatting.Indented));
		}
	}
}
