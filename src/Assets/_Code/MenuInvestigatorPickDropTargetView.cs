using UnityEngine;

/// <summary>
/// Slot that accepts a dragged investigator, and whose own button can be dragged out again.
/// </summary>
public class MenuInvestigatorPickDropTargetView : MonoBehaviour
{
	#region Constant Declarations
	/// <summary>
	/// Resting z of the button relative to the parent. ResetView applies it, e.g. a parent at z=0
	/// puts the button at z=-0.1.
	/// </summary>
	private const float						zParentOffset							= -0.1f;
	#endregion

	#region Class Declarations
	public Material							spriteMaterial							= null;
	public UIRadioBtn						buttonSelected							= null;
	#endregion
	
	#region Working Variables
	private Investigator.InvestigatorID		modelID;
	/// <summary>
	/// Empty delegates let these events be raised without a null check.
	/// </summary>
	public event DragTargetEvent			DragStarted								= delegate(){};
	public event DragTargetEvent			DragStopped								= delegate(){};
	public ItemDroppedOnTargetView			dropDelegate							= null;
	#endregion
	
	#region Meta Data Properties
	public bool Selected
	{
		get { return buttonSelected.Value; }
		set { buttonSelected.Value = value; }
	}
	
	public Investigator.InvestigatorID ModelID
	{
		get { return modelID; }
	}
	#endregion
	
	#region MonoBehaviour Methods
	void Start ()
	{
		// Set the initial anim
		string animName = QuickIconView.ConvertInvestigatorToResourceName (Investigator.InvestigatorID.INVALID, false);
		ResourceWrapper.Instance.SetMaterialTexture (animName, spriteMaterial);

		// Set the drag state on the button so we receive all the events we want.
		buttonSelected.IsDraggable = false;
		buttonSelected.controlIsEnabled = true;
		
		// Set Invalid as the model id
		modelID = Investigator.InvestigatorID.INVALID;
	}

	void OnEZDragDrop( EZDragDropParams dropParams ) 
	{
		// Determine if this is the selector button.. if so we want to bubble the drag up, it needs to be handled at a higher level
		if (dropParams.dragObj == buttonSelected)
		{
			if (dropParams.evt == EZDragDropEvent.Begin)
			{
				DragStarted();
			}
			else if ((dropParams.evt == EZDragDropEvent.Dropped) || (dropParams.evt == EZDragDropEvent.CancelDone))
			{
				DragStopped ();
			}
		}
		else
		{
			// Handle drop targeting by picking up the button on the Target button
			if (dropParams.evt == EZDragDropEvent.DragEnter)
			{
				buttonSelected.Value = true;
			}

			if ((dropParams.evt == EZDragDropEvent.DragExit) || (dropParams.evt == EZDragDropEvent.Dropped))
			{
				buttonSelected.Value = false;
			}
			
			// Handle the actual drop
			if (dropParams.evt == EZDragDropEvent.CancelDone)
			{
				// Call our handler and let it set the drop handled value
				if (dropDelegate != null)
				{
					dropParams.dragObj.DropHandled = dropDelegate(dropParams.dragObj.gameObject, this);
				}
			}
		}
	}

	#endregion

	#region Public Methods
	public Vector3 DropWorldPosition()
	{
		// The parent piece is what we need to reference. If its a swap, we move our parent to that neighbor's space
		return transform.parent.position;
	}

	public void LoadInvestigator (Investigator.InvestigatorID toLoad)
	{
		// Load the texture
		modelID = toLoad;
		string animName = QuickIconView.ConvertInvestigatorToResourceName (toLoad, false);
		ResourceWrapper.Instance.SetMaterialTexture (animName, spriteMaterial);
		
		// Set the drag state on the button so we receive all the events we want.
		if (toLoad != Investigator.InvestigatorID.INVALID)
		{
			buttonSelected.Value = false;
        	buttonSelected.IsDraggable = true;
		}
		else
		{
			// Default state
			buttonSelected.Value = false;
        	buttonSelected.IsDraggable = false;
		}
	}
	
	public void ResetView()
	{
		string animName = QuickIconView.ConvertInvestigatorToResourceName(Investigator.InvestigatorID.INVALID, false);
		
		// Set the position back
		Vector3 newPos = this.transform.parent.position;
		// Without this offset the button would rest at the parent's z rather than its locked-in
		// level.
		newPos.z += zParentOffset; // Back it off by the allowed z offset so we can bring it back to the level were its locked in
		
		modelID = Investigator.InvestigatorID.INVALID;
		
		// NOTE: setting the position here can conflict with the EZ Drag system, so just immediately snap the position to the new spot.
		buttonSelected.transform.position = newPos;
		
		// Set the texture
		ResourceWrapper.Instance.SetMaterialTexture (animName, spriteMaterial);
		// Reset leaves the slot empty, so dragging is disabled again, matching Start.
		buttonSelected.IsDraggable = false;
		buttonSelected.controlIsEnabled = true;
	}
	#endregion

	#region Event Info
	public delegate void DragTargetEvent();
	public delegate bool ItemDroppedOnTargetView(GameObject droppedObject, MenuInvestigatorPickDropTargetView targetView);
	#endregion
}
