using UnityEngine;

/// <summary>
/// A sound on the AudioSource of the same object, played at the shared sound volume.
/// </summary>
public class MSound : MonoBehaviour {
	public static float volume = 1;

	public void play() {
		audio.volume = volume;
		audio.Play();
	}
}
