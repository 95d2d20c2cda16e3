/*
 * Waits for frame times to settle, then fills the help list, shows a topic and slides the black
 * wipe off screen. When the help controller raises Close, it slides the wipe back over and loads
 * the main menu. Both wipes share animWipe, which is cleared on completion.
 */
using UnityEngine;
using System.Collections;

public class HelpSceneManager : MonoBehaviour 
{
	public PackedSprite imageBlackWipe;
	
	public HelpViewController helpController;
	
	private AnimatePosition animWipe;
	
	/// <summary>
	/// Counts consecutive frames under 0.1 s; -1 means setup has run and Update stops checking.
	/// </summary>
	int numFramesConsistent;

	// Use this for initialization
	void Start () 
	{
		helpController.Close += ReturnToMainMenu;
		numFramesConsistent = 0;
	}
	
	void Update()
	{
		if (numFramesConsistent >= 0)
		{
			if(Time.deltaTime < 0.1f)
			{
				numFramesConsistent++;
				// For example, 21 fast frames in a row trigger setup, while one slow frame resets
				// the count to 0.
				if(numFramesConsistent > 20)
				{
					helpController.PopulateList();
					helpController.PrevTopic();
					OpenWipe();
					numFramesConsistent = -1;
				}
			}
			else
			{
				numFramesConsistent = 0;	
			}
		}
	}

	private void ReturnToMainMenu()
	{
		StartCoroutine(CoroutineLeaveToMainMenu());	
	}

	private void OpenWipe()
	{
		// Stops any running wipe first, so two position animations never drive the sprite at once.
		if(animWipe != null)
		{
			animWipe.Stop();
		}
		animWipe = AnimatePosition.Do(imageBlackWipe.gameObject, 
									   EZAnimation.ANIM_MODE.To,
									   new Vector3(0, 0, 1.3f),
										new Vector3(37.5f, 0, 1.3f), 
										EZAnimation.linear, 
										0.5f,
										0.0f, 
										null, 
										AnimationDelegateWipeCompleted);
	}
	
	IEnumerator CoroutineLeaveToMainMenu()
	{
		if(animWipe != null)
		{
			animWipe.Stop();
		}
		animWipe = AnimatePosition.Do(imageBlackWipe.gameObject, 
									   EZAnimation.ANIM_MODE.To, 
										new Vector3(37.5f, 0, 1.3f), 
										new Vector3(0, 0, 1.3f), 
										EZAnimation.linear, 
										0.5f,
										0.0f, 
										null, 
										AnimationDelegateWipeCompleted);

		// The 0.6 s wait outlasts the 0.5 s wipe, so the screen is covered before the level loads.
		yield return new WaitForSeconds(0.6f);
		
		Application.LoadLevel("MainMenu");
	}
	
	private void AnimationDelegateWipeCompleted(EZAnimation anim)
	{
		this.animWipe = null;
	}
}
