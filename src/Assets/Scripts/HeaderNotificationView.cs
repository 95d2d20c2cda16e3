using UnityEngine;

public class HeaderNotificationView : MonoBehaviour 
{
	public PackedSprite imageIcon;
	public SpriteText textQty;
	
	protected GameNotification model;
	
	// Accessor for our model object
	public GameNotification ModelObject
	{
		get { return this.model; }
	}
	
	public void LoadNotification (GameNotification toLoad)
	{
		this.model = toLoad;
		if (toLoad.ID == GameNotification.GameNotificationType.InventoryRewardCurrent)
		{
			// This is an inventory item, so computing the texture name is different so just pass it in directly
			QuickIconView.LoadIcon(model.Source as InventoryItem, this.imageIcon);
		}
		else
		{
			// We must be loading some generic icon from the sprite
			QuickIconView.LoadIcon(this.model.ID, this.imageIcon);
		}
	
		// If we have a qty greater than one, show a number
		if (toLoad.Data > 1 || toLoad.Data < 0)
		{
			this.textQty.Text = this.model.Data.ToString();
		}
		else
		{
			this.textQty.Text = string.Empty;
		}
	}
}
