using UnityEngine;
using DG.Tweening;

public class Game : MScene {
	public GameObject Pause;		//панель паузы
	public GameObject Finish;		//панель завершения игры
	public UiController Ui;

	private int _maxScore;	
	
	protected override void InitGui() {
		base.InitGui();
	}

	void Awake() {
        // Set in Awake so the pool size is in place before any Start runs.
        Ui.PoolSize = MApplication.instance.currentLevelInfo.moves; 
	}
	// Use this for initialization
	void Start() {
		HidePause();

		getButton("PauseBtn").onClick = delegate {
			ShowPause();
		};

        // The target score comes from the first item, so a level needs at least one item.
        _maxScore = MApplication.instance.currentLevelInfo.items[0].score;
	}

	/// <summary>
	/// Only a score reaching the target finishes the level. Negative stars count as 0, and play
	/// keeps running for 4 seconds before the pause.
	/// </summary>
	public void CheckScore(int score, int stars) {
		if (score < _maxScore) {
			return;
		}

		stars = (stars < 0) ? 0 : stars;
		Complete(true, stars);
		Invoke("SetPause", 4f);
	}

	public void CheckTimer(float time) {
		if (time <= 0) {
			Complete(false, 0);
		}
	}

	public int MaxScore() {
		return _maxScore;
	}

	void SetPause() {
		MApplication.instance.pause = true;
	}

	public void ShowPause() {
		getButton("PauseBtn").collider2D.enabled = false;
		MApplication.instance.pause = true;
		Pause.active = true;
	}

	public void HidePause() {
		getButton("PauseBtn").collider2D.enabled = true;
		MApplication.instance.pause = false;
		Pause.active = false;
	}

	public void RetryClick() {
		Application.LoadLevel("Game");
	}


	public void MenuClick() {
		Application.LoadLevel("Menu");
	}

	public void NextClick() {
		// After the last level there is no next one, and the level grid is shown instead.
		MApplication.instance.currentLevel++;
		Application.LoadLevel(MApplication.instance.currentLevelInfo != null ? "Game" : "Levels");
	}

	void ShowFinish(string text) {
		getButton("PauseBtn").collider2D.enabled = false;
		Finish.active = true;
		Finish.GetComponentInChildren<MFinish>().label.text = text;
	}

	public void Complete(bool complete, int stars) {

        // Checked before levels is updated below, so only the first win of level 3 counts.
        if ((complete && (MApplication.instance.currentLevel == 2) && 
             (MApplication.instance.profile.levels == 3)))
        {
            //done first runtime level 3
            GiftizBinding.missionComplete();
        }
        ShowFinish(Localization.getText(complete ? "win" : "lose"));
		Finish.GetComponent<MFinish>().showStar(stars);

		if (complete)
		{
			MApplication.instance.profile.setStars(MApplication.instance.currentLevel, stars);
			// A level is open while its index is below levels: a win opens the next and locks none.
			MApplication.instance.profile.levels = Mathf.Max(MApplication.instance.profile.levels, MApplication.instance.currentLevel + 2);
		}
	}

	protected override void OnUpdate() {
		base.OnUpdate();

		// Space saves a screenshot named with the time since startup, so each shot gets its own
		// file.
		if (Input.GetKeyDown(KeyCode.Space))
		{
			Debug.Log(Time.realtimeSinceStartup);
			Application.CaptureScreenshot(Application.persistentDataPath + "/screen" + Time.realtimeSinceStartup.ToString() + ".png");
		}
	}

	protected override void OnBackClick() {
		base.OnBackClick();

		// Back key order: from the finish panel it leaves to the menu, otherwise it toggles the
		// pause.
		if (Finish.active)
		{
			Application.LoadLevel("Menu");
		}
		else if (MApplication.instance.pause)
		{
			HidePause();
		}
		else
		{
			ShowPause();
		}
	}
}
