using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ending sequence: it shakes the camera, fades to black, then loads the Results scene. Input is
/// never re-enabled here, because the scene change ends the dialog.
/// </summary>
public class DialogElderSignVictory : DialogBase 
{
	// The screen filepath to use.
	private const string kVictoryBGScreenFilepath = "LocationBGs/ElderSign_Win";
		
	// How long it takes to shake the screen when closing after Victory.
	private const float kShakeDur = 3.0f;
	// How long it takes to fade to black when going to victory.
	private const float kFadeToBlackDur = 0.5f;
	// How long it takes to show the Ancient One when going to victory.
	private const float kShowAncientOne = 1.0f;
	
	// How long it takes to fade to darkened when going to victory.
	private const float kFadeToDarkened = 0.5f;
	// How long it takes smash cut to blackened
	private const float kSmashCutDur = 0.05f;
	
	
	public GameObject imageBG;
	
	public Material matBG;

	public PackedSprite imageFG;
	
	public SpriteText textMain;
	public SpriteText textSub;
	
	public List<InvestigatorStatusView> investigatorIcons;
	
	public override void Show() {
		base.gameObject.active = true;
		this.imageBG.gameObject.SetActiveRecursively(true);
		
		// Start the BG as black.
		this.matBG.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		
		// Block all input.
		GameController controller = GameObject.FindGameObjectWithTag(GameController.kTag).GetComponent<GameController>();
		controller.SetAllInputAllowed(false);

		StartCoroutine(this.CoroutineRuntime());
	}
	
	protected IEnumerator CoroutineRuntime() {
		Camera toShake = Camera.mainCamera;
		
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGameOverStart);
		// The fade starts kFadeToBlackDur before the shake time is up, that is 3.0 - 0.5 = 2.5 s
		// in.
		Crash animCrash = Crash.Do(toShake.gameObject, new Vector3(0.25f, 0.25f, 0.0f), -0.75f, 0.0f, null ,null);
		
		// Wait for a shakin!
		yield return new WaitForSeconds(kShakeDur - kFadeToBlackDur);
		
		// Load up the BG
		this.imageFG.gameObject.SetActiveRecursively(true);		// Fade in the FG to black.
		
		FadeSprite.Do(this.imageFG, EZAnimation.ANIM_MODE.FromTo, new Color(0.0f, 0.0f, 0.0f, 0.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f), EZAnimation.linear, kFadeToBlackDur, 0.0f, null, null);
		
		yield return new WaitForSeconds(1.0f);

		// The shake stops 3.5 s in (2.5 + 1.0), after the 0.5 s fade has already finished.
		animCrash.Stop();
		
		// Remove all listeners, like the Lazy Ass that I am.
		GameNotificationProcessor.Instance.RemoveAllEventListeners();
			
		// Listeners were cleared just above so that no handler from this scene reacts to
		// notifications while the level changes.
		Application.LoadLevel("Results");
	}
}
