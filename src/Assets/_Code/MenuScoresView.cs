/*
 * Lists leaderboard scores in the scores panel and handles resetting them: Show reloads
 * Leaderboard and gives one entry to each score row, while ShowResetDialog opens the shared
 * main-menu dialog, whose confirm callback clears the leaderboard and calls Show again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuScoresView : MonoBehaviour
{
	public GameObject normalView;
	public SpriteText textScoresTitle;
	public UIButton buttonResetScores;
	public List<MenuScoreItemView> scoreViews;
	
	public void Show()
	{
		Leaderboard.Instance.Load();
		gameObject.SetActiveRecursively(true);
		textScoresTitle.Text = Localization.GetString(Localization.StringKey.UI_MenuScoresPanelView_Title);
		buttonResetScores.Text = Localization.GetString(Localization.StringKey.UI_MenuScoresPanelView_Reset_Button);
		
		List<Leaderboard.LeaderboardEntry> ldr = Leaderboard.Instance.GetEntries();
		
		// Row i shows rank i+1 with entry i, so the first row gets rank 1 and entry 0; one entry
		// is read for each row in scoreViews.
		for (int i = 0; i < scoreViews.Count; i++)
		{
			scoreViews[i].LoadEntry(i+1 , ldr[i]);
		}
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void ShowResetDialog()
	{
		// Looks up the menu controller by tag on each call, so an object tagged
		// MenuSystemViewController.kTag must exist in the scene.
		MenuSystemViewController menuVC = GameObject.FindGameObjectWithTag( MenuSystemViewController.kTag ).GetComponent<MenuSystemViewController>();
		
		// show the appropriate button
		menuVC.dialogMainMenu.Show(	Localization.GetString (Localization.StringKey.UI_MenuScoresPanelView_ResetDialog_Description), 
									Localization.GetString (Localization.StringKey.UI_MenuScoresPanelView_ResetDialog_Confirm), 
									ConfirmResetScores, 
									Localization.GetString (Localization.StringKey.UI_MenuScoresPanelView_ResetDialog_Cancel), 
									CancelResetScores);
		
		AudioManager.Instance.PlaySFx(AudioManager.Instance.optionsMenuResetScoresSelected);
	}
	
	public void ConfirmResetScores()
	{
		Leaderboard.Instance.ResetLeaderboard();
		// Calling Show again reloads the leaderboard and rebinds every row, so the cleared scores
		// appear at once.
		Show();
	}
	
	public void CancelResetScores()
	{
		
	}
}
