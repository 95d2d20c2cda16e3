/*
 * Represents one game-wide rule change tied to the object that caused it, and applies it as soon
 * as it is constructed. Only two types change game state here: the terror-dice type adds one
 * shared LocationEffect to every location GameModel reports as available, and the investigation
 * type adds 1 to each Investigation requirement of every task there. RemoveEffect reverses those
 * same changes on the locations available at the time it is called; every other type only toggles
 * IsApplied.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalEffect {	
	public enum GlobalEffectType
	{
		NoSpellsOrUniqueItemUse,
		AllLocationsDiscardTerrorDice,
		AllLocationsAllTasksAnyOrder,
		AllInvestigationRequirementsPlus1,
		AllSanityStaminaIncreasedBy1,
		AllMonsterHaveExtraTerror
	}
	
	private GlobalEffectType type;
	
	public GlobalEffectType Type
	{
		get { return type; }
	}
	
	/// <summary>
	/// Starts true, and the constructor's call to ApplyEffect sets it true again.
	/// </summary>
	private bool isApplied = true;	
	
	public bool IsApplied
	{
		get { return isApplied; }
	}
	
	private object sourceObject;
	
	public object Source
	{
		get { return sourceObject; }
	}
	
	/// <summary>
	/// A single shared instance, built lazily by DiscardTerrorDice, so RemoveEffect can hand
	/// LocationEffectRemove the same object reference that was added; it is set once any
	/// terror-dice effect has been constructed, since the constructor applies it.
	/// </summary>
	protected static LocationEffect discardTerrorEffect = null;
	protected static LocationEffect DiscardTerrorDice ()
	{
		if (discardTerrorEffect == null)
		{
			GameNotification discardNotification = new GameNotification(GameNotification.GameNotificationType.DiscardTerrorDice);
			List<GameNotification> discardList = new List<GameNotification>();
			discardList.Add(discardNotification);
			
			discardTerrorEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, 
				Localization.GetString(Localization.StringKey.LocationEffect_Terror_DiscardTerrorDice),
				discardList);
		}
		
		return discardTerrorEffect;
	}
	
	/// <summary>
	/// Construction changes game state immediately because ApplyEffect runs here.
	/// </summary>
	public GlobalEffect (GlobalEffectType newType, object newSource)
	{
		type = newType;
		sourceObject = newSource;
		
		ApplyEffect();
	}
	
	/// <summary>
	/// Returns false for any source that is not a MythosEffect, and also for the
	/// AllLocationsAllTasksAnyOrder and AllMonsterHaveExtraTerror types even when the source is a
	/// MythosEffect.
	/// </summary>
	public bool IsEffectNegativeAndMythosOriginated ()
	{
		if (sourceObject is MythosEffect)
		{
			switch (type)
			{
			case GlobalEffectType.NoSpellsOrUniqueItemUse:
			case GlobalEffectType.AllLocationsDiscardTerrorDice:
			case GlobalEffectType.AllInvestigationRequirementsPlus1:
			case GlobalEffectType.AllSanityStaminaIncreasedBy1:
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Example: a task needing 2 Investigation successes needs 3 afterwards, while requirements of
	/// other roll types are left unchanged; the method does not check isApplied, so each call adds
	/// another 1.
	/// </summary>
	public void ApplyEffect ()
	{
		if (type == GlobalEffectType.AllLocationsDiscardTerrorDice)
		{
			List<Location> availableLocations = GameModel.Instance.GetAvailableLocations();
			
			foreach (Location curLocation in availableLocations)
			{
				curLocation.LocationEffectAdd(DiscardTerrorDice());
			}
		}
		else if (type == GlobalEffectType.AllInvestigationRequirementsPlus1)
		{
			List<Location> availableLocations = GameModel.Instance.GetAvailableLocations();
			foreach (Location curLocation in availableLocations)
			{
				List<Task> tasks = curLocation.Tasks;
				foreach (Task curTask in tasks)
				{
					List<RollRequirement> requiredItems = curTask.RequiredItems;
					
					foreach (RollRequirement curItem in requiredItems)
					{
						if (curItem.roll == RollRequirement.RollType.Investigation)
						{
							curItem.qty += 1;
						}
					}
				}
			}
		}
		
		isApplied = true;
	}
	
	/// <summary>
	/// Subtracts the same 1, so the task from the example goes back from 3 to 2 Investigation
	/// successes.
	/// </summary>
	public void RemoveEffect ()
	{
		if (type == GlobalEffectType.AllLocationsDiscardTerrorDice)
		{
			List<Location> availableLocations = GameModel.Instance.GetAvailableLocations();
			
			foreach (Location curLocation in availableLocations)
			{
				curLocation.LocationEffectRemove(discardTerrorEffect);
			}
		}
		else if (type == GlobalEffectType.AllInvestigationRequirementsPlus1)
		{
			List<Location> availableLocations = GameModel.Instance.GetAvailableLocations();
			foreach (Location curLocation in availableLocations)
			{
				List<Task> tasks = curLocation.Tasks;
				foreach (Task curTask in tasks)
				{
					List<RollRequirement> requiredItems = curTask.RequiredItems;
					
					foreach (RollRequirement curItem in requiredItems)
					{
						if (curItem.roll == RollRequirement.RollType.Investigation)
						{
							curItem.qty -= 1;
						}
					}
				}
			}
		}
		
		isApplied = false;
	}
}
