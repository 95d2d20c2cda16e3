using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Results score view.
/// Updates the game over screen
/// </summary>
public class ResultsScoreView : MonoBehaviour {
	
	// Inspector variables
	public SpriteText scoreText;
	public UIButton breakdownButton;
	public List<InvestigatorStatusView> investigatorViews;
	public UITextField inputName;
	
	#region Private Members
	private Vector3 v3GridStart = new Vector3(-6f, 0f, 0f);
	private Vector3 v3GridEnd = new Vector3(6f, 0f, 0f);
	private string defaultScoreName;
	private string saveScoreName = string.Empty;
	#endregion
	
	/// <summary>
	/// Returns empty while the name still equals the default, so an untouched field saves no name.
	/// Before ResetSaveGameName runs, the stored name is empty and this also returns empty.
	/// </summary>
	public string SaveGameName
	{
		get{ 
			// If we have changed it from default return it, else empty
			if(saveScoreName != defaultScoreName){
				return saveScoreName;
			}
			return string.Empty;
		}
	}
	
	#region Unity Functions
	void Start()
	{
		// If the model is not initializeed for some reason Set the game model to being a game
		if(!GameModel.Instance.GameInitialized){
			GameModel.Instance.StartNewGame();
		}
		LoadModel();
		inputName.hideInput = true;
		inputName.SetFocusDelegate(this.TextFieldFocused);
		inputName.SetCommitDelegate(this.TextFieldCommitted);
	}
	#endregion

	#region Public Interface
	public void LoadModel()
	{
		// Handle the buttons in the View
		breakdownButton.Text = Localization.GetString(Localization.StringKey.UI_ResultsScoreView_BreakdownButton);
		breakdownButton.SetInputDelegate(this.MyInputDelegate);
		// Load the model
		SetInvestigators();
		// Get the score
		int endGameScore = ScoreKeeper.Instance.CalculateEndGameScore();
		scoreText.Text = Localization.GetString(Localization.StringKey.UI_ResultsScoreView_FinalScore)+": "+endGameScore.ToString("N0");
		// The name field is shown only for a positive rank. Zero or below hides it.
		int rank = Leaderboard.Instance.GetRankingForScore(endGameScore);
		if(rank > 0){
			inputName.Hide(false);
			// Shows the last committed name, or the default after ResetSaveGameName.
			inputName.Text = saveScoreName;
		}else{
			inputName.Hide(true);
		}
	}
	
	public void ResetSaveGameName()
	{
		defaultScoreName = Localization.GetString(Localization.StringKey.UI_ResultsScoreView_TextField_Default);
		saveScoreName = defaultScoreName;
	}
	
	public void MyInputDelegate(ref POINTER_INFO ptr)
	{
		// Deal with clicking on the breakdown button
		// On tap, we will tell the parent controller to show the breakdown view
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP){
			// Needs an object tagged ResultsViewController.kTag that carries a
			// ResultsViewController in the scene, or this line throws.
			ResultsViewController viewController = GameObject.FindGameObjectWithTag(ResultsViewController.kTag).GetComponent<ResultsViewController>();
			// Get tha parent and update it.
			viewController.ShowBreakdownPanel();
		}
	}
	
	#endregion
	
	#region Protected Members
	protected void SetInvestigators()
	{
		// This sets the player icons. We want to put those on the far left of the game board or wherever
		// Need to know the number of children the player icon container has so that we can deal with cloning additional ones
		HideAllInvestigators();
		// Populate the investigator statuses
		List<Investigator> investigators = GameModel.Instance.GetAllInvestigators();
		// Now using that number of investigators we can decide where their points are going to go
		List<Vector2> pts = LayoutHelper.GridPyramid2DLayoutObjects(investigators.Count, v3GridStart, v3GridEnd, 1, 4);
		InvestigatorStatusView invView = null;
		// Investigators beyond the number of views are never shown. Views beyond the number of
		// investigators stay hidden by HideAllInvestigators.
		for(int i = 0; i < investigatorViews.Count; i++){
			if(i < investigators.Count){
				invView = investigatorViews[i];
				invView.SetVisible(true);
				invView.transform.localPosition = new Vector3(pts[i].x, pts[i].y, v3GridEnd.z);
				invView.LoadInvestigator(investigators[i]);
			}
		}
	}
	
	protected void HideAllInvestigators()
	{
		foreach(InvestigatorStatusView curView in investigatorViews){
			curView.SetVisible(false);
		}
	}
	
	#endregion
	
	#region Event Handlers
	protected void TextFieldCommitted(IKeyFocusable field)
	{
		// Sound Effect
		AudioManager.Instance.PlaySFx(AudioManager.Instance.resultsMenuSaveSelected);
		// When we press the save button, trigger the save of the view
		// on save update savedName.
		// Save button clicked, lets get the save name and trigger change
		saveScoreName = inputName.Content;
	}
	
	protected void SaveButtonClicked()
	{
		// Update the model, run the commit on the text field
		inputName.Commit();
		
		// Sound Effect
		AudioManager.Instance.PlaySFx(AudioManager.Instance.resultsMenuSaveSelected);
	}
	
	protected void TextFieldFocused(UITextField toFocus)
	{
		// Clears only the default placeholder, so a name the player already typed survives
		// refocusing.
		if(inputName.Content == Localization.GetString(Localization.StringKey.UI_ResultsScoreView_TextField_Default)){
			inputName.Text = string.Empty;
		}
	}
	
	#endregion
}
