/*
 * Copies every die in the game model into the header's indicator list, in order, and reports how
 * long the update takes. Indicators beyond the dice count are left as they were. SetState maps a
 * die state to a tint: Added, Rolling and Held are white, Locked is black, and every other state
 * is grey.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dice pool header view.
/// This is a View
/// </summary>
public class DicePoolHeaderView : MonoBehaviour
{
    /// <summary>
    /// Returned to the caller of UpdateDicePool as the time the refresh takes.
    /// </summary>
    public static float kAnimationDuration;
	
	public List<DieHeaderView> dieIndicators;
	private Color colorEnabled = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private Color colorAvailable = new Color(0.3019608f, 0.3019608f, 0.3019608f, 1.0f);
	private Color colorLocked = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	
	// Use this for initialization
	void Start () {
	
	}
	
	public float UpdateDicePool(GameNotification note)
	{
			
		List<Die> dieList = GameModel.Instance.GetAllDice();

		// With more dice than indicators nothing is updated and 0 is returned; for example, 6 dice
		// and 5 indicators log a message and return 0.
		if(dieIndicators.Count < dieList.Count)
		{
			Debug.Log("DicePoolHeaderView.UpdateDicePool() - Too many dice in model: "+dieList.Count+" compared to number of indicators: "+dieIndicators.Count);
			return 0.0f;
		}
		
		int dieIndex = 0;
		foreach(Die die in dieList)
		{
			dieIndicators[dieIndex++].LoadModel(die);
		}
		return kAnimationDuration;
	}
	
	protected void SetState(PackedSprite toUpdate, Die.DieState state)
	{
		switch (state)
		{
		case Die.DieState.Added:
		case Die.DieState.Rolling:
		case Die.DieState.Held:
			toUpdate.SetColor(colorEnabled);
			break;
			
		case Die.DieState.Locked:
			toUpdate.SetColor(colorLocked);
			break;
		default:
			toUpdate.SetColor(colorAvailable);
			break;
		}
	}
}
