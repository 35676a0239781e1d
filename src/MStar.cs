/*
 * Each frame shows the full-star overlay exactly when the public enabled flag is true.
 */
using UnityEngine;

public class MStar : MonoBehaviour
{
	public bool enabled;
 	public GameObject fullstar; 
	void Start () {
			GetComponent<SpriteRenderer>().enabled = true;
			fullstar.renderer.enabled = false;
	}
	void Update () {
			fullstar.GetComponent<SpriteRenderer>().enabled = enabled;
	}

}
