/*
 * Base dialog for dropping dice onto slots. pendingDice maps each drop target to the die view it
 * holds. A slot holds one die, and a die sits in one slot: a re-dropped die leaves its old slot,
 * and a displaced die is sent back to the parent's dice view. While the dialog is shown, it
 * listens to the parent's DieDropped event so that dice dragged back out leave their slot. Cancel
 * returns all pending dice, and Confirm keeps them. Subclasses react through the DieAddedToDialog
 * and DieRemovedFromDialog hooks.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogDieBase : DialogBase {
	
	public	GameObject					prefabSparkle;
	public	DieDropTargetView[]  		dropTargets;
	
	protected Dictionary<DieDropTargetView, DieView> 	pendingDice = new Dictionary<DieDropTargetView, DieView>();
	private IDialogDieParent		dieBaseParentVC;
	
	public virtual void LoadModel(IDialogDieParent newVC)
	{
		// Show uses this parent's Dice, so it must be set before Show.
		dieBaseParentVC = newVC;
	}
	
	public override void Show ()
	{
		base.Show ();
		
		pendingDice.Clear();
		
		foreach (DieDropTargetView curTarget in dropTargets)
		{
			curTarget.SetupDropTarget(DieDroppedOnTarget);
		}
		
		// Cancel and Confirm both unsubscribe; without that, a later Show would subscribe again
		// and each drop would run the handler twice.
		dieBaseParentVC.Dice.DieDropped += DieReturnedToDiceView;
	}
	
	public override void CancelDialog ()
	{
		base.CancelDialog();
		List<Die>		diceToReset = new List<Die>();
		foreach (DieView curView in pendingDice.Values)
		{
			// Cancelling refreshes each pending view from its model and animates those dice back
			// to the dice view.
			curView.UpdateFromModel();
			diceToReset.Add(curView.ModelObject);
		}
		
		dieBaseParentVC.Dice.AnimateAllDiceCancel(diceToReset);
		dieBaseParentVC.Dice.DieDropped -= DieReturnedToDiceView;
	}
	
	public override void ConfirmDialog ()
	{
		base.ConfirmDialog ();
		foreach (DieView curView in pendingDice.Values)
		{
			// Confirming resets each pending view and plays a sparkle tinted for the die's type
			// and state.
			curView.ResetView();
			SparkleBlastView.CreateSparkleBlast(prefabSparkle, 
				DieView.GetColorForDieState(curView.ModelObject.Type, curView.ModelObject.State), curView.transform.position);
		}
		dieBaseParentVC.Dice.DieDropped -= DieReturnedToDiceView;
	}
	
	public virtual bool DieDroppedOnTarget(DieView droppedDieView, DieDropTargetView dropTarget)
	{
		// Only dice in the Rolling state are accepted; returning false rejects the drop.
		if (droppedDieView.ModelObject.State != Die.DieState.Rolling)
			return false;
		
		//move the die in the list that corresponds to the new location
		//if it is already in there, remove it from there first, as well
		if (pendingDice.ContainsValue(droppedDieView))
		{
			//find the key corresponding to this view
			DieDropTargetView curSlotForView = null;
			// pendingDice maps slots to dice, so the die's current slot has to be found by
			// scanning the targets.
			foreach (DieDropTargetView curDropView in dropTargets)
			{
				if (pendingDice.ContainsKey(curDropView) && pendingDice[curDropView] == droppedDieView)
				{
					curSlotForView = curDropView;
					break;
				}
			}
			
			if (curSlotForView != null)
			{
				// The old slot is freed and shows drops as allowed again.
				curSlotForView.ShowDropAllowed(true);
				pendingDice.Remove(curSlotForView);
			}
		}
		
		if (pendingDice.ContainsKey(dropTarget))
		{
			//kick whatever is there back into the dice view
			DieView curDice = pendingDice[dropTarget];
			dieBaseParentVC.Dice.AnimateDieCancel(curDice.ModelObject);
			
			//and remove it from our dictionary
			pendingDice.Remove(dropTarget);
			DieRemovedFromDialog(curDice);
		}
		// Dictionary.Add throws on a duplicate key, which is why any occupant of this slot is
		// removed above first.
		pendingDice.Add(dropTarget, droppedDieView);
		// The slot now shows that drops are not allowed.
		dropTarget.ShowDropAllowed(false);
		
		List<Die> animateToPosition = new List<Die>();
		animateToPosition.Add(droppedDieView.ModelObject);
		
		dieBaseParentVC.Dice.AnimateDiceToPosition(animateToPosition, dropTarget.gameObject.transform.position);
		DieAddedToDialog(droppedDieView);
		
		SparkleBlastView.CreateSparkleBlast(prefabSparkle, 
			DieView.GetColorForDieState(droppedDieView.ModelObject.Type, droppedDieView.ModelObject.State),
			dropTarget.transform.position);
			
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericDieDropped);
			
		return true;
	}
	
	/// <summary>
	/// Event handler for a die dragged back to the dice view. It returns true only when the die was
	/// in one of this dialog's slots; that slot is freed and the die animates back.
	/// </summary>
	protected virtual bool DieReturnedToDiceView(DieView droppedDieView)
	{
		DieDropTargetView slotForDroppedView = null;
		foreach (DieDropTargetView curDropView in pendingDice.Keys)
		{
			if (pendingDice[curDropView] == droppedDieView)
			{
				slotForDroppedView = curDropView;
				break;
			}
		}
		
		if (slotForDroppedView != null)
		{
			slotForDroppedView.ShowDropAllowed(true);
			// These are the same steps as evicting a die in DieDroppedOnTarget, so the subclass
			// hook fires either way.
			dieBaseParentVC.Dice.AnimateDieCancel(droppedDieView.ModelObject);
			pendingDice.Remove(slotForDroppedView);
			DieRemovedFromDialog(droppedDieView);
			
			return true;
		}
		return false;
	}	
	
	/// <summary>
	/// Hook for subclasses; it does nothing here.
	/// </summary>
	protected virtual void DieRemovedFromDialog(DieView toRemove)
	{}
	
	protected virtual void DieAddedToDialog(DieView toAdd)
	{}
}
