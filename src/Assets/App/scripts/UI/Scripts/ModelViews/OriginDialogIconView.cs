/*
 * Fills a dialog icon from an inventory item. The main picture is loaded through QuickIconView.
 * The border and type-badge animations are chosen by item type: common, unique, spell and clue
 * items get the typed border and their own badge, and any other type gets the generic border with
 * the badge hidden.
 */
using UnityEngine;

public class OriginDialogIconView : MonoBehaviour
{
	private const string kGenericBorder = "NoType";
	private const string kTypedBorder = "Type";
	private const string kCommonIcon = "Common";
	private const string kSpellIcon = "Spell";
	private const string kUniqueIcon = "Unique";
	private const string kClueIcon = "Clue";
	
	public PackedSprite imageMainIcon;
	public PackedSprite imageBorder;
	public PackedSprite imageType;
	
	public void LoadInventoryItem(InventoryItem toLoad)
	{
		QuickIconView.LoadIcon(toLoad, imageMainIcon);
		
		// The badge is unhidden first because a previous load of a generic item may have hidden it
		// on this reused view.
		imageType.Hide(false);
		switch(toLoad.Type) 
		{
		case InventoryItem.InventoryType.CommonItem:
			imageBorder.PlayAnim(kTypedBorder);
			imageType.PlayAnim(kCommonIcon);
			break;
		case InventoryItem.InventoryType.UniqueItem:
			imageBorder.PlayAnim(kTypedBorder);
			imageType.PlayAnim(kUniqueIcon);
			break;
		case InventoryItem.InventoryType.Spell:
			imageBorder.PlayAnim(kTypedBorder);
			imageType.PlayAnim(kSpellIcon);
			break;
		case InventoryItem.InventoryType.Clue:
			imageBorder.PlayAnim(kTypedBorder);
			imageType.PlayAnim(kClueIcon);
			break;
		default:	// Generic
			imageBorder.PlayAnim(kGenericBorder);
			imageType.Hide(true);
			break;
		}
	}
}
