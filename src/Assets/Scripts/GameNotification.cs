using UnityEngine;

public class GameNotification {
	
	public enum GameNotificationType
	{
		AllyCurrent,
		AllyAll,
		AncientOneAwake,
		AOBattleTurnFinished,
		ClockAdvance,
		ClueUse,
		ClueCurrent,
		ClueAll,
		CommonItemCurrent,
		CommonItemAll,
		DefeatMonster,
		DiceRolled,
		DiscardTerrorDice,
		DieGreen,
		DieRed,
		DieYellow,
		DieReturnWithSource,
		Doom,
		ElderSign,
		InventoryRewardCurrent,
		InventoryUse_Available,
		InventoryUse_Unavailable,
		InvestigatorFocus,
		InvestigatorDead,
		LocationNew,
		LocationSuccess,
		LocationFailure,
		GameOver_ElderSignVictory,
		GameOver_DoomTrackVictory,
		GameOver_AllDead,
		GameOver_Resign,
		GateOpens,
		Midnight,					
		Monster,
		MonsterWasDefeated,   //Agnes, Azathoth
		Monster2OnLocation, //Two of monster ids on same location (Old Man Jenkins)
		ResultToAny,
		ResultToLore,
		ResultToPeril,
		SanityAnyFull,
		SanityCurrentFull,
		SanityCurrent,
		SanityAll,
		SpawnMonsterOnThisCard,
		SpellCurrent,
		SpellAll,
		SpellLock,
		StaminaAnyFull,
		StaminaCurrentFull,
		StaminaCurrent,
		StaminaAll,
		TaskComplete,
		TerrorEffect,
		TerrorLocationFail,
		TrophyCurrent,
		TrophyAll,
		UseSpell,
		UseCommon,
		UseUnique,
		UniqueItemCurrent,
		UniqueItemAll,
		GlobalRemoveWithSource,
		GlobalLocationTasksAnyOrder,
		GlobalSpellUniqueItemsNoUse,
		GlobalSanityStaminaModifier,		//everyone gets 1 more stamina or sanity than normal (used for Azathoth)
		GlobalTaskInvestigationModifier,	//all tasks take 1 more investigation success than normal (used for azathoth)
		GlobalLocationsGainDiscardTerrorDice, //all locations gain a terror effect of discard all focus dice (used for cthulhu)
		EachDiscardSpell,
		PortalDiscardAll,
		LocationAdditional,
		
		//for AncientOne Doom Victory Handling
		DoomUnlessAtLeast1Clue,
		DoomUnless1Spell,
		DoomUnless1Unique,
		DoomUnless1Common,
		DoomUnlessAll2MoreSanity,
		DoomUnlessAll2MoreStamina,
		DoomUnless2OrFewerMonsters,
		DoomUnless1Ally,
				
		//for ancient one handling
		Azathoth_Attack,
		Azathoth_Awake,
		Azathoth_Global,
		Cthulhu_Global,
		Cthulhu_Attack,
		Cthulhu_Awake,
		Hastur_Global,
		Hastur_Attack,
		Hastur_Awake,
		Ithaqua_Global,
		Ithaqua_Attack,
		Ithaqua_Awake,
		Nyarlathotep_Global,
		Nyarlathotep_Attack,
		Nyarlathotep_Awake,
		Shub_Global,
		Shub_Attack,
		Shub_Awake,
		Yig_Global,
		Yig_Awake,
		Yig_Attack,
		Yog_Global,
		Yog_Attack,
		Yog_Awake,
		
		//For Investigator Abilities
		InvestigatorAbility_Gangster,
		InvestigatorAbility_PrivateEye,
		InvestigatorAbility_Professor,
		InvestigatorAbility_Photographer,
		InvestigatorAbility_Doctor,
		InvestigatorAbility_Psychologist,
		InvestigatorAbility_Researcher,
		InvestigatorAbility_Dilettante,
		InvestigatorAbility_Drifter,
		InvestigatorAbility_ActiveActivationAvailable,
		InvestigatorAbility_ActiveActivationUnavailable, 	//this notification is posted when an action is attempted, but is not allowed
		InvestigatorAbility_PassiveActivation,				//used for passive abilities
		
		//CharacterStatusPanel Notifications
		NewInvestigator,				//when a new investigator is set
		DieStateChanged,				//whenever a die changes any state
		InvestigatorSanityChanged,     //when (in)/sanity amount changes
		InvestigatorStaminaChanged,    //when (de)/stamina amount changes
		InvestigatorInventoryChanged,  //when inventory changes
		AncientOneDoomChanged,			//when ancient one doom changes
		AncientOneElderSignChanged,		//when ancient one elder sign changes
		DoomClockChanged,				//when the game's doom clock changes
		
		//For Nun ability
		InvestigatorAbility_Nun_ReleaseLocks,
		InvestigatorAbility_Nun_ReestablishLocks
	}
	
	protected GameNotificationType type;
	protected int data;
	protected object source;
	protected object target;

	public GameNotification (GameNotificationType newID) {
		type = newID;
		data = 1;
	}
		
	public GameNotification (GameNotificationType newID, int newData) {
		type = newID;
		data = newData;
	}
	
	public GameNotificationType ID
	{
		get { return type; }
	}
	
	public int Data
	{
		get { return data; }
	}

	public object Source {
		set { source = value; }
		get { return source; }
	}
	
	public object Target {
		set { target = value; }
		get { return target; }
	}
	
	public bool IsNegativeEffect() {
		bool retVal = false;
		switch (type)
		{
		case GameNotificationType.StaminaCurrent: 
		case GameNotificationType.StaminaAll:  
		case GameNotificationType.TrophyCurrent: 
		case GameNotificationType.TrophyAll: 
		case GameNotificationType.SanityCurrent: 
		case GameNotificationType.SanityAll: 
			{
				if (data < 0)
				{
					retVal = true;
				}				
			}
			break;
		case GameNotificationType.ClockAdvance:
			retVal = true;
			break;
		}
		return retVal;
	}
}
