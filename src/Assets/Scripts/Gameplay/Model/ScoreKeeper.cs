/*
 * Keeps game statistics for the score screen in a lazily created singleton. After StartNewGame or
 * Load subscribes it, ProcessNotification bumps counters from gameplay notifications. The
 * Calculate methods turn the counters into points using fixed per-item values.
 * CalculateEndGameScore also fills in the seal, doom-track and death figures, so the matching
 * score pairs only show real values after it has run. Save and Load carry the seven
 * notification-driven counters through PreviewLabs.PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;


public class ScoreKeeper
{
	/// <summary>
	/// Label, count and points-per-count for one score line; the display side can multiply Qty by
	/// Multiplier.
	/// </summary>
	public class ScoreKeeperPair
	{
		public string Name;
		public int Qty;
		public int Multiplier;
		
		public ScoreKeeperPair(string newName, int newQty, int newMultiplier){
			Name = newName;
			Qty = newQty;
			Multiplier = newMultiplier;
		}

	}

	/// <summary>
	/// PlayerPrefs keys, one for each counter that Save and Load carry over.
	/// </summary>
	private const string kKeyItems = "ESItemsEarned";
	private const string kKeyTasks = "ESTasksCompleted";
	private const string kKeyMonsters = "ESMonstersKilled";
	private const string kKeyLocations = "ESCompletedLocations";
	private const string kKeyNumTurns = "ESNumTurns";
	private const string kKeyESEarned = "ESElderSigns";
	private const string kKeyNumOtherWorld = "ESOtherWorld";


	private static ScoreKeeper myInstance;

	private int numInvestigatorTurns;
	/// <summary>
	/// Each ScorePair property builds a fresh pair from the current counter and its point value,
	/// with a localized label, so it is a snapshot rather than a live view.
	/// </summary>
	public ScoreKeeperPair ScorePairNumberTurns {
		get { return new ScoreKeeperPair(Localization.GetString(Localization.StringKey.ScoreKeeper_NumTurns), numInvestigatorTurns, investigatorTurnPoints); } 
	}
	
	private int numItemsEarned;
	public ScoreKeeperPair ScorePairNumberItems {
        get { return new ScoreKeeperPair(Localization.GetString(Localization.StringKey.ScoreKeeper_NumItems), numItemsEarned, itemEarnedPoints); }
	}
	
    private int numTasksCompleted;
    public ScoreKeeperPair ScorePairNumberTasks {
        get { return new ScoreKeeperPair(Localization.GetString(Localization.StringKey.ScoreKeeper_NumTasks), numTasksCompleted, completeTaskPoints); } 
    }
    
    private int numLocationsSuccess;
    public ScoreKeeperPair ScorePairLocationSuccess {
        get { return new ScoreKeeperPair(Localization.GetString(Localization.StringKey.ScoreKeeper_NumLocations), numLocationsSuccess, completedLocationPoints); } 
    }
	
    private int numMonsterKills;
    public ScoreKeeperPair ScorePairNumberMonsterKills {
        get { return new ScoreKeeperPair(Localization.GetString(Localization.StringKey.ScoreKeeper_NumMonsters), numMonsterKills, killMonsterPoints); } 
    }
    
	private int numOtherWorld;
	public ScoreKeeperPair ScorePairNumberOtherWorld {
		get { return new ScoreKeeperPair(Localization.GetString(Localization.StringKey.ScoreKeeper_NumOtherWorld), numOtherWorld, otherWorldPoints); }
	}
	
    private  int numElderSignsGained;
    public ScoreKeeperPair ScorePairElderSigns {
        get { return new ScoreKeeperPair(Localization.GetString(Localization.StringKey.ScoreKeeper_NumElderSigns), numElderSignsGained, gainElderSignPoints); } 
    }
    
    /// <summary>
    /// This field and the two below are set only by CalculateEndGameScore and are not cleared by
    /// ResetStats.
    /// </summary>
    private  int numDoomTracksLeft;
    public ScoreKeeperPair ScorePairDoomTrack {
        get { return new ScoreKeeperPair(Localization.GetString(Localization.StringKey.ScoreKeeper_NumDoomTracks), numDoomTracksLeft, doomTrackPoints); } 
    }
    
    /// <summary>
    /// Holds 1 or 0 rather than a bool, so it can fill the pair's Qty and multiply by
    /// sealAwayAOPoints.
    /// </summary>
    private int isAOSealedAway;
    public ScoreKeeperPair ScorePairAncientOneSealed {
        get { return new ScoreKeeperPair(Localization.GetString(Localization.StringKey.ScoreKeeper_AOSealed), isAOSealedAway, sealAwayAOPoints); } 
    }
    
    private int numDead;
    public ScoreKeeperPair ScorePairNumDeaths {
        get { return new ScoreKeeperPair(Localization.GetString(Localization.StringKey.ScoreKeeper_IncapacitatedInvestigators), numDead, deadInvestigatorPoints); } 
    }

	public ScoreKeeper ()
	{
	}

	/// <summary>
	/// Created on first access; every caller shares this one instance and its counters.
	/// </summary>
	public static ScoreKeeper Instance {
		get {
			if (myInstance == null) myInstance = new ScoreKeeper();
			return myInstance;
		}
	}


    /// <summary>
    /// Points per counted unit; the death value is negative, so each incapacitated investigator
    /// subtracts 250.
    /// </summary>
    private int investigatorTurnPoints = 5;
    private int itemEarnedPoints = 10;
    private int completeTaskPoints = 10;
    private int completedLocationPoints = 50;
    private int killMonsterPoints = 50;
    private int otherWorldPoints = 50;
    private int gainElderSignPoints = 100;
    private int doomTrackPoints = 100;
    private int sealAwayAOPoints = 500;
    private int deadInvestigatorPoints = -250;

	
	/// <summary>
	/// NewInvestigator counts as one investigator turn. InventoryRewardCurrent and ElderSign add
	/// the notification's Data amount, while the other listed types add one each. Any type not
	/// listed is ignored.
	/// </summary>
	public void ProcessNotification(GameNotification toProcess)
	{
		switch (toProcess.ID) {
			case GameNotification.GameNotificationType.NewInvestigator:
				numInvestigatorTurns++;
				break;
		    case GameNotification.GameNotificationType.InventoryRewardCurrent:
				numItemsEarned += toProcess.Data;
				break;
		    case GameNotification.GameNotificationType.ElderSign:
				numElderSignsGained += toProcess.Data; 
				break;
		    case GameNotification.GameNotificationType.LocationSuccess:
				numLocationsSuccess ++;
				break;
			case GameNotification.GameNotificationType.MonsterWasDefeated:
				numMonsterKills ++;
				break;
			case GameNotification.GameNotificationType.TaskComplete:
				numTasksCompleted ++;
				break;
			case GameNotification.GameNotificationType.LocationNew:
				// Only a newly opened location whose source is an other-world Location is counted;
				// any other source is skipped.
				Location location = toProcess.Source as Location;
				if (location != null && location.IsOtherWorld) numOtherWorld ++;
				break;
		}
	}
	
	/// <summary>
	/// Lists the pairs in a fixed order, from turns through deaths.
	/// </summary>
	public List<ScoreKeeperPair> GetAllScores()
	{
		List<ScoreKeeperPair> toReturn = new List<ScoreKeeperPair>();
		toReturn.Add(ScorePairNumberTurns);
		toReturn.Add(ScorePairNumberItems);
		toReturn.Add(ScorePairNumberTasks);
		toReturn.Add(ScorePairLocationSuccess);
		toReturn.Add(ScorePairNumberMonsterKills);
		toReturn.Add(ScorePairNumberOtherWorld);
		toReturn.Add(ScorePairElderSigns);
		toReturn.Add(ScorePairDoomTrack);
		toReturn.Add(ScorePairAncientOneSealed);
		toReturn.Add(ScorePairNumDeaths);
			
		return toReturn;
	}

    /// <summary>
    /// Counters are zeroed before the listeners are attached.
    /// </summary>
    public void StartNewGame()
    {
        ResetStats();
        ListenForNotifications();
    }
    
    /// <summary>
    /// Adds up only the seven counters fed by notifications; sealing, doom tracks and deaths are
    /// left out. Example: 4 turns, 2 items and 1 monster give 20 + 20 + 50 = 90.
    /// </summary>
    public int CalculateInGameScore()
    {
		int toReturn = 0;
        toReturn += numOtherWorld * otherWorldPoints;
        toReturn += numItemsEarned * itemEarnedPoints;
        toReturn += numTasksCompleted * completeTaskPoints;
        toReturn += numMonsterKills * killMonsterPoints;
        toReturn += numInvestigatorTurns * investigatorTurnPoints;
        toReturn += numElderSignsGained * gainElderSignPoints;
        toReturn += numLocationsSuccess * completedLocationPoints;
        return toReturn;
    }
   
    /// <summary>
    /// Scores the same seven counters as CalculateInGameScore, then adds the win bonus, the
    /// doom-track bonus and the death penalty, storing those figures for the score pairs.
    /// </summary>
    public int CalculateEndGameScore()
    {
        AncientOne ancientOne = GameModel.Instance.ActiveAncientOne;
        // Without an active Ancient One the method logs a warning and returns 0, leaving the
        // end-game fields unchanged.
        if (ancientOne == null) {
            Debug.LogWarning("ScoreKeeper.CalculateEndGameScore() - AncientOne in game model is null");
            return 0;
        }
        int toReturn = 0;
        toReturn += numInvestigatorTurns * investigatorTurnPoints;
        toReturn += numItemsEarned * itemEarnedPoints;
        toReturn += numTasksCompleted * completeTaskPoints;
        toReturn += numLocationsSuccess * completedLocationPoints;
        toReturn += numMonsterKills * killMonsterPoints;
        toReturn += numOtherWorld * otherWorldPoints;
        
        toReturn += numElderSignsGained * gainElderSignPoints;
        // Counts as a win once the elder sign count reaches the maximum.
        if (ancientOne.ElderSignMaxCount <= ancientOne.ElderSignCount) { //they won
            isAOSealedAway = 1;
            toReturn += sealAwayAOPoints;
            
            // Unused doom slots pay 100 each; with 12 slots and 7 doom, 5 remain for 500 points.
            numDoomTracksLeft = ancientOne.DoomTrack.Count - ancientOne.DoomCount;
            toReturn += numDoomTracksLeft * doomTrackPoints;
        } else {
            isAOSealedAway = 0;
            numDoomTracksLeft = 0;
        }

        // Recounted on every call, so repeated calls don't add up.
        numDead = 0;
        List<Investigator> investigators = GameModel.Instance.GetAllInvestigators();
        foreach (Investigator inv in investigators) {
            // Any investigator whose status is not Playable counts as dead and costs 250 points.
            if (inv.Status != Investigator.InvestigatorState.Playable) numDead ++;
        }
        toReturn += numDead * deadInvestigatorPoints;
        return toReturn;
    }

	/// <summary>
	/// Only the seven notification counters are written; the end-game fields are recalculated
	/// rather than stored.
	/// </summary>
	public void Save()
	{
		PreviewLabs.PlayerPrefs.SetInt(kKeyItems, numItemsEarned);
		PreviewLabs.PlayerPrefs.SetInt(kKeyTasks, numTasksCompleted);
		PreviewLabs.PlayerPrefs.SetInt(kKeyMonsters, numMonsterKills);
		PreviewLabs.PlayerPrefs.SetInt(kKeyLocations, numLocationsSuccess);
		PreviewLabs.PlayerPrefs.SetInt(kKeyNumTurns, numInvestigatorTurns);
		PreviewLabs.PlayerPrefs.SetInt(kKeyESEarned, numElderSignsGained);
		PreviewLabs.PlayerPrefs.SetInt(kKeyNumOtherWorld, numOtherWorld);
	}

	/// <summary>
	/// Subscribes before restoring, without resetting, and then overwrites the seven counters from
	/// saved values.
	/// </summary>
	public void Load()
	{
		ListenForNotifications();
		
		numItemsEarned = PreviewLabs.PlayerPrefs.GetInt(kKeyItems);
		numTasksCompleted = PreviewLabs.PlayerPrefs.GetInt(kKeyTasks);
		numMonsterKills = PreviewLabs.PlayerPrefs.GetInt(kKeyMonsters);
		numLocationsSuccess = PreviewLabs.PlayerPrefs.GetInt(kKeyLocations);
		numInvestigatorTurns = PreviewLabs.PlayerPrefs.GetInt(kKeyNumTurns);
		numElderSignsGained = PreviewLabs.PlayerPrefs.GetInt(kKeyESEarned);
		numOtherWorld = PreviewLabs.PlayerPrefs.GetInt(kKeyNumOtherWorld);
	}
	
	protected void ResetStats()
    {
        numItemsEarned = 0;
		numTasksCompleted = 0;
		numMonsterKills = 0;
		numInvestigatorTurns = 0;
		numElderSignsGained = 0;
		numLocationsSuccess = 0;
		numOtherWorld = 0;
	}

	/// <summary>
	/// Adds one listener for each of the seven notification types that ProcessNotification handles,
	/// all routed to that single method.
	/// </summary>
	protected void ListenForNotifications()
	{
		GameNotificationProcessor processor = GameNotificationProcessor.Instance;
		
		processor.AddEventListener(GameNotification.GameNotificationType.InventoryRewardCurrent ,  new GameNotificationProcessor.GameNotificationListener(ProcessNotification));
		processor.AddEventListener(GameNotification.GameNotificationType.ElderSign,  new GameNotificationProcessor.GameNotificationListener(ProcessNotification));
		processor.AddEventListener(GameNotification.GameNotificationType.LocationSuccess,  new GameNotificationProcessor.GameNotificationListener(ProcessNotification));
		processor.AddEventListener(GameNotification.GameNotificationType.MonsterWasDefeated,  new GameNotificationProcessor.GameNotificationListener(ProcessNotification));
		processor.AddEventListener(GameNotification.GameNotificationType.TaskComplete,  new GameNotificationProcessor.GameNotificationListener(ProcessNotification));
		processor.AddEventListener(GameNotification.GameNotificationType.LocationNew,  new GameNotificationProcessor.GameNotificationListener(ProcessNotification));
		processor.AddEventListener(GameNotification.GameNotificationType.NewInvestigator,  new GameNotificationProcessor.GameNotificationListener(ProcessNotification));
    }
}
