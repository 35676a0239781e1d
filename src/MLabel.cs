using UnityEngine;

/// <summary>
/// Thin wrapper over the TextMesh on the same object; every access fetches the component.
/// </summary>
public class MLabel : MUIComponent
{
//---PUBLIC METHODS
	public string text
	{
		get { TextMesh l = GetComponent<TextMesh>(); return l.text; }
		set { TextMesh l = GetComponent<TextMesh>(); l.text = value; }
	}
	public float textSize
	{
		get { TextMesh l = GetComponent<TextMesh>(); return l.characterSize; }
		set { TextMesh l = GetComponent<TextMesh>(); l.characterSize = value; }
	}
	public Color textColor
	{
		get { TextMesh l = GetComponent<TextMesh>(); return l.color; }
		set { TextMesh l = GetComponent<TextMesh>(); l.color = value; }
	}
//---END PUBLIC METHODS	
}
