/*
 * Shows one InventoryItem as an icon, an effect icon, an outline coloured by item type, and a
 * quantity label. LoadModel fills all of these and stores the model, which Clicked later passes to
 * Selected subscribers. An enabled flag decides whether clicks reach Selected and whether the
 * icons are drawn dimmed. The outline's visibility is stored so that OnEnable can apply it again
 * whenever the view is re-enabled.
 */
using System;
using UnityEngine;

public class InventoryItemView : MonoBehaviour
{
	public PackedSprite imageInventoryIcon;
	public PackedSprite imageInventoryEffectIcon;
	public PackedSprite imageInventoryOutline;
	public SpriteText textQty;
	
	/// <summary>
	/// Kept so that OnEnable can reapply the outline's active state each time the view is enabled.
	/// </summary>
	private bool isOutlineEnabled = true;
	protected InventoryItem modelObject;
	/// <summary>
	/// Number of uses taken at the last LoadModel call.
	/// </summary>
	protected int tempNumUses;
	
	private Color colorWhite = new Color(1,1,1);
	/// <summary>
	/// Outline colours, picked per item type in LoadModel.
	/// </summary>
	private Color colorCommon = new Color(1,0.77f,0);
	private Color colorUnique = new Color(1,0,0);
	private Color colorSpell = new Color(0.553f,0,0.811f);
	
	private bool isEnabled = true;
	private Color colorEnabled = new Color(1,1,1);
	private Color colorDisabled = new Color(0.5f,0.5f,0.5f);
	
	/// <summary>
	/// Starts as an empty delegate, so Clicked can invoke Selected with no null check when nothing
	/// has subscribed.
	/// </summary>
	public event InventoryItemSelectedDelegate Selected = delegate{};
	
	public InventoryItem Model
	{
		get
		{
			return modelObject;
		}
	}
	
	void OnEnable()
	{
		imageInventoryOutline.gameObject.SetActiveRecursively(isOutlineEnabled);
	}
	
	public void LoadModel(InventoryItem toLoad)
	{
		modelObject = toLoad;
		imageInventoryIcon.Hide(false);
		QuickIconView.LoadIcon(toLoad,imageInventoryIcon);
		QuickIconView.LoadEffectIconForInventory(toLoad,imageInventoryEffectIcon);
		// For example, a Spell gets the purple outline, and any type not listed here gets white.
		switch(toLoad.Type)
		{
		case InventoryItem.InventoryType.CommonItem:
			imageInventoryOutline.SetColor(colorCommon);
			break;
		case InventoryItem.InventoryType.UniqueItem:
			imageInventoryOutline.SetColor(colorUnique);
			break;
		case InventoryItem.InventoryType.Spell:
			imageInventoryOutline.SetColor(colorSpell);
			break;
		default:
			imageInventoryOutline.SetColor(colorWhite);
			break;
		}
		
		// A count is shown only above one: NumberUses 3 shows "3", while 1 or 0 shows an empty
		// label.
		if(toLoad.NumberUses > 1)
		{
			textQty.Text = toLoad.NumberUses.ToString();
		}
		else
		{
			textQty.Text = string.Empty;
		}
		tempNumUses = toLoad.NumberUses;
	}
	
	public void Clicked()
	{
		// Clicks on a disabled item are dropped; if LoadModel has never run, Selected receives
		// null.
		if(isEnabled)
		{
			Selected(modelObject);
		}
	}
	
	public void SetClippingRect(Rect3D clipRect)
	{
		// All four parts take the same rect, so they clip together.
		imageInventoryIcon.Clipped = true;
		imageInventoryEffectIcon.Clipped = true;
		imageInventoryOutline.Clipped = true;
		textQty.Clipped = true;
		
		imageInventoryIcon.ClippingRect = clipRect;
		imageInventoryEffectIcon.ClippingRect = clipRect;
		imageInventoryOutline.ClippingRect = clipRect;
		textQty.ClippingRect = clipRect;
	}
	
	/// <summary>
	/// sets the control to not have any clip rect
	/// </summary>
	public void SetNoClipRect()
	{
		// Only the Clipped flags are turned off; the previously set ClippingRect values stay on
		// the controls.
		imageInventoryIcon.Clipped = false;
		imageInventoryEffectIcon.Clipped = false;
		imageInventoryOutline.Clipped = false;
		textQty.Clipped = false;		
	}
	
	/// <summary>
	/// set if the outline is visible 
	/// </summary>
	/// <param name="isVisible">
	/// A <see cref="System.Boolean"/>
	/// </param>
	public void SetOutlineVisible(bool isVisible)
	{
		isOutlineEnabled = isVisible;
		imageInventoryOutline.gameObject.SetActiveRecursively(isOutlineEnabled);
	}
	
	public void SetItemEnabled(bool isEnabledNew)
	{
		// Only the icon and the effect icon are dimmed to half grey; the outline and the quantity
		// text keep their colours.
		isEnabled = isEnabledNew;
		if(isEnabled)
		{
			imageInventoryIcon.SetColor(colorEnabled);
			imageInventoryEffectIcon.SetColor(colorEnabled);
		}
		else
		{
			imageInventoryIcon.SetColor(colorDisabled);
			imageInventoryEffectIcon.SetColor(colorDisabled);
		}
	}
	
	public delegate void InventoryItemSelectedDelegate(InventoryItem selected);
}
