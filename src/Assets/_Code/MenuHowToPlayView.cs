/*
 * Shows a panel with four radio buttons, one per how-to-play video. Picking a button plays a
 * sound, moves the Play button level with it, shows that video's localized description and stores
 * which video Play will start. Show activates the panel, fills in the localized labels and selects
 * the first button, so a description and a queued video are in place before the user picks one.
 * PlaySelectedVideo records the queued video as watched in the game options, then hands it to the
 * shared video canvas.
 */
using UnityEngine;

public class MenuHowToPlayView : MonoBehaviour
{
	#region Class Declarations
	public GameObject canvas									= null;
	public SpriteText textTitle									= null;
	public UIRadioBtn buttonVid1								= null;
	public UIRadioBtn buttonVid2								= null;
	public UIRadioBtn buttonVid3								= null;
	public UIRadioBtn buttonVid4								= null;
	public SpriteText textSelectedDescription					= null;
	public UIButton buttonPlay									= null;
	#endregion
	
	#region Working Variables
	// The video that plays when the Play button is pressed.
	private VideoCanvasView.VideoType vidQueued;
	#endregion
	
	#region Public Methods
	public void Show()
	{
		gameObject.SetActiveRecursively(true);

		Localize();

		// We're going to just default selection one.
		buttonVid1.Value = true;
		// Called directly as well as setting Value, so the description, the Play button position
		// and the queued video all match the preselected button.
		Button1Selected();
	}

	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	#endregion

	#region Button Assignments
	public void Button1Selected()
	{
		AudioManager.Instance.PlaySFx (AudioManager.Instance.optionsMenuOptionViewSelected);

		// Only the y value is taken, so the Play button stays in its own column and moves onto the
		// row of the chosen video.
		SetPlayButtonPosition(buttonVid1.transform.position.y);

		textSelectedDescription.Text = Localization.GetString (Localization.StringKey.UI_MenuHowToPlayPanelView_Video1_Description);

		vidQueued = VideoCanvasView.VideoType.HowToPlay1;
	}

	public void Button2Selected()
	{
		AudioManager.Instance.PlaySFx (AudioManager.Instance.optionsMenuOptionViewSelected);

		SetPlayButtonPosition(buttonVid2.transform.position.y);
		
		textSelectedDescription.Text = Localization.GetString (Localization.StringKey.UI_MenuHowToPlayPanelView_Video2_Description);
		
		vidQueued = VideoCanvasView.VideoType.HowToPlay2;
	}

	public void Button3Selected()
	{
		AudioManager.Instance.PlaySFx (AudioManager.Instance.optionsMenuOptionViewSelected);

		SetPlayButtonPosition(buttonVid3.transform.position.y);
		
		textSelectedDescription.Text = Localization.GetString (Localization.StringKey.UI_MenuHowToPlayPanelView_Video3_Description);
		
		vidQueued = VideoCanvasView.VideoType.HowToPlay3;
	}

	public void Button4Selected()
	{
		AudioManager.Instance.PlaySFx (AudioManager.Instance.optionsMenuOptionViewSelected);

		SetPlayButtonPosition(buttonVid4.transform.position.y);
		
		textSelectedDescription.Text = Localization.GetString (Localization.StringKey.UI_MenuHowToPlayPanelView_Video4_Description);
		
		vidQueued = VideoCanvasView.VideoType.HowToPlay4;
	}

	public void PlaySelectedVideo()
	{
		// A value other than the four how-to videos sets no watched flag but is still passed to
		// PlayVideo.
		switch (vidQueued) {
		case VideoCanvasView.VideoType.HowToPlay1:
			GameOptions.Instance.HelpVideo1Watched = true;
			break;
		case VideoCanvasView.VideoType.HowToPlay2:
			GameOptions.Instance.HelpVideo2Watched = true;
			break;
		case VideoCanvasView.VideoType.HowToPlay3:
			GameOptions.Instance.HelpVideo3Watched = true;
			break;
		case VideoCanvasView.VideoType.HowToPlay4:
			GameOptions.Instance.HelpVideo4Watched = true;
			break;
		}
		VideoCanvasView.Instance.PlayVideo (vidQueued);
	}
	#endregion

	#region Protected Methods
	protected void Localize()
	{
		textTitle.Text = Localization.GetString (Localization.StringKey.UI_MenuHowToPlayPanelView_Title);
		buttonPlay.Text = Localization.GetString (Localization.StringKey.UI_MenuHowToPlayPanelView_Play);
		buttonVid1.Text = Localization.GetString (Localization.StringKey.UI_MenuHowToPlayPanelView_Video1_Title);
		buttonVid2.Text = Localization.GetString (Localization.StringKey.UI_MenuHowToPlayPanelView_Video2_Title);
		buttonVid3.Text = Localization.GetString (Localization.StringKey.UI_MenuHowToPlayPanelView_Video3_Title);
		buttonVid4.Text = Localization.GetString (Localization.StringKey.UI_MenuHowToPlayPanelView_Video4_Title);
	}

	protected void SetPlayButtonPosition(float yPos)
	{
		// Transform.position returns a copy of the Vector3 struct, so the copy is changed and
		// assigned back; setting transform.position.y directly would not compile.
		Vector3 thisPos = buttonPlay.transform.position;
		thisPos.y = yPos;
		buttonPlay.transform.position = thisPos;
	}
	#endregion
}
