using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists one row per score from ScoreKeeper, then a single total row.
/// </summary>
public class ResultsBreakdownView : MonoBehaviour {
	
	public UIScrollList list;
	public GameObject listItemPrefab;
	public UIButton buttonBack;
	
	// Use this for initialization
	void Awake () {
	
	}
	
	public void LoadModel()
	{
		// Handle the buttons in the View
		buttonBack.Text = Localization.GetString(Localization.StringKey.UI_ResultsBreakdown_BackButton);
		buttonBack.SetInputDelegate(this.MyInputDelegate);
		// Get all the scores and put those on the list
		// Only shows the end game ones
		List<ScoreKeeper.ScoreKeeperPair> breakdown = ScoreKeeper.Instance.GetAllScores();
		// Cleared first so that calling LoadModel again rebuilds the list instead of appending a
		// second copy.
		list.ClearList(true);
		foreach(ScoreKeeper.ScoreKeeperPair curScore in breakdown){
			IUIListObject cloned = list.CreateItem(listItemPrefab);
			ScoreListItemView viewItem = cloned.gameObject.GetComponent<ScoreListItemView>();
			viewItem.LoadScoreItem(curScore);
		}
		// Now add the tally item at the bottom
		IUIListObject totalsObject = list.CreateItem(listItemPrefab);
		// The total row uses the same prefab and is created after the loop, so it always sits
		// last.
		ScoreListItemView totalsView = totalsObject.gameObject.GetComponent<ScoreListItemView>();
		totalsView.LoadTotalScoreItem(Localization.GetString(Localization.StringKey.UI_ResultsBreakdown_TotalLabel), ScoreKeeper.Instance.CalculateEndGameScore());
			
	}

	public void MyInputDelegate(ref POINTER_INFO ptr)
	{
		// Deal with clicking on the going back button
		// On tap, we will tell the parent controller to go back to the score panel
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP){
			// Only TAP events get here. This needs an object tagged ResultsViewController.kTag
			// that carries that component, or this line throws.
			ResultsViewController viewController = GameObject.FindGameObjectWithTag(ResultsViewController.kTag).GetComponent<ResultsViewController>();
			// Get tha parent and update it.
			viewController.ShowScoresPanel();
		}
	}
	
}
