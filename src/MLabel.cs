/*
 * Exposes the text, character size and colour of the TextMesh on the same object; each access
 * fetches that component again, so one must be attached.
 */
using UnityEngine;

public class MLabel : MUIComponent
{
//---PUBLIC METHODS
	public string text
	{
		get { return GetComponent<TextMesh>().text; }
		set { GetComponent<TextMesh>().text = value; }
	}
	public float textSize
	{
		get { return GetComponent<TextMesh>().characterSize; }
		set { GetComponent<TextMesh>().characterSize = value; }
	}
	public Color textColor
	{
		get { return GetComponent<TextMesh>().color; }
		set { GetComponent<TextMesh>().color = value; }
	}
//---END PUBLIC METHODS	
}
