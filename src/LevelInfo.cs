using System.Collections.Generic;
using System.Xml;

public class LevelInfo : XmlInfo {
	/// <summary>
	/// How many kinds of item the level spawns, 1 to 5.
	/// </summary>
	public int moves;
	/// <summary>
	/// The first item gives the level's time (type) and target score (score).
	/// </summary>
	public List<ItemInfo> items = new List<ItemInfo>();

	override public void Parse(XmlNode xml) {
		base.Parse(xml);
		moves = ParseInt(xml.Attributes.GetNamedItem("moves"));
		foreach (XmlNode node in xml.SelectNodes("item")) {
			ItemInfo item = new ItemInfo();
			item.Parse(node);
			items.Add(item);
		}
	}
}
