using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base class for all playable investigators.
/// </summary>
public class Investigator
{
    /// <summary>
    /// The identifers for all playable investigators
    /// </summary>
    public enum InvestigatorID
    {
        /// <summary>
        /// Ids are saved as their int value, so inserting or reordering entries changes which
        /// investigator an existing save loads as.
        /// </summary>
        NUN,
        PROFESSOR,
        AUTHOR,
        DILETTANTE,
        PRIVATE_EYE,
        MAGICIAN,
        PSYCHOLOGIST,
        PHOTOGRAPHER,
        SALESMAN,
        STUDENT,
        DOCTOR,
        RESEARCHER,
        SCIENTIST,
        DRIFTER,
        GANGSTER,
        ARCHAEOLOGIST,
        INVALID,
    };

    /// <summary>
    /// The various states an investigator can be in.
    /// </summary>
    public enum InvestigatorState
    {
        /// <summary>
        /// Only the constructor sets Playable; ResetToDefaults restores stamina and sanity but
        /// leaves the state as it is.
        /// </summary>
        Playable,
        Insane,
        Deceased,
    };

    /// <summary>
    /// Save and Load put investigatorPrefix before every key, so each investigator needs its own
    /// prefix or their entries overwrite each other.
    /// </summary>
    public static string kKeyInvestigatorID = "ESInvestigatorID";
    
    private const string kKeyInvestigatorStamina = "ESInvestigatorStamina";
    private const string kKeyInvestigatorSanity = "ESInvestigatorSanity";
    private const string kKeyInvestigatorLocation = "ESInvestigatorLocation";
    private const string kKeyInvestigatorTrophies = "ESInvestigatorTrophies";
    private const string kKeyInvestigatorInventoryCount = "ESInvestigatorInventoryCount";
    private const string kPrefixInventory = "ESInventoryPrefix";
    private const string kKeyInventoryID = "_ESInventoryID";
    private const string kKeyInventoryQty = "_ESInventoryQty";

    private InvestigatorID id;
    private int currentSanity;
    private int maxSanity;
    private string name;
    private string title;
    private string gameTextTitle;
    private string gameText;
    private int currentStamina;
    private int maxStamina;
    protected int trophyCount;

    protected InvestigatorState curState;

    protected Location currentLocation;

    protected bool abilityAlreadyUsed;

    /// <summary>
    /// InventoryAdded keeps one entry per ID with NumberUses as the count, while DrawInventoryItem
    /// and Load append entries directly.
    /// </summary>
    private List<InventoryItem> inventory = new List<InventoryItem> ();

    /// <summary>
    /// StartingItems hands out this list itself, so changes made by a caller alter what
    /// DrawStartingInventory draws.
    /// </summary>
    private List<InventoryItem.InventoryType> startingItems = new List<InventoryItem.InventoryType> ();

    /// <summary>
    /// Initializes a new instance of the <see cref="Investigator"/> class.
    /// </summary>
    /// <param name="newID">The identifier for the investigator</param>
    /// <param name="newName">The name of the investigator</param>
    /// <param name="newTitle">The title of the investigator</param>
    /// <param name="newGameTextTitle">The title of the game effect of the investigator</param>
    /// <param name="newGameText">The text of the game effect of the investigator</param>
    /// <param name="newMaxSanity">The maximum sanity of the investigator</param>
    /// <param name="newMaxStamina">The maximum stamina of the invetigator</param>
    /// <param name="newStartingItems">The items the investigator can start with</param>
    public Investigator(InvestigatorID newID, string newName, string newTitle, string newGameTextTitle, string newGameText, int newMaxSanity,
                        int newMaxStamina, List<InventoryItem.InventoryType> newStartingItems)
    {
        this.id = newID;
        this.name = newName;
        this.title = newTitle;
        this.gameTextTitle = newGameTextTitle;
        this.gameText = newGameText;
        this.currentSanity = this.maxSanity = newMaxSanity;
        this.currentStamina = this.maxStamina = newMaxStamina;
        this.curState = InvestigatorState.Playable;
        // AddRange copies the entries, so later edits to the caller's list have no effect; a null
        // list throws ArgumentNullException.
        this.startingItems.AddRange(newStartingItems);
        this.curState = InvestigatorState.Playable;
    }

    #region Properties

    /// <summary>
    /// Gets the identifier for the investigator
    /// </summary>
    /// <value>The identifier for the investigator</value>
    public InvestigatorID ID
    {
        get
        {
            return this.id;
        }
    }

    /// <summary>
    /// Gets the current sanity of the investigator
    /// </summary>
    /// <value>The current sanity of the investigator</value>
    public int CurrentSanity
    {
        get
        {
            return this.currentSanity;
        }
    }

    /// <summary>
    /// Gets the maximum sanity of the investigator
    /// </summary>
    /// <value>The maximum sanity of the investigator</value>
    public int MaxSanity
    {
        get
        {
            return this.maxSanity;
        }
    }

    /// <summary>
    /// Gets the name of the investigator
    /// </summary>
    /// <value>The name of the investigator</value>
    public string Name
    {
        get
        {
            return this.name;
        }
    }

    /// <summary>
    /// Gets the title of the investigator
    /// </summary>
    /// <value>The title of the investigator</value>
    public string Title
    {
        get
        {
            return this.title;
        }
    }

    /// <summary>
    /// Gets the title of the game effect of the investigator
    /// </summary>
    /// <value>The title of the game effect of the investigator</value>
    public string GameTextTitle
    {
        get
        {
            return this.gameTextTitle;
        }
    }

    /// <summary>
    /// Gets the text of the game effect of the investigator
    /// </summary>
    /// <value>The text of the game effect of the investigator</value>
    public string GameText
    {
        get
        {
            return this.gameText;
        }
    }

    /// <summary>
    /// Gets the current stamina of the investigator
    /// </summary>
    /// <value>The current stamina of the investigator</value>
    public int CurrentStamina
    {
        get
        {
            return this.currentStamina;
        }
    }

    /// <summary>
    /// Gets the maximum stamina of the investigator
    /// </summary>
    /// <value>The maximum stamina of the investigator</value>
    public int MaxStamina
    {
        get
        {
            return this.maxStamina;
        }
    }

    /// <summary>
    /// Gets the current number of trophies the investigator has
    /// </summary>
    /// <value>The current number of trophies the investigator has</value>
    public int Trophies
    {
        get
        {
            return this.trophyCount;
        }
    }

    /// <summary>
    /// Gets the current state of the investigator
    /// </summary>
    /// <value>The current state of the investigator</value>
    public InvestigatorState Status
    {
        get
        {
            return this.curState;
        }
    }

    /// <summary>
    /// Gets the current location of the investigator
    /// </summary>
    /// <value>The current location of the investigator</value>
    public Location Location
    {
        get
        {
            return this.currentLocation;
        }
    }

    /// <summary>
    /// Gets the item types the investigator starts with
    /// </summary>
    /// <value>The item types the investigator starts with</value>
    public List<InventoryItem.InventoryType> StartingItems
    {
        get
        {
            return this.startingItems;
        }
    }

    #endregion Properties

    /// <summary>
    /// Called when the investigator is selected to be the active investigator for the round
    /// </summary>
    public void InvestigatorBecameActive()
    {
        // The *Current listeners live only while this investigator is active; each one added here
        // must be removed in InvestigatorBecameInactive. The *All listeners belong to EnteredGame
        // and LeftGame.
        GameNotificationProcessor gameNotifications = GameNotificationProcessor.Instance;

        gameNotifications.AddEventListener(GameNotification.GameNotificationType.ClueCurrent, this.ListenerClue);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.CommonItemCurrent, this.ListenerCommonItem);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.SanityCurrent, this.ListenerSanity);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.SanityCurrentFull, this.ListenerSanityFull);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.StaminaCurrent, this.ListenerStamina);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.StaminaCurrentFull, this.ListenerStaminaFull);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.UniqueItemCurrent, this.ListenerUniqueItem);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.SpellCurrent, this.ListenerSpell);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.TrophyCurrent, this.ListenerTrophy);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.DiceRolled, this.ListenerDiceRolled);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.ClueUse, this.ListenerClueUsed);

        // All six ability types share ListenerAbilityUsed, so any of them marks this
        // investigator's own ability as used.
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Gangster, this.ListenerAbilityUsed);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Photographer, this.ListenerAbilityUsed);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Professor, this.ListenerAbilityUsed);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Researcher, this.ListenerAbilityUsed);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_PrivateEye, this.ListenerAbilityUsed);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Dilettante, this.ListenerAbilityUsed);

        // Reset on each activation so the start-turn, post-roll and start-location abilities are
        // offered again.
        this.abilityAlreadyUsed = false;
        // ListenerClueUsed clears the flag again once a clue is spent.
        if ( this.id == InvestigatorID.PRIVATE_EYE )
        {
            // The clue token they will start with can still be used
            this.abilityAlreadyUsed = true;
        }

        if ( this.id == InvestigatorID.NUN )
        {
            // The playmat for the investigator really only helps when they are not active
            // therefore this needs to update when they become active
            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_Nun_ReleaseLocks), this);
        }
    }

    /// <summary>
    /// Called when the investigator is no longer the active investigator for the round
    /// </summary>
    public void InvestigatorBecameInactive()
    {
        GameNotificationProcessor gameNotifications = GameNotificationProcessor.Instance;

        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.ClueCurrent, this.ListenerClue);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.CommonItemCurrent, this.ListenerCommonItem);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.SanityCurrent, this.ListenerSanity);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.SanityCurrentFull, this.ListenerSanityFull);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.StaminaCurrent, this.ListenerStamina);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.StaminaCurrentFull, this.ListenerStaminaFull);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.UniqueItemCurrent, this.ListenerUniqueItem);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.SpellCurrent, this.ListenerSpell);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.DiceRolled, this.ListenerDiceRolled);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.ClueUse, this.ListenerClueUsed);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.TrophyCurrent, this.ListenerTrophy);

        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Gangster, this.ListenerAbilityUsed);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Photographer, this.ListenerAbilityUsed);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Professor, this.ListenerAbilityUsed);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Researcher, this.ListenerAbilityUsed);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.InvestigatorAbility_PrivateEye, this.ListenerAbilityUsed);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Dilettante, this.ListenerAbilityUsed);

        if ( this.id == InvestigatorID.NUN )
        {
            // The playmat for the investigator really only helps when they are not active
            // therefore this needs to update when they become inactive
            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_Nun_ReestablishLocks), this);
        }
    }

    /// <summary>
    /// Called when the investigator can no longer play in the game
    /// </summary>
    public void LeftGame()
    {
        this.trophyCount = 0;

        // Entries are dropped without returning cards to their decks or posting
        // InvestigatorInventoryChanged.
        this.inventory.Clear();

        GameNotificationProcessor gameNotifications = GameNotificationProcessor.Instance;

        // Removes only the listeners EnteredGame added; the *Current ones are handled by
        // InvestigatorBecameInactive.
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.ClueAll, this.ListenerClue);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.CommonItemAll, this.ListenerCommonItem);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.SanityAll, this.ListenerSanity);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.StaminaAll, this.ListenerStamina);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.UniqueItemAll, this.ListenerUniqueItem);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.SpellAll, this.ListenerSpell);
        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.TrophyAll, this.ListenerTrophy);

        gameNotifications.RemoveEventListener(GameNotification.GameNotificationType.Ithaqua_Awake, this.ListenerAncientOneAwake);
    }

    public void EnteredGame()
    {
        GameNotificationProcessor gameNotifications = GameNotificationProcessor.Instance;

        // The *All notifications reach this investigator whether or not it is active; LeftGame
        // removes exactly this set.
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.ClueAll, this.ListenerClue);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.CommonItemAll, this.ListenerCommonItem);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.SanityAll, this.ListenerSanity);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.StaminaAll, this.ListenerStamina);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.UniqueItemAll, this.ListenerUniqueItem);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.SpellAll, this.ListenerSpell);
        gameNotifications.AddEventListener(GameNotification.GameNotificationType.TrophyAll, this.ListenerTrophy);

        gameNotifications.AddEventListener(GameNotification.GameNotificationType.Ithaqua_Awake, this.ListenerAncientOneAwake);
    }

    /// <summary>
    /// Called when the investigator should add their starting items to their inventory
    /// </summary>
    public void DrawStartingInventory()
    {
        foreach ( InventoryItem.InventoryType item in this.startingItems )
        {
            // One draw per entry, so a type listed twice draws two; entries go through
            // DrawInventoryItem and are not merged by ID.
            DrawInventoryItem(item);
        }
    }

    /// <summary>
    /// Puts stamina to and from the Investigator.
    /// </summary>
    /// <param name="amt">The amount of stamina to add or remove from Investigator</param>
    public void AffectStamina (int amt)
    {
        int currentStart = this.currentStamina;

        this.currentStamina += amt;

        if ( this.currentStamina > this.maxStamina )
        {
            this.currentStamina = this.maxStamina;
        }

        if ( this.currentStamina != currentStart )
        {
            // The notification carries the requested amt, not the applied change: at 4/5, +3 posts
            // 3 while stamina rises only by 1. At 5/5, +2 changes nothing and posts nothing.
            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorStaminaChanged, amt), this);
        }

        // Checked on every call, even with amt 0, so any call while stamina is already 0 posts
        // InvestigatorDead again. The changed notification above goes out before the value is
        // floored at 0.
        if ( this.currentStamina <= 0 )
        {
            this.curState = InvestigatorState.Deceased;
            this.currentStamina = 0;

            // The effect that triggered the stamina change
            // should then be notified that the ivnestigator
            // should no longer be a valid target

            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorDead, amt), this);
        }
    }

    /// <summary>
    /// Puts sanity to and from the Investigator.
    /// </summary>
    /// <param name="amt">The amount of sanity to add or remove from Investigator</param>
    public void AffectSanity (int amt)
    {
        int currentStart = this.currentSanity;

        this.currentSanity += amt;

        if ( this.currentSanity > this.maxSanity )
        {
            this.currentSanity = this.maxSanity;
        }

        if ( this.currentSanity != currentStart )
        {
            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorSanityChanged, amt), this);
        }

        // Sanity at 0 means Insane, yet the same InvestigatorDead type as for stamina is posted;
        // the type alone does not say which.
        if ( this.currentSanity <= 0 )
        {
            this.curState = InvestigatorState.Insane;
            this.currentSanity = 0;

            // The effect that triggered the sanity change
            // should then be notified that the ivnestigator
            // should no longer be a valid target

            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorDead, amt), this);
        }
    }

    /// <summary>
    /// Gets all of the items this investigator has in their inventory
    /// </summary>
    /// <returns>All of the items the investigator has in it's inventory</returns>
    public List<InventoryItem> GetAllInventoryItems ()
    {
        // The list is a copy, but the items are shared; changing NumberUses on one changes the
        // inventory.
        return new List<InventoryItem> (this.inventory);
    }

    /// <summary>
    /// Gets all of the items in this investigator's inventory which are valid during the given timing phase
    /// </summary>
    /// <param name="timingPhase">The timing phase to check for</param>
    /// <returns>All of the items in this investigator's inventory that are valid during the given timing phase</returns>
    public List<InventoryItem> GetInventory(InventoryItem.InventoryTiming timingPhase)
    {
        // Only items whose Timing equals the phase exactly; the list is new, the items shared.
        List<InventoryItem> items = new List<InventoryItem>();

        foreach ( InventoryItem item in this.inventory )
        {
            if ( item.Timing == timingPhase )
            {
                items.Add(item);
            }
        }

        return items;
    }

    /// <summary>
    /// Allows an investigator to modify the pending notifications to account for an investigator passive abilities
    /// </summary>
    /// <param name="pendingNotifications">The list of notifications that should be changed</param>
    public void ModifyPendingNotificationsForAbilities(List<GameNotification> pendingNotifications)
    {
        bool spell = false;
        bool commonItem = false;
        bool uniqueItem = false;

        // Only the *Current types count, and each is a yes/no, so three pending spells still earn
        // a single extra spell.
        foreach ( GameNotification aNote in pendingNotifications )
        {
            switch ( aNote.ID )
            {
                case GameNotification.GameNotificationType.CommonItemCurrent:
                commonItem = true;
                break;

                case GameNotification.GameNotificationType.SpellCurrent:
                spell = true;
                break;

                case GameNotification.GameNotificationType.UniqueItemCurrent:
                uniqueItem = true;
                break;
            }
        }

        // Test which investigator and what is happening
        if ( this.ID == InvestigatorID.MAGICIAN && spell )
        {
            // Update notification queue
            pendingNotifications.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));

            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation), this);
        }
        else if ( this.ID == InvestigatorID.SALESMAN && commonItem )
        {
            // Appending happens only after the foreach above ends; adding to the list while
            // enumerating it would throw. The branches are exclusive by ID, so at most one ability
            // applies.
            pendingNotifications.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));

            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation), this);
        }
        else if ( this.ID == InvestigatorID.ARCHAEOLOGIST && uniqueItem )
        {
            pendingNotifications.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));

            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation), this);
        }
        else if ( this.ID == InvestigatorID.DRIFTER )
        {
            if ( spell || commonItem || uniqueItem )
            {
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation), this);
                // The Drifter changes nothing here; the pending list itself is passed as the
                // notification source, so its handler can edit it in place.
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_Drifter), pendingNotifications);
            }
        }
    }

    /// <summary>
    /// Called when the investigaor moves into a new location
    /// </summary>
    /// <param name="newLocation">The location the investigator is now located</param>
    public void MoveInvestigatorToLocation (Location newLocation)
    {
        if ( newLocation == null )
        {
            // A null location leaves the current one in place and triggers no ability.
            return;
        }

        this.currentLocation = newLocation;

        // This is code specific to a individual investigator
        if ( this.ID == InvestigatorID.AUTHOR )
        {
            // The Author gains one red and one yellow die on entering an Other World; any other
            // location posts DieReturnWithSource with this investigator as source.
            if ( newLocation.IsOtherWorld )
            {
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation), this);
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.DieRed, 1), this);
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.DieYellow, 1), this);
            }
            else
            {
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.DieReturnWithSource), this);
            }
        }
    }

    /// <summary>
    /// Spends the given number of trophies, if they can afford it
    /// </summary>
    /// <param name="numTrophies">The number of trophies to spend</param>
    /// <returns>True if the investigator could afford the trophies</returns>
    public bool SpendTrophies(int numTrophies)
    {
        // Spending exactly all trophies is allowed; on failure the count is left unchanged.
        if ( numTrophies <= this.trophyCount )
        {
            this.trophyCount -= numTrophies;
            return true;
        }
        return false;
    }

    public bool GetIsInvestigatorAbilityActive()
    {
        // True for the ids that the Get*Ability methods turn into usable items, false for the
        // passive ones.
        switch ( this.id )
        {
            case InvestigatorID.AUTHOR:
            case InvestigatorID.ARCHAEOLOGIST:
            case InvestigatorID.MAGICIAN:
            case InvestigatorID.NUN:
            case InvestigatorID.SCIENTIST:
            case InvestigatorID.SALESMAN:
            case InvestigatorID.STUDENT:
            case InvestigatorID.DRIFTER:
            return false;

            case InvestigatorID.DILETTANTE:
            case InvestigatorID.PRIVATE_EYE:
            case InvestigatorID.GANGSTER:
            case InvestigatorID.PHOTOGRAPHER:
            case InvestigatorID.PROFESSOR:
            case InvestigatorID.PSYCHOLOGIST:
            case InvestigatorID.RESEARCHER:
            case InvestigatorID.DOCTOR:
            return true;
        }

        // INVALID and any id not listed fall through to true.
        return true;
    }

    /// <summary>
    /// Gets the investigator action which occurs at the start of the turn, if any, which is active
    /// </summary>
    /// <returns></returns>
    public InventoryItem GetInvestigatorStartTurnAbility()
    {
        // Each Get*Ability method returns null once the ability is used and otherwise builds a new
        // item per call, only for the ids in its switch.
        if ( this.abilityAlreadyUsed )
        {
            return null;
        }

        InventoryItem newItem = null;
        List<GameNotification> notes = new List<GameNotification>();
        switch ( this.id )
        {
            case InvestigatorID.DOCTOR:
                GameNotification note1 = new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_Doctor);
                notes.Add(note1);
                newItem = new InventoryItem(InventoryItem.InventoryID.Investigator_Doctor, InventoryItem.InventoryType.InvestigatorAbility,
                                            Localization.GetString(Localization.StringKey.Investigator_Doctor_GameEffect_Title),
                                            Localization.GetString(Localization.StringKey.Investigator_Doctor_GameEffect_Text), notes);
                break;

            case InvestigatorID.PSYCHOLOGIST:
                GameNotification note3 = new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_Psychologist);
                notes.Add(note3);
                newItem = new InventoryItem(InventoryItem.InventoryID.Investigator_Psychologist, InventoryItem.InventoryType.InvestigatorAbility,
                                            Localization.GetString(Localization.StringKey.Investigator_Psychologist_GameEffect_Title),
                                            Localization.GetString(Localization.StringKey.Investigator_Psychologist_GameEffect_Text), notes);
                break;
        }

        return newItem;
    }

    /// <summary>
    /// Gets the investigator action which occurs after a dice roll, if any, which is active
    /// </summary>
    /// <returns></returns>
    public InventoryItem GetInvestigatorPostRollAbility()
    {
        // ListenerDiceRolled reopens this for the Professor, Photographer and Gangster after each
        // roll and closes it for the Private Eye, whom ListenerClueUsed reopens.
        if ( this.abilityAlreadyUsed )
        {
            return null;
        }

        InventoryItem newItem = null;
        List<GameNotification> notes = new List<GameNotification>();
        GameNotification note;
        switch ( this.id )
        {
            case InvestigatorID.PROFESSOR:
                note = new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_Professor);
                notes.Add(note);
                newItem = new InventoryItem(InventoryItem.InventoryID.Investigator_Professor, InventoryItem.InventoryType.InvestigatorAbility,
                                            Localization.GetString(Localization.StringKey.Investigator_Professor_GameEffect_Title),
                                            Localization.GetString(Localization.StringKey.Investigator_Professor_GameEffect_Text), notes);
                break;

            case InvestigatorID.GANGSTER:
                note = new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_Gangster);
                notes.Add(note);
                newItem = new InventoryItem(InventoryItem.InventoryID.Investigator_Gangster, InventoryItem.InventoryType.InvestigatorAbility,
                                            Localization.GetString(Localization.StringKey.Investigator_Gangster_GameEffect_Title),
                                            Localization.GetString(Localization.StringKey.Investigator_Gangster_GameEffect_Text), notes);
                break;

            case InvestigatorID.PHOTOGRAPHER:
                note = new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_Photographer);
                notes.Add(note);
                newItem = new InventoryItem(InventoryItem.InventoryID.Investigator_Photographer, InventoryItem.InventoryType.InvestigatorAbility,
                                            Localization.GetString(Localization.StringKey.Investigator_Photographer_GameEffect_Title),
                                            Localization.GetString(Localization.StringKey.Investigator_Photographer_GameEffect_Text), notes);
                break;

            case InvestigatorID.RESEARCHER:
                note = new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_Researcher);
                notes.Add(note);
                newItem = new InventoryItem(InventoryItem.InventoryID.Investigator_Researcher, InventoryItem.InventoryType.InvestigatorAbility,
                                            Localization.GetString(Localization.StringKey.Investigator_Researcher_GameEffect_Title),
                                            Localization.GetString(Localization.StringKey.Investigator_Researcher_GameEffect_Text), notes);
                break;

            case InvestigatorID.PRIVATE_EYE:
                note = new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_PrivateEye);
                notes.Add(note);
                newItem = new InventoryItem(InventoryItem.InventoryID.Investigator_PrivateEye, InventoryItem.InventoryType.InvestigatorAbility,
                                            Localization.GetString(Localization.StringKey.Investigator_PrivateEye_GameEffect_Title),
                                            Localization.GetString(Localization.StringKey.Investigator_PrivateEye_GameEffect_Text), notes);
                break;
        }

        return newItem;
    }

    /// <summary>
    /// Gets the investigator action which occurs after entering a locaiton for the first time that turn, if any, which is active
    /// </summary>
    /// <returns></returns>
    public InventoryItem GetInvestigatorStartLocationAbility()
    {
        if ( this.abilityAlreadyUsed )
        {
            return null;
        }
        
        InventoryItem newItem = null;
        List<GameNotification> notes = new List<GameNotification>();
        GameNotification note;

        switch ( this.id )
        {
            case InvestigatorID.DILETTANTE:
                note = new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_Dilettante);
                notes.Add(note);
                newItem = new InventoryItem(InventoryItem.InventoryID.Investigator_Dilettante, InventoryItem.InventoryType.InvestigatorAbility,
                                            Localization.GetString(Localization.StringKey.Investigator_Dilettante_GameEffect_Title),
                                            Localization.GetString(Localization.StringKey.Investigator_Dilettante_GameEffect_Text), notes);
                break;
        }

        return newItem;
    }

    /// <summary>
    /// Called when the investigator gains an item
    /// </summary>
    /// <param name="toAdd">The item to add to the investigator's inventory</param>
    public void InventoryAdded(InventoryItem toAdd)
    {
        bool foundCopy = false;

        foreach ( InventoryItem item in this.inventory )
        {
            // Items merge by ID: uses add onto the held entry and toAdd itself is not stored, so a
            // later Contains(toAdd) by the caller is false. A held clue with 2 uses plus one with
            // 1 becomes a single entry with 3.
            if ( item.ID == toAdd.ID )
            {
                item.NumberUses += toAdd.NumberUses;
                foundCopy = true;
                break;
            }
        }

        if ( !foundCopy )
        {
            this.inventory.Add(toAdd);
        }
    }

    /// <summary>
    /// Called when the investigator discards an item
    /// </summary>
    /// <param name="toDiscard">The item to discard</param>
    public void InventoryDiscarded(InventoryItem toDiscard)
    {
        // Items not held are ignored, and no InvestigatorInventoryChanged is posted for them.
        if ( this.inventory.Contains(toDiscard) )
        {
            // With several uses, the held entry keeps the rest and a new item built from the same
            // ID, type, timing, text and a copy of the effects is what goes back to the deck; 3
            // uses leave 2 held.
            if ( toDiscard.NumberUses <= 1 )
            {
                this.inventory.Remove(toDiscard);
            }
            else
            {
                --toDiscard.NumberUses;
                toDiscard = new InventoryItem(toDiscard.ID, toDiscard.Type, toDiscard.Timing, toDiscard.Name, toDiscard.GameText, new List<GameNotification>(toDiscard.Effects));
            }

            // Clues and ability items match no case, so they return to no deck.
            switch ( toDiscard.Type )
            {
                case InventoryItem.InventoryType.Spell:
                GameModel.Instance.spellDeck.ReturnCard(toDiscard);
                break;

                case InventoryItem.InventoryType.UniqueItem:
                GameModel.Instance.uniqueDeck.ReturnCard(toDiscard);
                break;

                case InventoryItem.InventoryType.CommonItem:
                GameModel.Instance.commonDeck.ReturnCard(toDiscard);
                break;
            }

            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorInventoryChanged), this);
        }
    }

    /// <summary>
    /// Called when the investigator uses an item
    /// </summary>
    /// <param name="used"></param>
    public void InventoryUsed(InventoryItem used)
    {
        // Professor, Gangster and Photographer are not listed; their flag is set through
        // ListenerAbilityUsed and cleared again by ListenerDiceRolled after each roll.
        if ( used.ID == InventoryItem.InventoryID.Investigator_Psychologist ||
             used.ID == InventoryItem.InventoryID.Investigator_Researcher ||
             used.ID == InventoryItem.InventoryID.Investigator_Doctor ||
             used.ID == InventoryItem.InventoryID.Investigator_Dilettante ||
             used.ID == InventoryItem.InventoryID.Investigator_PrivateEye )
        {
            // There is only one use per Legend so just turn off the ability
            this.abilityAlreadyUsed = true;

            if ( used.ID == InventoryItem.InventoryID.Investigator_Dilettante )
            {
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.DieRed, 1), this);
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.DieYellow, 1), this);
            }

            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationUnavailable), this);
        }

        // Same use-or-remove rule as InventoryDiscarded. This part runs only for held items, while
        // the ability flag above is set even for items not in the inventory.
        if ( this.inventory.Contains(used) )
        {
            if ( used.NumberUses <= 1 )
            {
                this.inventory.Remove(used);
            }
            else
            {
                --used.NumberUses;
                used = new InventoryItem(used.ID, used.Type, used.Timing, used.Name, used.GameText, new List<GameNotification>(used.Effects));
            }

            switch ( used.Type )
            {
                case InventoryItem.InventoryType.Spell:
                GameModel.Instance.spellDeck.ReturnCard(used);
                break;

                case InventoryItem.InventoryType.UniqueItem:
                GameModel.Instance.uniqueDeck.ReturnCard(used);
                break;

                case InventoryItem.InventoryType.CommonItem:
                GameModel.Instance.commonDeck.ReturnCard(used);
                break;
            }

            GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorInventoryChanged), this);
        }
    }

    /// <summary>
    /// Removes the specified amount of clues from the investigator
    /// </summary>
    /// <param name="amount">The number of clues to remove</param>
    public void RemoveClues(int amount)
    {
        foreach (InventoryItem theItem in this.inventory )
        {
            if ( theItem.Type == InventoryItem.InventoryType.Clue )
            {
                // Each InventoryUsed call takes one use from the first clue entry. With 2 clues
                // and amount 3: 2 becomes 1, then the entry is removed, and the third call finds
                // it missing and does nothing. A zero or negative amount removes nothing.
                for ( int i = 0; i < amount; ++i )
                {
                    InventoryUsed(theItem);
                }
                // The break must follow straight after, since InventoryUsed may have removed the
                // entry from the list being enumerated, and moving to the next entry would then
                // throw.
                break;
            }
        }
    }

    /// <summary>
    /// Gets the number of items in the investigator's inventory of the given InventoryType
    /// </summary>
    /// <param name="typeToCheck">The type of inventory item to count</param>
    /// <returns>The number of items in the investigator's inv of the given InventoryType</returns>
    public int NumberOfInventoryType(InventoryItem.InventoryType typeToCheck)
    {
        int total = 0;

        foreach ( InventoryItem theItem in this.inventory )
        {
            if ( theItem.Type == typeToCheck )
            {
                // Counts entries, not uses: one clue entry with 3 uses counts as 1.
                ++total;
            }
        }

        return total;
    }

    public void ResetToDefaults()
    {
        // Inventory, location, state and the ability flag are left as they are, and no
        // notification is posted.
        this.currentStamina = this.maxStamina;
        this.currentSanity = this.maxSanity;

        this.trophyCount = 0;
    }

    #region Modification methods
    // Modification methods are for abilities which cause a permenant
    // change to investigate stats.

    public override string ToString()
    {
        string print = string.Format("Investigator: ID={0}, Sanity:{1}/{2}, Stamina:{3}/{4}\n",
                                     this.ID, this.CurrentSanity, this.MaxSanity, this.CurrentStamina, this.MaxStamina);
        print += "INVENTORY: " + this.inventory.Count;
        foreach (InventoryItem theItem in this.inventory )
        {
            print += "\n-" + theItem.ToString();
        }
        return print;
    }

    public void SetMaxStamina(int newValue)
    {
        this.maxStamina = newValue;

        // Lowering the max below current clamps through AffectStamina(0): at 6/7, a max of 4 gives
        // 4/4 and posts a change of 0. A max of 0 or less also marks the investigator Deceased.
        // Raising the max leaves current as it is.
        if ( this.currentStamina > this.maxStamina )
        {
            // Trigger an adjust which will adjust current to max
            AffectStamina(0);
        }
    }

    public void SetMaxSanity(int newValue)
    {
        this.maxSanity = newValue;

        // Same as SetMaxStamina; a max of 0 or less marks the investigator Insane.
        if ( this.currentSanity > this.maxSanity )
        {
            // Trigger an adjust which will adjust current to max
            AffectSanity(0);
        }
    }

    /// <summary>
    /// Saves off the investigator
    /// </summary>
    /// <param name="investigatorPrefix">The prefix to prepend to the saved data</param>
    public void Save(string investigatorPrefix)
    {
        // Max values, state and the ability flag are not written; Load derives the state from the
        // saved stamina and sanity.
        string key = investigatorPrefix + kKeyInvestigatorID;
        PreviewLabs.PlayerPrefs.SetInt(key, (int)this.id);

        key = investigatorPrefix + kKeyInvestigatorStamina;
        PreviewLabs.PlayerPrefs.SetInt(key, this.currentStamina);

        key = investigatorPrefix + kKeyInvestigatorSanity;
        PreviewLabs.PlayerPrefs.SetInt(key, this.currentSanity);

        key = investigatorPrefix + kKeyInvestigatorLocation;
        // currentLocation must be set before saving, since its ID is read here; only
        // MoveInvestigatorToLocation and Load assign it.
        PreviewLabs.PlayerPrefs.SetInt(key, (int)this.currentLocation.ID);

        key = investigatorPrefix + kKeyInvestigatorTrophies;
        PreviewLabs.PlayerPrefs.SetInt(key, this.trophyCount);

        key = investigatorPrefix + kKeyInvestigatorInventoryCount;
        // The count bounds what Load reads, so entries left under higher indexes by an earlier,
        // longer save are ignored.
        PreviewLabs.PlayerPrefs.SetInt(key, this.inventory.Count);

        int index = 0;
        foreach ( InventoryItem item in this.inventory )
        {
            // Entry keys join prefix, kPrefixInventory, index and suffix: prefix "P1" and index 0
            // give "P1ESInventoryPrefix0_ESInventoryID".
            string prefix = investigatorPrefix + kPrefixInventory + index.ToString();
            
            key = prefix + kKeyInventoryID;
            PreviewLabs.PlayerPrefs.SetInt(key, (int)item.ID);

            key = prefix + kKeyInventoryQty;
            PreviewLabs.PlayerPrefs.SetInt(key, item.NumberUses);

            ++index;
        }
    }

    /// <summary>
    /// Loads an investigator
    /// </summary>
    /// <param name="investigatorPrefix">The prefix to look for attached to the key words</param>
    public void Load(string investigatorPrefix)
    {
        string key = investigatorPrefix + kKeyInvestigatorID;
        InvestigatorID loadingID = (InvestigatorID)PreviewLabs.PlayerPrefs.GetInt(key);
        // A mismatch is only logged; loading carries on into this object.
        if ( loadingID != this.id )
        {
            Debug.LogError("Unable to load the investigator saved as the ids do not match. CreatedID: " + this.id + " SavedID: " + loadingID);
        }

        key = investigatorPrefix + kKeyInvestigatorStamina;
        this.currentStamina = PreviewLabs.PlayerPrefs.GetInt(key);
        if ( this.currentStamina <= 0 )
        {
            this.curState = Investigator.InvestigatorState.Deceased;
        }

        key = investigatorPrefix + kKeyInvestigatorSanity;
        this.currentSanity = PreviewLabs.PlayerPrefs.GetInt(key);
        // Checked after stamina, so when both are 0 or below the state ends as Insane. A positive
        // value never sets Playable back.
        if ( this.currentSanity <= 0 )
        {
            this.curState = Investigator.InvestigatorState.Insane;
        }

        key = investigatorPrefix + kKeyInvestigatorLocation;
        Location.LocationID desiredLoc = (Location.LocationID)PreviewLabs.PlayerPrefs.GetInt(key);
        List<Location> locations = GameModel.Instance.GetAvailableLocations();
        // If the saved location is not among the available locations, currentLocation keeps its
        // previous value.
        foreach ( Location theLoc in locations )
        {
            if ( theLoc.ID == desiredLoc )
            {
                this.currentLocation = theLoc;
                break;
            }
        }

        key = investigatorPrefix + kKeyInvestigatorTrophies;
        this.trophyCount = PreviewLabs.PlayerPrefs.GetInt(key);

        key = investigatorPrefix + kKeyInvestigatorInventoryCount;
        int numInventoryItems = PreviewLabs.PlayerPrefs.GetInt(key);

        // Loaded items are appended to whatever the inventory already holds, without merging, so
        // this expects an empty inventory.
        for ( int i = 0; i < numInventoryItems; ++i )
        {
            string prefix = investigatorPrefix + kPrefixInventory + i.ToString();
            
            key = prefix + kKeyInventoryID;
            InventoryItem.InventoryID desiredItem = (InventoryItem.InventoryID)PreviewLabs.PlayerPrefs.GetInt(key);

            InventoryItem.InventoryType type = InventoryItem.ConvertIDToInventoryType(desiredItem);

            InventoryItem newItem = null;
            switch ( type )
            {
                case InventoryItem.InventoryType.Clue:
                newItem = InventoryItem.GetClueToken();
                break;

                case InventoryItem.InventoryType.CommonItem:
                // Cards are taken from the decks by the saved ID; the saved quantity then
                // overwrites NumberUses below.
                newItem = GameModel.Instance.commonDeck.DrawCard(desiredItem);
                break;

                case InventoryItem.InventoryType.UniqueItem:
                newItem = GameModel.Instance.uniqueDeck.DrawCard(desiredItem);
                break;

                case InventoryItem.InventoryType.Spell:
                newItem = GameModel.Instance.spellDeck.DrawCard(desiredItem);
                break;
            }

            key = prefix + kKeyInventoryQty;
            newItem.NumberUses = PreviewLabs.PlayerPrefs.GetInt(key);

            this.inventory.Add(newItem);
        }
    }
    #endregion

    #region Listeners

    /// <summary>
    /// Marks the investigator's ability as used
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerAbilityUsed(GameNotification theEvent)
    {
        // Stays set until the next activation, a dice roll for the Professor, Photographer or
        // Gangster, or a used clue for the Private Eye.
        this.abilityAlreadyUsed = true;
    }

    /// <summary>
    /// If an effect tries to remove an inventory item from the investigator
    /// then this listener ensures the correct process is followed
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerClue(GameNotification theEvent)
    {
        // Any negative Data removes exactly one clue, so -3 removes 1. The use is taken straight
        // off the entry, without InventoryUsed and without posting InvestigatorInventoryChanged.
        if ( theEvent.Data < 0 )
        {
            // Mythos losses are ignored for the Nun; the passive activation is posted only while
            // she is the active investigator.
            if ( this.id == InvestigatorID.NUN &&
                 theEvent.Source is MythosEffect )
            {
                if ( GameModel.Instance.ActiveInvestigator == this )
                {
                    GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation), this);
                }
                return;
            }

            // We don't really need to know what to lose, just lose one
            InventoryItem removeMe = null;
            foreach ( InventoryItem item in this.inventory )
            {
                if ( item.Type == InventoryItem.InventoryType.Clue )
                {
                    removeMe = item;
                    break;
                }
            }

            if ( removeMe != null )
            {
                --removeMe.NumberUses;
                if ( removeMe.NumberUses <= 0 )
                {
                    this.inventory.Remove(removeMe);
                }
            }
        }
        else
        {
            // Each clue token merges into one entry through InventoryAdded; Data 0 adds nothing.
            for ( int i = 0; i < theEvent.Data; ++i )
            {
                this.InventoryAdded(InventoryItem.GetClueToken());
            }
        }
    }

    /// <summary>
    /// Makes the private eye's ability available again once a clue is used
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerClueUsed(GameNotification theEvent)
    {
        // Runs on any ClueUse while this investigator is active, whatever the clue was spent on.
        if ( this.id == InvestigatorID.PRIVATE_EYE )
        {
            this.abilityAlreadyUsed = false;
        }
    }

    /// <summary>
    /// If an effect tries to remove an inventory item from the investigator
    /// then this listener ensures the correct process is followed
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerCommonItem(GameNotification theEvent)
    {
        // As with clues, any negative Data loses only one common item, but this one goes through
        // InventoryDiscarded and so returns to the common deck.
        if ( theEvent.Data < 0 )
        {
            if ( this.id == InvestigatorID.NUN &&
                 theEvent.Source is MythosEffect )
            {
                if ( GameModel.Instance.ActiveInvestigator == this )
                {
                    GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation), this);
                }
                return;
            }
            // We don't really need to know what to lose, just lose one
            InventoryItem removeMe = null;
            foreach ( InventoryItem item in this.inventory )
            {
                if ( item.Type == InventoryItem.InventoryType.CommonItem )
                {
                    removeMe = item;
                    break;
                }
            }

            if ( removeMe != null )
            {
                this.InventoryDiscarded(removeMe);
            }
        }
        else
        {
            for ( int i = 0; i < theEvent.Data; ++i )
            {
                this.InventoryAdded(GameModel.Instance.commonDeck.DrawCard());
            }
        }
    }

    protected void ListenerDiceRolled(GameNotification theEvent)
    {
        // Registered only while this investigator is active.
        switch ( this.id )
        {
                // These investigators have limited use passives which can be used after each roll
            case InvestigatorID.PROFESSOR:
            case InvestigatorID.PHOTOGRAPHER:
            case InvestigatorID.GANGSTER:
                this.abilityAlreadyUsed = false;
                break;

                // Private Eye have to turn off their passives after a roll
            case InvestigatorID.PRIVATE_EYE:
                this.abilityAlreadyUsed = true;
                break;
        }
    }
    /// <summary>
    /// Applies a sanity change to the investigator
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerSanity(GameNotification theEvent)
    {
        // The Nun ignores every sanity change from a MythosEffect, gains as well as losses;
        // stamina has no such check.
        if ( this.id == InvestigatorID.NUN &&
             theEvent.Source is MythosEffect )
        {
            if ( GameModel.Instance.ActiveInvestigator == this )
            {
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation), this);
            }
            return;
        }
        AffectSanity(theEvent.Data);
    }

    /// <summary>
    /// Restores the investigator's sanity to its maximum
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerSanityFull(GameNotification theEvent)
    {
        // Bypasses AffectSanity: the change notification is posted even when the difference is 0,
        // and an Insane state is not cleared. At 2/5 it posts 3.
        int changedBy = this.maxSanity - this.currentSanity;

        this.currentSanity = this.maxSanity;

        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorSanityChanged, changedBy), this);
    }

    /// <summary>
    /// If an effect tries to remove an inventory item from the investigator
    /// then this listener ensures the correct process is followed
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerSpell(GameNotification theEvent)
    {
        // Same rule as common items: one spell is discarded for any negative Data, otherwise Data
        // spells are drawn.
        if ( theEvent.Data < 0 )
        {
            if ( this.id == InvestigatorID.NUN &&
                 theEvent.Source is MythosEffect )
            {
                if ( GameModel.Instance.ActiveInvestigator == this )
                {
                    GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation), this);
                }
                return;
            }
            // We don't really need to know what to lose, just lose one
            InventoryItem removeMe = null;
            foreach ( InventoryItem item in this.inventory )
            {
                if ( item.Type == InventoryItem.InventoryType.Spell )
                {
                    removeMe = item;
                    break;
                }
            }

            if ( removeMe != null )
            {
                this.InventoryDiscarded(removeMe);
            }
        }
        else
        {
            for ( int i = 0; i < theEvent.Data; ++i )
            {
                this.InventoryAdded(GameModel.Instance.spellDeck.DrawCard());
            }
        }
    }

    /// <summary>
    /// Applies a stamina change to the investigator
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerStamina(GameNotification theEvent)
    {
        AffectStamina(theEvent.Data);
    }

    /// <summary>
    /// Restores the investigator's stamina to its maximum
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerStaminaFull(GameNotification theEvent)
    {
        // Same as ListenerSanityFull: at 1/4 it posts 3, a difference of 0 is still posted, and a
        // Deceased state stays.
        int changedBy = this.maxStamina - this.currentStamina;

        this.currentStamina = this.maxStamina;

        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorStaminaChanged, changedBy), this);
    }

    /// <summary>
    /// Adds or removes trophies, never going below zero
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerTrophy(GameNotification theEvent)
    {
        // Floored at zero: 2 trophies and Data -5 leave 0.
        this.trophyCount += theEvent.Data;

        if ( this.trophyCount < 0 )
        {
            this.trophyCount = 0;
        }
    }

    /// <summary>
    /// Adds unique items drawn for the investigator; losses are ignored
    /// </summary>
    /// <param name="theEvent"></param>
    protected void ListenerUniqueItem(GameNotification theEvent)
    {
        if ( theEvent.Data < 0 )
        {
        }
        else
        {
            for ( int i = 0; i < theEvent.Data; ++i )
            {
                this.InventoryAdded(GameModel.Instance.uniqueDeck.DrawCard());
            }
        }
    }

    /// <summary>
    /// Listens for ithaqua to awake and causes spells/weapons/etc to sometimes blow away
    /// </summary>
    /// <param name="theEvent">Unused</param>
    protected void ListenerAncientOneAwake(GameNotification theEvent)
    {
        // ActiveAncientOne must be set; only Ithaqua has an effect here.
        AncientOne activeAncientOne = GameModel.Instance.ActiveAncientOne;

        switch ( activeAncientOne.ID )
        {
            case AncientOne.AncientOneID.Ithaqua:
            Debug.Log("Ithaqua awake effect.");

            // Walks the list backwards so RemoveAt does not shift an unvisited entry into the
            // current slot. A removed entry goes with all its NumberUses and is not returned to
            // any deck; clues and ability items are never removed here.
            for ( int i = this.inventory.Count - 1; i >= 0; --i )
            {
                if ( this.inventory[i].Type == InventoryItem.InventoryType.Spell ||
                     this.inventory[i].Type == InventoryItem.InventoryType.UniqueItem ||
                     this.inventory[i].Type == InventoryItem.InventoryType.CommonItem )
                {
                    if ( RandFuncs.RndRange(2) == 0 )
                    {
                        Debug.Log("Removing " + this.inventory[i].Name + " due to Ithaqua effect.");
                        this.inventory.RemoveAt(i);
                    }
                }
            }
            break;
        }
    }
    #endregion Listeners

    /// <summary>
    /// Draws the given item type from the appropriate deck and adds it to the investigator's inventory
    /// </summary>
    /// <param name="typeToDraw">The InventoryType to draw</param>
    protected void DrawInventoryItem(InventoryItem.InventoryType typeToDraw)
    {
        GameModel gameModel = GameModel.Instance;
        InventoryItem newItem = null;
        switch ( typeToDraw )
        {
            case InventoryItem.InventoryType.CommonItem:
            newItem = gameModel.commonDeck.DrawCard();
            break;

            case InventoryItem.InventoryType.Spell:
            newItem = gameModel.spellDeck.DrawCard();
            break;

            case InventoryItem.InventoryType.UniqueItem:
            newItem = gameModel.uniqueDeck.DrawCard();
            break;

            case InventoryItem.InventoryType.Clue:
            newItem = InventoryItem.GetClueToken();
            break;
        }

        // Types other than the four cases, such as InvestigatorAbility, add nothing. The item is
        // appended without merging by ID.
        if ( newItem != null )
        {
            this.inventory.Add(newItem);
        }
    }
}
