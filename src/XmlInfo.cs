using System.Xml;
using UnityEngine;

/// <summary>
/// Base of the data read from XML: a resource name or a document is parsed from its root.
/// </summary>
public class XmlInfo {
	public XmlInfo() {
	}

	public XmlInfo(string assetName) : this(Load(assetName)) {
	}

	public XmlInfo(XmlDocument xml) {
		Parse(xml.DocumentElement);
	}

	virtual public void Parse(XmlNode xml) {
	}

	/// <summary>
	/// A missing attribute gives 0.
	/// </summary>
	protected int ParseInt(XmlNode attribute) {
		return attribute == null ? 0 : int.Parse(attribute.Value);
	}

	private static XmlDocument Load(string assetName) {
		XmlDocument xml = new XmlDocument();
		xml.LoadXml((Resources.Load(assetName) as TextAsset).text);
		return xml;
	}
}
