/*
 * Keeps a first-in-first-out queue of dialogs and shows them one at a time. For each dialog it
 * switches between a full-screen shade, a second shade sprite and the header's transition blinds
 * to match the dialog's shade type. Callers enqueue through ShowDialog, or through
 * ShowDialogForInventoryType, which picks and loads a dialog from an inventory item's effects. The
 * dialog at the head stays queued while on screen and is removed only when it reports back through
 * DialogEnded, which then shows the next one or fades everything out. Each show runs as a
 * coroutine that starts the needed fades or blinds, waits for the transition, then calls Show. The
 * queue starts paused, so nothing appears until Paused is set to false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogViewController : MonoBehaviour
{
    /// <summary>
    /// Tag that Instance searches for to find the scene object carrying this component.
    /// </summary>
    static public string kTag = "DialogManager";

    const string kDialogTextureResourcePath = "Textures/Dialog";
    /// <summary>
    /// Seconds each shade fade takes, which is shorter than the 0.5 second default wait in
    /// CoroutineShowNextDialog.
    /// </summary>
    const float kShadeAnimationDuration = 0.4f;
    
    /// <summary>
    /// Fade endpoints for both shade sprites: fully transparent black and black at 75 percent
    /// opacity.
    /// </summary>
    private Color shadeClearColor = new Color(0, 0, 0, 0);
    private Color shadeVisibleColor = new Color(0, 0, 0, .75f);
    private static DialogViewController myInstance;
    
    /// <summary>
    /// Finds the tagged object on first access and caches its component. If no object carries kTag,
    /// GetComponent is called on null and throws.
    /// </summary>
    public static DialogViewController Instance
	{
        get {
            if (myInstance == null) {
                myInstance = GameObject.FindGameObjectWithTag(kTag).GetComponent<DialogViewController>();
            }
            return myInstance;
        }
	}
	
	// Inspector Assigned, Reference Objects
	public Material matDialogTextureAtlas;
    public DialogAncientOneInfo dialogAOInfo;
    public DialogInvestigators dialogInvestigators;
    public DialogDilletanteController dialogDilletante;
	public DialogLocationSuccessController dialogLocationSuccess;
    public DialogLocationFailController dialogLocationFail;
    public DialogInstantUseInventoryController dialogInstantUse;
    public DialogWildDieSelection dialogWildDie;
    public DialogSpellLockController dialogSpellLock;
    public DialogDieToSingleController dialogDieToSpecific;
    public DialogSelectInvestigatorController dialogSelectInvestigator;
    public DialogDefeatMonsterController dialogSelectMonster;
    public DialogRerollController dialogReRoll;
    public DialogInvestigatorDeadController dialogInvestigatorDead;
    public DialogMonsterAppears dialogMonsterAppears;
    public DialogAncientOneAwakeController dialogAncientOneAwake;
    public DialogSelectInventoryType dialogSelectInventoryType;
    public DialogDieToAnySideController dialogDieToAny;
    public DialogNewInvestigator dialogNewInvestigator;
    public DialogPause dialogPause;
    public DialogElderSignVictory dialogVictory;
    public DialogWarning1Task dialog1TaskWarning;
    public DialogWarningFirstRoll dialogFirstRollWarning;
    public DialogWarningVortex dialogVortexWarning;
    public DialogWarningAssist dialogAssistWarning;
    public DialogWarningTaskOrder dialogTaskOrderWarning;
    public DialogWarningDieLock dialogDieLockWarning;
    public DialogWarningMidnight dialogMidnightWarning;
    public DialogWarningTerror dialogTerrorWarning;
    public DialogHelpDialog dialogHelp;
    public DialogNewGameIntro dialogNewGame;
    public DialogVideoTutorial dialogVideoTutorial;
	/// <summary>
	/// imageShadeAll is faded in for All dialogs and imageShadeSansDice for Dice dialogs. Every
	/// other shade type fades both out.
	/// </summary>
	public PackedSprite imageShadeAll;
	public PackedSprite imageShadeSansDice;
	
	// Code Handled, Self Created
	private EZAnimation animShadeAll;
	private EZAnimation animShadeDice;
	/// <summary>
	/// Taken from the HeaderViewController in Start, and read without a null check by HideShades
	/// and the show coroutine.
	/// </summary>
	private TransitionBlindsView blindsView;
	
	/// <summary>
	/// True from the moment ShowNextDialog runs until DialogEnded finds nothing more to show or
	/// finds the queue paused.
	/// </summary>
	private bool isShowingDialog = false;
	/// <summary>
	/// The head of the queue is the dialog on screen or about to appear. It is dequeued only in
	/// DialogEnded.
	/// </summary>
	private Queue<DialogBase> dialogQueue = new Queue<DialogBase>();
	/// <summary>
	/// Starts true, so dialogs queued before anyone unpauses wait.
	/// </summary>
	private bool queuePaused = true;
	public bool Paused {
		get { return queuePaused; }
		set
		{
			// Setting the same value again does nothing.
			if (queuePaused == value) {
				return;
			}
			
			queuePaused = value;
			// Unpausing resumes only when nothing is on screen. For example, with two dialogs
			// queued while paused, setting false shows the first, and DialogEnded brings up the
			// second. Pausing does not hide the current dialog; it only stops DialogEnded from
			// advancing.
			if (!queuePaused && !isShowingDialog && dialogQueue.Count > 0) {
				ShowNextDialog();
			}
		}
	}
	
	/// <summary>
	/// Deactivates every dialog and both shades at scene start, then fetches the blinds view.
	/// </summary>
	public void Start()
	{
		// Dialog Setup
        dialogAOInfo.gameObject.SetActiveRecursively(false);
        dialogInvestigators.gameObject.SetActiveRecursively(false);
		imageShadeAll.gameObject.SetActiveRecursively(false);
		imageShadeSansDice.gameObject.SetActiveRecursively(false);
        dialogInvestigatorDead.gameObject.SetActiveRecursively(false);
		dialogLocationSuccess.gameObject.SetActiveRecursively(false);
        dialogLocationFail.gameObject.SetActiveRecursively(false);
        dialogInstantUse.gameObject.SetActiveRecursively(false);
        dialogWildDie.gameObject.SetActiveRecursively(false);
        dialogSpellLock.gameObject.SetActiveRecursively(false);
        dialogDieToSpecific.gameObject.SetActiveRecursively(false);
        dialogSelectInvestigator.gameObject.SetActiveRecursively(false);
        dialogSelectMonster.gameObject.SetActiveRecursively(false);
        dialogReRoll.gameObject.SetActiveRecursively(false);
        dialogAncientOneAwake.gameObject.SetActiveRecursively(false);
        dialogDilletante.gameObject.SetActiveRecursively(false);
        dialogSelectInventoryType.gameObject.SetActiveRecursively(false);
        dialogDieToAny.gameObject.SetActiveRecursively(false);
        dialogNewInvestigator.gameObject.SetActiveRecursively(false);
        dialogPause.gameObject.SetActiveRecursively(false);
        dialogVictory.gameObject.SetActiveRecursively(false);
        dialog1TaskWarning.gameObject.SetActiveRecursively(false);
        dialogFirstRollWarning.gameObject.SetActiveRecursively(false);
        dialogVortexWarning.gameObject.SetActiveRecursively(false);
        dialogAssistWarning.gameObject.SetActiveRecursively(false);
        dialogTaskOrderWarning.gameObject.SetActiveRecursively(false);
        dialogDieLockWarning.gameObject.SetActiveRecursively(false);
        dialogMidnightWarning.gameObject.SetActiveRecursively(false);
        dialogTerrorWarning.gameObject.SetActiveRecursively(false);
        dialogHelp.gameObject.SetActiveRecursively(false);
        dialogNewGame.gameObject.SetActiveRecursively(false);
        dialogMonsterAppears.gameObject.SetActiveRecursively(false);
        dialogVideoTutorial.gameObject.SetActiveRecursively(false);
		
        HeaderViewController headerViews = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
        blindsView = headerViews.transitionBlinds;
	}
	
	/// <summary>
	/// Called by a dialog when it closes. It removes the head entry, assumed to be the one that
	/// ended, since toEnd is used only for the log message. It then shows the next dialog if one is
	/// queued and the queue is unpaused; otherwise it clears isShowingDialog.
	/// </summary>
	public void DialogEnded(DialogBase toEnd)
	{
		// An empty queue means this dialog never went through ShowDialog, so there is nothing to
		// dequeue.
		if (dialogQueue.Count <= 0) {
			Debug.Log("Dialog Ended: " + toEnd.gameObject.name + " However no dialogs were queued. Make sure that the dialogs are being shown with the ShowDialog()");
			return;
		}
		
		dialogQueue.Dequeue();
		if (dialogQueue.Count > 0 && !queuePaused) {
			ShowNextDialog();
		} else {
			isShowingDialog = false;
		}
		
		// Shades and blinds go away only once the queue is empty. When paused with dialogs still
		// waiting, they stay up.
		if (dialogQueue.Count == 0) {
			HideShades();
		}
	}
	
	public bool DialogShowing()
	{
		return isShowingDialog;
	}
	
	/// <summary>
	/// Null is logged and dropped. A dialog starts at once only when it is the sole entry and the
	/// queue is unpaused; otherwise it waits behind the head, and DialogEnded starts it later.
	/// </summary>
	public void ShowDialog(DialogBase toShow)
	{
		if (toShow == null) {
			Debug.Log("DialogViewController.ShowDialog() - The dialog to show is null");
			return;
		}
		
		dialogQueue.Enqueue(toShow);
		if (dialogQueue.Count == 1 && !queuePaused) {
			ShowNextDialog();
		}
	}
	
	public void ShowDialogForInventoryType(InventoryItem toPlay, object parentVC)
	{
        IDialogDieParent dieParent = parentVC as IDialogDieParent;
        // Without a parent, the GameController's active view controller, found by tag, becomes the
        // die parent.
        if (parentVC == null) {
            GameController gameController = GameObject.FindGameObjectWithTag(GameController.kTag).GetComponent<GameController>();
            dieParent = gameController.GetActiveViewController() as IDialogDieParent;
        }
        
		GameNotification[] notifications = toPlay.Effects;
		DialogBase toShow = null;
		// Every effect is matched and its dialog loaded, but only the last match is queued. An
		// item with ResultToLore then SanityAnyFull loads both dialogs and shows the investigator
		// selection. With no effects, toShow stays null and ShowDialog logs and drops it.
		foreach (GameNotification notice in notifications) {
			switch (notice.ID) {
			case GameNotification.GameNotificationType.ResultToAny:
				// The user will need to use a die, just any die will do.
				toShow = dialogDieToAny;
				dialogDieToAny.LoadModel(toPlay, dieParent);
				break;
			case GameNotification.GameNotificationType.ResultToLore:
			case GameNotification.GameNotificationType.ResultToPeril:
			case GameNotification.GameNotificationType.InvestigatorAbility_Gangster:
            case GameNotification.GameNotificationType.InvestigatorAbility_Professor:
            case GameNotification.GameNotificationType.InvestigatorAbility_Photographer:
				// Use any sided die to create a result to lore/peril or to fulfill the
				//   same role for the gangster ability on the die itself
				toShow = dialogDieToSpecific;
				dialogDieToSpecific.LoadModel(toPlay, dieParent);
				break;
			case GameNotification.GameNotificationType.SpellLock:
				toShow = Instance.dialogSpellLock;
				Instance.dialogSpellLock.LoadModel(toPlay, dieParent);
				break;
			case GameNotification.GameNotificationType.SanityAnyFull:
			case GameNotification.GameNotificationType.StaminaAnyFull:
			case GameNotification.GameNotificationType.InvestigatorAbility_Doctor:
			case GameNotification.GameNotificationType.InvestigatorAbility_Psychologist:
				toShow = Instance.dialogSelectInvestigator;
				Instance.dialogSelectInvestigator.LoadModel(toPlay);
				break;
			case GameNotification.GameNotificationType.DefeatMonster:
				toShow = Instance.dialogSelectMonster;
				// The monster and reroll dialogs take the parent cast to their own interfaces and
				// receive null when it does not implement them.
				Instance.dialogSelectMonster.LoadModel(toPlay, dieParent as IDialogMonsterParent);
				break;
            case GameNotification.GameNotificationType.InvestigatorAbility_PrivateEye:
            case GameNotification.GameNotificationType.InvestigatorAbility_Researcher:
            case GameNotification.GameNotificationType.ClueUse:
                toShow = Instance.dialogReRoll;
                Instance.dialogReRoll.LoadModel(toPlay, dieParent as IDialogRerollParent);
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_Dilettante:
                toShow = Instance.dialogDilletante;
                Instance.dialogDilletante.LoadInventory(toPlay);
                break;
            // Any effect type not listed above falls back to the instant-use dialog.
            default:
				toShow = Instance.dialogInstantUse;
				Instance.dialogInstantUse.LoadModel(toPlay);
				break;
			}
		}
		
		ShowDialog(toShow);
	}
	
	public void UnloadTextures()
	{
		// Releases the atlas from the shared dialog material; LoadTextures puts it back from the
		// dialog resource path.
		matDialogTextureAtlas.mainTexture = null;
	}
	
	public void LoadTextures()
	{
		ResourceWrapper.Instance.SetMaterialTexture(kDialogTextureResourcePath, matDialogTextureAtlas);
	}
	
	// Code handled, private functions
	
	private void ShowNextDialog()
	{
		// Set before the coroutine starts, so a Paused change arriving during the coroutine's
		// one-frame delay already sees a dialog as showing.
		isShowingDialog = true;
		StartCoroutine(CoroutineShowNextDialog());
	}
	
	/// <summary>
	/// Fade-out callback. It deactivates the sprite so the active checks elsewhere treat it as
	/// hidden, and clears the matching animation field so no finished fade is stopped later.
	/// </summary>
	private void AnimationDelegateShadeDoneHiding(EZAnimation anim)
	{
		PackedSprite sprite = (PackedSprite)anim.GetSubject();
		sprite.gameObject.SetActiveRecursively(false);
		
		if (sprite == imageShadeAll) {
			animShadeAll = null;
		} else if (sprite == imageShadeSansDice) {
			animShadeDice = null;
		}
	}
	
	/// <summary>
	/// Fade-in callback. The sprite stays active at 75 percent opacity; only the animation field is
	/// cleared.
	/// </summary>
	private void AnimationDelegateShadeDoneShowing(EZAnimation anim)
	{
		PackedSprite sprite = (PackedSprite)anim.GetSubject();
		
		if (sprite == imageShadeAll) {
			animShadeAll = null;
		} else if (sprite == imageShadeSansDice) {
			animShadeDice = null;
		}
	}
	
	/// <summary>
	/// Fades out whichever shades are active and, if the blinds are visible, drives them with 0. It
	/// returns early while dialogs are still queued.
	/// </summary>
	private void HideShades()
	{
		if (dialogQueue.Count > 0) {
			return;
		}
		
		if (imageShadeAll.gameObject.active) {
			if (animShadeAll != null) {
				animShadeAll.Stop();
			}
			animShadeAll = FadeSprite.Do(imageShadeAll, EZAnimation.ANIM_MODE.By, shadeVisibleColor, shadeClearColor,
				EZAnimation.linear, kShadeAnimationDuration, .01f, null, AnimationDelegateShadeDoneHiding);
		}
		
		if (imageShadeSansDice.gameObject.active) {
			if (animShadeDice != null) {
				animShadeDice.Stop();
			}
			animShadeDice = FadeSprite.Do(imageShadeSansDice, EZAnimation.ANIM_MODE.By, shadeVisibleColor, shadeClearColor,
				EZAnimation.linear, kShadeAnimationDuration, .01f, null, AnimationDelegateShadeDoneHiding);
		}
		
		if (blindsView.IsVisible) {
			blindsView.AnimateBlindsStandardSpeed(0);
		}
	}
	
	/// <summary>
	/// Chooses the shade state for the head dialog, starts the fades and blinds needed to reach it
	/// from the current state, waits once for the transition, then shows the dialog.
	/// </summary>
	private IEnumerator CoroutineShowNextDialog()
	{
		DialogBase toShow = dialogQueue.Peek();
		isShowingDialog = true;
		// Waits one frame before touching the shades.
		yield return null;

		bool transitionNeeded = false;
		// Wait used when only shade fades run. It is replaced by the duration the blinds return
		// whenever they are animated.
		float transitionWaitDuration = .5f;
		// Example: an All dialog while the dice shade is active and the blinds are hidden. The
		// dice shade fades out, imageShadeAll is switched on at alpha 0 and fades to 0.75, and
		// after the 0.5 second wait the dialog shows.
		if (toShow.shadeType == DialogBase.DialogShadeType.All) {
			if (imageShadeSansDice.gameObject.active) {
				if (animShadeDice != null) {
					animShadeDice.Stop();
				}
				animShadeDice = FadeSprite.Do(imageShadeSansDice, EZAnimation.ANIM_MODE.By, shadeVisibleColor, shadeClearColor,
					EZAnimation.linear, kShadeAnimationDuration, .01f, null, AnimationDelegateShadeDoneHiding);
				transitionNeeded = true;
			}
			
			if (blindsView.IsVisible) {
				transitionWaitDuration = blindsView.AnimateBlindsStandardSpeed(0);
				transitionNeeded = true;
			}
			
			if (!imageShadeAll.gameObject.active) {
				imageShadeAll.gameObject.SetActiveRecursively(true);
				// Resets to transparent so the fade-in begins at alpha 0, whatever colour the
				// sprite kept from its last fade.
				imageShadeAll.SetColor(shadeClearColor);
				if (animShadeAll != null) {
					animShadeAll.Stop();
				}
				animShadeAll = FadeSprite.Do(imageShadeAll, EZAnimation.ANIM_MODE.By, shadeClearColor, shadeVisibleColor,
					EZAnimation.linear, kShadeAnimationDuration, .01f, null, AnimationDelegateShadeDoneShowing);
				transitionNeeded = true;
			}
		} else if (toShow.shadeType == DialogBase.DialogShadeType.Dice) {
			if (imageShadeAll.gameObject.active) {
				if (animShadeAll != null) {
					animShadeAll.Stop();
				}
				animShadeAll = FadeSprite.Do(imageShadeAll, EZAnimation.ANIM_MODE.By, shadeVisibleColor, shadeClearColor,
					EZAnimation.linear, kShadeAnimationDuration, .01f, null, AnimationDelegateShadeDoneHiding);
				transitionNeeded = true;
			}
			
			if (blindsView.IsVisible) {
				transitionWaitDuration = blindsView.AnimateBlindsStandardSpeed(0);
				transitionNeeded = true;
			}
			
			if (!imageShadeSansDice.gameObject.active) {
				imageShadeSansDice.gameObject.SetActiveRecursively(true);
				imageShadeSansDice.SetColor(shadeClearColor);
				if (animShadeDice != null) {
					animShadeDice.Stop();
				}
				animShadeDice = FadeSprite.Do(imageShadeSansDice, EZAnimation.ANIM_MODE.By, shadeClearColor, shadeVisibleColor,
					EZAnimation.linear, kShadeAnimationDuration, .01f, null, AnimationDelegateShadeDoneShowing);
				transitionNeeded = true;
			}
		} else if (toShow.shadeType == DialogBase.DialogShadeType.Blinds) {
			if (imageShadeAll.gameObject.active) {
				if (animShadeAll != null) {
					animShadeAll.Stop();
				}
				animShadeAll = FadeSprite.Do(imageShadeAll, EZAnimation.ANIM_MODE.By, shadeVisibleColor, shadeClearColor,
					EZAnimation.linear, kShadeAnimationDuration, .01f, null, AnimationDelegateShadeDoneHiding);
				transitionNeeded = true;
			}
			
			if (imageShadeSansDice.gameObject.active) {
				if (animShadeDice != null) {
					animShadeDice.Stop();
				}
				animShadeDice = FadeSprite.Do(imageShadeSansDice, EZAnimation.ANIM_MODE.By, shadeVisibleColor, shadeClearColor,
					EZAnimation.linear, kShadeAnimationDuration, .01f, null, AnimationDelegateShadeDoneHiding);
				transitionNeeded = true;
			}
			
			transitionWaitDuration = blindsView.AnimateBlindsStandardSpeed(1);
			transitionNeeded = true;
		} else {
			if (imageShadeAll.gameObject.active) {
				if (animShadeAll != null) {
					animShadeAll.Stop();
				}
				animShadeAll = FadeSprite.Do(imageShadeAll, EZAnimation.ANIM_MODE.By, shadeVisibleColor, shadeClearColor,
					EZAnimation.linear, kShadeAnimationDuration, .01f, null, AnimationDelegateShadeDoneHiding);
				transitionNeeded = true;
			}
			
			if (imageShadeSansDice.gameObject.active) {
				if (animShadeDice != null) {
					animShadeDice.Stop();
				}
				animShadeDice = FadeSprite.Do(imageShadeSansDice, EZAnimation.ANIM_MODE.By, shadeVisibleColor, shadeClearColor,
					EZAnimation.linear, kShadeAnimationDuration, .01f, null, AnimationDelegateShadeDoneHiding);
				transitionNeeded = true;
			}
			
			if (blindsView.IsVisible) {
				transitionWaitDuration = blindsView.AnimateBlindsStandardSpeed(0);
				transitionNeeded = true;
			}
		}
		
		// With nothing to change, the dialog shows right after the one-frame delay.
		if (transitionNeeded) {
			yield return new WaitForSeconds(transitionWaitDuration);
		}
		
		// The dialog stays at the head of the queue while shown, and its DialogEnded call removes
		// it.
		toShow.Show();
	}
}
