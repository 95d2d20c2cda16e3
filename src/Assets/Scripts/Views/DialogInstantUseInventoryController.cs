/*
 * Shows a confirm dialog for one inventory item. LoadModel stores the item; Show fills the effect
 * icon, title, text and icon view from it; ConfirmDialog passes it to the game model for use.
 * LoadModel must come before Show.
 */
using UnityEngine;

// Sets up the dialog for any instant-use inventory item.
public class DialogInstantUseInventoryController : DialogBase {
	public SpriteText textDescription;
	
	public OriginDialogIconView	dialogIconView;
	
	public PackedSprite	imageEffect;
	
	// Keep track of the thing to use.
	private InventoryItem inventoryItemToUse;
	
	public void LoadModel(InventoryItem toLoad) {
		this.inventoryItemToUse = toLoad;
	}
	
	public override void ConfirmDialog() {
		base.ConfirmDialog();
		GameModel.Instance.InventoryItemUse(this.inventoryItemToUse);
	}
	
	public override void CancelDialog() {
		base.CancelDialog();
	}

	public override void Show() {
		base.Show();
		
		QuickIconView.LoadEffectIconForInventory(this.inventoryItemToUse, this.imageEffect);
		
		// Name and GameText are read with no null check, so a null item throws here.
		this.textTitle.Text = this.inventoryItemToUse.Name;
		this.textDescription.Text = this.inventoryItemToUse.GameText;
		
		dialogIconView.LoadInventoryItem(this.inventoryItemToUse);
	}
}
