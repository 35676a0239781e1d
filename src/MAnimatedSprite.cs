/*
 * Plays a frame animation by swapping a SpriteRenderer's sprite. It can run over a contiguous
 * range of frames or along a list of frame numbers. Each play overload sets up the range or
 * sequence. Update turns the elapsed time times fps into a step and wraps it with modulo. With
 * once set, moving past the last frame stops play and fires the completion handler a single time.
 * Frame numbers in the public API are 1-based and are converted to 0-based indices internally.
 * pause and resume freeze the clock without resetting it.
 */
using UnityEngine;
using System;

public class MAnimatedSprite : MSprite {

	public delegate void Func(MAnimatedSprite target);
		
	public Sprite[] frames;
	public int[] framesSequence;
	public bool once;

	private SpriteRenderer sr;

	public bool playing = false;
	public bool paused = false;
    
	public float fps = 12;
	public int firstFrame = -1;
	public int lastFrame = -1;

	private Func _complete;

	private int _current;
	private int _startFrame;
	private int _endFrame;
	private int _framesTotal;
	private Sprite _currentFrame;
	private float time = 0;
	private int[] sequence;

    void Start () {
		// sr stays null if the renderer is not a SpriteRenderer, and showCurrentFrame then changes
		// nothing on screen.
		sr = renderer as SpriteRenderer;
		_current = 0;
	}
    
	void Update () 
	{
		if (paused || !playing) return;
		time += Time.deltaTime;
		
		if (sequence != null) {
			// At fps 12 and time 0.5 the step is 6, then wrapped by the sequence length.
			int frame = (int) (time * fps);
			frame %= sequence.Length;
			if (_current != sequence[frame] - 1) {
				// Ends once the last listed frame has been shown and play moves on, or as soon as
				// a listed number falls outside 1..frames.Length.
				if (_current == sequence[sequence.Length - 1] - 1 && once || sequence[frame] < 1 || sequence[frame] > frames.Length) {
					sequence = null;
					completeOnce();
					return;
				}
				_current = sequence[frame] - 1;
			}
		}
		else {
			int frame = (int) (time * fps);
			// The range length is end minus start plus one, so for frames 3..6 the step wraps
			// modulo 4.
			frame %= (_endFrame - _startFrame + 1);
			if (_current != _startFrame + frame) {
				// With once, play stops only when moving away from the end frame, so the end frame
				// stays visible for its full step.
				if (_current == _endFrame && once) {
					completeOnce();
					return;
				}
				_current = _startFrame + frame;
			}
		}
		showCurrentFrame();
	}

	public int currentFrame {
		get {
			// Reports the 1-based frame number.
			return _current + 1;
		}
	}

	public int framesTotal {
		get {
			return frames.Length;
		}
	}
    
	public void play(int startFrame = 1, int endFrame = -1, bool once = false, Func complete = null) {
		stop();
		// A new play starts at its first frame and follows its own range, not an earlier sequence.
		time = 0;
		sequence = null;
		_startFrame = startFrame - 1;
		// An endFrame of zero or less means the last frame.
		_endFrame = endFrame > 0 ? endFrame - 1: frames.Length - 1;
		this.once = once;
		// The handler is stored only for once plays; otherwise any handler stored earlier remains.
		if (once) _complete = complete;
		_current = _startFrame;
		showCurrentFrame();
		playing = true;
	}
    
	public void play(int[] frames, bool once = false, Func complete = null) {
		stop();
		sequence = frames;
		if (sequence == null || sequence.Length == 0 || sequence[0] < 1 || sequence[0] > this.frames.Length) return;
		_current = sequence[0] - 1;
		play(_current + 1, -1, once, complete);
		// The nested play clears sequence, so it is set again for Update to follow.
		sequence = frames;
	}
    
	public void stop(bool complete = false) {
		playing = false;
		if (complete) completeOnce();
	}
    
	public void reset() {
		gotoAndStop(1);
	}
    
	public void gotoAndStop(int frame) {
		// Clamps to the valid range, so gotoAndStop(0) shows frame 1.
		_current = Mathf.Max(Mathf.Min(frames.Length - 1, frame - 1), 0);
		showCurrentFrame();
	}

	private void completeOnce() {
		playing = false;
		if (_complete != null) {
			// The handler is cleared before the call, so it fires once, and a handler that starts
			// a new play can store its own.
			Func currentHandler = _complete;
			_complete = null;
			currentHandler(this);
		}
	}

	private void showCurrentFrame() {
		if (frames == null || frames.Length == 0) return;
		// Skips reassigning the renderer when the sprite is unchanged.
		if (_currentFrame == frames[_current]) return;
		_currentFrame = frames[_current];
		if (_currentFrame != null && sr != null) sr.sprite = _currentFrame;
	}
    
	public void dispose() {
		frames = null;
		sequence = null;
		Destroy(gameObject);
	}

	public void pause() {
		paused = true;
	}

	public void resume() {
		paused = false;
	}
}
