/*
 * Holds the whole state of one game in a single lazily created instance: the Ancient One, the turn
 * order of investigators, the location deck and the locations in play, the dice pool, the monster
 * cup, the item and Mythos decks, and the global effects. A game is built by StartNewGame or
 * GameStateLoad, and both end in the Move state. PickLocationAsActive, RollDice and CompleteTask
 * then step through the LocationResolve states. CurrentLocationSucceed or CurrentLocationFail ends
 * the location and moves play to AdvanceClock. Every state change goes through ChangeState, which
 * posts ability and inventory availability notifications through GameNotificationProcessor. Saving
 * and loading use PlayerPrefs keys built from fixed prefixes plus a running index; the entrance is
 * never saved and is rebuilt on load.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class GameModel {

    #region CONSTANTS
    /// <summary>
    /// Phases of a turn and of the Ancient One battle. Because Setup is 0, a fresh model reports
    /// Setup until StartNewGame or GameStateLoad moves it to Move.
    /// </summary>
    public enum GameState {
        Setup = 0,
        Move,
        LocationResolve_PreFirstRoll,
        LocationResolve_PreRoll,
        LocationResolve_PostRoll,
        LocationResolve_StudentPostComplete,
        AncientOneBattle_PreRoll,
        AncientOneBattle_PostRoll,
        AdvanceClock,
        GameOver,
    }

    /// <summary>
    /// Set only in ProcessNotification when a game-over notification arrives. Until one arrives,
    /// EndReason reads as ElderSignVictory, because that is the value 0 and the default for the
    /// field.
    /// </summary>
    public enum GameOverReason {
        ElderSignVictory = 0,
        DoomTrackVictory,
        AllDeadDefeat,
        AzathothDefeat, // Can't win in these versions of the game
        Resign,
    }

    public const int kAssistDamage = -1;
    /// <summary>
    /// Target size of availableLocations when a game starts, counting the entrance, and the
    /// threshold NeedsAnotherLocation uses for non-otherworld locations after a success.
    /// </summary>
    private const int kMinNonPortalLocationCount = 7;

    // PlayerPrefs for saves
    private const string kKeyGameInProgress = "ESGameInProgres";
    /// <summary>
    /// Saved locations use this prefix plus their save index, for example "ESLocation_0", and
    /// Location appends its own sub-keys such as kKeyLocationID.
    /// </summary>
    private const string kPrefixLocationKey = "ESLocation_";
    /// <summary>
    /// Number of locations written by the last save, which is also how many indexed location
    /// entries GameStateLoad reads back.
    /// </summary>
    private const string kKeyLocationCount = "ESNumSavedLocations";
    /// <summary>
    /// Position of the active investigator in the saved investigator order, restored into
    /// activeInvestigatorIndex on load.
    /// </summary>
    private const string kKeyActiveInvestigatorIndex = "ESActiveInvestigatorIndex";
    private const string kKeyNumInvestigators = "ESNumInvestigators";
    /// <summary>
    /// Saved investigators use this prefix plus their position in the investigators list, for
    /// example "ESInvestigator_2".
    /// </summary>
    private const string kPrefixInvestigatorKey = "ESInvestigator_";

    #endregion

    #region INSTANCE AND GLOBALS
    /// <summary>
    /// Backing field for Instance, created on the first read and kept for the rest of the run.
    /// </summary>
    private static GameModel myInstance;

    /// <summary>
    /// Every caller shares the same GameModel through this property. A new game resets the existing
    /// object rather than creating another one.
    /// </summary>
    public static GameModel Instance {
        get {
            if ( myInstance == null ) {
                myInstance = new GameModel();
            }

            return myInstance;
        }
    }
    #endregion

    #region PROPERTIES
    protected GameState currentState;
    /// <summary>
    /// The setter calls ChangeState only when the value actually differs, so assigning the current
    /// state again posts no availability notifications. Internal code calls ChangeState directly,
    /// which always posts them.
    /// </summary>
    public GameState State { 

        get { return currentState; }

        set {
            if ( value != currentState ) {
                ChangeState(value);
            }
        }
    }

    /// <summary>
    /// Read by ProcessNotification when a Monster notification arrives: the Scientist's passive
    /// only cancels it while this is false. Both StartNewGame overloads reset it to false, and
    /// GameStateLoad leaves it untouched.
    /// </summary>
    protected bool isMidnight;
    public bool IsMidnight {
        get {
            return isMidnight;
        }

        set {
            isMidnight = value;
        }
    }

    /// <summary>
    /// Set true at the end of StartNewGame and GameStateLoad, after all pieces are in place.
    /// Nothing in this class sets it back to false.
    /// </summary>
    protected bool gameInitialized;
    public bool GameInitialized {
        get { return gameInitialized; }
    }

    /// <summary>
    /// True only after the overload that takes an Ancient One and a list of investigators. The
    /// parameterless StartNewGame sets it false, and GameStateLoad does not change it.
    /// </summary>
    protected bool gameIsNew;
    public bool GameIsNew {
        get { return gameIsNew; }
    }

    protected GameOverReason endReason;
    public GameOverReason EndReason {
        get { return endReason; }
    }

    // All Ancient Ones in the game
    private AncientOnePool ancientOnePool = new AncientOnePool();

    /// <summary>
    /// Null after EndCurrentGame. The parameterless StartNewGame pulls Azathoth only when this is
    /// still null, so it otherwise keeps the previous Ancient One.
    /// </summary>
    private AncientOne ancientOne;
    public AncientOne ActiveAncientOne {
        get {
            return ancientOne;
        }
    }

    // when index exceeds the count, it resets to zero
    private int activeInvestigatorIndex;

    /// <summary>
    /// Kept in step with activeInvestigatorIndex by StartNewGame, GameStateLoad and
    /// NextInvestigator. Dead investigators stay in the investigators list, so indexes remain
    /// stable and turn order skips them by status.
    /// </summary>
    private Investigator activeInvestigator;
    public Investigator ActiveInvestigator {
        get {
            return activeInvestigator;
        }
    }

    // List allows easy shuffling by re-adding
    private List<Investigator> investigators = new List<Investigator>();

    // All Investigators in the game
    private InvestigatorPool investigatorPool = new InvestigatorPool();

    // Shuffled, with Entrance added to the BACK
    private LocationDeck locationDeck;

    // Not in the deck. Used each turn during battle to re-roll
    private List<Investigator> focusingInvestigators = new List<Investigator>();

    // Applies globally.
    private List<GlobalEffect> activeGlobalEffects = new List<GlobalEffect>();

    // Curent Location
    private Location activeLocation;

    /// <summary>
    /// Null between locations, because LocationLeave clears it. During the Ancient One battle it
    /// holds the empty location created in StartAncientOneBattle.
    /// </summary>
    public Location ActiveLocation {
        get {
            return activeLocation;
        }
    }

    // Available locations to move to, shrinks as they are explored
    private List<Location> availableLocations = new List<Location>();

    /// <summary>
    /// Rebuilt by each CreateEntranceLocation call. Investigators are sent here after a success,
    /// when their location is removed, and by MoveActiveInvestigatorToEntrance.
    /// </summary>
    private Location entranceLocation;

    // Controls when the Ancient One wakes
    private DoomClock clock = new DoomClock();

    /// <summary>
    /// A new DoomClock replaces this on each StartNewGame and GameStateLoad, so a reference taken
    /// before a new game points at the old clock.
    /// </summary>
    public DoomClock Clock {
        get {
            return clock;
        }
    }

    // Contains the dice used during a Location Task check or Ancient One Battle
    private DicePoolManager dicePool = new DicePoolManager();

    // All possible Monsters, updated on each Location exploration based on Investigators, etc.
    private MonsterPool monsterCup = new MonsterPool();

    // The Mythos deck
    public MythosDeck mythosDeck = new MythosDeck();

    // Common Item deck, kept here so it survives until they are all used.
    public CommonItemDeck commonDeck = new CommonItemDeck();

    // Unique Item deck, kept here so it survives until they are all used.
    public UniqueItemDeck uniqueDeck = new UniqueItemDeck();

    // Spell Item deck, kept here so it survives until they are all used.
    public SpellItemDeck spellDeck = new SpellItemDeck();


    // Active Mythos card
    protected MythosCard currentMythos;

    /// <summary>
    /// Starts each game as the deck's EmptyMythosCard. NextMythosCard returns the current card to
    /// the deck and draws the next one.
    /// </summary>
    public MythosCard ActiveMythos {
        get {
            return currentMythos;
        }
    }

    #endregion

    #region ACTIONS
    // Roll the held or rolling dice to complete the Task
    // If nothing passed, uses Task's defaults
    // Returns a list of the dice used to complete or null if didn't work.
    public List<Die> CompleteTask(Task toComplete, List<Die> diceToUse) {
        // With no dice passed, the Task is checked against the dice still rolling; held dice are
        // never offered here.
        List<Die> diceUsed;

        if ( diceToUse == null ) {
            diceUsed = activeLocation.CompleteTaskWithDieRoll( toComplete, dicePool.GetRollingDicePool() );
        } else {
            diceUsed = activeLocation.CompleteTaskWithDieRoll( toComplete, diceToUse );
        }

        // An insufficient roll leaves the dice pool and the state untouched, so the caller can try
        // other dice or roll again.
        if ( diceUsed == null ) {  // roll wasn't sufficient to complete Task
            return null;
        }
        else {
            // Marking TaskCompletedThisRoll makes WillTerrorEffectFire return false for the rest
            // of this roll.
            dicePool.UseDice( diceUsed );
            dicePool.TaskCompletedThisRoll = true;
        }

        // The Student gets a separate post-complete state. GetPlayableInventory then offers
        // PreRoll, PostRoll and PreAndPostRollAfterInitialRoll items together, and a
        // passive-activation notification is posted for the Student.
        if ( activeInvestigator.ID == Investigator.InvestigatorID.STUDENT ) {
            ChangeState(GameState.LocationResolve_StudentPostComplete);

            GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation ), activeInvestigator );
        }
        else {
            ChangeState(GameState.LocationResolve_PreRoll);
        }

        return diceUsed;
    }

    // Complete Task with an inventory item
    public void CompleteTask(Task toComplete, InventoryItem toUse) {
        // Completion is decided by the location. InventoryItemUse then removes and uses the item
        // and reposts availability, but the state is not changed here.
        activeLocation.CompleteTaskWithInventoryItem(toComplete, toUse);
        InventoryItemUse(toUse);
    }

    //  Fail the current Location
    public void CurrentLocationFail() {
        // The location is captured before LocationLeave clears activeLocation, so the failure
        // notification posted at the end still carries the failed location.
        Location failedLocation = activeLocation;
        // Focus and held dice belong to this location attempt only, so both are discarded before
        // leaving.
        focusingInvestigators.Clear();
        dicePool.ResetDicePool();
        if ( activeLocation != null ) {
            activeLocation.LocationFailed();
            LocationLeave();
        }

        // LocationLeave has already set Move; this second change overrides it with AdvanceClock.
        // Both changes post availability notifications, and the order matters because the last
        // state set wins.
        ChangeState(GameState.AdvanceClock);

        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.LocationFailure ), failedLocation );
    }

    // Succeed at the Current Location
    public void CurrentLocationSucceed() {
        // Occupants are moved to the entrance first, because the location is about to go back into
        // the deck.
        activeLocation.LocationSucceeded();

        // investigators that are there... return to entrance?
        foreach ( Investigator member in investigators ) {
            if ( member.Location == activeLocation ) {
                member.MoveInvestigatorToLocation( entranceLocation );
            }
        }

        dicePool.ResetDicePool();

        // The success notification is posted while activeLocation is still set; LocationLeave
        // clears it further down.
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.LocationSuccess ), activeLocation );

        // Destroy, remove and draw a new one
        availableLocations.Remove( activeLocation );
        // The completed location goes back into the deck, so it can be drawn again later.
        locationDeck.ReturnLocation( activeLocation );

        // A replacement is drawn only while non-otherworld locations number fewer than
        // kMinNonPortalLocationCount. For example, six such locations left after the removal gives
        // 6 < 7, so one is drawn; seven or more draws nothing.
        if ( NeedsAnotherLocation() ) {
            Location newLocation = locationDeck.DrawLocation();

            // LocationNew is posted before the location joins availableLocations, so listeners
            // reading GetAvailableLocations during this notification will not see it yet.
            GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.LocationNew ), newLocation );

            availableLocations.Add( newLocation );
        }

        // The same cleanup order as CurrentLocationFail: clear focusers, leave, which sets Move,
        // then override to AdvanceClock.
        focusingInvestigators.Clear();
        LocationLeave();
        ChangeState(GameState.AdvanceClock);
    }

    /// <summary>
    /// Each Debug method posts one notification of its type with a value of 1 and the model as its
    /// source, so the change goes through the normal notification handlers.
    /// </summary>
    public void DebugAddDoomTrack() {
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.Doom, 1 ), this );
    }

    public void DebugAddElderSign() {
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.ElderSign, 1 ), this );
    }

    public void DebugAdvanceDoomClock() {
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.ClockAdvance, 1 ), this );
    }

    public void DebugClueToken() {
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.ClueCurrent, 1 ), this );
    }

    public void DebugDrawSpell() {
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.SpellCurrent, 1 ), this );
    }

    public void DebugDrawUnique() {
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.UniqueItemCurrent, 1 ), this );
    }

    public void DebugAddTrophy() {
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.TrophyCurrent, 1 ), this );
    }

    public void DebugDrawCommon() {
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.CommonItemCurrent, 1 ), this );
    }

    // Default dice selected for a task. Hold those still rolling.
    public List<Die> DefaultDiceToCompleteTask(Task toComplete) {
        // Only dice still rolling are offered, so dice already held stay in place.
        return activeLocation.DiceUsedToCompleteTask(toComplete, dicePool.GetRollingDicePool());
    }

    /// <summary>
    /// Holds a single die and records who focused it. Each investigator is added once, and
    /// GetInvestigatorsAbleToBeFocused excludes anyone recorded here until the location ends.
    /// </summary>
    public void FocusDie( Die toHold, Investigator holder ) {
        List<Die> toHoldAsList = new List<Die>();
        toHoldAsList.Add( toHold );
        dicePool.HoldDice(toHoldAsList);

        if ( !(focusingInvestigators.Contains( holder )) ) {
            focusingInvestigators.Add( holder );
        }
    }

    // load from local storage of device
    public void GameStateLoad() {


            // Rebuilds everything from PlayerPrefs in dependency order: Ancient One, clock,
            // locations, entrance, investigators, Ancient One effects, dice, Mythos and score. It
            // finishes in Move.
            activeGlobalEffects.Clear();
            // A fresh local pool is used for the lookup, so the saved Ancient One can be pulled
            // whatever the shared ancientOnePool still holds.
            AncientOnePool ancientPool = new AncientOnePool(); 

            locationDeck = new LocationDeck();
            locationDeck = new LocationDeck();
            dicePool = new DicePoolManager();
            monsterCup.CreatePool();


            // The saved Ancient One ID is read first; Load then restores its own saved values
            // before BecameInPlay activates it.
            AncientOne.AncientOneID ancientOneID = (AncientOne.AncientOneID)PlayerPrefs.GetInt( AncientOne.kKeyID );
            ancientOne = ancientPool.PullAncientOne( ancientOneID );
            ancientOne.Load();
            ancientOne.BecameInPlay();
                clock = new DoomClock();
            clock.Load();

            locationDeck = new LocationDeck();
            locationDeck.Shuffle();
            // Each saved index is read in order. The count comes from the last GameStateSave,
            // which numbers only non-entrance locations.
            int numLocations = PlayerPrefs.GetInt( kKeyLocationCount );
            for ( int locCounter = 0; locCounter < numLocations; locCounter++ ) {
                string prefix = kPrefixLocationKey + locCounter.ToString();
                string locationKey = prefix + Location.kKeyLocationID;

                Location.LocationID locationID = (Location.LocationID)PlayerPrefs.GetInt( locationKey );
                // The entrance is never saved by GameStateSave, and CreateEntranceLocation
                // rebuilds it below, so a stray entrance ID is skipped.
                if(locationID == Location.LocationID.Entrance) {
                    continue;
                }
                // The location is first looked for among regular tiles. A null result means the ID
                // belongs to a portal, so it is drawn from the portals instead.
                Location newLocation = locationDeck.DrawLocation(locationID);
                // check if no more current locations to be had and it's not the entrance
                // must be portal
                if(newLocation == null )
                {
                    newLocation = locationDeck.DrawPortal(locationID);
                }
                // The shared prefix, for example "ESLocation_3", lets the location read its own
                // sub-keys saved under the same index.
                newLocation.Load( prefix );
                availableLocations.Add( newLocation );
                newLocation.LocationEnteredPlay();
            }
            // After a load the entrance ends up last in availableLocations. StartNewGame adds it
            // first.
            CreateEntranceLocation();
                
            investigators.Clear();
            investigatorPool = new InvestigatorPool();

            int numInvestigators = PlayerPrefs.GetInt( kKeyNumInvestigators );            
            // An investigator becomes active only when its position matches this saved index.
            activeInvestigatorIndex = PlayerPrefs.GetInt( kKeyActiveInvestigatorIndex );

            for ( int investigatorNum = 0; investigatorNum < numInvestigators; investigatorNum++ ) {
                string prefix = kPrefixInvestigatorKey + investigatorNum.ToString();
                string idKey = prefix + Investigator.kKeyInvestigatorID;

                Investigator.InvestigatorID investigatorID = (Investigator.InvestigatorID)PlayerPrefs.GetInt( idKey );

                // Investigators are rebuilt in saved order, so saved index n becomes list position
                // n again and turn order is preserved.
                Investigator newInvestigator = investigatorPool.PullInvestigator( investigatorID );
                newInvestigator.Load( prefix );
                investigators.Add( newInvestigator );
    
                newInvestigator.EnteredGame();

                if ( investigatorNum == activeInvestigatorIndex ) {
                    newInvestigator.InvestigatorBecameActive();
                    activeInvestigator = newInvestigator;
                }
            }

            // This runs after investigators are loaded, so Cthulhu's lower maximum sanity and
            // stamina reach every loaded investigator.
            ResolveAncientOneEffects();

            dicePool.ResetDicePool();

            // The active Mythos card is not saved, so a loaded game resumes with the empty card.
            currentMythos = mythosDeck.EmptyMythosCard;
            currentMythos.CardBecameActive();

            ScoreKeeper.Instance.Load();

            // A loaded game always resumes at the Move phase, whatever state it was saved in.
            ChangeState(GameState.Move);
            gameInitialized = true;

    }

    // save to local storage on device
    public void GameStateSave() {

        // Writes the in-progress flag, then every piece of state, and flushes once at the end.
        // GameStateLoad reads back the same keys.
        PlayerPrefs.SetInt( kKeyGameInProgress, 1 );

        ancientOne.Save();
        clock.Save();

        // The index advances only for saved locations, so keys stay contiguous. For example,
        // availableLocations [Entrance, A, B] saves A as ESLocation_0 and B as ESLocation_1, with
        // a count of 2.
        int availableLocSaveIndex = 0;
        foreach ( Location loc in availableLocations ) {
            if(loc.ID == Location.LocationID.Entrance)
            {
                // don't save entrance. It is just recreated as needed
                continue;
            }
            loc.Save( kPrefixLocationKey + availableLocSaveIndex.ToString() );
            availableLocSaveIndex++; 
        }

        PlayerPrefs.SetInt( kKeyLocationCount, availableLocSaveIndex );

        // The count and active index are written before the individual investigators, and
        // GameStateLoad reads them in that same order.
        PlayerPrefs.SetInt( kKeyNumInvestigators, investigators.Count );
        PlayerPrefs.SetInt( kKeyActiveInvestigatorIndex, activeInvestigatorIndex );

        int invSaveIndex = 0;
        foreach ( Investigator investigator in investigators ) {
            // The prefix follows list position, so the saved active index still points at the same
            // investigator.
            investigator.Save( kPrefixInvestigatorKey + invSaveIndex.ToString() );

            invSaveIndex++;
        }

        // Score and leaderboard are saved with the game so they are flushed together.
        ScoreKeeper.Instance.Save();
        Leaderboard.Instance.Save();

        PlayerPrefs.Flush();  // immediately write to restricted location on hardware
    }

    /// <summary>
    /// Performs the same writes in the same order as GameStateSave and returns a string with the
    /// elapsed real time of each step, in seconds from Time.realtimeSinceStartup.
    /// </summary>
    public string  GameStateSaveDebug() {
        
        string writeString = "Save Debug Timing - ";
        float startTime = Time.realtimeSinceStartup;
        PlayerPrefs.SetInt( kKeyGameInProgress, 1 );
        writeString += " GameInProgress: " + (Time.realtimeSinceStartup - startTime);
        
        startTime = Time.realtimeSinceStartup;
        ancientOne.Save();
        writeString += " AncientOne: " + (Time.realtimeSinceStartup - startTime);

        startTime = Time.realtimeSinceStartup;
        clock.Save();
        writeString += " Clock: " + (Time.realtimeSinceStartup - startTime);
        int availableLocSaveIndex = 0;
        // The same contiguous numbering as GameStateSave, with the entrance skipped.
        foreach ( Location loc in availableLocations ) {
            if(loc.ID == Location.LocationID.Entrance)
            {
                // don't save entrance. It is just recreated as needed
                continue;
            }
            startTime = Time.realtimeSinceStartup;
            loc.Save( kPrefixLocationKey + availableLocSaveIndex.ToString() );
            writeString += " Location (" + loc.ID + "): " + (Time.realtimeSinceStartup - startTime);
            availableLocSaveIndex++; 
        }

        startTime = Time.realtimeSinceStartup;
        PlayerPrefs.SetInt( kKeyLocationCount, availableLocSaveIndex );
        writeString += " LocationCount (" + availableLocSaveIndex + "): " + (Time.realtimeSinceStartup - startTime);

        startTime = Time.realtimeSinceStartup;
        PlayerPrefs.SetInt( kKeyNumInvestigators, investigators.Count );
        PlayerPrefs.SetInt( kKeyActiveInvestigatorIndex, activeInvestigatorIndex );
        writeString += " Investigators (" + investigators.Count + ", " + activeInvestigatorIndex + "): " + (Time.realtimeSinceStartup - startTime);

        int invSaveIndex = 0;
        foreach ( Investigator investigator in investigators ) {
            startTime = Time.realtimeSinceStartup;
            investigator.Save( kPrefixInvestigatorKey + invSaveIndex.ToString() );
            writeString += " Investigators (" + investigator.ID + "): " + (Time.realtimeSinceStartup - startTime);

            invSaveIndex++;
        }

        startTime = Time.realtimeSinceStartup;
        ScoreKeeper.Instance.Save();
        writeString += " SaveScoreStats: " + (Time.realtimeSinceStartup - startTime);

        startTime = Time.realtimeSinceStartup;
        Leaderboard.Instance.Save();
        writeString += " Leaderboards: " + (Time.realtimeSinceStartup - startTime);

        startTime = Time.realtimeSinceStartup;
        // Flush is timed on its own, so its cost can be compared with the in-memory SetInt calls
        // above.
        PlayerPrefs.Flush();  // immediately write to restricted location on hardware
        writeString += " Writing To Disk: " + (Time.realtimeSinceStartup - startTime);

        return writeString;
    }

    public bool GameStateInProgress()  {
        // A missing key reads as the default 0, so a fresh install reports no game in progress.
        if (PlayerPrefs.GetInt(kKeyGameInProgress, 0 ) != 0 ) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tears down the running game without touching the saved in-progress flag; GameOver clears
    /// that flag.
    /// </summary>
    public void EndCurrentGame() {
        // clean up current one

        GameNotificationProcessor.Instance.RemoveAllEventListeners();

        // Nulling the Ancient One lets the parameterless StartNewGame pull Azathoth next time.
        ancientOne.LeftPlay();
        ancientOne = null;

        foreach ( Investigator investigator in investigators ) {
            investigator.InvestigatorBecameInactive();
            investigator.LeftGame();
        }

        investigators.Clear();

        // Every non-entrance location leaves play and returns to the deck before the list is
        // cleared.
        foreach ( Location loc in availableLocations ) {
            if(loc.ID == Location.LocationID.Entrance) 
            {
                // Entrance is shared between games so don't remove it
                continue;
            }
            loc.LocationLeftPlay();
            locationDeck.ReturnLocation( loc );
        }

        availableLocations.Clear();

        // Effects are removed before the list is cleared, so nothing they changed stays applied.
        foreach ( GlobalEffect anEffect in activeGlobalEffects ) {
            anEffect.RemoveEffect();
        }
        activeGlobalEffects.Clear();

        // Dice locks are lifted as well as the pool being reset, so no lock carries over to the
        // next game.
        dicePool.RemoveAllDiceLocks();
        dicePool.ResetDicePool();

        // different in that they REALLY remain persistent keep in mind
        commonDeck = new CommonItemDeck();
        spellDeck = new SpellItemDeck();
        uniqueDeck = new UniqueItemDeck();

    }  

    // Over as in the user hit a Game Over button and is done with the game.
    public void GameOver() {
        // Only the flag is cleared. The other saved keys remain, but GameStateInProgress now
        // returns false.
        PlayerPrefs.SetInt( kKeyGameInProgress, 0 );
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Ability lookup depends on the current state; states not listed return null.
    /// </summary>
    public InventoryItem GetActiveInvestigatorAbility() {
        InventoryItem ability = null;

        switch ( currentState ) {
            // Before the first roll at a location, and before an Ancient One roll, a
            // start-location ability is preferred over a start-turn ability.
            // FireAbilityAvailabilityNotifications checks these in the opposite order for
            // PreFirstRoll.
            case GameState.LocationResolve_PreFirstRoll:
            case GameState.AncientOneBattle_PreRoll:
                ability = activeInvestigator.GetInvestigatorStartLocationAbility();
                if(ability == null)
                {
                    ability = activeInvestigator.GetInvestigatorStartTurnAbility();
                }
                break;
            case GameState.LocationResolve_PostRoll:
            case GameState.AncientOneBattle_PostRoll:
                ability = activeInvestigator.GetInvestigatorPostRollAbility();
                break;
            case GameState.Move:
                ability = activeInvestigator.GetInvestigatorStartTurnAbility();
                break;
            default:
                break;
        }

        return ability;
    }

    public List<Location> GetAvailableLocations() {
        // A copy is returned, so callers can change the list without altering the locations in
        // play.
        List<Location> retVal = new List<Location>();
        retVal.AddRange( availableLocations );
        return retVal;
    }

    public GlobalEffect GetActiveGlobalEffect(GlobalEffect.GlobalEffectType typeIsActive) {

        // The first matching effect counts only while applied. An effect removed for the Student
        // stays in the list but is not reported here.
        foreach (GlobalEffect effect in activeGlobalEffects) {
            if (effect.Type == typeIsActive && effect.IsApplied) {
                return effect;
            }
        }

        return null;
    }

    // Used to test monster abilities. Normally use a random draw function
    public Monster GetSpecificMonsterFromPool(Monster.MonsterID toPull) {
        return monsterCup.GetSpecificMonster( toPull );
    }

    /// <summary>
    /// Monsters are counted as monster tasks across all locations in play.
    /// PreProcessMythosNotification uses this count.
    /// </summary>
    public int GetNumberOfMonstersInPlay() {
        int monsterCount = 0;
        foreach ( Location loc in availableLocations ) {
            monsterCount += loc.GetNumberMonsterTasks();
        }
        return monsterCount;
    }

    public int GetNumberOfPortalLocationsInGame() {
        // Portals still in the deck plus otherworld locations already in play.
        int portalCount = locationDeck.NumberOfPortalLocationsInDeck();

        foreach ( Location loc in availableLocations ) {
            if ( loc.IsOtherWorld ) {
                portalCount++;
            }
        }
        return portalCount;
    }

    public List<Location> GetLocationsWithMidnightEffects() {
        List<Location> midnights = new List<Location>();
        // The break adds each location at most once, even when it has several midnight effects.
        foreach ( Location loc in availableLocations ) {
            foreach ( LocationEffect effect in loc.LocationEffects ) {
                if ( effect.Timing == LocationEffect.EffectTiming.AtMidnight ) {
                    midnights.Add( loc );
                    break;
                }
            }
        }

        return midnights;
    }

    public List<GameNotification> GetLocationSuccessNotifications() {
        List<GameNotification> rewards = new List<GameNotification>();
        // The trophy reward is always first, followed by the location's own rewards.
        GameNotification trophyReward =  new GameNotification( GameNotification.GameNotificationType.TrophyCurrent, activeLocation.TrophyReward );
        rewards.Add( trophyReward );

        rewards.AddRange( activeLocation.Rewards );

        // change rewards if investigator ability dictates
        activeInvestigator.ModifyPendingNotificationsForAbilities( rewards );

        // change from portal location to noneffective if no more portals in the current game
        if ( locationDeck.NumberOfPortalLocationsInDeck() <= 0 ) {
            List<GameNotification> toRemove = new List<GameNotification>();
            foreach ( GameNotification aReward in rewards ) {
                if ( aReward.ID == GameNotification.GameNotificationType.GateOpens ) {
                    toRemove.Add( aReward );
                }
            }
            foreach ( GameNotification removeNote in toRemove ) {
                rewards.Remove( removeNote );
            }
        }

        return rewards;
    }

    public List<GameNotification> GetLocationFailNotifications() {
        List<GameNotification> failures = new List<GameNotification>();

        // Failures pass through the same ability modification and GateOpens filtering as the
        // success rewards.
        failures.AddRange( activeLocation.Failures );

        // change rewards if investigator ability dictates
        activeInvestigator.ModifyPendingNotificationsForAbilities( failures );

        // change portal failure (if ever there was one) to nonapplicable if none remain in the game
        if ( locationDeck.NumberOfPortalLocationsInDeck() <= 0 ) {
            List<GameNotification> toRemove = new List<GameNotification>();
            foreach ( GameNotification aReward in failures ) {
                if ( aReward.ID == GameNotification.GameNotificationType.GateOpens ) {
                    toRemove.Add( aReward );
                }
            }
            foreach ( GameNotification removeNote in toRemove ) {
                failures.Remove( removeNote );
            }
        }

        return failures;
    }

    // get dice currently held or still rolling
    public List<Die> GetAllDice() {
        return dicePool.GetAllDice();
    }

    public List<Die> GetRollingTerrorDice() {
        return dicePool.GetRollingTerrorDice();
    }

    // Pull die locks requested by a location
    // Can include any/more than dice actually available.
    public List<Die.DieType> GetDieLocksForLocation(Location toCheck) {
        // Collects lock requests from every effect and then every task. Duplicates are kept, so
        // the list can name more dice than the pool holds.
        List<Die.DieType> retVal = new List<Die.DieType>();

        List<LocationEffect> effects = toCheck.LocationEffects;
        foreach(LocationEffect effect in effects) {

            retVal.AddRange(dicePool.DieLockRequestTypesWithSource(effect));

        }

        List<Task> tasks = toCheck.Tasks;
        foreach(Task task in tasks ) {
            retVal.AddRange(dicePool.DieLockRequestTypesWithSource(task));
        }

        return retVal;
    }

    // Investigators leave, move to another location or end game
    // Clean up before the location is removed permanently (if it is)
    public void LocationLeave() {
        // The state goes to Move even when no location was active, so callers always get
        // availability notifications.
        if ( activeLocation != null ) {
            activeLocation.LocationBecomeInactive();
            activeLocation = null;
        }

        ChangeState(GameState.Move);
    }

    /// <summary>
    /// True as soon as one effect is timed AtMidnight; a location with no effects returns false.
    /// </summary>
    public bool LocationHasMidnightEffect(Location toCheck) {

        List<LocationEffect> effects = toCheck.LocationEffects;
        foreach ( LocationEffect effect in effects ) {
            if ( effect.Timing == LocationEffect.EffectTiming.AtMidnight ) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same test as LocationHasMidnightEffect, but for Terror-timed effects.
    /// </summary>
    public bool LocationHasTerrorEffect(Location toCheck) {

        List<LocationEffect> effects = toCheck.LocationEffects;
        foreach ( LocationEffect effect in effects ) {
            if ( effect.Timing == LocationEffect.EffectTiming.Terror ) {
                return true;
            }
        }

        return false;
    }




    public List<Die.DieType> GetDieLocksForCurrentMythos() {
        List<Die.DieType> retVal = new List<Die.DieType>();

        // Only lock requests whose source is the current Mythos card are returned.
        retVal.AddRange( dicePool.DieLockRequestTypesWithSource( currentMythos ) );

        return retVal;
    }

    public Monster MonsterGetNewRandom() {

        // Under Yig each freshly drawn monster gets one extra Terror roll requirement, added as
        // temporary.
        Monster newMonster = monsterCup.GetRandomMonster();
        if ( ancientOne.ID == AncientOne.AncientOneID.Yig ) {
            System.Collections.Generic.List<RollRequirement> toAdd = new System.Collections.Generic.List<RollRequirement>();
            toAdd.Add( new RollRequirement( RollRequirement.RollType.Terror ) );
            newMonster.AddTemporaryRollRequirements( toAdd );
        }
        return newMonster;
    }

    public void MonsterReturn(Monster toReturn) {

        // Puts the monster back into the cup so it can be drawn again.
        monsterCup.ReturnMonster( toReturn );

    }

    public void MoveActiveInvestigatorToEntrance() {
        // Leaving first clears the active location and sets Move before the investigator is placed
        // at the entrance.
        LocationLeave();
        activeInvestigator.MoveInvestigatorToLocation( entranceLocation );
    }

    // Dice that haven't been placed yet
    public List<Die> GetRollingDice() {
        return dicePool.GetRollingDicePool();
    }

    // All die currently non-held (available for use)
    public List<Die> GetUsableDicePool() {
        return dicePool.GetUsableDice();
    }

    // Only inventory with sufficient dice to make it worthwhile.
    public List<InventoryItem> GetPlayableInventory() {
        // Builds the list in stages. First come the items whose timing fits the current state,
        // then the Anytime items. Spells and Unique Items are dropped under the
        // NoSpellsOrUniqueItemUse effect, and only items with at least one effect that would have
        // an impact are kept. For example, in Move an item whose only effect is StaminaCurrent is
        // dropped while the active investigator is at full stamina.
        List<InventoryItem> filteredInv = new List<InventoryItem>();

        // With no active investigator the list is empty, so FireInventoryAvailabilityNotifications
        // posts Unavailable.
        if(activeInvestigator == null ) {
            return filteredInv;
        }

        // After a roll, PostRoll items and items usable after the first roll are both offered.
        if ( currentState == GameState.LocationResolve_PostRoll || currentState == GameState.AncientOneBattle_PostRoll ) {
            List<InventoryItem> activeInventory = activeInvestigator.GetInventory( InventoryItem.InventoryTiming.PostRoll );
            filteredInv.AddRange( activeInventory );
            activeInventory = activeInvestigator.GetInventory( InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll );
            filteredInv.AddRange( activeInventory );
        } else if ( currentState == GameState.LocationResolve_PreFirstRoll ) {
            List<InventoryItem> activeInventory = activeInvestigator.GetInventory( InventoryItem.InventoryTiming.PreRoll );
            filteredInv.AddRange( activeInventory );
        } else if ( currentState == GameState.LocationResolve_PreRoll || currentState == GameState.AncientOneBattle_PreRoll ) {
            List<InventoryItem> activeInventory = activeInvestigator.GetInventory( InventoryItem.InventoryTiming.PreRoll );
            filteredInv.AddRange( activeInventory );
            activeInventory = activeInvestigator.GetInventory( InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll );
            filteredInv.AddRange( activeInventory );
        } else if ( currentState == GameState.Move ) {
            List<InventoryItem> activeInventory = activeInvestigator.GetInventory( InventoryItem.InventoryTiming.Move );
            filteredInv.AddRange( activeInventory );
        } else if ( currentState == GameState.LocationResolve_StudentPostComplete ) {
            // See PreAndPostRollAfterInitialRoll
            List<InventoryItem> activeInventory = activeInvestigator.GetInventory( InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll );
            filteredInv.AddRange( activeInventory );
            // See PostRoll
            activeInventory = activeInvestigator.GetInventory( InventoryItem.InventoryTiming.PostRoll );
            filteredInv.AddRange( activeInventory );
            // See PreRoll
            activeInventory = activeInvestigator.GetInventory( InventoryItem.InventoryTiming.PreRoll );
            filteredInv.AddRange( activeInventory );
        }

        List<InventoryItem> wholeList = activeInvestigator.GetInventory( InventoryItem.InventoryTiming.Anytime );
        filteredInv.AddRange( wholeList );

        // Remove Spells and Unique Items when there is a no cast/Use global effect
        if ( GetActiveGlobalEffect( GlobalEffect.GlobalEffectType.NoSpellsOrUniqueItemUse ) != null ) {
            // The loop runs from the end, so RemoveAt does not shift items that are still to be
            // checked. For example, with 3 items the indexes visited are 2, 1, 0.
            for ( int invCounter = filteredInv.Count - 1; invCounter >= 0; invCounter-- ) {
                InventoryItem.InventoryType itemType = filteredInv[ invCounter ].Type;
                if ( itemType == InventoryItem.InventoryType.Spell || itemType == InventoryItem.InventoryType.UniqueItem ) {
                    filteredInv.RemoveAt( invCounter );
                }
            }

        }

        // wholeList is reused as scratch: it takes the filtered items, and filteredInv is refilled
        // with the ones that pass EffectHasImpact.
        wholeList.Clear();
        wholeList.AddRange( filteredInv );
        filteredInv.Clear();
        foreach ( InventoryItem item in wholeList ) {
            GameNotification[] effects = item.Effects;
            foreach ( GameNotification aNote in effects ) {
                // The break adds an item once, even when several of its effects have an impact.
                if ( EffectHasImpact( aNote ) ) {
                    filteredInv.Add( item );
                    break;
                }
            }
        }

        return filteredInv;
    }

    public bool GetIsAncientOneActive() {
        // Both battle phases count, so callers treat PreRoll and PostRoll of the battle alike.
        return currentState == GameState.AncientOneBattle_PreRoll || currentState == GameState.AncientOneBattle_PostRoll;
    }

    // Investigators able to focus die, not in the focusers and playable
    public List<Investigator> GetInvestigatorsAbleToBeFocused() {
        // Candidates are playable investigators at the active location who have not focused this
        // attempt. activeLocation must be set.
        List<Investigator> possibles = InvestigatorsAtLocation( activeLocation.ID );
        List<Investigator> focusers = new List<Investigator>();
        foreach ( Investigator focuser in possibles ) {
            if ( !focusingInvestigators.Contains( focuser ) ) {
                if(focuser.Status != Investigator.InvestigatorState.Playable) {
                    continue;
                }
                focusers.Add( focuser );
            }
        }

        return focusers;
    }

    public void FireAbilityInventoryAvailabilityNotifications() {
        // Inventory is posted before the ability, the reverse of ChangeState's order.
        FireInventoryAvailabilityNotifications();
        FireAbilityAvailabilityNotifications();
    }

    public List<Investigator> GetAllInvestigators() {
        // The internal list itself is returned, so changes to it alter turn order and what save
        // writes.
        return investigators;
    }

    public List<Investigator> GetAllPlayableInvestigators() {
        // Dead or otherwise non-playable investigators stay in the list, so this filter is needed
        // for anything counting the living.
        List<Investigator> playable = new List<Investigator>();


        foreach ( Investigator invest in investigators ) {
            if ( invest.Status == Investigator.InvestigatorState.Playable ) {
                playable.Add( invest );
            }
        }

        return playable;
    }

    // All tasks that can be completed with the pool from the available dice
    public List<Task> GetTasksAbleToCompleteWithRoll() {
        // Tested against usable, unheld dice. CompleteTask defaults to the dice still rolling
        // instead.
        return activeLocation.GetTasksAbleToCompleteWithRoll( dicePool.GetUsableDice() );
    }

    public List<Investigator> InvestigatorsAtLocation(Location.LocationID idToCheck ) {
        List<Investigator> retVal = new List<Investigator>();

        foreach ( Investigator investigator in investigators ) {
            // Every investigator needs a location here, and only playable ones are returned.
            if ( investigator.Location.ID == idToCheck ) {
                if ( investigator.Status == Investigator.InvestigatorState.Playable ) {
                    retVal.Add( investigator );
                }
            }
        }
        return retVal;
    }

    /// <summary>
    /// Advances the turn to the next playable investigator after the current one, wrapping around.
    /// For example, with 4 investigators, index 1 and investigator 2 dead: the index becomes 2,
    /// counter 0 finds 2 dead, and counter 1 picks 3.
    /// </summary>
    public void NextInvestigator() {
        activeInvestigatorIndex++;

        // When the index goes past the end it is folded by the modulo below. With 4 investigators
        // and index 3, the new index 4 gives 4 % 4 = 0.
        if ( activeInvestigatorIndex > investigators.Count ) {
            activeInvestigatorIndex = 0;
        }

        bool foundNext = false;
        // Every slot is tried once, and the current investigator is the last one tried, so a sole
        // survivor keeps the turn.
        for ( int counter = 0; counter < investigators.Count; counter++ ) {
            if ( investigators[ ( activeInvestigatorIndex + counter ) % investigators.Count ].Status == Investigator.InvestigatorState.Playable ) {
                activeInvestigatorIndex = ( activeInvestigatorIndex + counter ) % investigators.Count;
                activeInvestigator.InvestigatorBecameInactive();
                activeInvestigator = investigators[ activeInvestigatorIndex ];
                activeInvestigator.InvestigatorBecameActive();
                foundNext = true;
                break;
            }
        }

        // With nobody playable the active investigator is left as it was, no state change happens,
        // and only GameOver_AllDead is posted.
        if ( !foundNext ) {
            GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.GameOver_AllDead ), this );
        }
        else {
            // On the Student's turn, negative Mythos-originated effects are removed. On anyone
            // else's turn, every effect not currently applied is applied again.
            if ( activeInvestigator.ID == Investigator.InvestigatorID.STUDENT ) {
                // Lose negative mythos effects temporarily
                foreach ( GlobalEffect effect in activeGlobalEffects ) {
                    if ( effect.IsEffectNegativeAndMythosOriginated() ) {
                        effect.RemoveEffect();
                    }
                }
            }
            else {
                // Effects that need to start
                foreach ( GlobalEffect effect in activeGlobalEffects ) {
                    if ( effect.IsApplied == false ) {
                        effect.ApplyEffect();
                    }
                }

            }

            GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.NewInvestigator ), this );

            // The Ancient One battle restarts at its PreRoll; otherwise the new turn starts at
            // Move.
            if ( GetIsAncientOneActive() ) {
                ChangeState( GameState.AncientOneBattle_PreRoll );
            } else {
                ChangeState( GameState.Move );
            }
        }
    }

    public void NextMythosCard() {
        // When the platform reports the build isn't genuine, the active card is set to
        // ThreeDoomMythos and the deck is left untouched.
        if(iPhoneUtils.isApplicationGenuineAvailable && iPhoneUtils.isApplicationGenuine == false) {
            currentMythos = mythosDeck.ThreeDoomMythos;
            return;
        }

        // The current card goes back into the deck before the next one is drawn.
        mythosDeck.ReturnCard(currentMythos);
        currentMythos = mythosDeck.DrawCard();
    }

    public void InventoryItemUse(InventoryItem toUse) {
        // removes the item from inventory
        activeInvestigator.InventoryUsed( toUse );

        // Under Ithaqua, using a Unique Item or Spell, but not an investigator ability, posts
        // Ithaqua_Global before the item takes effect.
        if ( toUse.Type != InventoryItem.InventoryType.InvestigatorAbility && ancientOne.ID == AncientOne.AncientOneID.Ithaqua ) {
            if ( toUse.Type == InventoryItem.InventoryType.UniqueItem || toUse.Type == InventoryItem.InventoryType.Spell ) {
                GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.Ithaqua_Global ), this );
            }
        }

        // The item is removed from inventory before UseItem runs, and availability is reposted
        // afterwards.
        toUse.UseItem();

        // might be a consequence on that use of losing an item or being eliminated
        FireInventoryAvailabilityNotifications();
        FireAbilityAvailabilityNotifications();
    }

    // Pull a monster from the cup. Randomly distribute it to a location. Return location
    public Location PlaceNewMonster() {

        // Draws at random from the cup and places it with the overload below, without the Yig
        // extra Terror added by MonsterGetNewRandom.
        Monster newMonster = monsterCup.GetRandomMonster();
        return PlaceNewMonster(newMonster);
    }

    public Location PlaceNewMonster(Monster toPlace) {
        // Placement runs in two passes over availableLocations, both skipping the active location.
        // The first pass takes the first location with a free monster task. The second takes the
        // first location whose AssignMonsterToLocation accepts the monster.
        Location target = null;


        // Try not to place on an occupied location
        foreach ( Location loc in availableLocations ) {
            if ( loc == activeLocation ) {
                continue; // so it doesn't attack immediately
            }

            if ( loc.HasAvailableMonsterTasks() ) {
                loc.AssignMonsterToLocation( toPlace );
                target = loc;
                break;
            }
        }

        // place on occupied location if need be
        if ( target == null ) {
            foreach ( Location loc in availableLocations ) {
                if ( loc == activeLocation ) {
                    continue; // so it doesn't attack immediately
                }
                if ( loc.AssignMonsterToLocation( toPlace ) ) {
                    target = loc;
                    break;
                }
            }
        }


        // Things have gone terribly wrong.
        if ( target == null ) {
            Debug.LogWarning( "Unable to assign monster: " + toPlace + " to any location" );
        } else {
            toPlace.MonsterBecameActive();
        }

        return target;
    }

    // Moves an investigator to that location if they aren't already there
    public void PickLocationAsActive(Location.LocationID pickedLocation) {

        // The current location is deactivated before the search, and the first location with a
        // matching ID becomes active.
        if ( activeLocation != null ) {
            activeLocation.LocationBecomeInactive();
        }

        foreach ( Location aLocation in availableLocations ) {
            if ( aLocation.ID == pickedLocation ) {
                activeLocation = aLocation;
                activeLocation.LocationBecameActive();
                break;
            }
        }


        // The investigator is moved and the dice pool told about the new location before the state
        // becomes PreFirstRoll.
        activeInvestigator.MoveInvestigatorToLocation( activeLocation );

        dicePool.NewActiveLocation();

        ChangeState(  GameState.LocationResolve_PreFirstRoll );
    }

    public void RemoveLocationFromGame(Location toRemove) {
        // The location is removed from play but not returned to the deck; occupants are sent to
        // the entrance.
        availableLocations.Remove( toRemove );

        // Move anybody there to the origin location
        foreach ( Investigator investigator in investigators ) {
            if ( investigator.Location == toRemove ) {
                investigator.MoveInvestigatorToLocation( entranceLocation );
            }
        }
    }

    // The active Location reroll's dice; ignores held dice
    public void RollDice() {

        // DiceRolled is posted before the dice change.
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.DiceRolled ), this );

        dicePool.RollDice();
        // Clearing the flag lets WillTerrorEffectFire report Terror again for this new roll.
        terrorEffectFiredThisRoll = false;

        // Location states before a roll move to PostRoll, and battle PreRoll moves to battle
        // PostRoll. Any other state is left as it was.
        if ( currentState == GameState.LocationResolve_PreFirstRoll || currentState == GameState.LocationResolve_PreRoll || currentState == GameState.LocationResolve_StudentPostComplete ) {
            ChangeState(GameState.LocationResolve_PostRoll);
        } else if ( currentState == GameState.AncientOneBattle_PreRoll ) {
            ChangeState(GameState.AncientOneBattle_PostRoll);
        }
    }

    // All dice in the pool rolling status
    public void ReRollDice(List<Die> dice) {
        // Rerolling does not change state; only availability is reposted for the new results.
        dicePool.ReRollDice(dice);
        FireAbilityInventoryAvailabilityNotifications();
    }

    // if the current dice results in a failure
    public bool RollWillCauseLocationFailure() {

        // held dice
        List<Die> onHolds = dicePool.GetHeldDice();

        // still rolling
        List<Die> upcoming = dicePool.GetRollingDicePool();
        // While any die is still rolling a failure can't be decided yet, so this returns false.
        if ( upcoming.Count > 0 ) {
            return false;
        }

        // assumes that if last one IS held, it will be fixed with failure result?
        if ( activeLocation.CanCompleteAnyRemainingTaskWithDice( onHolds )) {
            // All remaining (or last) task can be completed
            return false;
        }

        return true;  // maybe? aces and research and stuff could still change it.
    }

    // Sets up a game, but doesn't remove any saved ones.
    public void StartNewGame() {
        // Sets up a default game: Azathoth unless an Ancient One remains, four fixed
        // investigators, and HallwayOnFire as the first tile. Item and Mythos decks are not
        // recreated here.
        isMidnight = false;
        clock = new DoomClock();
        dicePool = new DicePoolManager();
        ScoreKeeper.Instance.StartNewGame();

        // Create Ancient One
        if ( ancientOne == null ) {
            ancientOne = ancientOnePool.PullAncientOne(AncientOne.AncientOneID.Azathoth);
        }

        investigatorPool = new InvestigatorPool();
        investigators.Clear();
        // Setup Investigators in order / don't shuffle Investigator deck because they go in a correct order
        investigators.Add( investigatorPool.PullInvestigator( Investigator.InvestigatorID.PRIVATE_EYE ) );
        investigators.Add( investigatorPool.PullInvestigator( Investigator.InvestigatorID.DILETTANTE ) );
        investigators.Add( investigatorPool.PullInvestigator( Investigator.InvestigatorID.STUDENT ) );
        investigators.Add( investigatorPool.PullInvestigator(Investigator.InvestigatorID.NUN));

        // Effects
        activeGlobalEffects.Clear();
        ancientOne.BecameInPlay();
        // Under Yig, every monster roll gets extra Terror through a global effect whose source is
        // the Ancient One.
        if ( ancientOne.ID == AncientOne.AncientOneID.Yig ) {
            activeGlobalEffects.Add( new GlobalEffect( GlobalEffect.GlobalEffectType.AllMonsterHaveExtraTerror, ancientOne ) ); // global effect to add terror to monster rolls
        }

        // Initalize investigators
        foreach ( Investigator member in investigators ) {
            // Each investigator enters the game before drawing starting inventory.
            member.EnteredGame();
            member.DrawStartingInventory();
        }

        // Create a Monster Cup of options
        monsterCup.CreatePool();

        // Create and Shuffle location tile tables
        locationDeck = new LocationDeck();
        locationDeck.Shuffle();

        // Get rid of the old one
        availableLocations.Clear();
        // The entrance is added first and counts toward the minimum. Entrance, then HallwayOnFire,
        // then five draws reach the 7 locations.
        CreateEntranceLocation();

        // Draw the locations necessary to start
        Location theStarterTile = locationDeck.DrawLocation(Location.LocationID.HallwayOnFire);
        availableLocations.Add( theStarterTile );
        theStarterTile.LocationEnteredPlay();
        while ( availableLocations.Count < kMinNonPortalLocationCount ) {
            theStarterTile = locationDeck.DrawLocation();
            availableLocations.Add(theStarterTile);
            theStarterTile.LocationEnteredPlay();
        }
        // The first investigator in the list starts the game as the active one.
        activeInvestigatorIndex = 0;
        activeInvestigator = investigators[activeInvestigatorIndex];
        activeInvestigator.InvestigatorBecameActive();

        // some investigators and Ancient Ones have special requirements on start
        ResolveAncientOneEffects();

        dicePool.ResetDicePool();

        currentMythos = mythosDeck.EmptyMythosCard;
        currentMythos.CardBecameActive();

        // Everyone starts at the entrance, moved after Ancient One effects are resolved.
        foreach ( Investigator investigator in investigators ) {
            investigator.MoveInvestigatorToLocation( entranceLocation );
        }

        ChangeState(GameState.Move);
        gameInitialized = true;
        gameIsNew = false;
    }

    // Called when user hits the new game button. Cleans up the current one, or none needed.
    public void StartNewGame(AncientOne.AncientOneID aoID, List<Investigator.InvestigatorID> investIDs) {
        // Fully resets for a chosen Ancient One and list of investigators: decks are recreated and
        // shuffled, and both pools are reset before pulling.
        isMidnight = false;
        clock = new DoomClock();
        dicePool = new DicePoolManager();
        ScoreKeeper.Instance.StartNewGame();

        // clean up existing cards
        commonDeck = new CommonItemDeck();
        commonDeck.Shuffle();
        spellDeck = new SpellItemDeck();
        spellDeck.Shuffle();
        uniqueDeck = new UniqueItemDeck();
        uniqueDeck.Shuffle();

        mythosDeck = new MythosDeck();
        mythosDeck.ShuffleDeck();

        ancientOnePool.ResetPool();
        ancientOne = ancientOnePool.PullAncientOne(aoID);

        investigators.Clear();
        investigatorPool.ResetPool();
        // IDs the pool returns null for are skipped. At least one must succeed, because
        // investigators[0] is read below and throws ArgumentOutOfRangeException on an empty list.
        foreach ( Investigator.InvestigatorID id in investIDs ) {
            Investigator investigator = investigatorPool.PullInvestigator( id );
            if ( investigator != null ) {
                investigators.Add( investigator );
            }
        }

        // Effects
        activeGlobalEffects.Clear();
        ancientOne.BecameInPlay();
        if ( ancientOne.ID == AncientOne.AncientOneID.Yig ) {
            activeGlobalEffects.Add( new GlobalEffect( GlobalEffect.GlobalEffectType.AllMonsterHaveExtraTerror, ancientOne ) ); // global effect to add terror to monster rolls
        }

        // Initalize investigators
        foreach ( Investigator member in investigators ) {
            member.EnteredGame();
            member.DrawStartingInventory();
        }

        // Create a Monster Cup of options
        monsterCup.CreatePool();

        // Create and Shuffle location tile tables
        locationDeck = new LocationDeck();
        locationDeck.Shuffle();

        // Get rid of the old one - removed during end current game via notification
        availableLocations.Clear(); 
        CreateEntranceLocation();

        // Draw the locations necessary to start
        while (availableLocations.Count < kMinNonPortalLocationCount ) {
            Location theStarterTile = locationDeck.DrawLocation();
            availableLocations.Add(theStarterTile);
            theStarterTile.LocationEnteredPlay();
        }
        activeInvestigatorIndex = 0;
        activeInvestigator = investigators[activeInvestigatorIndex];
        activeInvestigator.InvestigatorBecameActive();

        // some investigators and Ancient Ones have special requirements on start
        ResolveAncientOneEffects();

        dicePool.ResetDicePool();

        currentMythos = mythosDeck.EmptyMythosCard;
        currentMythos.CardBecameActive();

        foreach ( Investigator investigator in investigators ) {
            investigator.MoveInvestigatorToLocation( entranceLocation );
        }

        ChangeState(GameState.Move);
        gameInitialized = true;
        // Marks the game as freshly started from a new-game choice; the parameterless overload
        // sets this false.
        gameIsNew = true;
    }

    // Investigator lose a die in their pool
    public void TaskFailLostDie(Die dieToLose) {

        // remove from dice pool so it has to be replaced.
        dicePool.RemoveDieFromPool( dieToLose );

        // The lost die is gone from the pool, and the attempt returns to PreRoll for another roll.
        ChangeState(GameState.LocationResolve_PreRoll);
    }

    // Investigator lost a die during battle
    public void AOFailLostDie(Die dieToLose) {

        // remove from dice pool so it can't be/has been replaced.
        dicePool.RemoveDieFromPool( dieToLose );

        // The battle returns to its PreRoll after the die is lost.
        ChangeState(GameState.AncientOneBattle_PreRoll);
    }

    public void AOInvestigatorFailed () {
        // Only the dice are reset; the state is left for the caller to change.
        dicePool.ResetDicePool();
    }

    public void TaskFailFocusDice(Dictionary<Investigator, Die> focusDice) {
        // All focus dice are held at once. Unlike FocusDie, the investigators are appended without
        // checking for ones already recorded.
        List<Die> dicePoolToHold = new List<Die>( focusDice.Values );
        dicePool.HoldDice( dicePoolToHold );

        focusingInvestigators.AddRange( focusDice.Keys );
    }

    /// <summary>
    /// Set only for the Scientist's cancel and cleared by RollDice, so the Scientist's cancel
    /// happens at most once per roll.
    /// </summary>
    private bool terrorEffectFiredThisRoll = false; // used internally by WillTerrorEffectFire
    // Does a roll by a Location fire its terror effect
    // Returns true at the first terror die result if the effect has NOT been fired yet
    // Assumes that only one die with terror can fire
    public bool WillTerrorEffectFire() {
        // Returns false when there is no location, when a task was already completed this roll, or
        // when the location has no Terror-timed effect. Otherwise it returns true when a rolling
        // die shows TERROR.
        bool retVal = false;
        bool hasTerrorLocationEffect = false;

        if ( activeLocation == null || TaskCompletedThisRoll() ) {
            return false;
        }

        foreach ( LocationEffect effect in activeLocation.LocationEffects ) {
            if ( effect.Timing == LocationEffect.EffectTiming.Terror ) {
                hasTerrorLocationEffect = true;
                break;
            }
        }

        if ( !hasTerrorLocationEffect ) {
            return false;
        }

        if (!terrorEffectFiredThisRoll && !dicePool.TaskCompletedThisRoll) {
            List<Die> dice = dicePool.GetRollingDicePool();

            foreach ( Die aDie in dice ) {
                if ( aDie.State == Die.DieState.Rolling ) {
                    if ( aDie.Result == Die.DieResult.TERROR ) {
                        retVal = true;
                        break;
                    }
                }
            }
        }

        // The Scientist cancels the first Terror of a roll: the flag is set, a passive
        // notification is posted, and false is returned, so later calls this roll find the flag
        // set and return false.
        if ( retVal && activeInvestigator.ID == Investigator.InvestigatorID.SCIENTIST ) {
            terrorEffectFiredThisRoll = true;
            GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation ), activeInvestigator );
            return false;
        }

        return retVal;
    }

    // Used after TerrorEffectFires returns true.
    // ASSUMES YOU ONLY CALL THIS ONCE PER ROLL
    public List<GameNotification> TerrorEffectsToProcess() {
        // Gathers the notifications of every Terror-timed effect at the active location; with no
        // location the list is empty.
        List<GameNotification> retVal = new List<GameNotification>();

        if ( activeLocation != null ) {
            foreach ( LocationEffect effect in activeLocation.LocationEffects ) {
                if ( effect.Timing == LocationEffect.EffectTiming.Terror ) {
                    retVal.AddRange( effect.Effects );
                }
            }
        }

        return retVal;
    }

    public bool TaskCompletedThisRoll() {
        // Reflects the dice pool flag set by CompleteTask.
        return dicePool.TaskCompletedThisRoll;
    }

    // If a mythos card effect involves doom track, etc., shunt it into the right pre-processor
    public List<GameNotification> PreProcessMythosNotification(GameNotification mythosNotification) {
        // Turns one Mythos notification into the notifications to apply. Doom and Monster pass
        // through unchanged, and each conditional type becomes a Doom with the same Data only when
        // its condition fails. Unlisted types give an empty list. For example,
        // DoomUnless2OrFewerMonsters with 3 monster tasks in play produces Doom.
        List<GameNotification> singleCards = new List<GameNotification>();
        switch ( mythosNotification.ID ) {
            case GameNotification.GameNotificationType.Doom:
            case GameNotification.GameNotificationType.Monster:
                singleCards.Add( mythosNotification );
                break;
            case GameNotification.GameNotificationType.DoomUnless1Spell:
                if ( !InvestigatorsHaveAtLeastItemType( InventoryItem.InventoryType.Spell, 1 ) ) {
                    singleCards.Add( new GameNotification( GameNotification.GameNotificationType.Doom, mythosNotification.Data ) );
                }
                break;
            case GameNotification.GameNotificationType.DoomUnless1Common:
                if ( !InvestigatorsHaveAtLeastItemType( InventoryItem.InventoryType.CommonItem, 1 ) ) {
                    singleCards.Add( new GameNotification( GameNotification.GameNotificationType.Doom, mythosNotification.Data ) );
                }
                break;
            case GameNotification.GameNotificationType.DoomUnlessAtLeast1Clue:
                if ( !InvestigatorsHaveAtLeastItemType( InventoryItem.InventoryType.Clue, 1 ) ) {
                    singleCards.Add( new GameNotification( GameNotification.GameNotificationType.Doom, mythosNotification.Data ) );
                }
                break;
            case GameNotification.GameNotificationType.DoomUnless1Ally:
                if ( !InvestigatorsHaveAtLeastItemType( InventoryItem.InventoryType.Ally, 1 ) ) {
                    singleCards.Add( new GameNotification( GameNotification.GameNotificationType.Doom, mythosNotification.Data ) );
                }
                break;
            case GameNotification.GameNotificationType.DoomUnless2OrFewerMonsters:
                if ( GetNumberOfMonstersInPlay() > 2 ) {
                    singleCards.Add( new GameNotification( GameNotification.GameNotificationType.Doom, mythosNotification.Data ) );
                }
                break;
            case GameNotification.GameNotificationType.DoomUnlessAll2MoreStamina:
                // Every investigator in the list is checked, whatever their status, and one below
                // 2 stamina is enough to add Doom.
                bool lessThan2 = false;
                foreach ( Investigator aToCheck in investigators ) {
                    if ( aToCheck.CurrentStamina < 2 ) {
                        lessThan2 = true;
                        break;
                    }
                }

                if ( lessThan2 ) {
                    singleCards.Add( new GameNotification( GameNotification.GameNotificationType.Doom, mythosNotification.Data ) );
                }
                break;
            case GameNotification.GameNotificationType.DoomUnlessAll2MoreSanity:
                // Same rule as the stamina check, applied to current sanity.
                bool lessThan2San = false;
                foreach ( Investigator aToCheck in investigators ) {
                    if ( aToCheck.CurrentSanity < 2 ) {
                        lessThan2San = true;
                        break;
                    }
                }

                if ( lessThan2San ) {
                    singleCards.Add( new GameNotification( GameNotification.GameNotificationType.Doom, mythosNotification.Data ) );
                }
                break;
        }

        return singleCards;
    }

    // False if chain has ended
    public bool ProcessNotification(GameNotification toProcess) {

        // Applies a notification's effect to the model. It returns false only when the Scientist,
        // outside midnight, cancels a Monster notification; every other case returns true.
        switch ( toProcess.ID ) {
            case GameNotification.GameNotificationType.InvestigatorDead:
                // Focusers are cleared before removal, so a dead investigator's focus isn't
                // carried over.
                focusingInvestigators.Clear();
                Investigator toRemove = toProcess.Source as Investigator;
                RemoveInvestigatorFromGame( toRemove );
                break;
            case GameNotification.GameNotificationType.DiscardTerrorDice:
                dicePool.DiscardTerrorDice( toProcess );
                break;
            case GameNotification.GameNotificationType.GateOpens:
                // A portal is drawn and put in play. The reward and failure lists drop GateOpens
                // once the deck holds no portals.
                Location otherworld = locationDeck.DrawPortal();
                availableLocations.Add( otherworld );

                GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.LocationNew ), otherworld );


                break;
            case GameNotification.GameNotificationType.InventoryRewardCurrent:
                activeInvestigator.InventoryAdded( toProcess.Source as InventoryItem );
                break;
            case GameNotification.GameNotificationType.InvestigatorInventoryChanged:
                Investigator invest = toProcess.Source as Investigator;
                // Availability is reposted only when the active investigator's inventory changed.
                if ( invest != null && invest == activeInvestigator ) {
                    FireAbilityInventoryAvailabilityNotifications();
                    FireInventoryAvailabilityNotifications();
                }
                break;
            case GameNotification.GameNotificationType.Monster:
                if ( activeInvestigator.ID == Investigator.InvestigatorID.SCIENTIST && isMidnight == false ) {
                    GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation ), activeInvestigator );

                    return false;
                }
                break;
            case GameNotification.GameNotificationType.MonsterWasDefeated:
                Monster toFree = toProcess.Source as Monster;

                if ( toFree != null ) {
                    toFree.MonsterBecameInactive();
                }
                break;
            case GameNotification.GameNotificationType.PortalDiscardAll:
                DiscardAllPortalLocations();
                break;
            case GameNotification.GameNotificationType.AOBattleTurnFinished:
                dicePool.ResetDicePool();
                break;
            case GameNotification.GameNotificationType.GlobalLocationTasksAnyOrder:
                // Each global effect keeps its source, so GlobalRemoveWithSource can later remove
                // exactly the effects that source added.
                activeGlobalEffects.Add( new GlobalEffect( GlobalEffect.GlobalEffectType.AllLocationsAllTasksAnyOrder, toProcess.Source ) );
                break;
            case GameNotification.GameNotificationType.GlobalSpellUniqueItemsNoUse:
                activeGlobalEffects.Add( new GlobalEffect( GlobalEffect.GlobalEffectType.NoSpellsOrUniqueItemUse, toProcess.Source ) );
                break;
            case GameNotification.GameNotificationType.GlobalLocationsGainDiscardTerrorDice:
                activeGlobalEffects.Add( new GlobalEffect( GlobalEffect.GlobalEffectType.AllLocationsDiscardTerrorDice, toProcess.Source ) );
                break;
            case GameNotification.GameNotificationType.GlobalSanityStaminaModifier:
                activeGlobalEffects.Add( new GlobalEffect( GlobalEffect.GlobalEffectType.AllSanityStaminaIncreasedBy1, toProcess.Source ) );
                break;
            case GameNotification.GameNotificationType.GlobalTaskInvestigationModifier:
                activeGlobalEffects.Add( new GlobalEffect( GlobalEffect.GlobalEffectType.AllInvestigationRequirementsPlus1, toProcess.Source ) );
                break;
            case GameNotification.GameNotificationType.GlobalRemoveWithSource:
                RemoveGlobalEffectWithSource( toProcess.Source );
                break;
            // The game-over cases only record the reason; nothing else in the model changes here.
            case GameNotification.GameNotificationType.GameOver_AllDead:
                endReason = GameOverReason.AllDeadDefeat;
                break;
            case GameNotification.GameNotificationType.GameOver_DoomTrackVictory:
                endReason = GameOverReason.DoomTrackVictory;
                break;
            case GameNotification.GameNotificationType.GameOver_ElderSignVictory:
                endReason = GameOverReason.ElderSignVictory;
                break;
            case GameNotification.GameNotificationType.Azathoth_Awake:
                endReason = GameOverReason.AzathothDefeat;
                break;
            case GameNotification.GameNotificationType.GameOver_Resign:
                endReason = GameOverReason.Resign;
                break;
        }

        return true;
    }

    // Whether using this effect would have an impact or whether it acts as a distraction
    public bool EffectHasImpact( GameNotification note ) {
        // Decides whether an effect would change anything now. Types not listed fall through to
        // false.
        switch ( note.ID ) {
            // Always do something
            case GameNotification.GameNotificationType.ResultToAny:
            case GameNotification.GameNotificationType.ResultToLore:
            case GameNotification.GameNotificationType.ResultToPeril:
                return true;
            // Depends on state
            case GameNotification.GameNotificationType.InvestigatorAbility_Professor:
                return dicePool.RollingDicePoolHasTerror();
            case GameNotification.GameNotificationType.InvestigatorAbility_Gangster:
                return dicePool.RollingDicePoolHasTerror();
            // The Photographer has an impact on any rolling INVESTIGATION1 or INVESTIGATION2
            // result, or on INVESTIGATION3 on a die that is not Green.
            case GameNotification.GameNotificationType.InvestigatorAbility_Photographer:
                List<Die> dice = dicePool.GetRollingDicePool();
                foreach ( Die aDie in dice ) {
                    // Notifications for die swaps start with investigation
                    if ( aDie.Result == Die.DieResult.INVESTIGATION1 || aDie.Result == Die.DieResult.INVESTIGATION2 ) {
                        return true;
                    } else if ( aDie.Result == Die.DieResult.INVESTIGATION3 && aDie.Type != Die.DieType.Green ) {
                        return true;
                    }
                }
                break;
            case GameNotification.GameNotificationType.GateOpens:
                // Portals
                if ( locationDeck.NumberOfPortalLocationsInDeck() > 0 ) {
                    return true;
                }
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_Dilettante:
                // The Dilettante needs both a Clue, Spell or Unique Item in inventory and an
                // available Red or Yellow die; either alone gives false.
                bool foundResource = false;
                List<InventoryItem> checkInv = activeInvestigator.GetAllInventoryItems();
                foreach ( InventoryItem item in checkInv ) {
                    if ( item.Type == InventoryItem.InventoryType.Clue ||
                        item.Type == InventoryItem.InventoryType.Spell ||
                        item.Type == InventoryItem.InventoryType.UniqueItem ) {
                        foundResource = true;
                        break;
                    }
                }

                bool foundResult = false;
                List<Die> checkDice = dicePool.GetAvailableDice();
                foreach ( Die toCheck in checkDice ) {
                    if ( toCheck.Type == Die.DieType.Red || toCheck.Type == Die.DieType.Yellow ) {
                        foundResult = true;
                        break;
                    }
                }
                return foundResult && foundResource;

            case GameNotification.GameNotificationType.DieRed:
                List<Die> checkDice2 = dicePool.GetAvailableDice();
                foreach ( Die toCheck in checkDice2 ) {
                    if ( toCheck.Type == Die.DieType.Red ) {
                        return true;
                    }
                }
                break;
            case GameNotification.GameNotificationType.DieYellow:
                List<Die> checkDice3 = dicePool.GetAvailableDice();
                foreach ( Die toCheck in checkDice3 ) {
                    if ( toCheck.Type == Die.DieType.Yellow ) {
                        return true;
                    }
                }
                break;
            case GameNotification.GameNotificationType.SpellLock:
                List<Die> checkDice5 = dicePool.GetRollingDicePool();
                if ( checkDice5.Count > 0 ) {
                    return true;
                }
                break;
            case GameNotification.GameNotificationType.SanityCurrentFull:
                if ( activeInvestigator.CurrentSanity < activeInvestigator.MaxSanity ) {
                    return true;
                }
                break;
            case GameNotification.GameNotificationType.SanityCurrent:
                if ( activeInvestigator.CurrentSanity < activeInvestigator.MaxSanity ) {
                    return true;
                }
                break;
            case GameNotification.GameNotificationType.SanityAnyFull:
            // Any playable investigator below maximum sanity makes these effects useful, not only
            // the active one.
            case GameNotification.GameNotificationType.InvestigatorAbility_Psychologist:
                foreach ( Investigator inv in investigators ) {
                    if ( inv.CurrentSanity < inv.MaxSanity && inv.Status == Investigator.InvestigatorState.Playable ) {
                        return true;
                    }
                }
                break;
            case GameNotification.GameNotificationType.StaminaCurrentFull:
                if ( activeInvestigator.CurrentStamina < activeInvestigator.MaxStamina ) {
                    return true;
                }
                break;
            case GameNotification.GameNotificationType.StaminaCurrent:
                if ( activeInvestigator.CurrentStamina < activeInvestigator.MaxStamina ) {
                    return true;
                }
                break;
            case GameNotification.GameNotificationType.StaminaAnyFull:
            case GameNotification.GameNotificationType.InvestigatorAbility_Doctor:
                foreach ( Investigator inv in investigators ) {
                    if ( inv.CurrentStamina < inv.MaxStamina && inv.Status == Investigator.InvestigatorState.Playable ) {
                        return true;
                    }
                }
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_PrivateEye:
            case GameNotification.GameNotificationType.InvestigatorAbility_Researcher:
            // These only have an impact while at least one die is still rolling.
            case GameNotification.GameNotificationType.ClueUse:
                List<Die> checkDice6 = dicePool.GetRollingDicePool();
                return ( checkDice6.Count > 0 );
            // Both: Battle and Location
            case GameNotification.GameNotificationType.DefeatMonster:
                // Cast Spells works outside of battles
                if ( !GetIsAncientOneActive() ) {
                    return activeLocation.GetNumberMonsterTasks() > 0;
                }
                break;
        }
        return false;
    }

    // Move from location resolution or MOVE phase to battle
    public void StartAncientOneBattle() {
        // Awakens the Ancient One and clears every location, the entrance included, without
        // returning any to the deck. The battle then runs on an empty location.
        ancientOne.AwakenAncientOne();
        // Discard locations
        Location discarded = null;
        while ( availableLocations.Count > 0 ) {
            discarded = availableLocations[ 0 ];
            discarded.ResetToDefaults();
            // LocationLeave runs on each pass, so each removal sets Move and posts availability
            // before the final battle state.
            LocationLeave();
            availableLocations.Remove( discarded );
        }
        activeLocation = Location.NewEmptyLocation();

        ChangeState(GameState.AncientOneBattle_PreRoll);

        // AncientOneAwake is posted after the state is already battle PreRoll.
        GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.AncientOneAwake ), this );
    }

    public override string ToString ()
    {
        // Summarizes the public state in one line for logging.
        return string.Format ("[GameModel: State={0}, GameInitialized={1}, GameIsNew={2}, EndReason={3}, ActiveAncientOne={4}, ActiveInvestigator={5}, ActiveLocation={6}, Clock={7}, ActiveMythos={8}]", State, GameInitialized, GameIsNew, EndReason, ActiveAncientOne, ActiveInvestigator, ActiveLocation, Clock, ActiveMythos);
    }

    #endregion

    #region PRIVATE CODE


    // When the state changes, fire off notifications so the active investigator
    // can show itself as having an available effect and so that inventory knows
    // what it can do
    protected void ChangeState(GameState curState) {
        // The state is stored before the availability checks run, because both read currentState.
        currentState = curState;

        FireAbilityAvailabilityNotifications();

        FireInventoryAvailabilityNotifications(); 
    }

    protected void FireAbilityAvailabilityNotifications() {
        // Posts Available only when the active investigator's ability is active, an ability exists
        // for the current state, and at least one of its effects has an impact. Every other case
        // posts Unavailable. Only Move, PreFirstRoll and PostRoll are considered, so the battle
        // states always report Unavailable.
        if ( activeInvestigator != null && activeInvestigator.GetIsInvestigatorAbilityActive() ) {

            InventoryItem ability = null;
            switch ( currentState ) {
                case GameState.Move:
                    ability = activeInvestigator.GetInvestigatorStartTurnAbility();
                    break;
                case GameState.LocationResolve_PreFirstRoll:
                    ability = activeInvestigator.GetInvestigatorStartTurnAbility();
                    if(ability == null)
                    {
                        ability = activeInvestigator.GetInvestigatorStartLocationAbility();
                    }
                    break;
                case GameState.LocationResolve_PostRoll:
                    ability = activeInvestigator.GetInvestigatorPostRollAbility();
                    break;
                default:
                    ability = null;
                    break;
            }

            if ( ability != null ) {
                bool hasImpact = false;
                foreach ( GameNotification effect in ability.Effects ) {
                    if ( EffectHasImpact( effect ) ) {
                        hasImpact = true;
                        break;
                    }
                }

                if ( hasImpact ) {
                    GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationAvailable ), activeInvestigator );
                } else {
                    GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationUnavailable ), activeInvestigator );
                }
            } else {
                // no ability that matters here
                GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationUnavailable ), activeInvestigator );
            }
        } else {
            // Investigator doesn't have an ability or there's no Investigator
            GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationUnavailable ), activeInvestigator );
        }
    }

    protected void FireInventoryAvailabilityNotifications() {
        // An empty playable list posts Unavailable; one or more items posts Available.
        List<InventoryItem> playable = GetPlayableInventory();

        if ( playable.Count > 0 ) {
            GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.InventoryUse_Available ), this );
        }
        else {
            GameNotificationProcessor.Instance.PostNotification( new GameNotification( GameNotification.GameNotificationType.InventoryUse_Unavailable ), this );
        }
    }

    // Created both at beginning of game and after they get discarded
    protected void CreateEntranceLocation() {
        // A new entrance is built on every call and appended to availableLocations;
        // entranceLocation then points at it. Callers that rebuild must clear the old list first.
        Location entrance;
        string entranceName = Localization.GetString(Localization.StringKey.Location_Entrance_Name);
        string entranceDescription = Localization.GetString(Localization.StringKey.Location_Entrance_Flavor);
        entrance = new Location(
            Location.LocationID.Entrance,
            entranceName,
            entranceDescription,
            0,
            false,
            false,
            new List<Task>(),
            new List<GameNotification>(),
            new List<GameNotification>(),
            new List<LocationEffect>()
        );

        // insert in mix of available ones
        availableLocations.Add( entrance );
        
        // save for quick access later
        entranceLocation = entrance;
    }
 
    /// <summary>
    /// Counts across all investigators whatever their status. For example, qty 1 is met by a single
    /// Spell held by anyone.
    /// </summary>
    protected bool InvestigatorsHaveAtLeastItemType(InventoryItem.InventoryType type, int qty) {

        int currentCount = 0;

        foreach (Investigator investigator in investigators) {
            currentCount += investigator.NumberOfInventoryType( type );
        }

        return currentCount >= qty;
    }

    protected void HoldDice(List<Die> toHold) {
        // Holds the given dice in the pool without recording any focusing investigator.
        dicePool.HoldDice(toHold);
    }

    // A new location needs to be drawn. Are there enough regular locations?
    protected bool NeedsAnotherLocation() {

        // Counts locations that are not otherworld. For example, 6 such locations returns true and
        // 7 returns false.
        int normalLocations = 0;

        foreach ( Location loc in availableLocations ) {
            if (!loc.IsOtherWorld) {
                normalLocations++;
            }
        }

        if (normalLocations >= kMinNonPortalLocationCount) {
            return false;
        }
        return true;
    }

    // Used when Crash spell activated. All gone...
    protected void DiscardAllPortalLocations() {

        // Otherworld locations go back to the deck and may be drawn again; the rest are kept in
        // their original order.
        List<Location> remain = new List<Location>();

        foreach ( Location loc in availableLocations ) {
            if ( loc.IsOtherWorld) {
                locationDeck.ReturnLocation( loc );        // can come back in the next ending of this phase
            }
            else {
                remain.Add( loc );
            }
        }

        // The list is replaced by a new object, so copies made earlier by GetAvailableLocations
        // still hold the old set.
        availableLocations = remain;
    }

    protected void RemoveGlobalEffectWithSource(object sourceToRemove) {
        // Effects are matched to the source by reference. Matching ones are removed, and the rest
        // survive into the new list.
        List<GlobalEffect> remainEffects = new List<GlobalEffect>();

        foreach(GlobalEffect effect in activeGlobalEffects) {

            if(effect.Source == sourceToRemove) {
                effect.RemoveEffect();
            } else {
                remainEffects.Add( effect );
            }
        }

        activeGlobalEffects = remainEffects;
    }

    protected void RemoveInvestigatorFromGame(Investigator toRemove) {
        // A null source, for example a non-Investigator cast to null, is ignored.
        if (toRemove == null) {
            return;
        }

        toRemove.InvestigatorBecameInactive();

        // Only Common Items, Unique Items and Spells return to their decks; other inventory types
        // are not returned. The investigator stays in the investigators list.
        List<InventoryItem> inventoryToReturn = toRemove.GetAllInventoryItems();
        foreach ( InventoryItem item in inventoryToReturn ) {
            switch (item.Type ) {
                case InventoryItem.InventoryType.CommonItem:
                    commonDeck.ReturnCard( item );
                    break;
                case InventoryItem.InventoryType.UniqueItem:
                    uniqueDeck.ReturnCard( item );
                    break;
                case InventoryItem.InventoryType.Spell:
                    spellDeck.ReturnCard( item );
                    break;
            }
        }

        toRemove.LeftGame();
    }

    // Gotta do this once to be sure Investigators have the right stamina and sanity scales, etc
    protected void ResolveAncientOneEffects() {

        // Applied once per game, after investigators exist. Nyarlathotep adds monsters to the cup,
        // and Cthulhu lowers each investigator's maximum sanity and stamina by 1, for example 5 to
        // 4.
        switch ( ancientOne.ID ) {
            case AncientOne.AncientOneID.Nyarlathotep:
                monsterCup.AddBlackMaskMonsters();
                break;
            case AncientOne.AncientOneID.Cthulhu:
                foreach ( Investigator investigator in investigators ) {
                    investigator.SetMaxSanity( investigator.MaxSanity - 1 );
                    investigator.SetMaxStamina( investigator.MaxStamina - 1 );
                }
                break;
            default:
                break;
        }
    }

    #endregion
}
