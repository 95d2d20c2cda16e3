using UnityEngine;

public class MenuCreditsView : MonoBehaviour
{
	#region Class Declaration
	public SpriteText				textCopyright									= null;
	public PackedSprite				imageFENVIBEXLogo									= null;
	#endregion

	#region MonoBehaviour Methods
	private void Start() 
	{
		// Built once in Start from Localization.kVersionNumber and never refreshed afterwards.
		textCopyright.Text = "Elder Sign: Omens " + Localization.kVersionNumber + "\n© 2011 Example Publishing, Inc.\nAll Rights Reserved\nwww.publisher.example";
	}
	#endregion

	#region Public Methods
	public void Show()
	{
		// Show and Hide mirror each other: the logo is hidden while this view is active and shown
		// again when it closes.
		this.gameObject.SetActiveRecursively(true);

		// Turn them off, we're creating sorting issues by using them in this view.
		imageFENVIBEXLogo.Hide(true);
	}

	public void Hide()
	{
		this.gameObject.SetActiveRecursively(false);

		// Turn them back on, we're done with this screen
		imageFENVIBEXLogo.Hide(false);
	}
	#endregion
}
