// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh): it keeps the text and the gradient index and draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text;
	public int textureGradient;
}
