/*
 * Describes how many matching die results a task step needs and checks dice against it. Symbol
 * faces count as 1 when the roll type accepts them, and Investigation faces count by their face
 * value. CanCompleteWithDice gathers eligible dice greedily until the required total is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class RollRequirement {

	public enum RollType{
		Peril,
		Terror,
		Lore,
		Investigation,
		PerilOrTerror,
		PerilOrLore,
		TerrorOrLore
	}
	
	public RollType roll;
	/// <summary>
	/// Defaults to one, so the one-argument constructor asks for a single matching result.
	/// </summary>
	public int qty = 1;
	
	private bool isCoveredByMonster;
	public bool IsCoveredByMonster {
		get { return isCoveredByMonster; }
	}

	public RollRequirement (RollType newType){
		roll = newType;
	}
	
	public RollRequirement (RollType newType, int newQty){
		roll = newType;
		qty = newQty;
	}
	
	public RollRequirement (RollType newType, int newQty, bool newCoveredByMonster){
		roll = newType;
		qty = newQty;
		isCoveredByMonster = newCoveredByMonster;
	}
	
	/// <summary>
	/// Ignores the die's state and only checks whether its face counts toward this requirement.
	/// </summary>
	public bool CanDieBeUsedTowardRequirement(Die dieAdded){
		if (DieMatchesRollRequirement (dieAdded.Result) > 0) return true;
		return false;
	}

	/// <summary>
	/// Sorts the caller's list in place with DieSorter, then takes dice in that order. Only Rolling
	/// or Held dice are considered, and the chosen dice are returned once their summed value
	/// reaches qty, or null if it never does. Example: with Investigation and qty 5, INVESTIGATION4
	/// then INVESTIGATION2 give 4 and then 6, so both are returned. With qty 0 the first eligible
	/// die ends the loop, even a non-matching one, so an empty list comes back, but an empty pool
	/// returns null.
	/// </summary>
	public List<Die> CanCompleteWithDice(List<Die> dicePool){
        dicePool.Sort(new DieSorter());

		List<Die> toSpend = new List<Die>();
		int currentQty = 0;
		bool isComplete = false;
		foreach (Die die in dicePool) {
			if (die.State != Die.DieState.Rolling && die.State != Die.DieState.Held) continue;
			int num = DieMatchesRollRequirement(die.Result);
			if (num > 0){
				toSpend.Add(die);
				currentQty+=num;
			}
			
			if (currentQty >= qty) {
				isComplete = true;
				break;
			}
		}
		
		if (isComplete) return toSpend;
		return null;
	}
	
	/// <summary>
	/// Returns 1 for a Peril, Lore or Terror face that the roll type accepts, including the two-way
	/// "Or" types. Returns 4, 3, 2 or 1 for the Investigation faces, but only for an Investigation
	/// requirement. Any other pairing returns 0.
	/// </summary>
	public int DieMatchesRollRequirement(Die.DieResult dieResult){
		//return if die result matches
		if (dieResult == Die.DieResult.PERIL) {
			if (roll == RollRequirement.RollType.Peril || roll == RollRequirement.RollType.PerilOrLore || roll == RollRequirement.RollType.PerilOrTerror) return 1;
		}
		if (dieResult == Die.DieResult.LORE) {
			if (roll == RollRequirement.RollType.Lore || roll == RollRequirement.RollType.PerilOrLore || roll == RollRequirement.RollType.TerrorOrLore) return 1;
		}
		if (dieResult == Die.DieResult.TERROR) {
			if (roll == RollRequirement.RollType.Terror|| roll == RollRequirement.RollType.PerilOrTerror || roll == RollRequirement.RollType.TerrorOrLore) return 1;
		}
		if (dieResult == Die.DieResult.INVESTIGATION4 && roll == RollRequirement.RollType.Investigation) {
            return 4;
        }
        if (dieResult == Die.DieResult.INVESTIGATION3 && roll == RollRequirement.RollType.Investigation) {
            return 3;
        }
        if (dieResult == Die.DieResult.INVESTIGATION2 && roll == RollRequirement.RollType.Investigation) {
            return 2;
        }
        if (dieResult == Die.DieResult.INVESTIGATION1 && roll == RollRequirement.RollType.Investigation) {
			return 1;
		}
		return 0;
	}
		
	public override string ToString ()
	{
		return string.Format ("[RollRequirement: Type:{0} Qty:{1} ]", roll, qty);
	}
}
