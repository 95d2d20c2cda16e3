using UnityEngine;
using System.Collections.Generic;


public class DialogLocationSuccessController : DialogLocationResultsDialog
{

	#region Constructors

	#endregion
	
	#region Methods

	/// <summary>
	/// Keeps the caller's list itself, not a copy, so later changes the caller makes to it still
	/// show up here.
	/// </summary>
	public void LoadModel(List<GameNotification> pendingNotes)
	{
		this.pendingNotifications = pendingNotes;
	}

	public override void Show()
	{
		base.Show();

		this.textTitle.Text = Localization.GetString(Localization.StringKey.UI_LocationSuccess);

		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogLocationSuccessAppear);
		// We are ready for the player interaction on a confirm to collect
		// the rewards
	}

	public override void ConfirmDialog()
	{
		base.ConfirmDialog();

		// The last result then kicks off the end callback when its animation is done.
	}

	/// <summary>
	/// Plays the success item sound after the base handler has run, so it matches each item that
	/// starts showing.
	/// </summary>
	protected override void AnimationDelegateShowItemStart(EZAnimation anim)
	{
		base.AnimationDelegateShowItemStart(anim);
		
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogLocationSuccessItemAppear);
	}

	#endregion
}
