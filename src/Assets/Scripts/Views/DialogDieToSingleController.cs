using UnityEngine;

/// <summary>
/// Single-slot die dialog. The first effect of the pending item decides which dice dropTargets[0]
/// accepts and what result the die is changed to on confirm.
/// </summary>
public class DialogDieToSingleController : DialogDieBase {
	// Drop values.
	const string kDieDropAny = "Any";
	const string kDieDropInvestigation = "Investigation";
	const string kDieDropTerror = "Terror";
	
	public PackedSprite dieResult; 			// The die result of the pending action
	
	public SpriteText textDescription;	// The text prompt - Yellow Die - Symbol, or something
	
		
	public OriginDialogIconView dialogSourceIcon;	// The icon indicating what the cause of the effect was.
	
	// The notification saying what type of dialog to display
	protected GameNotification.GameNotificationType dialogType;
	
	protected InventoryItem pendingUse;
	
	// Called by the controller to set things up before Show()
	// Required by the DialogDieBase
	public void LoadModel(InventoryItem pendingAction, IDialogDieParent parentVC) {
		// Call generic load.
		base.LoadModel(parentVC);
		// Cache off pending action.
		this.pendingUse = pendingAction;
	}
	
	public override void Show() {
		base.Show();

		// Hide the buttonConfirm until one die is dropped on.
		this.buttonConfirm.gameObject.SetActiveRecursively(false);
	
		// Description is the name of the item you are about to use.
		this.textTitle.Text = this.pendingUse.Name;
	
		// Only evts[0] is read below, so an item with an empty Effects array fails with an index
		// error before the dialog is set up.
		GameNotification[] evts = this.pendingUse.Effects;
		
		// Actually the dialog only supports one event at a time, but, good
		// to have this done for sanity sake I suppose.
		this.dialogSourceIcon.LoadInventoryItem(this.pendingUse);
		
		// No type is passed to use, so calling the dialog on a non-correctly
		// made InventoryItem will not work.
		this.dialogType = evts[0].ID;
		
		// Cleared first so that a type not handled by the switch leaves no prompt from an earlier
		// showing.
		this.textDescription.Text = string.Empty;
		
		// Configure this dialog to match the intended use.
		switch (this.dialogType) {
			// A type not listed here keeps the current icon and die art, and CanAcceptDie rejects
			// every die for it, so the confirm button never appears.
			case GameNotification.GameNotificationType.ResultToLore:
				dropTargets[0].imageIcon.PlayAnim(kDieDropAny);
				this.dieResult.PlayAnim(DieView.GetRollAnimFrameName(Die.DieResult.LORE));
				this.textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogDieToSpecific_AnyToLore);
				break;	
			case GameNotification.GameNotificationType.ResultToPeril:
				dropTargets[0].imageIcon.PlayAnim(kDieDropAny);
				this.dieResult.PlayAnim(DieView.GetRollAnimFrameName(Die.DieResult.PERIL));
				this.textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogDieToSpecific_AnyToPeril);
				break;
				
			case GameNotification.GameNotificationType.InvestigatorAbility_Gangster:
				dropTargets[0].imageIcon.PlayAnim(kDieDropTerror);
				this.dieResult.PlayAnim(DieView.GetRollAnimFrameName(Die.DieResult.PERIL));
				this.textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogDieToSpecific_TerrorToPeril);
				break;
				
			case GameNotification.GameNotificationType.InvestigatorAbility_Professor:
				dropTargets[0].imageIcon.PlayAnim(kDieDropTerror);
				this.dieResult.PlayAnim(DieView.GetRollAnimFrameName(Die.DieResult.LORE));
				this.textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogDieToSpecific_TerrorToLore);
				break;
				
			case GameNotification.GameNotificationType.InvestigatorAbility_Photographer:
				dropTargets[0].imageIcon.PlayAnim(kDieDropInvestigation);
				// INVESTIGATION2 is only a placeholder preview. DieAddedToDialog swaps it for the
				// dropped die's actual next face.
				this.dieResult.PlayAnim(DieView.GetRollAnimFrameName(Die.DieResult.INVESTIGATION2));
				this.textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogDieToSpeific_InvestigationAdd1);
				break;
		};
	}
	
	// Gives the dialog control to decide if the die should be allowed on the target or not.
	// Good if you want to add restrictions for which dice can be put into the target, etc.
	public override bool DieDroppedOnTarget(DieView droppedDieView, DieDropTargetView dropTarget) {
		// Check to see if the dropped die is valud for this ability first.
		if (!this.CanAcceptDie(droppedDieView.ModelObject)) {
			// A rejected die never reaches the base call, so it is never added to pendingDice.
			return false;
		}
		
		// This is not just "else" because dieAdded may have some restriction.
		return base.DieDroppedOnTarget(droppedDieView, dropTarget);
	}

	// A bit unsafe, and requires this dialog to be made with specific requirements in mind.
	// Regardless, this call is generic and calls the model to decrement/whatever.
	public override void ConfirmDialog() {
		// Change the inventory to what it should be.
		base.ConfirmDialog();

		// The confirm button is hidden until DieAddedToDialog runs. That is what keeps this lookup
		// from running with an empty target.
		DieView dieView = pendingDice[dropTargets[0]];
		// Perform the necessary logic on the dropped die.
		this.PerformEffectOnDie(dieView.ModelObject);
			
		// Actually use the inventory item.
		GameModel.Instance.InventoryItemUse(this.pendingUse);
		// A sound came up when testing the Photographer for the dialog confirmation.
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericDieChanged);
		// Repost the ability button as unavailable now that the ability has been used.
		// NOTE: Another strategy is to keep the ability selected and only reset once the ability is used
		// It turns out most abilities with this requirement have a nonce.
		GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationUnavailable), this);
	}
	
	// To allow custom behaviours on die added to this dialog depending on the dialog type
	protected override void DieAddedToDialog(DieView toAdd) {
		// Perform base logic first.
		base.DieAddedToDialog(toAdd);
		
		// Change the expected outcome of the die if the dialog type is Photographer.
		if (this.pendingUse.ID == InventoryItem.InventoryID.Investigator_Photographer) {
			// For the Photographer item, the preview shows the face this particular die will move
			// to, not a fixed result.
			Die.DieResult nextAdded = this.PhotoographerAbilityGetNextInvestigation(toAdd.ModelObject);
			// WILD means no such face was found, so the previous preview stays.
			if (nextAdded != Die.DieResult.WILD) {
				this.dieResult.PlayAnim(DieView.GetRollAnimFrameName(nextAdded));
			}	
		}
		// Turn on the confirm button since a die is available.
		buttonConfirm.gameObject.SetActiveRecursively(true);
	}
	
	// Custom behaviours on die removed for each dialog type.
	protected override void DieRemovedFromDialog(DieView toRemove) {
		// Perform base logic first.
		base.DieRemovedFromDialog(toRemove);
		
		// Turn off the confirm button when no dice remain in DieDropTargets
		if (pendingDice.Count == 0) {
			this.buttonConfirm.gameObject.SetActiveRecursively(false);
		}
	}
	
	// Per die detectiohn of user board to make the code easier to read and work with.
	protected bool CanAcceptDie(Die model) {
		// Any die is accepted for ResultToLore and ResultToPeril. Gangster and Professor need a
		// TERROR face, and unknown types reject everything.
		switch (this.dialogType) {
			
			case GameNotification.GameNotificationType.ResultToLore:
				return true;
			
			case GameNotification.GameNotificationType.ResultToPeril:
				return true;
			
			case GameNotification.GameNotificationType.InvestigatorAbility_Gangster:
				return model.Result == Die.DieResult.TERROR;
			
			case GameNotification.GameNotificationType.InvestigatorAbility_Professor:
				return model.Result == Die.DieResult.TERROR;
			
			// INVESTIGATION3 counts only on Red or Yellow dice, and INVESTIGATION4 never counts.
			// Results outside INVESTIGATION1-3 have no upgrade step in PerformEffectOnDie.
			case GameNotification.GameNotificationType.InvestigatorAbility_Photographer:
				// We can't adjust the level 4 investigations.
				// Red/Yellow dice faces only go to Investigation 3 so we don't need to worry there.
				return model.Result == Die.DieResult.INVESTIGATION1 || 
					model.Result == Die.DieResult.INVESTIGATION2 || 
					(model.Result == Die.DieResult.INVESTIGATION3 && 
					 	(model.Type == Die.DieType.Red || model.Type == Die.DieType.Yellow));
			
			default:
				return false;
		};
	}
	
	// Respond to the Photographer request for the enxt level of investigation.
	protected Die.DieResult PhotoographerAbilityGetNextInvestigation(Die modelDie) {
		// Takes the DieResult value one below the current one and returns it only if this die has
		// that face. WILD is returned as the no-preview marker.
		Die.DieResult currentResult = modelDie.Result-1;
		if (modelDie.Faces.Contains(currentResult)) {
			return currentResult;
		}
		return Die.DieResult.WILD;
	}
	
	// Within the die, decide what needs to be done to it.
	protected void PerformEffectOnDie(Die model) {
		// Only sets Result. Types not listed leave the die as it was.
		switch (this.dialogType) {
			case GameNotification.GameNotificationType.ResultToLore:
					model.Result = Die.DieResult.LORE;
				break;
			
			case GameNotification.GameNotificationType.ResultToPeril:
					model.Result = Die.DieResult.PERIL;			
				break;
			
			case GameNotification.GameNotificationType.InvestigatorAbility_Gangster:
					model.Result = Die.DieResult.PERIL;
				break;
			
			case GameNotification.GameNotificationType.InvestigatorAbility_Professor:
					model.Result = Die.DieResult.LORE;
				break;
			
			case GameNotification.GameNotificationType.InvestigatorAbility_Photographer:
				// Upgrade the investaction level by 1.
				switch (model.Result) {
					// Any other result falls through unchanged. CanAcceptDie keeps those out of
					// the slot.
					case Die.DieResult.INVESTIGATION1:
						model.Result = Die.DieResult.INVESTIGATION2;
						break;
					
					case Die.DieResult.INVESTIGATION2:
						model.Result = Die.DieResult.INVESTIGATION3;
						break;
					
					case Die.DieResult.INVESTIGATION3:
						model.Result = Die.DieResult.INVESTIGATION4;
						break;
				};
				break;
		};
	}	
}
