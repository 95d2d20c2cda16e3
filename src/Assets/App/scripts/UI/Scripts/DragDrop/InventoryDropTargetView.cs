/*
 * A drop zone for dragged inventory items. It passes each accepted drop to the handler set by
 * SetupDropTarget and reports the result as DropHandled. Unlike the dice target, changing
 * DropsAllowed does not touch the visuals; ShowDropAllowed must be called separately for that.
 */
using UnityEngine;

public class InventoryDropTargetView : MonoBehaviour
{
	public PackedSprite imageIcon;
	public PackedSprite imageDropIcon;
	
	public delegate bool HandleInventoryDropDelegate(InventoryItemView droppedItem, InventoryDropTargetView dropTarget);

	protected HandleInventoryDropDelegate ourDelegateMethod;
	protected bool dropsAllowed = true;
	
	public bool DropsAllowed {
		get { return dropsAllowed; }
		// Only gates OnEZDragDrop and leaves the icons unchanged.
		set { dropsAllowed = value; }
	}
	
	public void SetupDropTarget(HandleInventoryDropDelegate delegateMethod)
	{
		ShowDropAllowed(true);
		
		ourDelegateMethod = delegateMethod;
	}
	
	
	public void OnEZDragDrop(EZDragDropParams dropParams)
	{
		// Acts only on completed drops while a handler is set and drops are allowed.
		if (dropParams.evt == EZDragDropEvent.Dropped && ourDelegateMethod != null && dropsAllowed) {
			// Notify the delegate
			InventoryItemView itemView = dropParams.dragObj.transform.parent.gameObject.GetComponent<InventoryItemView>();
			Debug.Log("DragAndDrop View: "+itemView);
			
			// Cache: Tell the drop handler method to make the object as handled
			bool result = ourDelegateMethod(itemView, this);
			// A false result leaves the drop marked as unhandled.
			dropParams.dragObj.DropHandled = result;
		}
	}
	
	public void ShowDropAllowed(bool allowed)
	{
		if(allowed)
		{
			imageIcon.SetColor(GameController.kEnabledColor);
			// Both branches activate or deactivate the whole drop-icon object tree to match the
			// flag.
			imageDropIcon.gameObject.SetActiveRecursively(allowed);
		}
		else
		{
			imageIcon.SetColor(GameController.kDisableColor);

			imageDropIcon.gameObject.SetActiveRecursively(allowed);
		}
	}
}
