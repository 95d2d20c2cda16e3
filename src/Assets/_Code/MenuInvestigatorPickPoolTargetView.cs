/*
 * Listens for drag-and-drop events on the investigator pool area. When a drag ends with
 * CancelDone, the assigned delegate decides whether the drop counts as handled. With no delegate
 * assigned, DropHandled is left as it was.
 */
using UnityEngine;

public class MenuInvestigatorPickPoolTargetView : MonoBehaviour
{
	#region Working Variables
	public PoolDropDelegate					dropDelegate							= null;
	#endregion
	
	#region MonoBehaviour Methods
	void OnEZDragDrop(EZDragDropParams dropParams) 
	{
		if (dropParams.evt == EZDragDropEvent.CancelDone)
		{
			// Call our handler and let it set the drop handled value
			if (dropDelegate != null)
			{
				dropParams.dragObj.DropHandled = dropDelegate(dropParams.dragObj.gameObject);
			}
		}
	}
	#endregion

	#region Event Info
	public delegate bool PoolDropDelegate(GameObject dragObj);
	#endregion
}
