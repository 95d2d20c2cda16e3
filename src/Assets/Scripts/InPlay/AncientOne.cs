/*
 * Tracks one Ancient One's doom and elder-sign counters during play, reacting to game
 * notifications sent through the GameNotificationProcessor singleton. BecameInPlay registers the
 * listeners and LeftPlay removes the same set, so the two calls must be paired. Doom increases
 * walk the boolean doom track, posting Monster notifications on marked slots and starting the
 * battle at the track's end. Doom reductions and elder-sign gains can post game-over victories.
 * Save and Load persist the id and both counters under PlayerPrefs keys.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class AncientOne
{
    /// <summary>
    /// Save stores the id as its int value and Load casts it back, so reordering these members
    /// changes what a saved game means.
    /// </summary>
    public enum AncientOneID : int { ShubNiggurath, Cthulhu, Hastur, Yig,
                                     Azathoth, Ithaqua, YogSothoth, Nyarlathotep };
    
	public static string kKeyID = "ESAOID";
    
    private const string kKeyDoomQty    = "ESAODoomQty";
    private const string kKeyElderSignQty = "ESAOESQty";

    private AncientOneID id;
    private string name;

    public string gameEffectTitle;
    public string gameEffectText;
    public string attackText;
    public string awakeText;
    
    private int doomQty;
    /// <summary>
    /// Each entry is one doom slot: a true entry posts a Monster notification when doom reaches
    /// that slot, and Count is the doom at which the battle starts.
    /// </summary>
    protected List<bool> doomTrack = new List<bool>();
    
    private int elderSign;
    /// <summary>
    /// Once elderSign reaches this value, ListenerElderSign posts an elder-sign victory.
    /// </summary>
    public int maxElderSigns;
    
    public GameNotification globalEffect;
    public GameNotification attackEffect;
    public GameNotification awakeEffect;

    /// <summary>
    /// For Hastur this is replaced by AwakenAncientOne.
    /// </summary>
    private List<RollRequirement> attackTask = new List<RollRequirement>();

 
    public AncientOne(AncientOneID newID, string newName, 
                      string newGameEffectTitle, string newGameEffectText,
                      string newAttackText, string newAwakeText,
                      int newElderSigns, List<bool> newDoom, List<RollRequirement> newAttackTask,
                      GameNotification newGlobal, GameNotification newAttack, GameNotification newAwake)
    {
        id = newID;
        name = newName;
        gameEffectTitle = newGameEffectTitle;
        gameEffectText = newGameEffectText;
        attackText = newAttackText;
        awakeText = newAwakeText;
        
        // Copying the elements into the object's own list means later edits to the caller's list
        // do not change this track.
        doomTrack.Clear();
        doomTrack.AddRange(newDoom);
        
        attackTask.Clear();
        attackTask.AddRange(newAttackTask);
        
        maxElderSigns = newElderSigns;
        globalEffect = newGlobal;
        attackEffect = newAttack;
        awakeEffect = newAwake;
        
        elderSign = 0;
        doomQty = 0;
    }
    
    public AncientOneID ID
    {
        get { return id; }
    }

    public string Name
    {
        get { return name; }
    }

    public string GameEffectTitle
    {
        get { return gameEffectTitle; }
    }

    public string GameEffectText
    {
        get { return gameEffectText; }
    }

    public string AttackText
    {
        get { return attackText; }
    }
    
    public string AwakeText
    {
        get { return awakeText; }
    }
        
    public int DoomCount
    {
        get { return doomQty; }
    }

    public List<bool> DoomTrack
    {
        // Returns a copy, so callers cannot alter the track through it.
        get { return new List<bool>(doomTrack); }
    }

    public int ElderSignCount
    {
        get { return elderSign; }
    }

    public int ElderSignMaxCount
    {
        get { return maxElderSigns; }
    }

    public List<RollRequirement> AttackTask
    {
        // Returns the stored list itself, not a copy.
        get { return attackTask; }
    }

    public void AwakenAncientOne()
    {
        // Hastur's Investigation requirement is built with the monster count at the moment of
        // awakening, e.g. 3 monsters in play gives RollRequirement(Investigation, 3). Assigning a
        // new list means lists fetched earlier through AttackTask keep the old requirements.
        if (id == AncientOneID.Hastur)
        {
            int num = GameModel.Instance.GetNumberOfMonstersInPlay();
            
            List<RollRequirement> newTask = new List<RollRequirement>();
            newTask.Add(new RollRequirement(RollRequirement.RollType.Investigation, num));
            newTask.Add(new RollRequirement(RollRequirement.RollType.Lore));
            newTask.Add(new RollRequirement(RollRequirement.RollType.Terror));
            
            attackTask = newTask;
        }        
        
        GameNotificationProcessor.Instance.PostNotification(awakeEffect, this);
    }
    
    public void BecameInPlay()
    {
        AddEventListeners();  
    }

    public void LeftPlay()
    {
        RemoveEventListeners();
    }
    
    public override string ToString()
    {
        return string.Format("Ancient One - {0} - Doom: {1} - Elder: {2}", id, doomQty, elderSign);
    }
    
    public void Load()
    {
        // A mismatched id is only logged; the saved counts are still loaded into this instance.
        AncientOneID numID = (AncientOneID) PreviewLabs.PlayerPrefs.GetInt(kKeyID);
        
        if (numID != id)
        {
            Debug.LogError("AncientOne.Load() - Saved AncientOneID: " + numID + " not equal to the ID we were created with: " + id );
        }
        
        doomQty = PreviewLabs.PlayerPrefs.GetInt(kKeyDoomQty);
        elderSign = PreviewLabs.PlayerPrefs.GetInt(kKeyElderSignQty);
    }
    
    public void Save()
    {
        PreviewLabs.PlayerPrefs.SetInt(kKeyID, (int) id);
        PreviewLabs.PlayerPrefs.SetInt(kKeyDoomQty, doomQty);
        PreviewLabs.PlayerPrefs.SetInt(kKeyElderSignQty, elderSign);
    }
    
    public void ListenerDoomEvent(GameNotification doomEvent)
    {       
        GameNotificationProcessor gameDispatcher = GameNotificationProcessor.Instance;
        
        // Zero or negative Data lowers doom, clamped at 0. Example: doom 2 and Data -3 gives -1,
        // clamped to 0. Victory is posted only if the Ancient One is active, so Data 0 at doom 0
        // during the battle also posts it.
        if (doomEvent.Data <= 0)
        {
            doomQty += doomEvent.Data;
            
            if (doomQty <= 0)
            {
                doomQty = 0;
                
                if (GameModel.Instance.GetIsAncientOneActive())
                {
                    // CASE: can reach win condition after defeating the ancient one
                    gameDispatcher.PostNotification(new GameNotification(GameNotification.GameNotificationType.GameOver_DoomTrackVictory), this);
                }
            }            
        }
        else
        {
            // Doom rises one step at a time so that every slot passed is checked. Example: a track
            // of 10 at doom 3 with Data 2 checks doomTrack[3] and doomTrack[4]. While the Ancient
            // One is active the count still rises, but no slots are checked.
            for (int i = 0; i < doomEvent.Data; i++)
            {
                doomQty++;
                
                // don't wake ancient one if they are already in play or are inactive
                if (GameModel.Instance.GetIsAncientOneActive() == false)
                {
                    // CASE: at end of doom track, ancient one awakens
                    if (doomQty >= doomTrack.Count)
                    {
                        // Reaching doomTrack.Count starts the battle and breaks out of the loop.
                        // Any remaining increments are dropped, and the flag of the last slot is
                        // not checked.
                        GameModel.Instance.StartAncientOneBattle();
                        break;
                    }
                    
                    if (doomTrack[doomQty-1])
                    {
                        gameDispatcher.PostNotification(new GameNotification(GameNotification.GameNotificationType.Monster), this);
                    }
                }
            }            
        }
        
        // Carries the requested Data, not the amount actually applied after clamping or the early
        // break.
        gameDispatcher.PostNotification(new GameNotification(
                                            GameNotification.GameNotificationType.AncientOneDoomChanged,
                                            doomEvent.Data), this);
    }
    
    public void ListenerElderSign(GameNotification note)
    {
        GameNotificationProcessor gameDispatcher = GameNotificationProcessor.Instance;
        
        // The change is posted before any clamping. An elderSign below 0 is reset only after the
        // notification goes out.
        elderSign += note.Data;
        
        gameDispatcher.PostNotification(new GameNotification(GameNotification.GameNotificationType.AncientOneElderSignChanged, note.Data), this);
        
        // CASE: user won the battle
        if (elderSign >= maxElderSigns)
        {
            gameDispatcher.PostNotification(new GameNotification(GameNotification.GameNotificationType.GameOver_ElderSignVictory), this);
        }
        else if (elderSign <= 0)
        {
            elderSign = 0;
        }
    }
    
    public void ListenerInvestigatorDead(GameNotification note)
    {
        // For Yig, each investigator death posts Yig_Global.
        if (id == AncientOneID.Yig)
        {
            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.Yig_Global), this);
        }
    }
    
    public void ListenerMonsterDefeated(GameNotification note)
    {
        // The as-cast gives null for sources that are not Monsters, which the condition below
        // rejects.
        Monster monster = note.Source as Monster;
        if (id == AncientOneID.Yig && monster != null && monster.ID == Monster.MonsterID.CULTIST)
        {
            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.Yig_Global), this);
        }    
    }
    
    public void ListenerLocationSuccess(GameNotification note)
    {
        // For Hastur, a success at an other-world location posts Hastur_Global.
        if (id == AncientOneID.Hastur)
        {
            Location location = note.Source as Location;
            
            if (location.IsOtherWorld)
            {
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.Hastur_Global), this);
            }
        }
    }
    
    public void ListenerLocationFailure(GameNotification note)
    {
        if (id == AncientOneID.YogSothoth)
        {
            Location location = note.Source as Location;
            if (location != null && location.IsOtherWorld)
            {
                // For YogSothoth, an other-world location that fails is removed from the game.
                // Once no portal locations remain, the battle starts.
                GameModel.Instance.RemoveLocationFromGame(location);

                if (0 >= GameModel.Instance.GetNumberOfPortalLocationsInGame())
                {
                    GameModel.Instance.StartAncientOneBattle();
                }                
            }
        }   
    }

    /// <summary>
    /// Doom and ElderSign listeners apply to every Ancient One, and the others are added only for
    /// the id that uses them. RemoveEventListeners must mirror this set exactly.
    /// </summary>
    protected void AddEventListeners()
    {
        GameNotificationProcessor gameDispatcher = GameNotificationProcessor.Instance;
        
        gameDispatcher.AddEventListener(GameNotification.GameNotificationType.Doom, ListenerDoomEvent);
        gameDispatcher.AddEventListener(GameNotification.GameNotificationType.ElderSign, ListenerElderSign);
        
        if (id == AncientOneID.Yig)
        {
            gameDispatcher.AddEventListener(GameNotification.GameNotificationType.InvestigatorDead, ListenerInvestigatorDead);
            gameDispatcher.AddEventListener(GameNotification.GameNotificationType.MonsterWasDefeated, ListenerMonsterDefeated);
        }
        
        if (id == AncientOneID.Hastur)
        {
            gameDispatcher.AddEventListener(GameNotification.GameNotificationType.LocationSuccess, ListenerLocationSuccess);
        }
        
        if (id == AncientOneID.YogSothoth)
        {
            gameDispatcher.AddEventListener(GameNotification.GameNotificationType.LocationFailure, ListenerLocationFailure);    
        }
    }

    /// <summary>
    /// Removes the same id-dependent set that AddEventListeners registered.
    /// </summary>
    protected void RemoveEventListeners()
    {
        GameNotificationProcessor gameDispatcher = GameNotificationProcessor.Instance;
        
        gameDispatcher.RemoveEventListener(GameNotification.GameNotificationType.Doom, ListenerDoomEvent);
        gameDispatcher.RemoveEventListener(GameNotification.GameNotificationType.ElderSign, ListenerElderSign);
        
        if (id == AncientOneID.Yig)
        {
            gameDispatcher.RemoveEventListener(GameNotification.GameNotificationType.InvestigatorDead, ListenerInvestigatorDead);
            gameDispatcher.RemoveEventListener(GameNotification.GameNotificationType.MonsterWasDefeated, ListenerMonsterDefeated);
        }        
        
        if (id == AncientOneID.Hastur)
        {
            gameDispatcher.RemoveEventListener(GameNotification.GameNotificationType.LocationSuccess, ListenerLocationSuccess);
        }
        
        if (id == AncientOneID.YogSothoth)
        {
            gameDispatcher.RemoveEventListener(GameNotification.GameNotificationType.LocationFailure, ListenerLocationFailure);    
        }
    }
}
