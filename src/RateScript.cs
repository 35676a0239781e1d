/*
 * Five-star rating widget. Start shrinks it to 70% of the view width when it is wider than that,
 * then calls init after 0.1 s. init lights the first rating stars, disables their colliders,
 * changes the label text at rating 5, and gives each star an onClick that stores its rating and
 * runs init again. The fifth star also opens the URL held in the AppURL text resource.
 */
using UnityEngine;

public class RateScript : MUIComponent {
	public GameObject[] stars;
	public tk2dTextMesh rateLabel;

	// Use this for initialization
	void Start () {
		if (width > (MApplication.instance.worldViewArea.width * 0.7f))
		{
			// For example, a view width of 10 and a widget width of 9 give a scale of 7 / 9.
			scaleX = scaleY = (MApplication.instance.worldViewArea.width * 0.7f) / width;
		}
		Invoke("init", 0.1f);
	}

	private void init()
	{
		if (MApplication.instance.profile.rating > 0)
		{
			// After a rating of n, stars 0 to n-1 are lit and no longer clickable, while higher
			// stars stay clickable, so the rating can only go up.
			for (int i = 0; i < MApplication.instance.profile.rating; i++)
			{
				stars[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				stars[i].GetComponent<MButton>().collider2D.enabled = false;
			}
		}

		if (MApplication.instance.profile.rating == 5)
		{
			rateLabel.text = "Your Rating:";
		}

		stars[0].GetComponent<MButton>().onClick = delegate {
			MApplication.instance.profile.rating = 1;
			init();
		} ;

		stars[1].GetComponent<MButton>().onClick = delegate {
			MApplication.instance.profile.rating = 2;
			init();
		} ;

		stars[2].GetComponent<MButton>().onClick = delegate {
			MApplication.instance.profile.rating = 3;
			init();
		} ;

		stars[3].GetComponent<MButton>().onClick = delegate {
			MApplication.instance.profile.rating = 4;
			init();
		} ;

		stars[4].GetComponent<MButton>().onClick = delegate {
			MApplication.instance.profile.rating = 5;
			init();

			TextAsset AppURL = Resources.Load("AppURL") as TextAsset;
			Application.OpenURL(AppURL.text);
		} ;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
