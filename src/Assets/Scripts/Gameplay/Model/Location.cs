using System;
using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Location class - Keeps track of a location's tasks, rewards, failures, and flavor text
/// </summary>
public class Location
{

    /// <summary>
    /// Location IDs
    /// </summary>
    public enum LocationID
    {
        Archives,
        AncientRelics,
        APeculiarSpecimen,
        ASecretGathering,
        ATerribleDiscovery,
        AdministrationOffice,
        AnotherDimension,
        BloodOnTheFloor,
        CityOfTheGreatRace,
        Curator,
        DidYouHearThat,
        DontFallAsleep,
        Empty,
        Entrance,
        ForgottenKnowledge,
        GalaInTheGreatHall,
        GateToElsewhere,
        GreatHallOfCeleano,
        HallwayOnFire,
        HauntedByAShadowyFigure,
        HiddenPassage,
        HorribleVisions,
        KoiPond,
        LateNightBreakIn,
        LightsOut,
        MedusaExhibit,
        MysteriousTome,
        PlateauOfLeng,
        PleaseDoNotTouchTheExhibits,
        PublicLavatory,
        Rlyeh,
        RemainsOfTheHighPriest,
        RiotInTheStreets,
        SecurityOffice,
        SomethingHasBrokenFree,
        StayAwayFromTheWindows,
        StorageCloset,
        TempestInATeapot,
        TheAbyss,
        TheDreamlands,
        TheElderSign,
        TheGiftShop,
        TheGuidedTour,
        TheGraveyard,
        TheHallOfTheDead,
        TheHedgeMaze,
        TheKeyToBeyond,
        TheLoadingDock,
        TheMissingRecords,
        TheWritingOnTheWall,
        TheresSomethingInTheBasement,
        TransportedByMagic,
        UnnaturalHabitat,
        VerminInThePipes,
        WeNeedToFindHelp,
        WhenNightFalls,
        YouBecomeThatWhichYouFearMost,
        Yuggoth,

        Num_Locations
    };

    /// <summary>
    /// Player Pref Key for the Location ID
    /// </summary>
    public static string kKeyLocationID = "ESLocationID";

    /// <summary>
    /// Caps the monsters held by one location. CanStoreMonster counts only monsters not pending
    /// completion against this value.
    /// </summary>
    private const int kMaxNumMonsters = 2;
    private const string kKeyNumMonsters = "ESLocationNumMonsterTasks";
    private const string kPrefixKeyMonsterID = "ESMonsterID";
    private const string kPrefixTaskIndex = "ESMonsterTaskIndex";


    // Data members
    private LocationID id;
    private string name;
    private string flavorText;
    private int trophyReward;
    private bool strictTaskOrder;
    private bool isOtherWorld;

    // The Location's collections of tasks, rewards, and failures
    private List<Task> tasks = new List<Task>();
    private List<GameNotification> rewards = new List<GameNotification>();
    private List<GameNotification> failures = new List<GameNotification>();

    // Location specific effects
    private List<LocationEffect> locationSpecific = new List<LocationEffect>();

    public Location(LocationID newID, string newName, string newFlavor, int newTrophy, bool newStrictOrder, bool newOtherWorld, List<Task> newTasks, List<GameNotification> newRewards, List<GameNotification> newFails, LocationEffect locationSpecificEffect)
    {
        id = newID;
        name = newName;
        flavorText = newFlavor;
        trophyReward = newTrophy;
        strictTaskOrder = newStrictOrder;
        isOtherWorld = newOtherWorld;

        // The lists passed in are kept as given, not copied, so the caller and this location see
        // each other's later inserts and removals. The getters below hand out copies instead.
        tasks = newTasks;
        rewards = newRewards;
        failures = newFails;

        // Clear then add specific effect if it is not null
        if (locationSpecificEffect != null)
        {
            // This path bypasses LocationEffectAdd, so the effect's IsActive flag is left as the
            // caller set it. Clear acts on the empty list from the field initializer.
            locationSpecific.Clear();
            locationSpecific.Add(locationSpecificEffect);
        }
    }

    public Location(LocationID newID, string newName, string newFlavor, int newTrophy, bool newStrictOrder, bool newOtherWorld, List<Task> newTasks, List<GameNotification> newRewards, List<GameNotification> newFails, List<LocationEffect> locationSpecificEffects)
    {
        id = newID;
        name = newName;
        flavorText = newFlavor;
        trophyReward = newTrophy;
        strictTaskOrder = newStrictOrder;
        isOtherWorld = newOtherWorld;

        tasks = newTasks;
        rewards = newRewards;
        failures = newFails;

        // Add each specific effect if the list is not null
        if (locationSpecificEffects != null)
        {
            // Going through LocationEffectAdd means that when several effects share a Timing, only
            // the last one added ends up active.
            foreach (LocationEffect locEffect in locationSpecificEffects)
            {
                LocationEffectAdd(locEffect);
            }
        }
    }

    #region Getters

    public LocationID ID
    {
        get { return id; }
    }
    public string Name
    {
        get { return name; }
    }
    public string FlavorText
    {
        get { return flavorText; }
    }
    public int TrophyReward
    {
        get { return trophyReward; }
    }

    public bool StrictOrder
    {
        get
        {
            // An active AllLocationsAllTasksAnyOrder global effect overrides the location's own
            // setting for every caller of this property.
            if (GameModel.Instance.GetActiveGlobalEffect(GlobalEffect.GlobalEffectType.AllLocationsAllTasksAnyOrder) != null)
            {
                return false;
            }

            return strictTaskOrder;
        }
    }

    public bool IsOtherWorld
    {
        get { return isOtherWorld; }
    }

    public List<Task> Tasks
    {
        // The copy stops callers from reordering or editing the location's list, but the Task
        // objects inside are shared.
        get { return new List<Task>(tasks); }
    }

    public List<GameNotification> Rewards
    {
        get { return new List<GameNotification>(rewards); }
    }

    public List<GameNotification> Failures
    {
        get { return new List<GameNotification>(failures); }
    }

    public List<LocationEffect> LocationEffects
    {
        get { return new List<LocationEffect>(locationSpecific); }
    }

    #endregion Getters

    /// <summary>
    /// Returns an empty location object. Used to initialize an empty location pool
    /// </summary>
    /// <returns>Location - An empty instance of the location class, on creation</returns>
    public static Location NewEmptyLocation()
    {
        // Fresh empty lists are passed so that no two empty locations share a collection.
        return new Location(LocationID.Empty, string.Empty, string.Empty, 0, false, false, new List<Task>(), new List<GameNotification>(), new List<GameNotification>(), new List<LocationEffect>());
    }

    /// <summary>
    /// Called to deactivate any current effects, and add the new effect to the list
    /// </summary>
    /// <param name="toApply">LocationEffect - The Location effect to add for it's timing window</param>
    public void LocationEffectAdd(LocationEffect toApply)
    {
        // Effects act as a stack per Timing. Adding one deactivates every active effect with the
        // same Timing, so only the newest is active. Example: A(X) is active; adding B(X) leaves A
        // inactive and B active.
        for (int i = 0; i < locationSpecific.Count; i++)
        {
            LocationEffect eff = locationSpecific[i];

            if (eff.IsActive && eff.Timing == toApply.Timing)
            {
                eff.IsActive = false;
            }
        }

        toApply.IsActive = true;
        locationSpecific.Add(toApply);
    }

    /// <summary>
    /// Called to remove any specified effects, and reactivate any possible existing replaced effect
    /// </summary>
    /// <param name="toRemove">LocationEffect - The Location effect removed for it's timing window</param>
    public void LocationEffectRemove(LocationEffect toRemove)
    {
        locationSpecific.Remove(toRemove);

        // Scans from the end so the most recently added inactive effect of that Timing is
        // restored, and stops after one. Continuing the example: removing B makes A active again.
        for (int i = locationSpecific.Count - 1; i >= 0; i--)
        {
            LocationEffect eff = locationSpecific[i];

            if (!eff.IsActive && eff.Timing == toRemove.Timing)
            {
                eff.IsActive = true;
                break;
            }
        }
    }

    /// <summary>
    /// Assign a new monster to this location, inserting it before uncompleted attached monsters.
    /// </summary>
    /// <param name="toAssign">Monster - Newly created Monster to be added</param>
    public bool AssignMonsterToLocation(Monster toAssign)
    {
        // Start Deck can't take monsters
        if (!CanStoreMonster())
        {
            return false;
        }

        // The monster takes the place of the first task whose MonsterType is not None. Partial
        // tasks also pass their extra roll requirements on to the monster.
        bool hasInserted = false;
        for (int i = 0; i < tasks.Count; i++)
        {
            Task t = tasks[i];

            // Skip normal tasks
            if (t.MonsterType == Task.MonsterStatus.None)
                continue;

            // On the first uncompleted monster, we insert the incoming monster before it, and move it to the end of the list
            if (t.MonsterType == Task.MonsterStatus.Partial)
            {
                // Add monster attributes
                List<RollRequirement> rolls = t.GetRollRequirementsAddedToMonster();
                toAssign.AddTemporaryRollRequirements(rolls);

            }

            // The covered task leaves the list but stays reachable through CoveredTask, which
            // ResolvePendingCompleteTasks uses to put it back.
            t.IsCoveredByMonster = true;
            toAssign.CoveredTask = t;

            // Insert comes before Remove so the monster lands at index i and the covered task,
            // pushed to i+1, is the one removed. Every other entry keeps its position.
            tasks.Insert(i, toAssign);
            tasks.Remove(t);

            hasInserted = true;

            break;   // we've done our job, break
        }

        if (!hasInserted)
        {
            // When no slot is found, the monster goes at the end and its CoveredTask is not set
            // here.
            tasks.Add(toAssign);
        }

        return true;
    }

    /// <summary>
    /// Query whether it is possible to unload a monster into this location or not. <see cref="AssignMonsterToLocation(Monster)"/>
    /// </summary>
    /// <returns>bool - true if another monster can be assigned, false otherwise</returns>
    public bool CanStoreMonster()
    {
        // Monsters pending completion don't count, so a location with two monsters, one just
        // defeated, can take another. Entrance never takes monsters.
        if (GetNumberMonsterTasks() < kMaxNumMonsters && id != LocationID.Entrance)
            return true;

        return false;
    }

    /// <summary>
    /// Query whether any task at this location contains item that can be completed with the current
    /// player's dice pool.
    /// </summary>
    /// <param name="dicePool">List of Die - The current player's dice pool</param>
    /// <returns>True if at least one task can be completed with the Player's current dice, false otherwise</returns>
    public bool CanCompleteAnyRemainingTaskWithDice(List<Die> dicePool)
    {
        foreach (Task t in tasks)
        {
            // Unlike GetTasksAbleToCompleteWithRoll, StrictOrder is not applied here, so any open
            // task counts.
            if (t.IsPendingComplete || t.IsEmptyMonsterTask)
            {
                continue;
            }

            if (t.CanBeCompletedWithDice(dicePool))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Called to complete the given task at this location with the provided dice pool.  This will mark the task as complete, the parent monster as defeated, calls item defeat, etc.
    /// </summary>
    /// <param name="toComplete">Task - The task to complete with the dice roll</param>
    /// <param name="dicePool">List of Die - The player's current dice pool</param>
    /// <returns>List of Die - Die objects utilized to defeat the Task</returns>
    public List<Die> CompleteTaskWithDieRoll(Task toComplete, List<Die> dicePool)
    {
        List<Die> diceUsed = null;  // list of dice (or numbers) used to defeat task

        for (int i = 0; i < tasks.Count; i++)
        {
            Task t = tasks[i];

            // Only complete the matching task ( there could be multiple).  Tasks with modifiers will compare actual counts in task class
            if (t == toComplete)
            {
                // ** will also consume the dice utilzed to complete the task **
                diceUsed = t.GetDiceUsedToCompleteTask(dicePool);

                if (diceUsed == null)
                {   // Can't actually complete the task with the given dice roll
                    Debug.Log("Location.CompleteTaskWithDieRoll() - The current dice pool can not complete the task requested");
                    return null;
                }

                // The task stays in the list while pending. It is only taken off, and a monster
                // returned to the pool, by ResolvePendingCompleteTasks when the location goes
                // inactive, fails or succeeds.
                t.IsPendingComplete = true;
              
                // Do we have a monster
                if (t is Monster)
                {
                    // MonsterWasDefeated is posted before TaskComplete, and both are posted before
                    // the task's results fire.
                    GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.MonsterWasDefeated), t);
                }
               
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.TaskComplete), t);

                t.FireTaskResults();
            }
        }

        return diceUsed;
    }

    /// <summary>
    /// Follows the same notification sequence as CompleteTaskWithDieRoll, but no dice are checked
    /// or consumed.
    /// </summary>
    public void CompleteTaskWithInventoryItem(Task toComplete, InventoryItem toUse)
    {
        for (int i = 0; i < tasks.Count; i++)
        {
            Task t = tasks[i];

            // Only complete the matching task ( there could be multiple).  Tasks with modifiers will compare actual counts in task class
            if (t == toComplete)
            {
                t.IsPendingComplete = true;

                // Do we have a monster
                if (t is Monster)
                {
                    GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.MonsterWasDefeated), t);
                }

                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.TaskComplete), t);

                t.FireTaskResults();
            }
        }
    }
    
    /// <summary>
    /// Query what die options could be used to defeat a given task. The dicePool will not be modified.
    /// </summary>
    public List<Die> DiceUsedToCompleteTask (Task toComplete, List<Die> dicePool)
    {
        // Returns null both when the task is not at this location and when the dice can't complete
        // it.
        List<Die> diceUsed = null;  // list of dice (or numbers) used to defeat task

        for (int i = 0; i < tasks.Count; i++)
        {
            Task t = tasks[i];

            // Only complete the matching task ( there could be multiple).  Tasks with modifiers will compare actual counts in task class
            if (t == toComplete)
            {
                diceUsed = t.GetDiceUsedToCompleteTask(dicePool);

                if (diceUsed == null)
                {   // Can't actually complete the task with the given dice roll
                    Debug.Log("Location.CompleteTaskWithDieRoll() - The current dice pool can not complete the task requested");
                    return null;
                }

                return diceUsed;
            }
        }

        return null;
    }

    /// <summary>
    /// Query the current tasks against the provided dice pool for matches.  Tasks that already have been marked complete, or covered by a monster will be skipped
    /// </summary>
    /// <param name="availableDice">List of Die - The player's dice pool</param>
    /// <returns>List of Tasks that could be completed with combinations of to-tal with the given dice pool</returns>
    public List<Task> GetTasksAbleToCompleteWithRoll(List<Die> availableDice)
    {
        List<Task> tasksResult = new List<Task>();

        for (int i = 0; i < tasks.Count; i++)
        {
            Task t = tasks[i];

            // No reason to consider tasks that are already done, or covered by a monster
            if (t.IsCoveredByMonster || t.IsPendingComplete)
                continue;

            if (t.CanBeCompletedWithDice(availableDice))
            {
                tasksResult.Add(t);
            }

            // If strict mode is on, only the first open task is considered
            if (StrictOrder)
                break;
        }

        // With StrictOrder the result holds at most one task, and it is empty when the first open
        // task can't be met. Example: [A done, B open but unmet, C open and met] gives an empty
        // list.
        return tasksResult;
    }

    /// <summary>
    /// Query whether there are more tasks that are monsters and can be taken off the board
    /// </summary>
    /// <returns>True if there are tasks that are monsters and monsters that have not been pulled off the board, false otherwise</returns>
	public bool HasAvailableMonsterTasks()
	{
		foreach (Task t in tasks)
		{
			// Counts as available only a task that can take a monster and isn't covered yet.
			if (t.MonsterType == Task.MonsterStatus.None)
				continue;
			
			if (!t.IsCoveredByMonster)
			{
				return true;
			}
		}
		
		return false;
	}

    /// <summary>
    /// Query whether the Location has any uncompleted tasks remaining.
    /// </summary>
    /// <returns>True if there are no more tasks remaining, False if there are.</returns>
    public bool IsLocationComplete()
    {
        // An empty task list, or one holding only pending-complete and empty monster tasks, counts
        // as complete.
        bool isLocationComplete = true;

        foreach (Task t in tasks)
        {
            if (!t.IsPendingComplete && !t.IsEmptyMonsterTask)
            {
                isLocationComplete = false;
                break;
            }
        }

        return isLocationComplete;
    }

    /// <summary>
    /// Called when a location has become active
    /// </summary>
    public void LocationBecameActive()
    {
        // Make sure everything is marked un-complete as the location has began
        foreach (Task t in tasks)
        {
            // Clears pending flags left over from earlier play before the effects activate.
            t.IsPendingComplete = false;
        }

        foreach (LocationEffect eff in locationSpecific)
        {
            eff.BecameActive();
        }
    }

    /// <summary>
    /// Called when the location will be switched out and made inactive
    /// </summary>
    public void LocationBecomeInactive()
    {
        // Effects are told first. Then defeated monsters are returned and covered tasks restored,
        // and finally every pending flag is cleared so the location starts fresh next time.
        foreach (LocationEffect eff in locationSpecific)
        {
            eff.BecameInactive();
        }

        // Need to move off any monster pending complete
        ResolvePendingCompleteTasks();

        foreach (Task t in tasks)
        {
            t.IsPendingComplete = false;
        }
    }

    /// <summary>
    /// Called when the location is added to the main game area
    /// </summary>
    public void LocationEnteredPlay()
    {
		foreach (LocationEffect eff in locationSpecific)
        {
			eff.EnteredPlay();
		}
	}

    /// <summary>
    /// Called when this location is moved out of the main play area.
    /// </summary>
	public void LocationLeftPlay()
    {
		foreach (LocationEffect eff in locationSpecific)
        {
			eff.LeftPlay();
		}
	}
    
    /// <summary>
    /// When a location Fails, reset all tasks to be marked as not completed
    /// </summary>
    public void LocationFailed()
    {
        // Defeated monsters still go back to the pool on failure; the uncompleted tasks just
        // reset.
        ResolvePendingCompleteTasks();

        foreach (Task t in tasks)
        {
            t.IsPendingComplete = false;
        }
    }

    /// <summary>
    /// When the location succeeds, reset all tasks, clear out effects, remove globals with source
    /// </summary>
    public void LocationSucceeded()
    {
        ResolvePendingCompleteTasks();

        // Make sure the tasks are all marked un-complete
        foreach (Task t in tasks)
        {
            t.IsPendingComplete = false;
        }

        // Effects get LeftPlay here, the same call LocationLeftPlay makes.
        foreach (LocationEffect eff in locationSpecific)
        {
            eff.LeftPlay();
        }

        // Send out a notification for activation global effects to clear, if they have a matching source
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.GlobalRemoveWithSource), this);
    }

    /// <summary>
    /// Called when we need to reset the location for a new game
    /// </summary>
    public void ResetToDefaults()
    {
        foreach (Task t in tasks)
        {
            // Reset runs before the monster check, so each monster is already reset when
            // GameModel.MonsterReturn receives it.
            t.Reset();

            // If we have a monster, it's returned back to the pool
            if (t is Monster)
            {
                Monster toReturn = t as Monster;
                GameModel.Instance.MonsterReturn(toReturn);
            }
        }
    }
    
    /// <summary>
    /// Debugging function, returns the ID and other world flag of this location
    /// </summary>
    /// <returns>String - Short description of this location</returns>
    public override string ToString()
    {
        return String.Format("[Location: ID: {0} - IsOtherWorld={1}]", id, IsOtherWorld);
    }

    /// <summary>
    /// Option overload of ToString that provides more details
    /// </summary>
    public string ToStringDetailed()
    {
        string result = "Location: " + id;
        result += "Tasks: " + tasks.Count;

        foreach (Task t in tasks)
        {
            result += "-" + t.ToString();
        }

        return result;
    }

    /// <summary>
    /// Helper function, returns the amount of monsters attached at this location
    /// </summary>
	public int GetNumberMonsterTasks()
	{
		int monsterCount = 0;
		
		foreach (Task t in tasks)
		{
            // Pending-complete monsters are excluded, matching what Save writes and what
            // CanStoreMonster allows.
            if (t is Monster && !t.IsPendingComplete)
			{
				monsterCount++;
			}
		}
		
		return monsterCount;
	}
	
    /// <summary>
    /// Save the instance to persistent storage for Location state under the given prefix string
    /// </summary>
    /// <param name="prefixString">Key to save one instance of many locations</param>
	public void Save(string prefixString)
    {
        // Key layout is prefix + "ESLocationID", prefix + "ESLocationNumMonsterTasks", then for
        // each monster k from 0, prefix + "ESMonsterID" + k and prefix + "ESMonsterTaskIndex" + k.
        // Example: prefix "L1" and the second monster give "L1ESMonsterID1".
        PlayerPrefs.SetInt(prefixString + kKeyLocationID, (int)id);

        int numMonsters = GetNumberMonsterTasks();
        PlayerPrefs.SetInt(prefixString + kKeyNumMonsters, numMonsters);

        int monstersSaved = 0;
        // taskIndex advances for every entry, so it records the monster's position in the whole
        // list, and Load reinserts at that position. Entries are written in ascending index order.
        int taskIndex = 0;

        for (int i = 0; i < tasks.Count; ++i)
        {
            Task t = tasks[i];

            if (t is Monster && !t.IsPendingComplete)
            {
                // Save the Monster ID, and the task index
                string monsterKey = prefixString + kPrefixKeyMonsterID + monstersSaved.ToString();
                string indexKey = prefixString + kPrefixTaskIndex + monstersSaved.ToString();

                PlayerPrefs.SetInt(monsterKey, (int)((t as Monster).ID));
                PlayerPrefs.SetInt(indexKey, taskIndex);

                ++monstersSaved;
            }

                ++taskIndex;
        }

		PlayerPrefs.SetInt(kKeyNumMonsters, (int)id);
	}

    /// <summary>
    /// Load this instance from persistent storage using the a unique prefix string as a key to the sub-data
    /// </summary>
    /// <param name="prefixString">Unique string describing this instance</param>
	public void Load(string prefixString)
	{
		// A mismatched ID is only logged; loading continues against this instance's task list.
		LocationID savedID = (LocationID)PlayerPrefs.GetInt(prefixString + kKeyLocationID);
		if (savedID != id)
		{
			Debug.LogError("Location.Load() - Locaiton saved ID: " + savedID + " is not equal to the ID we were created with: " + id);
		}

        int numMonstersLoaded = PlayerPrefs.GetInt(prefixString + kKeyNumMonsters);
        for (int count = 0; count < numMonstersLoaded; ++count)
        {
            string monsterKey = prefixString + kPrefixKeyMonsterID + count.ToString();
            string indexKey = prefixString + kPrefixTaskIndex + count.ToString();

            Monster.MonsterID loadedID = (Monster.MonsterID)PlayerPrefs.GetInt(monsterKey);
            int loadedIndex = PlayerPrefs.GetInt(indexKey);

            // Get a monster to manipulate
            Monster targetMonster = GameModel.Instance.GetSpecificMonsterFromPool(loadedID);

            // If there are no tasks beyond the saved index, then we know this task is an empty monster
            if (loadedIndex >= tasks.Count)
            {
                // Entries are read in ascending index order, so appended monsters land back at the
                // end in sequence. Example: with 3 tasks, saved indices 3 and 4 give an Add at 3,
                // then 4 >= 4 gives another Add.
                tasks.Add(targetMonster);
                targetMonster.MonsterBecameActive();
                continue;
            }

            // Assumes the list is in its unassigned layout, with the covered task still at the
            // saved index. Insert then Remove swaps the monster into that slot, as
            // AssignMonsterToLocation does.
            Task t = tasks[loadedIndex];
            if (t.MonsterType == Task.MonsterStatus.None)
            {
                // The mismatch is only logged; the task at that index is still covered below.
                Debug.LogError("Location.Load() - MonsterID: " + loadedID + " Unable to Assign to registered task index: " + loadedIndex);
            }

            // Deal with partial vs complete monsters
            if (t.MonsterType == Task.MonsterStatus.Partial)
            {
                // Add monster attributes
                List<RollRequirement> rolls = t.GetRollRequirementsAddedToMonster();
                targetMonster.AddTemporaryRollRequirements(rolls);
            }

            // assign it to the proper task spot
            t.IsCoveredByMonster = true;
            targetMonster.CoveredTask = t;

            tasks.Insert(loadedIndex, targetMonster);
            tasks.Remove(t);

            targetMonster.MonsterBecameActive();
        }
    }
	
    /// <summary>
    /// Helper function - marks uncomplete any tasks that are pending complete, and removes and returns attached monsters
    /// ***** NOTE - Assumes we're not in the middle of resolving tasks. Any tasks isPendingComplete are marked uncomplete immediately *****
    /// </summary>
    protected void ResolvePendingCompleteTasks()
    {
        for (int i = 0; i < tasks.Count; i++)
        {
            Task t = tasks[i];

            if (!t.IsPendingComplete)
                continue;

            // Only monsters are taken off the list; any other pending task just has its flag
            // cleared at the end.
            Monster m = t as Monster;
            if (m != null)
            {
                if (m.CoveredTask != null)
                {
                    Task coveredTask = m.CoveredTask;
                    coveredTask.IsPendingComplete = false;
                    coveredTask.IsCoveredByMonster = false;

                    // The covered task goes in at i, shifting the monster to i+1 before it is
                    // removed, so the restored task keeps the monster's slot and the loop moves
                    // past it.
                    tasks.Insert(i, coveredTask);
                }
                else
                {
                    // With no covered task, removing the monster shifts the next entry into i, so
                    // step back one to visit it. Example: [M, X] with M pending leaves X at 0, and
                    // X is checked next.
                    i--;
                }

                tasks.Remove(m);
                GameModel.Instance.MonsterReturn(m);

            }

            // Also runs on the removed monster, after the pool has taken it back.
            t.IsPendingComplete = false;
        }
    }
	
};
