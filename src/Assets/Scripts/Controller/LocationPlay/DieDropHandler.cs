/*
 * Forwards drag-drop events to the assigned delegate, only when this object is the drop target.
 */
using UnityEngine;

public class DieDropHandler : MonoBehaviour
{
    public EZDragDropDelegate dropDelegate;

    public void OnEZDragDrop(EZDragDropParams dropParams)
    {
        if (dropParams.evt == EZDragDropEvent.Dropped)
            if (dropDelegate != null && dropParams.dragObj.DropTarget == gameObject)
                dropDelegate(dropParams);
    }
}
