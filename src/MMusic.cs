/*
 * Registers each music component by GameObject name in a static table that survives scene loads,
 * and applies one shared volume to all of them. Setting volume updates every registered source.
 */
using System.Collections;
using UnityEngine;

public class MMusic : MonoBehaviour {
	public static Hashtable musics;
		
	private static float _volume;
	public static float volume {
		get { return _volume; }
		set {
			_volume = value;
			if (musics != null) {
				foreach (MMusic music in musics.Values) music.audio.volume = _volume;
			}
		}
	}
    
	void Awake() {
		if (musics == null) musics = new Hashtable();
		audio.volume = _volume;
		// A later object with an already registered name is neither added nor kept across loads.
		if (!musics.ContainsKey(name)) {
			musics.Add(name, this);
			DontDestroyOnLoad(this);
		}
	}

	public void play() {
		audio.Play();
	}
    
	public static void stop(string name) {
		foreach (MMusic music in musics.Values) {
			if (music.gameObject.name == name) {
				music.audio.Stop();
				return;
			}
		}
	}
    
	public static void stopAll() {
		foreach (MMusic music in musics.Values) music.audio.Stop();
	}
}
