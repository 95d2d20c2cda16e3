using UnityEngine;

/// <summary>
/// Tile showing one investigator's icon. ModelID is what it reports back.
/// </summary>
public class MenuInvestigatorPickDragView : MonoBehaviour
{
	#region Class Declarations
	public UIRadioBtn buttonSelected							= null;
	public PackedSprite imageIcon								= null;
	public PackedSprite imageBG									= null;
	#endregion

	#region Working Variables
	private Investigator.InvestigatorID modelID;
	#endregion

	#region Meta Data Properties
	public Investigator.InvestigatorID ModelID
	{
		get { return modelID; }
	}

	public bool Selected
	{
		get { return buttonSelected.Value; }
		set { buttonSelected.Value = value; }
	}
	#endregion

	#region Public Methods
	public void LoadInvestigator (Investigator.InvestigatorID toLoad)
	{
		// Set our ID to use when reporting back
		modelID = toLoad;

		// Set the selected
		buttonSelected.Value = false;
		
		// Take the InvestigatorID and directly convert it to the relevant colored 300 anim name on the packedsprite
		string animName = QuickIconView.ConvertInvestigatorToAnimName(toLoad);
		// Both sprites play the same anim name, so each must define an animation with that name.
		imageIcon.PlayAnim (animName);
		imageBG.PlayAnim (animName);
	}

	public void ResetView()
	{
		// Snaps the button back onto this view's own position after it has been dragged away.
		buttonSelected.transform.position = this.transform.position;
	}
	#endregion
}
