/*
 * Runs a modal dialog with a darkening overlay and a panel that slides in from above, in one of
 * two modes. Show stores the text and callbacks and starts DialogShowing, which reveals the
 * confirm and cancel buttons after half a second. DialogConfirmed or DialogCancelled then run
 * DialogEnding, which slides the panel down, fades the overlay and labels, deactivates the object
 * and only then invokes the matching delegate. ShowOnTimer starts the button-less
 * DialogShowingTimer, which closes itself through DialogEndingTimer after the given wait, or
 * earlier through DialogFullscreenCancel. All paths share animDarkening and stop any running
 * overlay fade before starting a new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuDialog : MonoBehaviour
{
    public delegate void MainMenuDialogDelegate();

	/// <summary>
	/// Used both to start and to stop the timer coroutine. Starting it by name is what lets
	/// DialogFullscreenCancel stop it by name, so this string must match the coroutine method's
	/// name.
	/// </summary>
	private const string kDialogShowingTimer = "DialogShowingTimer";
	/// <summary>
	/// The panel enters from 12 units above its rest position and leaves to 12 units below it, with
	/// each move lasting 0.5 s.
	/// </summary>
	private const float kStartOffsetY = 12.0f;
	private const float kEndOffsetY = -12.0f;
	
    public UIButton buttonDarkening;
	/// <summary>
	/// Holds the overlay fade that is running, or null once it has finished. It is kept so that a
	/// new fade can stop the old one rather than having both drive the colour.
	/// </summary>
	private FadeSprite animDarkening;
    public SpriteText textDescription;
    public PackedSprite imageBG;

    public UIButton buttonConfirm;
    public UIButton buttonCancel;

    MainMenuDialogDelegate Cancel;
    MainMenuDialogDelegate Confirm;
	
	/// <summary>
	/// The overlay is black at 60% alpha while the dialog is shown and fully transparent while it
	/// is hidden.
	/// </summary>
	private Color darkeningFull = new Color(0.0f, 0.0f, 0.0f, 0.6f);
	private Color darkeningClear = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	/// <summary>
	/// isTimer marks timer mode, so a fullscreen cancel acts only there. isEnding stops
	/// DialogEndingTimer from running its close twice.
	/// </summary>
	private bool isEnding = false;
	private bool isTimer = false;

	public void ShowOnTimer(string description, float timeToWait)
	{
		gameObject.SetActiveRecursively(true);
		textDescription.Text = description;
		
		gameObject.active = true;
		// The delay is passed to the named coroutine as its single argument.
		StartCoroutine(kDialogShowingTimer,timeToWait);
	}

    public void Show(string description, string confirmText, MainMenuDialogDelegate confirmDelegate, string cancelText, MainMenuDialogDelegate cancelDelegate)
    {
        textDescription.Text = description;
        buttonConfirm.Text = confirmText;
        buttonCancel.Text = cancelText;

        // The stored delegates run only after the closing animation finishes, not at the moment a
        // button is pressed.
        Cancel = cancelDelegate;
        Confirm = confirmDelegate;

        gameObject.active = true;
        StartCoroutine(DialogShowing());
    }
	
	/// <summary>
	/// Closes a timer dialog early by stopping the pending wait and running the timed close. In
	/// button mode this does nothing.
	/// </summary>
	protected void DialogFullscreenCancel()
	{
		if(isTimer)
		{
			StopCoroutine(kDialogShowingTimer);
			StartCoroutine(DialogEndingTimer());
		}
	}

	protected void DialogCancelled()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickDialogOptionSelected);
		// The pressed button grows to 1.2 scale. DialogEnding resets it to 1 before the dialog can
		// be shown again.
		AnimateScale.Do(buttonCancel.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.2f, 1.2f, 1.0f), EZAnimation.cubicOut, 0.5f, 0.0f, null, null);
		StartCoroutine(DialogEnding(false));
    }

    protected void DialogConfirmed()
    {
		AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickDialogOptionSelected);
		AnimateScale.Do(buttonConfirm.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.2f, 1.2f, 1.0f), EZAnimation.cubicOut, 0.5f, 0.0f, null, null);
		StartCoroutine(DialogEnding(true));
    }
	
	protected void AnimationDelegateDarkeningDone(EZAnimation anim)
	{
		animDarkening = null;
	}
	
	
	protected IEnumerator DialogEnding(bool isConfirmed)
	{
		AnimatePosition.Do(imageBG.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.0f, kEndOffsetY, 0.0f), EZAnimation.cubicIn, 0.5f, 0.0f, null, null);
		// The cancel label's current colour serves as the shared label colour for both fades and
		// for the later restore.
		Color buttonColor = buttonCancel.spriteText.Color;
		buttonConfirm.controlIsEnabled = false;
		// Each button is disabled before its label fades, so it stops taking presses while the
		// dialog closes.
		FadeText.Do(buttonConfirm.spriteText, EZAnimation.ANIM_MODE.FromTo, buttonColor, new Color(buttonColor.r, buttonColor.g, buttonColor.b, 0.0f), EZAnimation.cubicOut, 0.5f, 0.01f, null, null);
		buttonCancel.controlIsEnabled = false;
		FadeText.Do(buttonCancel.spriteText, EZAnimation.ANIM_MODE.FromTo, buttonColor, new Color(buttonColor.r, buttonColor.g, buttonColor.b, 0.0f), EZAnimation.cubicOut, 0.5f, 0.2f, null, null);

		if(animDarkening != null) 
			animDarkening.Stop();
		animDarkening = FadeSprite.Do(buttonDarkening, EZAnimation.ANIM_MODE.To, darkeningClear, EZAnimation.linear, 0.3f, 0.01f, null, AnimationDelegateDarkeningDone);

		// The 0.8 s wait outlasts the longest animation, the cancel label fade, which ends at 0.2
		// s delay + 0.5 s = 0.7 s.
		yield return new WaitForSeconds(0.8f);

		// Scale and opaque colour are restored so that the next Show starts from the normal look.
		buttonCancel.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		buttonCancel.spriteText.SetColor(buttonColor);
		buttonConfirm.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		buttonConfirm.spriteText.SetColor(buttonColor);

        // The object is deactivated before the delegate is invoked, so a delegate that calls Show
        // again is not hidden right afterwards.
        gameObject.SetActiveRecursively(false);

        if (isConfirmed && Confirm != null)
        {
            Confirm();
        }
        else if (!isConfirmed && Cancel != null)
        {
            Cancel();
        }
	}

    protected IEnumerator DialogShowing()
    {
        gameObject.SetActiveRecursively(true);
        // The buttons stay hidden during the 0.5 s slide-in and fade in afterwards.
        buttonConfirm.gameObject.SetActiveRecursively(false);
        buttonCancel.gameObject.SetActiveRecursively(false);
		if(animDarkening != null) 
			animDarkening.Stop();
		animDarkening = FadeSprite.Do(buttonDarkening, EZAnimation.ANIM_MODE.To, darkeningFull, EZAnimation.linear, 0.3f, 0.01f, null, AnimationDelegateDarkeningDone);

		AnimatePosition.Do(imageBG.gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(0.0f, kStartOffsetY, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), EZAnimation.bounceOut, 0.5f, 0.0f, null, null);


		AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickDialogTitleAppeared);
		
        yield return new WaitForSeconds(0.5f);
		
		// Each label fades from its own colour at zero alpha up to the full colour.
		Color buttonColor = buttonCancel.spriteText.Color;
		Color buttonStartColor = buttonColor;
		buttonStartColor.a = 0.0f;
        buttonCancel.gameObject.SetActiveRecursively(true);
		buttonCancel.controlIsEnabled = true;
        FadeText.Do(buttonCancel.spriteText, EZAnimation.ANIM_MODE.FromTo, buttonStartColor, buttonColor, EZAnimation.cubicOut, 0.5f, 0.0f, null, null);

        buttonConfirm.gameObject.SetActiveRecursively(true);
		buttonConfirm.controlIsEnabled = true;
        FadeText.Do(buttonConfirm.spriteText, EZAnimation.ANIM_MODE.FromTo, buttonStartColor, buttonColor, EZAnimation.cubicOut, 0.5f, 0.0f, null, null);
    }
	
	protected IEnumerator DialogShowingTimer(float waitAmount)
	{
		// isEnding is reset here so that a dialog closed earlier can run its timed close again.
		isEnding = false;
		isTimer = true;
        gameObject.SetActiveRecursively(true);
        buttonConfirm.gameObject.SetActiveRecursively(false);
        buttonCancel.gameObject.SetActiveRecursively(false);
		if(animDarkening != null) 
			animDarkening.Stop();
		animDarkening = FadeSprite.Do(buttonDarkening, EZAnimation.ANIM_MODE.To, darkeningFull, EZAnimation.linear, 0.3f, 0.01f, null, AnimationDelegateDarkeningDone);

		AnimatePosition.Do(imageBG.gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(0.0f, kStartOffsetY, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), EZAnimation.bounceOut, 0.5f, 0.0f, null, null);


		AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickDialogTitleAppeared);
		
        yield return new WaitForSeconds(waitAmount);

		// The close runs as a separate coroutine, so stopping DialogShowingTimer by name does not
		// cancel a close that has already begun.
		StartCoroutine(DialogEndingTimer());
	}
	
	protected IEnumerator DialogEndingTimer()
	{
		if(!isEnding)
		{
			isEnding = true;
			AnimatePosition.Do(imageBG.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.0f, kEndOffsetY, 0.0f), EZAnimation.cubicIn, 0.5f, 0.0f, null, null);
			if(animDarkening != null) 
				animDarkening.Stop();
			animDarkening = FadeSprite.Do(buttonDarkening, EZAnimation.ANIM_MODE.To, darkeningClear, EZAnimation.linear, 0.3f, 0.01f, null, AnimationDelegateDarkeningDone);

			// The 0.6 s wait outlasts both the 0.5 s panel move and the 0.31 s overlay fade.
			yield return new WaitForSeconds(0.6f);

			// Leaving timer mode makes any later fullscreen cancel do nothing.
			isTimer = false;
			gameObject.SetActiveRecursively(false);
		}
	}
}
