/*
 * Announces the active Ancient One's global effect: it shows the effect's title and posts a game
 * notification that animates out of the header's Ancient One button. The dialog has no buttons. A
 * coroutine pulses the title for two seconds and then confirms the dialog itself. LoadModel must
 * run before Show.
 */
using UnityEngine;
using System.Collections;

public class DialogAncientOneGlobal : DialogBase {
	
	protected AncientOne		aoGlobalEffect;
	
	public void LoadModel(AncientOne toLoad)
	{
		// Show reads this reference without a null check, so it must be set first.
		aoGlobalEffect = toLoad;
	}
	
	public override void Show ()
	{
		base.Show ();
		
		// Both buttons are hidden because CoroutineAnimation closes the dialog through
		// ConfirmDialog.
		buttonCancel.gameObject.SetActiveRecursively(false);
		buttonConfirm.gameObject.SetActiveRecursively(false);
		
		textTitle.Text = aoGlobalEffect.GameEffectTitle;
		
		HeaderViewController headerView = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
		
		GameNotification notification = null;
		
		// Only these three IDs build a notification; any other ID leaves it null, and null is what
		// gets passed to AnimateAndPostNotification.
		switch(aoGlobalEffect.ID)
		{
		case AncientOne.AncientOneID.Ithaqua:
			notification = new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1);
			break;
		case AncientOne.AncientOneID.Hastur:
			notification = new GameNotification(GameNotification.GameNotificationType.Doom, 1);
			break;
		case AncientOne.AncientOneID.Yig:
			notification = new GameNotification(GameNotification.GameNotificationType.ElderSign, -1);
			break;
		}
		
		// now convert to our screen space
		Vector3 notificationStart = headerView.headerCamera.WorldToScreenPoint(headerView.ancientOneMiniView.buttonAncientOne.transform.position);
		// Only x and y of the screen point are used as the notification's start position.
		headerView.AnimateAndPostNotification(notification, new Vector2(notificationStart.x, notificationStart.y), null);
		
		StartCoroutine(CoroutineAnimation());
		
	}
	
	protected IEnumerator CoroutineAnimation()
	{
		// The title scales linearly from 1.0 to 1.1 while the coroutine waits.
		AnimateScale curAnim = AnimateScale.Do(textTitle.gameObject, EZAnimation.ANIM_MODE.FromTo, 
			new Vector3(1.0f, 1.0f, 1.0f),	 new Vector3(1.1f, 1.1f, 1.1f), EZAnimation.linear, -0.5f);
		yield return new WaitForSeconds(2.0f);
		
		// The scale animation is stopped and the scale reset to 1 so the title is back at normal
		// size when the dialog is shown again.
		curAnim.Stop();
		textTitle.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		// This plays the confirm sound and starts the hide animation, which ends the dialog.
		ConfirmDialog();
	}
}
