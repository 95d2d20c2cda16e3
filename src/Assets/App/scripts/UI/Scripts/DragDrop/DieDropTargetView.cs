/*
 * A drop zone for dragged dice that forwards each accepted drop to a handler supplied through
 * SetupDropTarget. The handler's return value tells the drag system whether the drop was handled.
 * On success, the die is tied back to this target. The DropsAllowed flag both gates drops and
 * updates the icon tint.
 */
using UnityEngine;

public class DieDropTargetView : MonoBehaviour
{
	public PackedSprite imageIcon;
	public PackedSprite imageDropIcon;
	
	public delegate bool HandleDropDelegate(DieView droppedDie, DieDropTargetView source);
	
	protected HandleDropDelegate ourDelegateMethod;
	protected bool dropsAllowed = true;
	
	public bool DropsAllowed {
		get { return dropsAllowed; }
		set {
			dropsAllowed = value;
			// Setting the flag also refreshes the icons, so the visuals and the gate stay in step.
			ShowDropAllowed(dropsAllowed);
		}
	}
	
	public void SetupDropTarget(HandleDropDelegate delegateMethod)
	{
		// This shows the enabled look but leaves dropsAllowed unchanged.
		ShowDropAllowed(true);
		
		ourDelegateMethod = delegateMethod;
	}
	
	
	public void OnEZDragDrop(EZDragDropParams dropParams)
	{
		// Ignores all events other than a drop, and also ignores drops when no handler is set or
		// drops are turned off.
		if (dropParams.evt == EZDragDropEvent.Dropped && ourDelegateMethod != null && dropsAllowed) {
			// Notify the delegate
			DieView dieView = dropParams.dragObj.transform.parent.gameObject.GetComponent<DieView>();
			
			// Cache: Tell the drop handler method to make the object as handled
			bool result = ourDelegateMethod(dieView, this);
			dropParams.dragObj.DropHandled = result;
			if(result)
			{
				// Die view needs to fade back to the source drop zone now
				dieView.DropDelegateView = OnEZDragDrop;
				dieView.SetImageStraight();
			}
		}
	}
	
	public void ShowDropAllowed(bool allowed)
	{
		if(allowed)
		{
			imageIcon.SetColor(GameController.kEnabledColor);
			// The drop icon is optional on this target, so a null one is skipped.
			if(imageDropIcon != null)
				imageDropIcon.Hide(false);
		}
		else
		{
			imageIcon.SetColor(GameController.kDisableColor);
			if(imageDropIcon != null)
				imageDropIcon.Hide(true);
		}
	}
}
