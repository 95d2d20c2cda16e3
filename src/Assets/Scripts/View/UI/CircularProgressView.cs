/*
 * Maps a fraction to one frame of a sprite's animations, picking animation index
 * percent×(frames−1), rounding up from a fraction of 0.8 and clamping to the valid range.
 */
using UnityEngine;

public class CircularProgressView : MonoBehaviour {

	public PackedSprite		imageCircleIcon;

	private int	numFrames;
	
	// Use this for initialization
	void Start () {
		numFrames = imageCircleIcon.animations.Length;
	}

	public void SetPercent(float percent)
	{
		imageCircleIcon.StopAnim();
		numFrames = imageCircleIcon.animations.Length;
		int frameToPlay = 0;

		// Example with 5 animations: 0.5 gives 2.0, so frame 2; 0.475 gives about 1.9, so it
		// rounds up to frame 2; −0.1 gives −0.4, which truncates to 0.
		float frameTest = percent*(numFrames-1);
		frameToPlay = (int)frameTest;
		float decimalValue = frameTest - (int)frameTest;
		if (decimalValue >= 0.8f)
		{
			frameToPlay ++;
		}

		if(frameToPlay > numFrames-1)
		{
			frameToPlay = numFrames-1;
		}
		else if(frameToPlay <= 0)
		{
			frameToPlay = 0;
		}
		imageCircleIcon.PlayAnim(frameToPlay);
	}
}
