/*
 * Shows a location's rewards and penalties as animated result views, then sends each one into the
 * header when the player confirms. Show draws a card from the matching deck for each item
 * notification, merges sanity and stamina changes into one view each, and hides unused views.
 * OrganizeAndHideResults then lays out the used views and scales them in one after another.
 * ConfirmDialog passes each used view to the header controller with a completion callback, and
 * HeaderAnimationDone counts those callbacks down before closing through the base class.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class DialogLocationResultsDialog : DialogBase
{
	private const int numResultsRows = 2;
	private const int numResultsCols = 3;
	/// <summary>
	/// Each view takes this many seconds to scale from zero to full size; the view start times are
	/// spaced 0.2 s apart.
	/// </summary>
	private const float kAppearAnimationDuration = 0.4f;
	#region Constructors

	#endregion

	#region MemberVariables

	public ResultView[] locationResults;
	protected List<GameNotification> pendingNotifications;
	protected int numPendingAnimations;
	protected bool isClosing;				// Do not allow dialogs for new locations to come up while animations are going on
	/// <summary>
	/// Corners of the layout area in local space; OrganizeAndHideResults uses only their x and y.
	/// </summary>
	protected Vector3 resultsAreaTopLeft = new Vector3(-4.5f, 1.6f, 0);
	protected Vector3 resultsAreaBottomRight = new Vector3(+4.5f, -2.45f, 0);

	/// <summary>
	/// Holds the views filled by the last Show, in fill order; layout and confirm both iterate only
	/// these.
	/// </summary>
	List<ResultView> usedResultViews =  new List<ResultView>();
	#endregion

	#region Methods

	public override void Show ()
	{
		this.gameObject.SetActiveRecursively(true);

		// Keeps the resting position so the drop-in animation runs from the raised offset back to
		// it.
		this.vDefaultPos = this.gameObject.transform.localPosition;
		Vector3 vPos = this.vDefaultPos;
		vPos.y += kDefaultShowYOffset;

		AnimatePosition.Do(this.gameObject, EZAnimation.ANIM_MODE.From,
				vPos, this.gameObject.transform.localPosition,
				EZAnimation.linear, kDefaultShowDuration,
				0,
				null,
				AnimationDelegateShowAnimationDone
		);

		// Draw the cards into the views (required to get their data)
		int ndxResultView =  0;
		// Sanity and stamina changes are summed instead of getting one view each: two
		// SanityCurrent notes with Data -1 and -2 become a single view showing -3.
		int totalSanityDamage = 0;
		int totalStaminaDamage = 0;
		usedResultViews.Clear();
		GameModel model = GameModel.Instance;

		InventoryItem invItem = null;
		ResultView rView;
		// Each shown notification takes the next result view in order, so locationResults has to
		// hold one view per shown note plus up to two summed views.
		foreach (var curNotify in pendingNotifications)
		{
			switch (curNotify.ID)
			{
				case GameNotification.GameNotificationType.SpellCurrent:
				// The card is drawn from the deck here, at display time, so the item shown is the
				// same one handed out on confirm.
				invItem = model.spellDeck.DrawCard();
					rView =  this.locationResults[ndxResultView++];
					rView.gameObject.SetActiveRecursively(true);
					rView.LoadModel (invItem);
					usedResultViews.Add(rView);
					break;
				case GameNotification.GameNotificationType.CommonItemCurrent:
					invItem = model.commonDeck.DrawCard();
					rView =  this.locationResults[ndxResultView++];
					rView.gameObject.SetActiveRecursively(true);
					rView.LoadModel (invItem);
					usedResultViews.Add(rView);
					break;
				case GameNotification.GameNotificationType.UniqueItemCurrent:
					invItem = model.uniqueDeck.DrawCard();
					rView =  this.locationResults[ndxResultView++];
					rView.gameObject.SetActiveRecursively(true);
					rView.LoadModel (invItem);
					usedResultViews.Add(rView);
					break;
				case GameNotification.GameNotificationType.SanityCurrent:
					totalSanityDamage += curNotify.Data;
					break;
				case GameNotification.GameNotificationType.StaminaCurrent:
					totalStaminaDamage += curNotify.Data;
					break;
				// Every other notification type is shown unchanged in its own view.
				default:
					// We'll alway expose the notification to deliver.
					rView =  this.locationResults[ndxResultView++];
					rView.gameObject.SetActiveRecursively(true);
					rView.LoadModel (curNotify);
					usedResultViews.Add(rView);
					break;
			}
		}

		// Add a summed view for separate happenings
		if (totalSanityDamage != 0)
		{
			GameNotification notify = new GameNotification(GameNotification.GameNotificationType.SanityCurrent, totalSanityDamage);
			rView =  this.locationResults[ndxResultView++];
			rView.gameObject.SetActiveRecursively(true);
			rView.LoadModel (notify);
			usedResultViews.Add(rView);
		}

		if (totalStaminaDamage != 0)
		{
			GameNotification notify = new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, totalStaminaDamage);
			rView =  this.locationResults[ndxResultView++];
			rView.gameObject.SetActiveRecursively(true);
			rView.LoadModel (notify);
			usedResultViews.Add(rView);
		}

		// Leftover views need to be hidden
		while (ndxResultView < this.locationResults.Length)
		{
			// Deactivating the views past the last used index keeps results from an earlier Show
			// from staying visible.
			this.locationResults[ndxResultView++].gameObject.SetActiveRecursively(false);
		}

		this.isClosing =  false;

		// The confirm button stays hidden until the last result finishes scaling in, through
		// AnimationDelegateLastResultAnimated.
		buttonConfirm.gameObject.SetActiveRecursively(false);

		this.OrganizeAndHideResults();
	}

	public override void ConfirmDialog()
	{
		// Ignores a second confirm while header animations from the first one are still running.
		if (this.isClosing)
		{
			return;
		}
		this.isClosing =  true;
		buttonConfirm.gameObject.SetActiveRecursively(false);

		GameObject goHeaderView = GameObject.FindGameObjectWithTag(HeaderViewController.kTag);
		HeaderViewController headerController = goHeaderView.GetComponent<HeaderViewController>();

		// Counts outstanding header animations: each view adds one, and each HeaderAnimationDone
		// call removes one.
		this.numPendingAnimations = 0;

		this.buttonConfirm.controlIsEnabled = false;

		foreach (var curView in this.usedResultViews)
		{
			Vector2 v2orig;

			Camera mainCam =  Camera.mainCamera;
			// The header animation starts at the view's on-screen position, so the world position
			// is converted through the main camera.
			var tempPos = mainCam.WorldToScreenPoint(curView.transform.position);
			v2orig =  new Vector2(tempPos.x, tempPos.y);
			GameNotification curNoti = null;

			// Create a notification of inventory type, with the item as its source
			if (curView.ModelInventory != null)
			{
				// A view holding an inventory item is wrapped in an InventoryRewardCurrent
				// notification with the item as Source; other views pass on their own
				// notification.
				InventoryItem invItem = curView.ModelInventory;

				curNoti = new GameNotification(GameNotification.GameNotificationType.InventoryRewardCurrent);
				curNoti.Source =  invItem;
			}
			else
			{
				curNoti =  curView.ModelNotification;
			}

			headerController.AnimateAndPostNotification(curNoti, v2orig, this.HeaderAnimationDone);
			this.numPendingAnimations++;

			// Hide the view
			curView.gameObject.SetActiveRecursively(false);
		}

		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericConfirmButton);
	}

	protected void AnimationDelegateShowAnimationDone(EZAnimation anim)
	{
		// Hook if needed
	}
	
	/// <summary>
	/// Runs when the last result view finishes scaling in, and shows and enables the confirm
	/// button.
	/// </summary>
	protected virtual void AnimationDelegateLastResultAnimated(EZAnimation anim)
	{
		AnimationDelegateShowAnimationDone(anim);
		buttonConfirm.gameObject.SetActiveRecursively(true);
		buttonConfirm.controlIsEnabled = true;
	}

	protected virtual void AnimationDelegateShowItemStart(EZAnimation anim)
	{

	}

	protected virtual void AllHeaderAnimationsDone()
	{
		// For subclass hooks
	}

	protected void OrganizeAndHideResults()
	{
		Vector2 v2TopLeft;
		Vector2 v2BottomRight;
		Vector3 v3Temp;

		v3Temp = resultsAreaTopLeft;
		v2TopLeft.x =  v3Temp.x;
		v2TopLeft.y =  v3Temp.y;

		v3Temp =  this.resultsAreaBottomRight;
		v2BottomRight.x = v3Temp.x;
		v2BottomRight.y = v3Temp.y;

		// Returns one position for each used view, fitted to the area corners and the 2 by 3 grid.
		List<Vector2> lstOrg = LayoutHelper.GridPyramid2DLayoutObjects(this.usedResultViews.Count, v2TopLeft, v2BottomRight, numResultsRows, numResultsCols);

		for (int ndx = 0; ndx < this.usedResultViews.Count; ndx++)
		{
			var curPos = lstOrg[ndx];
			var curView = usedResultViews[ndx];

			curView.transform.localPosition =  new Vector3(curPos.x, curPos.y, curView.transform.localPosition.z);

			// Zero scale hides each view until its own scale-in animation starts.
			curView.transform.localScale = default(Vector3);
			if (ndx == this.usedResultViews.Count - 1)
			{
				// The delay is (ndx + 1) * 0.2 s, so the third view (ndx 2) starts at 0.6 s. Only
				// the last view gets the completion delegate, because it finishes last.
				AnimateScale.Do(curView.gameObject, EZAnimation.ANIM_MODE.To,
						new Vector3(1,1,1),
						EZAnimation.cubicOut,
						kAppearAnimationDuration,
						(ndx + 1) * 0.2f,
						AnimationDelegateShowItemStart,
						this.AnimationDelegateLastResultAnimated
				);
			}
			else
			{
				AnimateScale.Do(curView.gameObject, EZAnimation.ANIM_MODE.To,
						new Vector3(1,1,1),
						EZAnimation.cubicOut,
						kAppearAnimationDuration,
						(ndx + 1) * 0.2f,
						AnimationDelegateShowItemStart,
						null
				);
			}
		}
	}

	/// <summary>
	/// Called once per header animation; only the call that brings the counter to zero runs the
	/// subclass hook and closes the dialog through the base ConfirmDialog.
	/// </summary>
	protected void HeaderAnimationDone()
	{
		// Hide the dialog when the last animation is done
		this.numPendingAnimations--;
		if (this.numPendingAnimations > 0)
		{
			return;
		}
	
		AllHeaderAnimationsDone ();

		base.ConfirmDialog();
	}

	#endregion

}
