/*
 * Sizes a banner from the screen's shorter side at a 32:5 width-to-height ratio; resize must run
 * before reading.
 */
using UnityEngine;


public class MBanner {
	private static float _width;
	private static float _height;

	public static float width {
		get { return _width; }
	}

	public static float height {
		get { return _height; }
	}

	public static void resize() {
		_width = Mathf.Min(Screen.width, Screen.height);
		_height = _width * 5f / 32f;
	}
}
