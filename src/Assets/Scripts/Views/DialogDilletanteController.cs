using UnityEngine;
using System.Collections.Generic;

public class DialogDilletanteController : DialogBase {
	public SpriteText textDescription;
	
	public InventoryListView inventoryList;
	
	public GameObject dialogParent;
	public GameObject inventoryParent;
	
	public PackedSprite imageSelectedIcon;
	public PackedSprite imageSelectedEffect;
	
	public SpriteText	textSelectedTitle;
	public SpriteText	textSelectedDescription;
	// Avoid sounds when this flag is off.
	private bool isInitialized;
	
	private InventoryItem selectedItem;
	private InventoryItem pendingItemToUse;
	
	// Positions
	private Vector3 dialogShowPos = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 dialogHidePos = new Vector3(0.0f, 17.0f, 0.0f);
	
	private Vector3 inventoryShowPos = new Vector3(0.0f, -7.9f, 0.0f);
	private Vector3 inventoryHidePos = new Vector3(0.0f, -12.5f, 0.0f);
	
	// Only discard-able items
	private List<InventoryItem> discardableInventory = new List<InventoryItem>();
	
	private void Start() {
		this.inventoryList.ItemSelected += InventoryListItemSelected;
	}
	
	// "Load" in prep for show
	public void LoadInventory(InventoryItem itemToUse) {
		this.pendingItemToUse = itemToUse;
	}
	
	public override void Show() {	
		this.isInitialized = false;
		// Turn on the dialog again. It is deactivated at hide.
		base.gameObject.SetActiveRecursively(true);
		
		this.textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogDilletante_Title);
		this.textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogDilletante_Description);
		
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericShow);
		
		List<InventoryItem> inventory = GameModel.Instance.ActiveInvestigator.GetAllInventoryItems();
		
		this.textTitle.Text = GameModel.Instance.ActiveInvestigator.GameTextTitle;
		
		// Keep only the discardable entries => common items, spells and clues.
		discardableInventory.Clear();
		foreach (InventoryItem current in inventory) {
			if (current.Type == InventoryItem.InventoryType.CommonItem || 
					current.Type == InventoryItem.InventoryType.Spell ||
					current.Type == InventoryItem.InventoryType.Clue) {
				discardableInventory.Add(current);
			}
		}
		
		this.inventoryList.PopulateList(discardableInventory);
		this.inventoryList.DisableAllOutlines();
		
		// Turn off the confirm button to start.
		this.buttonConfirm.gameObject.SetActiveRecursively(false);
		
		// If there are discardable items, select the button.
		if (discardableInventory.Count > 0) {
			this.InventoryListItemSelected(discardableInventory[0]);
			this.buttonConfirm.gameObject.SetActiveRecursively(true);
		}
		else {
			this.InventoryListItemSelected(null);
		}
		
		
		// Animate in the dialog.
		AnimatePosition.Do(this.dialogParent, EZAnimation.ANIM_MODE.FromTo, this.dialogHidePos, this.dialogShowPos, EZAnimation.linear, kDefaultShowDuration, 0.0f, null, null);
		AnimatePosition.Do(this.inventoryParent, EZAnimation.ANIM_MODE.FromTo, this.inventoryHidePos, this.inventoryShowPos,  EZAnimation.linear, kDefaultShowDuration, 0.0f, null, null);
	
		this.isInitialized = true;
	}
	
	public override void CancelDialog() {
		this.AnimateHide();
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericCloseButton);
	}
	
	public override void ConfirmDialog() {
		GameModel.Instance.ActiveInvestigator.InventoryDiscarded(this.selectedItem);
		GameModel.Instance.InventoryItemUse(this.pendingItemToUse);
		
		AnimateHide();
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericConfirmButton);
	}
	
	// Selected from the list.
	protected void InventoryListItemSelected(InventoryItem selected) {
		// Incase this gets called when no items are present.
		if (selected == null) {
			this.buttonConfirm.gameObject.SetActiveRecursively(false);
			this.imageSelectedIcon.Hide(true);
			this.imageSelectedEffect.Hide(true);
			
			this.textSelectedTitle.Text = string.Empty;
			this.textSelectedDescription.Text = string.Empty;
			
			this.selectedItem = selected;
			return;
		}
		
		
		this.buttonConfirm.gameObject.SetActiveRecursively(true);
		
		// Let the inventory list paint the outlines.
		this.inventoryList.ShowInventoryItemSelected(selected);
		
		selectedItem = selected;
		
		if (isInitialized)
			AudioManager.Instance.PlaySFx(AudioManager.Instance.headerInventoryItemSelected);
	}
	
	// Animates the dialog off screen.
	protected override void AnimateHide() {
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericHide);
		
		AnimatePosition.Do(this.dialogParent, EZAnimation.ANIM_MODE.FromTo, this.dialogShowPos, this.dialogHidePos, EZAnimation.linear, kDefaultShowDuration, 0.0f, null, null);
		AnimatePosition.Do(this.inventoryParent, EZAnimation.ANIM_MODE.FromTo, this.inventoryShowPos, this.inventoryHidePos, EZAnimation.linear, kDefaultShowDuration, 0.0f, null, AnimationDelegateHideAnimationDone);
	}
	
	// Resets the dialog and lets the controller know once the hide animation is done.
	protected override void AnimationDelegateHideAnimationDone(EZAnimation anim) {
		// SnapToOrigin doesn't work correctly when the scene hits a blinds animation.
		this.gameObject.transform.localPosition = vDefaultPos;
		base.gameObject.SetActiveRecursively(false);
		DialogViewController.Instance.DialogEnded(this);
	}
}
