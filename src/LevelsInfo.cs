using System.Collections.Generic;
using System.Xml;

public class LevelsInfo : XmlInfo {
	public List<LevelInfo> levels = new List<LevelInfo>();

	public LevelsInfo(string assetName) : base(assetName) {
	}

	/// <summary>
	/// Each level node under the root is one level, in order.
	/// </summary>
	override public void Parse(XmlNode xml) {
		base.Parse(xml);
		foreach (XmlNode node in xml.SelectNodes("level")) {
			LevelInfo level = new LevelInfo();
			level.Parse(node);
			levels.Add(level);
		}
	}
}
