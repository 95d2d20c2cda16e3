using UnityEngine;

public class ScoreListItemView : MonoBehaviour {
	
	// Inspector Variables
	public SpriteText textName;
	public SpriteText textQuantity;
	public SpriteText textMultiplierSymbol;
	public SpriteText textPoints;
	public SpriteText textPointsTotal;
	public SpriteText textEquals;
	// Private
	private Vector3 totalScorePos = new Vector3(8f, 0f, 0f);
	
	#region Public Members
	public void LoadScoreItem(string name, int qty, int points)
	{
		textName.Text = name;
		// A negative qty marks a flat row: only the total is shown, with no multiplier or equals
		// sign.
		if(qty < 0)
		{
			textQuantity.Text = string.Empty;
			textPoints.Text = string.Empty;
			textPointsTotal.Text = points.ToString("N0");
			// hide multiplier symbol
			textMultiplierSymbol.Hide(true);
			// hide equals symbol
			textEquals.Hide(true);
		}else{
			textQuantity.Text = qty.ToString("N0");
			textMultiplierSymbol.Text = "X";
			textPoints.Text = points.ToString("N0");
			// For example, qty 3 and points 250 show "750". N0 adds group separators, as in
			// "1,200".
			textPointsTotal.Text = (qty*points).ToString("N0");
			// show multiplier symbol
			textMultiplierSymbol.Hide(false);
			// show equals symbol
			textEquals.Hide(false);
		}
	}
	
	/// <summary>
	/// The anchor, position and hidden fields set here are not restored by LoadScoreItem, so an
	/// item used as the total should stay a total row.
	/// </summary>
	public void LoadTotalScoreItem(string name, int points)
	{
		// Set the text anchor to right
		textName.anchor = SpriteText.Anchor_Pos.Middle_Right;
		// Move the position
		textName.gameObject.transform.localPosition = totalScorePos;
		// Setting the string
		textName.Text = name;
		// Hide all the other fields
		textQuantity.Hide(true);
		textQuantity.Text = string.Empty;
		textMultiplierSymbol.Hide(true);
		textMultiplierSymbol.Text = string.Empty;
		textPoints.Hide(true);
		textPoints.Text = string.Empty;
		textEquals.Hide(true);
		textEquals.Text = string.Empty;
		textPointsTotal.Text = points.ToString("N0");
	}

	public void LoadScoreItem(ScoreKeeper.ScoreKeeperPair toLoad)
	{
		// Calls the main method
		LoadScoreItem(toLoad.Name, toLoad.Qty, toLoad.Multiplier);
	}
	#endregion
}
