/*
 * Lays out a row of reward icons, one per requested inventory type, centred on this object's x
 * position. LoadModel first hides every icon. It then shows and places only as many icons as both
 * the list and the array allow, taking each animation name from GetSpriteAnimationForItem. Types
 * beyond the array length are logged and not drawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class StartingItemsView : MonoBehaviour {
	
	// Inspector
	public PackedSprite[] imageRewards;
	
	protected float kXSpacing = 1.9f;
	
	#region Public Interface
	public void LoadModel(List<InventoryItem.InventoryType> icons)
	{
		// Send in types to place.
		if(icons.Count > imageRewards.Length){
			Debug.Log ("StartingItemsView - Number of Icons: "+icons.Count+" greater than number of images: "+imageRewards.Length);
		}
		DisableAllItemIcons();
		// This is the x of the first icon, which sits rightmost; later icons step left by
		// kXSpacing. With 3 icons: xOffset = 0.95*2 + x = x+1.9, so the icons land at x+1.9, x and
		// x-1.9.
		float xOffset = (kXSpacing*0.5f)*(icons.Count - 1) + gameObject.transform.position.x;
		for(int i = 0; i < icons.Count && i < imageRewards.Length; i++)
		{
			string spriteAnimation = GetSpriteAnimationForItem(icons[i]);
			imageRewards[i].Hide(false);
			imageRewards[i].PlayAnim(spriteAnimation);
			imageRewards[i].transform.position = new Vector3(xOffset - (i * kXSpacing), imageRewards[i].transform.position.y, imageRewards[i].transform.position.z);
		}
	}
	
	protected void DisableAllItemIcons()
	{
		foreach(PackedSprite rewardIcon in imageRewards){
			rewardIcon.Hide(true);
		}
	}
	
	#endregion
	
	protected string GetSpriteAnimationForItem(InventoryItem.InventoryType itemType)
	{
		// Cant find it
		switch(itemType)
		{
		case InventoryItem.InventoryType.Ally: 
			return "Ally" ;
		case InventoryItem.InventoryType.Clue: 
			return "Clue";
		case InventoryItem.InventoryType.CommonItem: 
			return "Common";
		case InventoryItem.InventoryType.Spell: 
			return "Spell";
		case InventoryItem.InventoryType.UniqueItem: 
			return "Unique";
		default: 
			Debug.LogWarning ("StartingItemsView: Notification: "+itemType+" unable to translate to view animation");
			break;
		}
		// An unmapped type yields an empty animation name after the warning.
		return  string.Empty;
	}
}
