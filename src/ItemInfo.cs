/*
 * Holds four integers read from one XML element: Parse first lets the XmlInfo base read the node,
 * then reads the type, row, col and score attributes through ParseInt into fields exposed by
 * read-only properties.
 */
using System.Xml;

public class ItemInfo : XmlInfo
{
	private int _type;
	private int _row;
	private int _col;
	private int _score;
	public int type
	{
		get { return _type; }
		
	}
	public int row
	{
		get { return _row; }
		
	}
	public int col
	{
		get { return _col; }
		
	}
	public int score
	{
		get { return _score; }
		
	}

	public ItemInfo() : base() {
    }
    
    public ItemInfo(string assetName) : base(assetName) {
    }
    
    public ItemInfo(XmlDocument xml) : base(xml) {
    }
	
	override public void Parse(XmlNode xml) {
        base.Parse(xml);
		_type = ParseInt(xml.Attributes.GetNamedItem("type"));
		_row = ParseInt(xml.Attributes.GetNamedItem("row"));
		_col = ParseInt(xml.Attributes.GetNamedItem("col"));
		_score = ParseInt(xml.Attributes.GetNamedItem("score"));

    }
}
