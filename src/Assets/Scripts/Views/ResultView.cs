/*
 * Shows one result slot as an icon, an optional quantity label and an optional effect overlay, fed
 * by either a game notification or an inventory item. Each LoadModel overload stores its own model
 * and nulls the other. SetVisible then decides from whichever model is set: the quantity shows
 * only for a notification, and the effect only for an inventory item. The IsVisible setter goes
 * through SetVisible, so visibility is always recomputed from the current model.
 */
using UnityEngine;

public class ResultView : MonoBehaviour {
	// Reference to own view
	public PackedSprite imageIcon;
	public PackedSprite imageEffect;
	public SpriteText textQty;
	protected GameNotification modelNotification;
	protected InventoryItem modelInventory;
	private bool isVisible = true;
	
	// Member Access Properties
	public GameNotification ModelNotification
	{
		get{ return modelNotification; }
	}
	
	public InventoryItem ModelInventory
	{
		get{ return modelInventory; }
	}
	
	public bool IsVisible
	{
		get{ return isVisible; }
		// Setting this re-evaluates every part against the loaded model; it is more than a flag.
		set{ SetVisible(value); }
	}
	
	#region Public Interface
	
	public void LoadModel(GameNotification toLoad)
	{
		// Update our view with the images
		// need to load the quantity
		if(toLoad.Data > 1 || toLoad.Data < 0){
			textQty.Hide(false);
			textQty.Text = toLoad.Data.ToString();
		}else{
			textQty.Hide(true);
		}
		if(imageEffect != null){
			imageEffect.Hide(true);
		}
		modelNotification = toLoad;
		// Nulling the inventory model makes SetVisible keep the effect overlay hidden for
		// notifications.
		modelInventory = null;
		QuickIconView.LoadIcon(toLoad.ID, imageIcon);
	}
	
	public void LoadModel(InventoryItem toLoad)
	{
		textQty.Hide(true);
		QuickIconView.LoadIcon(toLoad, imageIcon);
		imageEffect.Hide(false);
		QuickIconView.LoadEffectIconForInventory(toLoad, imageEffect);
		modelInventory = toLoad;
		// Nulling the notification makes SetVisible keep the quantity hidden for inventory items.
		modelNotification = null;
	}
	
	public void SetVisible(bool willBeVisible)
	{
		imageIcon.Hide(!willBeVisible);
		// The quantity stays hidden when the slot is hidden, when no notification is loaded, or
		// when Data is 0 or 1.
		textQty.Hide(!willBeVisible || modelNotification == null || (modelNotification.Data <= 1 && modelNotification.Data >= 0));
		if(imageEffect != null){
			imageEffect.Hide(!willBeVisible || modelInventory == null);
		}
		isVisible = willBeVisible;
	}
	
	#endregion
	
	protected bool WillNeedText(GameNotification.GameNotificationType type)
	{
		if(type == GameNotification.GameNotificationType.SanityAll ||
		   type == GameNotification.GameNotificationType.SanityCurrent ||
		   type == GameNotification.GameNotificationType.StaminaAll ||
		   type == GameNotification.GameNotificationType.StaminaCurrent ||
		   type == GameNotification.GameNotificationType.Monster ||
		   type == GameNotification.GameNotificationType.Doom)
		{
			return true;
		}
		return false;
	}
	
	protected bool OwnedByInvestigator(GameNotification.GameNotificationType type)
	{
		if(type == GameNotification.GameNotificationType.Monster ||
		   type == GameNotification.GameNotificationType.Doom ||
		   type == GameNotification.GameNotificationType.ElderSign)
		{
			return false;
		}
		return true;
	}
}
