/*
 * Shows the average frame rate over half-second windows. When the first touch ends, it loads the
 * level named in newLevelToLoad.
 */
using UnityEngine;

public class SwitchPerfScene : MonoBehaviour {
	public string newLevelToLoad;


	private float _curFrameRate = 0.0f;
	private float _accum = 0.0f;
	private int _frames = 0;
	private float _timeleft = 0.0f;
	private static Rect _rectFrameRate = new Rect(0f, 0f, 100f, 50f);
	private static Rect _rectNextLevel = new Rect(0f, 50f, 200f, 50f);
	private float _updateInterval = 0.5f;

	// Use this for initialization
	void Start () {
		_curFrameRate = 0f;
		_timeleft = _updateInterval;
		_accum = 0f;
		_frames = 0;
	}
	
	// Update is called once per frame
	void Update () {
		_timeleft -= Time.deltaTime;
		// Adds each frame's instant rate, scaled by timeScale, so the average reflects game-time
		// speed.
		_accum += Time.timeScale/Time.deltaTime;
		++_frames;


		if ( _timeleft <= 0.0 )
		{
			// For example, 30 frames at 60 fps over 0.5 s add up to 1800, and 1800 / 30 gives 60.
			_curFrameRate = (_accum / _frames);
			_timeleft = _updateInterval;
			_accum = 0f;
			_frames = 0;
		}

		// See if there's any touch data for us to process
		if (Input.touchCount > 0)
		{
			Touch firstTouch = Input.GetTouch (0);
			
			if (firstTouch.phase == TouchPhase.Ended) {
				Application.LoadLevel(newLevelToLoad);
			}
		}
	}

	private void OnGUI() {
		GUI.Label(_rectFrameRate, _curFrameRate.ToString("F1"));
		GUI.Label(_rectNextLevel, "Next Level: " + newLevelToLoad);
	}
}
