/*
 * Plays the Ancient One awakening sequence. Show blocks all game input, makes the background
 * material transparent and starts a coroutine. The coroutine shakes the main camera with a sound,
 * fades the foreground sprite to black, stops the shake and reveals a subtitle. For Azathoth a
 * second coroutine drains the stamina of every playable investigator and then loads the Results
 * scene. For any other Ancient One, only the normal subtitle text is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogAncientOneAwakeController : DialogBase {
	const float			kShakeDur = 3f;
	const float			kFadeToBlackDur = 0.5f;
	const float			kShowAncientOne = 1.0f;
	const float			kFadeToDarkened = 0.5f;
	const float			kSmashCutDur = 0.05f;

	//-----------------
	public GameObject imageBG;
	public Material matBG;
	public PackedSprite imageFG;
	public SpriteText	AOAwakeText;
	public List<InvestigatorStatusView>		investigatorIcons;
	public SpriteText	AOSubText;
	
	public override void Show ()
	{
		base.gameObject.active = true;
		
		matBG.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
		GameController gc = GameObject.FindGameObjectWithTag(GameController.kTag).GetComponent<GameController>();
		gc.SetAllInputAllowed(false);
		
		StartCoroutine (CoroutineRuntime());
	}

	public void HideAllText()
	{

	}

	protected IEnumerator CoroutineRuntime()
	{	
		Camera toShake = Camera.mainCamera;
		GameModel gm = GameModel.Instance;
		
		Crash crashAnimation = Crash.Do(toShake.gameObject, new Vector3 (0.25f, 0.25f, 0), -0.75f);
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGameOverStart);
		// The shake runs for 2.5 seconds before the fade starts, and the fade takes
		// kFadeToDarkened; the shake is stopped kShowAncientOne later.
		yield return new WaitForSeconds  (2.5f);

		// fades out camera view
		imageFG.gameObject.SetActiveRecursively(true);
		FadeSprite fadeImage = FadeSprite.Do (imageFG, EZAnimation.ANIM_MODE.FromTo, new Color(0.0f, 0.0f, 0.0f, 0.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f), EZAnimation.linear, kFadeToDarkened);
		yield return new WaitForSeconds(kShowAncientOne);
		
		// hide background, show ancient one

		crashAnimation.Stop();
		AOSubText.gameObject.SetActiveRecursively(true);
		
		if (gm.ActiveAncientOne.ID == AncientOne.AncientOneID.Azathoth)
		{	
			StartCoroutine(CoroutineAzathoth());
		}
		else
		{
			AOSubText.Text = Localization.GetString(Localization.StringKey.UI_DialogAncientOneAwake_Subtext_Normal);
		}
	}

	protected IEnumerator CoroutineAzathoth()
	{
		// Clears every event listener before stamina is drained, so listeners registered earlier
		// do not react to the changes below.
		GameNotificationProcessor.Instance.RemoveAllEventListeners();
		AOSubText.Text = AOSubText.Text = Localization.GetString(Localization.StringKey.UI_DialogAncientOneAwake_Subtext_Azathoth);
		
		List<Investigator>	allInvestigators = GameModel.Instance.GetAllInvestigators();
		foreach (Investigator investigator in allInvestigators)
		{
			// Only Playable investigators lose stamina; investigators in every other state are
			// skipped.
			if (investigator.Status != Investigator.InvestigatorState.Playable)
				continue;
					
			// Passes the negated current stamina, so 4 stamina gives AffectStamina(-4) and leaves
			// 0.
			investigator.AffectStamina(-1 * investigator.CurrentStamina);
		}
		
		//animate effects
		matBG.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		// Yields one frame after the background turns grey and before the Results scene is loaded.
		yield return null;
		Application.LoadLevel("Results");
	}
}
