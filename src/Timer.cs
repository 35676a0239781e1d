/*
 * Fires timerHendler a set number of times at a fixed interval in milliseconds, chaining one
 * coroutine per tick. newTimer sets the count and interval, and start begins the ticks. A pause
 * flag found after a wait skips that tick and clears the flag.
 */
using System.Collections;
using UnityEngine;

public class Timer : MonoBehaviour {
	public delegate void Func(Timer target);

	int counter = 0;

	private bool _pause = false;
	int count;
	int timeMS;
	public Func timerHendler;
	
	public void newTimer(int _count, int _timeMS) {
		counter = 0;
		count = _count;
		timeMS = _timeMS;
	}
	
	
	public void start() {
		if (counter < count)
		{
			StartCoroutine(WaitAndTick(count, timeMS));
		}
	}
	
	public void stop() {
		counter = 1;
		_pause = true;
	}
	IEnumerator WaitAndTick(int count, int timeMS)
	{
		// The counter rises before the wait, so a skipped tick is handed back by the decrement
		// below.
		counter++;
		
		yield return new WaitForSeconds(timeMS / 1000f);
		if (!_pause)
		{
			timerHendler(this);
			
			if (counter < count)
			{
				StartCoroutine(WaitAndTick(count, timeMS));
			}
		}
		else
		{
			counter--;
			_pause = false;
		}
	}

	public void pause() {
		_pause = true;
	}
}
