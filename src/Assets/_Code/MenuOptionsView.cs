/*
 * Drives the options panel: Show activates it, fills its localized labels and sets each audio
 * toggle from AudioManager, and the handlers write the player's choices back to AudioManager,
 * GameOptions and the resource settings.
 */
using UnityEngine;

public class MenuOptionsView : MonoBehaviour {
	
	public SpriteText textTitle;
	public UIStateToggleBtn toggleMusic;
	public UIStateToggleBtn toggleSFx;
	public UIButton buttonResetTutorials;
	public UIButton buttonRedownloadCache;
	
	public void Show ()
	{
		gameObject.SetActiveRecursively(true);
		// always assume that the settings are not the same
		textTitle.Text = Localization.GetString(Localization.StringKey.UI_MenuOptionsPanelView_Title);
		toggleMusic.Text = Localization.GetString(Localization.StringKey.UI_MenuOptionsPanelView_Music);
		// State 0 shows the sound as on and state 1 as off; ToggleMusic and ToggleSFx read
		// StateNum with the same mapping.
		if (AudioManager.Instance.MusicEnabled) {
			toggleMusic.SetState(0);
		} else {
			toggleMusic.SetState(1);
		}
		
		toggleSFx.Text = Localization.GetString(Localization.StringKey.UI_MenuOptionsPanelView_Effects);
		if (AudioManager.Instance.SFxEnabled) {
			toggleSFx.SetState(0);
		} else {
			toggleSFx.SetState(1);
		}
		
		buttonResetTutorials.Text = Localization.GetString(Localization.StringKey.UI_MenuOptionsPanelView_InGameHelp);
		buttonRedownloadCache.Text = Localization.GetString(Localization.StringKey.UI_MenuOptionsPanelView_DownloadCache);
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void ToggleMusic()
	{
		// Reads the toggle's state after the press: state 0 turns music on, and any other state
		// turns it off.
		if (toggleMusic.StateNum == 0) {
			AudioManager.Instance.MusicEnabled = true;
		} else {
			AudioManager.Instance.MusicEnabled = false;
		}
	}
	
	public void ToggleSFx()
	{
		if (toggleSFx.StateNum == 0)	{
			AudioManager.Instance.SFxEnabled = true;
		} else {
			AudioManager.Instance.SFxEnabled = false;
		}
	}
	
	public void ResetTutorials()
	{
		// Plays a chime as feedback, then clears every help-video watched flag.
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogMidnightChime);
		GameOptions.Instance.ResetAllHelpVideosWatched();
	}
	
	public void RedownloadCache()
	{
		// The button is deactivated before the scene loads.
		buttonRedownloadCache.gameObject.SetActiveRecursively(false);
		// This static flag is set before loading the Verify scene, so it is already in place when
		// that scene starts.
		ResourceVerificationController.ClearCacheBeforeDownloading = true;
		
		// this may trigger the scene change to reinstall properly
		ResourceWrapper.SetResourceQualitySetting(ResourceWrapper.ResourceQualitySetting.RESET);
		Application.LoadLevel("Verify");
	}
}
