using UnityEngine;

/// <summary>
/// The player's settings and progress, kept with PlayerPrefs.
/// </summary>
public class BaseProfile {
	public float soundVolume {
		get { return PlayerPrefs.GetFloat("soundVolume", 1); }
		set { PlayerPrefs.SetFloat("soundVolume", value); }
	}

	public float musicVolume {
		get { return PlayerPrefs.GetFloat("musicVolume", 1); }
		set { PlayerPrefs.SetFloat("musicVolume", value); }
	}

	/// <summary>
	/// How many levels are open; the first one is open at the start.
	/// </summary>
	public int levels {
		get { return PlayerPrefs.GetInt("levels", 1); }
		set { PlayerPrefs.SetInt("levels", value); }
	}

	public int rating {
		get { return PlayerPrefs.GetInt("rating", 0); }
		set { PlayerPrefs.SetInt("rating", value); }
	}

	public int getStars(int level) {
		return PlayerPrefs.GetInt("stars" + level, 0);
	}

	public void setStars(int level, int stars) {
		PlayerPrefs.SetInt("stars" + level, stars);
	}
}
