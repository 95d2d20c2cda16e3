/*
 * Fills one leaderboard row with the rank plus a closing parenthesis (for example, 3 shows as
 * "3)"), the entry's name and its score.
 */
using UnityEngine;

public class MenuScoreItemView : MonoBehaviour
{
	public SpriteText textRank;
	public SpriteText textName;
	public SpriteText textPts;
	
	public void LoadEntry(int rank, Leaderboard.LeaderboardEntry toLoad)
	{
		textRank.Text = rank.ToString() + ")";
		textName.Text = toLoad.name;
		textPts.Text = toLoad.score.ToString();
	}
}
