/*
 * Dialog for an inventory item that turns one dropped die to any of its other faces. Dropping a
 * die into the first slot fills selection buttons with that die's faces, leaving out its current
 * result. Picking one reveals the confirm button. Confirming uses the item, writes the picked face
 * as the die's result, and then runs the base confirm. Removing the die disables all options and
 * hides confirm again.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogDieToAnySideController : DialogDieBase {

	public	List<DynamicDieSideSelectionView>	selectionOptions;
	public	SpriteText							textDescription;
	public	OriginDialogIconView				dialogSourceIcon;
	
	protected GameNotification.GameNotificationType 		dialogType;
	protected InventoryItem									pendingUse;
	
	public void LoadModel(InventoryItem pendingAction, IDialogDieParent parentVC)
	{
		base.LoadModel(parentVC);
		pendingUse = pendingAction;
	}

	public override void Show ()
	{
		base.Show ();
		// Confirm stays hidden until OptionSelected runs.
		buttonConfirm.gameObject.SetActiveRecursively(false);
		textTitle.Text = pendingUse.Name;
		GameNotification[] effects = pendingUse.Effects;
		// The item needs at least one effect; the type is taken from the first.
		dialogType = effects[0].ID;
		
		// Only the first drop target is used by this dialog.
		dropTargets[0].imageIcon.PlayAnim("Any");
		textDescription.Text = string.Empty;
		textDescription.Text = pendingUse.GameText; 
		dialogSourceIcon.LoadInventoryItem(pendingUse);
		
		for (int i = 0; i < selectionOptions.Count; i++)
		{
			DynamicDieSideSelectionView curView = selectionOptions[i];
			curView.SetButtonEnabled(false);
			curView.SetButtonValue(false);
		}
	}
	
	protected override void DieAddedToDialog (DieView toAdd)
	{
		base.DieAddedToDialog(toAdd);
		Die.DieType dieType = toAdd.ModelObject.Type;
		List<Die.DieResult>	dieSides = toAdd.ModelObject.Faces;
		int numSelectionSpotsUsed = 0;
		
		// Example: a 6-face die needs 5 options, so with only 4 options it logs and returns,
		// leaving every option disabled.
		if (dieSides.Count - 1 > selectionOptions.Count)
		{
			Debug.Log("DialogDieToAnySideController.DieDroppedOnTarget() - The model die results (" + dieSides.Count + ") are more than the number of options we have (" + selectionOptions.Count +")");
			return;
		}
		
		foreach (Die.DieResult curResult in dieSides)
		{
			// Every face equal to the current result is skipped, so a repeated result is left out
			// each time it appears.
			if (curResult == toAdd.ModelObject.Result)
			{
				continue;
			}
			
			// Options are filled in order; any left over stay disabled from Show or from the last
			// removal.
			DynamicDieSideSelectionView	curSelection = selectionOptions[numSelectionSpotsUsed++];
			curSelection.LoadModel(dieType, curResult);
			curSelection.SetButtonEnabled(true);
			curSelection.SetButtonValue(false);
		}
	}

	protected override void DieRemovedFromDialog (DieView toRemove)
	{
		base.DieRemovedFromDialog (toRemove);
		foreach (DynamicDieSideSelectionView curSelection in selectionOptions)
		{
			curSelection.SetButtonEnabled(false);
			curSelection.SetButtonValue(false);
		}
		
		// With no die there is nothing to change, so confirm is hidden until a new option is
		// picked.
		buttonConfirm.gameObject.SetActiveRecursively(false);
	}
	
	public override void ConfirmDialog()
	{
		GameModel gm = GameModel.Instance;
			
		gm.InventoryItemUse(pendingUse);
		// This expects a die in the first slot; the indexer throws if that slot is empty.
		DieView selectedDie = pendingDice[dropTargets[0]];

		//update the view
		foreach (DynamicDieSideSelectionView curSelection in selectionOptions)
		{
			// The first selected option wins; if none is selected, the result stays unchanged.
			if(curSelection.IsSelected())
			{
				selectedDie.ModelObject.Result = curSelection.ResultRepresented;
				break;
			}	
		}

		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericDieChanged);	
		// The base call runs last, so views are reset and sparkles drawn after the new result is
		// set.
		base.ConfirmDialog();
	}
	
	public void OptionSelected()
	{
		buttonConfirm.gameObject.SetActiveRecursively(true);
		AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickDialogOptionSelected);
	}
}
