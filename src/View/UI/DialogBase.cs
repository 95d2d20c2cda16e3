/*
 * Base for sliding dialogs. Show activates the object, records its resting position and slides it
 * in from above. Confirm and Cancel play their sounds and slide it back up. When that hide
 * animation finishes, the position is restored, the dialog controller is told the dialog ended,
 * and the object is deactivated.
 */
using UnityEngine;

public class DialogBase : MonoBehaviour {
	public enum DialogShadeType
	{
		All,
		Dice,
		Blinds,
		None
	}
	public DialogShadeType	shadeType;

	protected const float	kDefaultShowYOffset = 23f;
	protected const float	kDefaultShowDuration = 0.25f;
	protected const string	kCoroutineEnd = "CoroutineEndDialog";
	protected Vector3		vDefaultPos;
	
	public UIButton		buttonCancel;
	public UIButton		buttonConfirm;
	public SpriteText	textTitle;

	public virtual void Show()
	{
		base.gameObject.SetActiveRecursively(true);
		// The resting position is recorded again on every Show.
		vDefaultPos = base.gameObject.transform.localPosition;

		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericShow);
		
		// It slides in from 23 units above rest down to rest over 0.25 seconds.
		Vector3 posOffscreen = vDefaultPos;
		posOffscreen.y += kDefaultShowYOffset;
		AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.FromTo, 
						   posOffscreen, gameObject.transform.localPosition,
						   EZAnimation.linear, kDefaultShowDuration);
	}
	
	public virtual void ConfirmDialog()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericConfirmButton);
		AnimateHide();
	}
	
	public virtual void CancelDialog()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericCloseButton);
		AnimateHide();
	}

	protected virtual void AnimationDelegateHideAnimationDone(EZAnimation anim)
	{
		// Restoring the resting position here matters because the next Show reads localPosition as
		// the rest point; without it, the dialog would rest offscreen.
		gameObject.transform.localPosition = vDefaultPos;
		// The controller is notified before the object is deactivated.
		DialogViewController.Instance.DialogEnded(this);
		gameObject.SetActiveRecursively(false);
	}
	
	protected virtual void AnimateHide()
	{
		Vector3 posOffscreen = vDefaultPos;
		posOffscreen.y += kDefaultShowYOffset;
		// It moves up to the same offscreen offset; AnimationDelegateHideAnimationDone runs when
		// the move ends.
		AnimatePosition.Do(gameObject,
						   EZAnimation.ANIM_MODE.To, posOffscreen,
						   EZAnimation.linear, kDefaultShowDuration, 
						   0, null, AnimationDelegateHideAnimationDone);
		
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericHide);
	}
	
}
