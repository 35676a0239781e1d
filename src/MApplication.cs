/*
 * Lazily created singleton holding app-wide state: level data, the player profile, the banner flag
 * and screen geometry. The first read of instance builds it. Building it loads levels and
 * localisation, copies the saved volumes into MSound and MMusic and disables screen sleep, then
 * resize computes the view areas. pause maps to Time.timeScale.
 */
using UnityEngine;

public class MApplication {
	private static MApplication _instance;
	public int currentLevel;
	private LevelsInfo levelsInfo;
	public BaseProfile profile;
	public bool useStars;
	public Rect viewArea;
	public Rect worldViewArea;
	public float appWidth, appHeight;
	/// <summary>
	/// Runs as a field initializer, before the constructor body; a missing or unparsable asset
	/// yields false.
	/// </summary>
	public bool hasBanner = GetBannerFromFile();
	public float scaleFactor = 1;

	private MApplication() { 
		levelsInfo = new LevelsInfo("xml/levels");
		profile = new BaseProfile();
		MSound.volume = profile.soundVolume;
		MMusic.volume = profile.musicVolume;
		Localization.setDictionary("xml/localisation");
		Localization.setLanguage("language");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public static MApplication instance {
		get {
			if (_instance == null) {
				_instance = new MApplication();
				// resize runs after construction, so hasBanner is already set.
				_instance.resize();
			}
			return _instance;
		}
	}

	public LevelInfo currentLevelInfo {
		get {
			if (currentLevel >= 0 && currentLevel < levelsInfo.levels.Count) {
				return levelsInfo.levels[currentLevel];
			}
			return null;
		}
	}

	private static bool GetBannerFromFile() {
		try {
			TextAsset asset = Resources.Load("banner") as TextAsset;
			return bool.Parse(asset.text);
		}
		catch {
			Debug.LogError("Banner file not found");
			return false;
		}
    }

	public void resize() {
		if (hasBanner) MBanner.resize();
		// Screen y grows upward, so the view area leaves a strip of the banner's height at the
		// bottom.
		viewArea.Set(0, hasBanner ? MBanner.height : 0, Screen.width, Screen.height - (hasBanner ? MBanner.height : 0));
		
		if (Screen.width > Screen.height) {
			appWidth = 1280;
			appHeight = 720;
		}
		else {
			appWidth = 720;
			appHeight = 1280;
		}
		
		// The larger ratio makes content scaled by it cover the view; a 1920x1080 landscape view
		// with no banner gives max(1.5, 1.5) = 1.5.
		scaleFactor = Mathf.Max(viewArea.width / appWidth, viewArea.height / appHeight);

		// An orthographic size of 3.6 makes the camera view 7.2 world units tall.
		Camera.main.orthographicSize = 3.6f;
		Camera.main.transform.position = new Vector3(0, 0, -10);

		// Converts the view corners to world units, which PlayerController uses for bounds checks.
		Vector3 min = Camera.main.ScreenToWorldPoint(new Vector3(viewArea.x, viewArea.y, 0));
		Vector3 max = Camera.main.ScreenToWorldPoint(new Vector3(viewArea.xMax, viewArea.yMax, 0));
		worldViewArea.Set(min.x, min.y, max.x - min.x, max.y - min.y);
	}

	public bool pause {
		get {
			return Time.timeScale == 0;
		}
		set {
			Time.timeScale = value ? 0 : 1;
		}
	}
}
