/*
 * Describes one card or token: its ID, category, the phase of the turn when it may be used,
 * localized name and text, the game notifications it triggers, and a use count. The three
 * constructors differ only in whether timing defaults to PreRoll and uses default to 1, and each
 * one stamps the item as Source on its effect notifications. UseItem posts those notifications
 * through the GameNotificationProcessor singleton, which hands each one to
 * GameModel.ProcessNotification and notifies listeners only if that call accepts it.
 * ConvertIDToInventoryType maps the common, spell, unique and clue IDs to their category.
 */
using UnityEngine;
using System.Collections.Generic;

//For Associating with bag items
public class InventoryItem {	
	
	/// <summary>
	/// Clue is pinned to 0 and the rest follow in declaration order, so inserting an entry in the
	/// middle renumbers every later ID, along with any value stored or compared as an int.
	/// </summary>
	public enum InventoryID
	{
		Clue = 0, 
		
		Investigator_Professor, 
		Investigator_Gangster, 
		Investigator_Photographer, 
		Investigator_Researcher, 
		Investigator_Dilettante, 
		Investigator_Doctor, 
		Investigator_PrivateEye,
		Investigator_Psychologist,
		
		Common_38Revolver,
		Common_45Automatic,
		Common_Axe,
		Common_Dynamite,
		Common_Food,
		Common_OldJournal,
		Common_Knife,
		Common_Lantern,
		Common_LuckyCigarette,
		Common_Shotgun,
		Common_TommyGun,
		Common_Whiskey,
		
		Spell_BindMonster,
		Spell_CloudMemory,
		Spell_DreadCurseOfAzathoth,
		Spell_EnchantWeapon,
		Spell_FindGate,
		Spell_FleshWard,
		Spell_Heal,
		Spell_MistsOfReleh,
		Spell_RedSignOfShuddeMell,
		Spell_Shrivelling,
		Spell_VoiceOfRa,
		Spell_Wither,
		
		Unique_AlienStatue,
		Unique_BlueWatcherOfThePyramid,
		Unique_BookOfDzyan,
		Unique_CultesDesGoules,
		Unique_FluteOfTheOuterGods,
		Unique_HealingStone,
		Unique_LampOfAlhazred,
		Unique_NamelessCults,
		Unique_Necronomicon,
		Unique_RubyOfRlyeh,
		Unique_SwordOfGlory,
		Unique_TheKingInYellow,
		
		Ally_AnnaKaslow,
		Ally_Duke,
		Ally_EricColt,
		Ally_ProfesorArmitage,
		Ally_RichardUptonPickman,
		Ally_RubyStandish,
		Ally_ThomasEMalone,
		Ally_TomMurphys
	}
	
	public enum InventoryType
	{
		CommonItem,	
		Focus,
		InvestigatorAbility,
		UniqueItem,
		Spell,
		Ally,
		Clue,
		Duke,
		Any,	//this is used for the dynamite effect
	}
	
	//For Associating with when in the turn the effect can be used
	public enum InventoryTiming
	{
		Anytime,
		Move,
		PostRoll,
		PreRoll,
		PreAndPostRollAfterInitialRoll	//this is when the die is first rolled, there is no initial pass/fail (and there are no use restrictions, only requirement), but then to apply the effect, the investigator that obtained the focus has to wait to see who rolls next
	}
	
	private InventoryID id;
	private InventoryType type;
	/// <summary>
	/// Kept as PreRoll by the first constructor, which takes no timing argument.
	/// </summary>
	private InventoryTiming timing = InventoryTiming.PreRoll;
	private string name;
	private string gameText;	
	/// <summary>
	/// The caller's list is kept by reference rather than copied, and the notifications in it are
	/// reused on every UseItem call.
	/// </summary>
	private List<GameNotification> effects;
	/// <summary>
	/// 1 unless the third constructor supplies a count; the public setter lets any caller change
	/// it, and UseItem itself leaves it unchanged.
	/// </summary>
	private int numUses;
	
	/// <summary>
	/// RegisterEventSource has to run after effects is assigned, and it iterates the list, so a
	/// null effects list throws here.
	/// </summary>
	public InventoryItem (InventoryID newID, InventoryType inventoryType, string inventoryName, string inventoryGameText, List<GameNotification> inventoryEffects)
	{
		id = newID;
		type = inventoryType;
		name = inventoryName;
		gameText = inventoryGameText;
		effects = inventoryEffects;
		numUses = 1;
		
		RegisterEventSource();
	}
	
	public InventoryItem (InventoryID newID, InventoryType newType, InventoryTiming newTiming, string newName, string newGameText, List<GameNotification> newEffects)
	{
		id = newID;
		type = newType;
		timing = newTiming;
		name = newName;
		gameText = newGameText;
		effects = newEffects;
		numUses = 1;
		
		RegisterEventSource();
	}
	
	/// <summary>
	/// The only constructor that sets the use count explicitly instead of defaulting it to 1.
	/// </summary>
	public InventoryItem (InventoryID newID, InventoryType newType, InventoryTiming newTiming, string newName, string newGameText, int newUses, List<GameNotification> newEffects)
	{
		id = newID;
		type = newType;
		timing = newTiming;
		name = newName;
		gameText = newGameText;
		effects = newEffects;
		numUses = newUses;
		
		RegisterEventSource();
	}
	
	public InventoryID ID
	{
		get { return id; }
	}
	
	public InventoryType Type
	{
		get { return type; }
	}
	
	public InventoryTiming Timing
	{
		get { return timing; }
	}
	
	public string Name
	{
		get { return name; }
	}
	
	public string GameText
	{
		get { return gameText; }
	}
	
	/// <summary>
	/// ToArray gives a new array on each read, so callers cannot add or remove effects, though the
	/// notification objects inside are shared with the item.
	/// </summary>
	public GameNotification[] Effects
	{
		get { return effects.ToArray(); }
	}
	
	public int NumberUses
	{
		get { return numUses; }
		set { numUses = value; }
	}	
	
	
	/// <summary>
	/// Builds a new token on each call, with its own ClueUse notification, so that notification's
	/// Source points at this token rather than at an earlier one.
	/// </summary>
	public static InventoryItem GetClueToken ()
	{
		List<GameNotification> clueEffectsList = new List<GameNotification>();
		clueEffectsList.Add(new GameNotification(GameNotification.GameNotificationType.ClueUse));
								
		return new InventoryItem (InventoryID.Clue, InventoryType.Clue, InventoryTiming.PostRoll, 
			Localization.GetString(Localization.StringKey.Item_Clue_Title), 
			Localization.GetString(Localization.StringKey.Item_Clue_Text), 
		 	clueEffectsList);	
	}
	
	override public string ToString ()
    {
        return string.Format ("[InventoryItem: ID={0}, Type={1}, Timing={2}, Name={3}, GameText={4}]", ID, Type, Timing, Name, GameText);
    }	
	
	/// <summary>
	/// Posts the effects in list order with this item as source; a notification that GameModel
	/// rejects reaches no listeners, and the rest are still posted.
	/// </summary>
	public void UseItem ()
	{
		GameNotificationProcessor processor = GameNotificationProcessor.Instance;
		
		foreach (GameNotification curNotification in effects)
		{
			processor.PostNotification(curNotification, this);
		}
	}
	
	/// <summary>
	/// IDs not listed, such as the Investigator_ and Ally_ entries, fall to the default branch,
	/// which logs an error and returns Clue; for example, Ally_Duke returns Clue.
	/// </summary>
	public static InventoryType ConvertIDToInventoryType (InventoryID toConvert)
	{
		switch (toConvert)
		{
		case InventoryItem.InventoryID.Common_38Revolver:
		case InventoryItem.InventoryID.Common_45Automatic:
		case InventoryItem.InventoryID.Common_Axe:
		case InventoryItem.InventoryID.Common_Dynamite:
		case InventoryItem.InventoryID.Common_Food:
		case InventoryItem.InventoryID.Common_OldJournal:
		case InventoryItem.InventoryID.Common_Knife:
		case InventoryItem.InventoryID.Common_Lantern:
		case InventoryItem.InventoryID.Common_LuckyCigarette:
		case InventoryItem.InventoryID.Common_Shotgun:
		case InventoryItem.InventoryID.Common_TommyGun:
		case InventoryItem.InventoryID.Common_Whiskey:
			return InventoryItem.InventoryType.CommonItem;
		
		case InventoryItem.InventoryID.Spell_BindMonster:
		case InventoryItem.InventoryID.Spell_CloudMemory:
		case InventoryItem.InventoryID.Spell_DreadCurseOfAzathoth:
		case InventoryItem.InventoryID.Spell_EnchantWeapon:
		case InventoryItem.InventoryID.Spell_FindGate:
		case InventoryItem.InventoryID.Spell_FleshWard:
		case InventoryItem.InventoryID.Spell_Heal:
		case InventoryItem.InventoryID.Spell_MistsOfReleh:
		case InventoryItem.InventoryID.Spell_RedSignOfShuddeMell:
		case InventoryItem.InventoryID.Spell_Shrivelling:
		case InventoryItem.InventoryID.Spell_VoiceOfRa:
		case InventoryItem.InventoryID.Spell_Wither:
			return InventoryItem.InventoryType.Spell;
		
		case InventoryItem.InventoryID.Unique_AlienStatue:
		case InventoryItem.InventoryID.Unique_BlueWatcherOfThePyramid:
		case InventoryItem.InventoryID.Unique_BookOfDzyan:
		case InventoryItem.InventoryID.Unique_CultesDesGoules:
		case InventoryItem.InventoryID.Unique_FluteOfTheOuterGods:
		case InventoryItem.InventoryID.Unique_HealingStone:
		case InventoryItem.InventoryID.Unique_LampOfAlhazred:
		case InventoryItem.InventoryID.Unique_NamelessCults:
		case InventoryItem.InventoryID.Unique_Necronomicon:
		case InventoryItem.InventoryID.Unique_RubyOfRlyeh:
		case InventoryItem.InventoryID.Unique_SwordOfGlory:
		case InventoryItem.InventoryID.Unique_TheKingInYellow:
			return InventoryItem.InventoryType.UniqueItem;
		case InventoryItem.InventoryID.Clue:
			return InventoryItem.InventoryType.Clue;
		default:
			Debug.LogError("InventoryItem.ConvertIDToInventoryType - Unable to convert ID: " + toConvert + " to type");
			return InventoryItem.InventoryType.Clue;
		}
	}
	
	/// <summary>
	/// Sets Source on every effect at construction, so a listener can tell which item a
	/// notification came from even before it is posted; PostNotification later sets the same value
	/// again when UseItem posts it.
	/// </summary>
	protected void RegisterEventSource ()
	{
		foreach (GameNotification curNotification in effects)
		{
			curNotification.Source = this;
		}
	}
}
