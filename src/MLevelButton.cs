/*
 * Level-select button whose Start shows or hides all its star sprites by useStars; SetStars flags
 * the first max stars as earned and leaves later ones unchanged.
 */
using UnityEngine;

public class MLevelButton : MButton {
	public BoxCollider2D Collider;

	public MStar [] stars = new MStar[3];
	public override void Start()	
	{
		base.Start ();
		showStar ();
	}
	public void SetStars(int max)
	{
		for (int i = 0; i < stars.Length; i ++)
			{
				if (i < max) stars[i].enabled = true;
				
			}
	}
	void showStar()
	{
		if (MApplication.instance.useStars) 
			{
				for (int i = 0; i < stars.Length; i ++)
					stars[i].renderer.enabled = true;
			}else
			{
				for (int i = 0; i < stars.Length; i ++)
					stars[i].renderer.enabled = false;
			}
	}
}
