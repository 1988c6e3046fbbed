using System.Collections.Generic;


namespace CastomLauncher.Model
{
	/// <summary>
	/// The tags of one item, kept in its folder as ItemInfo.json.
	/// </summary>
	class ItemInfo
	{
		public List<string> Tags { get; set; } = new List<string>();
	}
}
