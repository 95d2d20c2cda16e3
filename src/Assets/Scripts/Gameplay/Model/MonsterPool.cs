/*
 * Keeps one template per monster kind and a draw pile of copies made from those templates, and
 * hands monsters out either at random or by kind. The constructor fills monsterTypes through
 * CreateMonsterTypes but leaves availableMonsters empty. The pile is first filled by CreatePool,
 * or by GetRandomMonster or GetSpecificMonster when they find nothing to take, and each refill
 * copies only the non-black-mask templates, using GetMonsterCount for how many copies of each.
 * Black-mask copies enter the pile only through AddBlackMaskMonsters. A drawn monster leaves the
 * pile until ReturnMonster resets it and puts it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterPool {
	/// <summary>
	/// Template monsters, one per kind, built once by CreateMonsterTypes. They are never handed
	/// out; the pile only ever receives copies made from them with the Monster copy constructor.
	/// </summary>
	protected List<Monster> monsterTypes = new List<Monster>();
	/// <summary>
	/// The draw pile. It holds template copies and instances given back through ReturnMonster, and
	/// the same kind can appear several times in it, such as four cultists after one refill.
	/// </summary>
	protected List<Monster> availableMonsters = new List<Monster>();

	#region Pool Management
	/// <summary>
	/// Only the templates are built here. The pile stays empty until something fills it, so a
	/// caller that never calls CreatePool still gets a filled pile on its first GetRandomMonster.
	/// </summary>
	public MonsterPool() {
		CreateMonsterTypes ();
	}

	/// <summary>
	/// Fills the available monster pool (probably only need to call this once?). Counts from all three lists
	/// </summary>
	public void CreatePool() {
		// Each call appends a full set of non-black-mask copies to whatever the pile already holds
		// instead of replacing it. With the data below, one call leaves 22 monsters in an empty
		// pile, and a second call leaves 44.
		CreateMonsterPool ();
	}

	/// <summary>
	/// Picks and removes a random monster. If none remain, refills correctly and then pulls from pool
	/// </summary>
	/// <returns>A random monster from the pool</returns>
	public Monster GetRandomMonster() {
		int numAvailable = availableMonsters.Count;
		// An empty pile is refilled with one full set before drawing. This refill does not bring
		// back black-mask monsters that were drawn earlier, because CreateMonsterPool skips them.
		if (numAvailable <= 0) {
			// Fill and retry
			CreateMonsterPool();
			numAvailable = availableMonsters.Count;
		}

		// Random.Range with int arguments excludes its upper bound, so the index is between 0 and
		// numAvailable - 1. With 22 monsters it picks a value from 0 to 21, each equally likely.
		int index = Random.Range (0, numAvailable);
		Monster toReturn = availableMonsters [index];
		// Removing by index takes this exact instance out of the pile. It comes back only through
		// ReturnMonster; a later refill adds fresh copies instead.
		availableMonsters.RemoveAt(index);
		return toReturn;
	}

	/// <summary>
	/// Gets a specific monster. Not usually used save for debugging purposes
	/// </summary>
	/// <returns>The specific monster.</returns>
	/// <param name="toLoad">To load.</param>
	public Monster GetSpecificMonster(Monster.MonsterID toLoad) {
		// Remove is called inside the foreach, but return follows it at once, so the enumerator is
		// never advanced over the changed list. Only the first match is taken.
		foreach (Monster check in availableMonsters) {
			if (check.ID == toLoad) {
				availableMonsters.Remove(check);
				return check;
			}
		}

		// Couldn't find monster, make a new pool until it exists
		CreateMonsterPool ();
		// The refill appends a whole set even when the pile still held other monsters, and the
		// search then runs again. Refills skip black-mask kinds, so asking for a black-mask ID
		// that is not already in the pile still ends in null, while any other kind is found here.
		foreach (Monster check in availableMonsters) {
			if (check.ID == toLoad) {
				availableMonsters.Remove(check);
				return check;
			}
		}

		// Huh?
		return null;
	}

	/// <summary>
	/// Add all BlackMask Monsters to the currently available Monster pool
	/// </summary>
	public void AddBlackMaskMonsters() {
		// Adds one fresh copy of each black-mask template, five with the current data. The pile is
		// not checked first, so calling this twice puts two of each kind in.
		foreach (Monster check in monsterTypes) {
			if (check.IsBlackMask) {
				// The pile gets a copy, not the template, so per-instance state of a drawn
				// monster, such as CoveredTask and its own globalEffects list, never reaches the
				// template.
				Monster dup = new Monster(check);
				availableMonsters.Add(dup);
			}
		}
	}

	/// <summary>
	/// Returns a monster to the pool for reuse
	/// </summary>
	/// <param name="toReturn">To return.</param>
	public void ReturnMonster(Monster toReturn) {
		toReturn.Reset ();					// Remove Covered, status=None, etc

		// Make sure we call this manually since stuff isn't always running / watching monsters
		GameNotification remove_notes = new GameNotification(GameNotification.GameNotificationType.GlobalRemoveWithSource);
		// The remove note is posted with the returned monster as its source, the same source
		// MonsterBecameActive used when it posted that monster's global effects.
		GameNotificationProcessor.Instance.PostNotification(remove_notes, toReturn);

		// There is no duplicate check. Returning the same instance twice puts it in the pile
		// twice, and two later draws could then hand out the same object.
		availableMonsters.Add (toReturn);
	}
	#endregion

	#region Internal Setup
	/// <summary>
	/// Creates the monster pool from normal monsters
	/// </summary>
	protected void CreateMonsterPool() {
		// Each non-black-mask template yields GetMonsterCount copies. With the current data that
		// is 4 cultists plus 1 of each of the other 18 kinds, which gives 22 monsters per pass.
		foreach (Monster type in monsterTypes) {
			// Skip black monsters 
			if (type.IsBlackMask)
				continue;
		
			int numToAdd = GetMonsterCount (type.ID);
			// Add them
			for (int i = 0; i < numToAdd; i++) {
				// A new Monster is made for every copy. The four cultists are therefore four
				// separate objects, each with its own CoveredTask and globalEffects list.
				Monster toMake = new Monster(type);
				availableMonsters.Add (toMake);
			}
		}
	}

	/// <summary>
	/// Number of monsters in base game for each type. Adjust accordingly
	/// </summary>
	/// <returns>The monster count.</returns>
	/// <param name="toCheck">To check.</param>
	protected int GetMonsterCount(Monster.MonsterID toCheck) {
		// Only CULTIST has its own count. Every other ID, including the black-mask IDs that
		// CreateMonsterPool never asks about, falls through to 1.
		switch (toCheck) {
			// 1 cultist is free, 3 more are summoned, though that affects a different pool not available to us
		case Monster.MonsterID.CULTIST:
			return 4;
		}

		// Non-expands are 1
		return 1;
	}
	#endregion

	#region Creation Data
	/// <summary>
	/// Manually create all monster types including background, requirements, successes, and failures
	/// </summary>
	protected void CreateMonsterTypes() {
		// Reset list just in case?
		availableMonsters.Clear ();

		#region Monster Info
		// These locals are reused for each kind below, but every region assigns new lists. No two
		// templates are given the same list instance, so filling one kind's lists cannot change a
		// kind built earlier.
		Monster toAdd;
		string toAddString;
		string flavorDescription;
		List<RollRequirement> toUse;
		List<GameNotification> success;
		List<GameNotification> failure;
		// Used for consistency checks
		int trophyValue;
		bool isBlackmask;
		#endregion

		#region Black Man
		// Each region uses the same order: localized title and flavor, trophy value, black-mask
		// flag, required rolls, then two notification lists. The Monster constructor takes the
		// list named success as its task results and the list named failure as its global effects.
		// Monster posts those global effects when it becomes active and withdraws them by source
		// when it goes inactive.
		toAddString = Localization.GetString (Localization.StringKey.Monster_BlackMan_Title); 
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_BlackMan_Flavor);
		trophyValue = 0;
		// Black Man is the first of five kinds flagged black-mask here, along with Bloated Woman,
		// Bloody Tongue, Dark Pharoah and Haunter of the Dark. All of them have trophy value 0.
		isBlackmask = true;
		toUse = new List<RollRequirement> ();
		// Investigation 9 is the largest Investigation value in this data; the other Investigation
		// kinds use 7, 4 or 2.
		toUse.Add (new RollRequirement (RollRequirement.RollType.Investigation, 9));
		success = new List<GameNotification> ();
		// This ClockAdvance passes an explicit amount of 1, while later regions such as Chthonian
		// and Elder Thing use the one-argument GameNotification constructor.
		success.Add (new GameNotification (GameNotification.GameNotificationType.ClockAdvance, 1));
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.BLACK_MAN, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Bloated Woman
		toAddString = Localization.GetString (Localization.StringKey.Monster_BloatedWoman_Title); 
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_BloatedWoman_Flavor);
		trophyValue = 0;
		isBlackmask = true;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Terror, 1));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		// Two separate DieGreen notes of -1 are added instead of one note of -2. Each is posted on
		// its own as a global effect while Bloated Woman is active.
		failure.Add (new GameNotification (GameNotification.GameNotificationType.DieGreen, -1));
		failure.Add (new GameNotification (GameNotification.GameNotificationType.DieGreen, -1));
		toAdd = new Monster(Monster.MonsterID.BLOATED_WOMAN, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Bloody Tongue
		toAddString = Localization.GetString (Localization.StringKey.Monster_BloodyTongue_Title); 
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_BloodyTongue_Flavor);
		trophyValue = 0;
		isBlackmask = true;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Terror, 1));
		success = new List<GameNotification> ();
		// Bloody Tongue's task results lower SanityCurrent and then StaminaCurrent, each by 2. Its
		// global-effect list stays empty.
		success.Add (new GameNotification (GameNotification.GameNotificationType.SanityCurrent, -2));
		success.Add (new GameNotification (GameNotification.GameNotificationType.StaminaCurrent, -2));
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.BLOODY_TONGUE, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Byhaki
		toAddString = Localization.GetString (Localization.StringKey.Monster_Byhakee_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Byhakee_Flavor);
		// Byakhee is the first kind here with a nonzero trophy value and without the black-mask
		// flag, so one copy of it goes into every refill.
		trophyValue = 2;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.BYAKHEE, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Chthonian
		toAddString = Localization.GetString (Localization.StringKey.Monster_Chthonian_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Chthonian_Flavor);
		trophyValue = 2;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Investigation, 7));
		success = new List<GameNotification> ();
		success.Add (new GameNotification (GameNotification.GameNotificationType.ClockAdvance));
		success.Add (new GameNotification (GameNotification.GameNotificationType.StaminaCurrent, -1));
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.CHTHONIAN, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Cultist
		toAddString = Localization.GetString (Localization.StringKey.Monster_Cultist_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Cultist_Flavor);
		// The cultist template is built only once, like every other kind. The four cultists in
		// each refill come from GetMonsterCount, not from extra templates here.
		trophyValue = 1;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Peril, 1));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.CULTIST, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Dark Pharoah
		toAddString = Localization.GetString (Localization.StringKey.Monster_DarkPharoah_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_DarkPharoah_Flavor);
		trophyValue = 0;
		isBlackmask = true;
		toUse = new List<RollRequirement> ();
		// Three identical Lore requirements are added as separate entries, so Dark Pharoah's list
		// holds three items rather than one item with a larger value.
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.DARK_PHAROAH, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Dark Young
		toAddString = Localization.GetString (Localization.StringKey.Monster_DarkYoung_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_DarkYoung_Flavor);
		trophyValue = 2;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		// Requirements of different roll types can sit in one list. Dark Young needs Lore 1 and
		// Terror 1 in that order.
		toUse.Add (new RollRequirement (RollRequirement.RollType.Terror, 1));
		success = new List<GameNotification> ();
		success.Add (new GameNotification (GameNotification.GameNotificationType.SanityCurrent, -1));
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.DARK_YOUNG, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Dimensional Shambler
		toAddString = Localization.GetString (Localization.StringKey.Monster_DimensionalShambler_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_DimensionalShambler_Flavor);
		trophyValue = 1;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Terror, 1));
		success = new List<GameNotification> ();
		success.Add (new GameNotification (GameNotification.GameNotificationType.ClockAdvance));
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.DIMENSIONAL_SHAMBLER, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Elder Thing
		toAddString = Localization.GetString (Localization.StringKey.Monster_ElderThing_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_ElderThing_Flavor);
		trophyValue = 1;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Investigation, 7));
		// Elder Thing mixes an Investigation 7 requirement with a Lore 1 requirement. Its only
		// result is a ClockAdvance built without an amount.
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		success = new List<GameNotification> ();
		success.Add (new GameNotification (GameNotification.GameNotificationType.ClockAdvance));
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.ELDER_THING, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Fire Vampire
		toAddString = Localization.GetString (Localization.StringKey.Monster_FireVampire_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_FireVampire_Flavor);
		trophyValue = 1;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		// This DieYellow -1 sits in the global-effect slot. It is posted when the Fire Vampire
		// becomes active rather than as a task result.
		failure.Add (new GameNotification (GameNotification.GameNotificationType.DieYellow, -1));
		toAdd = new Monster(Monster.MonsterID.FIRE_VAMPIRE, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Flying Polyp
		toAddString = Localization.GetString (Localization.StringKey.Monster_FlyingPolyp_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_FlyingPolyp_Flavor);
		// Trophy value 3 is the highest of any kind in this data.
		trophyValue = 3;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Investigation, 2));
		success = new List<GameNotification> ();
		success.Add (new GameNotification (GameNotification.GameNotificationType.SanityCurrent, -1));
		success.Add (new GameNotification (GameNotification.GameNotificationType.StaminaCurrent, -1));
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.FLYING_POLYP, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Ghoul
		toAddString = Localization.GetString (Localization.StringKey.Monster_Ghoul_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Ghoul_Flavor);
		trophyValue = 1;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Investigation, 2));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.GHOUL, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Ghost
		toAddString = Localization.GetString (Localization.StringKey.Monster_Ghost_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Ghost_Flavor);
		trophyValue = 1;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Investigation, 4));
		success = new List<GameNotification> ();
		success.Add (new GameNotification (GameNotification.GameNotificationType.SanityCurrent, -1));
		failure = new List<GameNotification> ();
		// Ghost has entries in both lists: a SanityCurrent -1 task result and a DieYellow -1
		// global effect.
		failure.Add (new GameNotification (GameNotification.GameNotificationType.DieYellow, -1));
		toAdd = new Monster(Monster.MonsterID.GHOST, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Haunter of the Dark
		toAddString = Localization.GetString (Localization.StringKey.Monster_HaunterDark_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_HaunterDark_Flavor);
		trophyValue = 0;
		isBlackmask = true;
		toUse = new List<RollRequirement> ();
		// Haunter of the Dark gets an empty requirement list, unlike every other kind here. Its
		// three ClockAdvance results are kept as separate entries.
		success = new List<GameNotification> ();
		success.Add (new GameNotification (GameNotification.GameNotificationType.ClockAdvance));
		success.Add (new GameNotification (GameNotification.GameNotificationType.ClockAdvance));
		success.Add (new GameNotification (GameNotification.GameNotificationType.ClockAdvance));
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.HAUNTER_DARK, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region High Priest
		toAddString = Localization.GetString (Localization.StringKey.Monster_HighPriest_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_HighPriest_Flavor);
		trophyValue = 1;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Terror, 1));
		toUse.Add (new RollRequirement (RollRequirement.RollType.Peril, 1));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		// DieRed -1 is the High Priest's only global effect. Its task-result list is empty.
		failure.Add (new GameNotification (GameNotification.GameNotificationType.DieRed, -1));
		toAdd = new Monster(Monster.MonsterID.HIGH_PRIEST, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Hound of Tindalos
		toAddString = Localization.GetString (Localization.StringKey.Monster_HoundTindalos_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_HoundTindalos_Flavor);
		trophyValue = 2;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		success = new List<GameNotification> ();
		success.Add (new GameNotification (GameNotification.GameNotificationType.ClockAdvance));
		failure = new List<GameNotification> ();
		// Hound of Tindalos has both a ClockAdvance task result and a DieYellow -1 global effect.
		failure.Add (new GameNotification (GameNotification.GameNotificationType.DieYellow, -1));
		toAdd = new Monster(Monster.MonsterID.HOUND_TINDALOS, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Maniac
		toAddString = Localization.GetString (Localization.StringKey.Monster_Maniac_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Maniac_Flavor);
		trophyValue = 1;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Peril, 1));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.MANIAC, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Mi-go
		toAddString = Localization.GetString (Localization.StringKey.Monster_MiGo_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_MiGo_Flavor);
		// Mi-go has trophy value 0 but no black-mask flag. Like Warlock, and unlike the five
		// black-mask kinds, it is part of every refill.
		trophyValue = 0;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		toUse.Add (new RollRequirement (RollRequirement.RollType.Investigation, 2));
		success = new List<GameNotification> ();
		// UniqueItemCurrent is built with the one-argument constructor, so no amount is given
		// here.
		success.Add (new GameNotification (GameNotification.GameNotificationType.UniqueItemCurrent));
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.MIGO, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Shoggoth
		toAddString = Localization.GetString (Localization.StringKey.Monster_Shoggoth_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Shoggoth_Flavor);
		trophyValue = 2;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		toUse.Add (new RollRequirement (RollRequirement.RollType.Terror, 1));
		success = new List<GameNotification> ();
		success.Add (new GameNotification (GameNotification.GameNotificationType.SanityCurrent, -1));
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.SHOGGOTH, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Vampire
		toAddString = Localization.GetString (Localization.StringKey.Monster_Vampire_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Vampire_Flavor);
		trophyValue = 2;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		toUse.Add (new RollRequirement (RollRequirement.RollType.Terror, 1));
		// Vampire lists Lore, Terror and then Lore again. The entries are kept in the order they
		// are added, and the repeated Lore stays a separate item.
		toUse.Add (new RollRequirement (RollRequirement.RollType.Lore, 1));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.VAMPIRE, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Warlock
		toAddString = Localization.GetString (Localization.StringKey.Monster_Warlock_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Warlock_Flavor);
		trophyValue = 0;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Peril, 1));
		toUse.Add (new RollRequirement (RollRequirement.RollType.Terror, 1));
		success = new List<GameNotification> ();
		// Warlock's task result is the only ClueCurrent note in this data, with an amount of 2.
		// Its DieRed -1 is a global effect.
		success.Add (new GameNotification (GameNotification.GameNotificationType.ClueCurrent, 2));
		failure = new List<GameNotification> ();
		failure.Add (new GameNotification (GameNotification.GameNotificationType.DieRed, -1));
		toAdd = new Monster(Monster.MonsterID.WARLOCK, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Witch
		toAddString = Localization.GetString (Localization.StringKey.Monster_Witch_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Witch_Flavor);
		trophyValue = 1;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Peril, 1));
		// Witch repeats Peril 1 as two entries, the same pattern Dark Pharoah uses for Lore.
		toUse.Add (new RollRequirement (RollRequirement.RollType.Peril, 1));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.WITCH, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		monsterTypes.Add(toAdd);
		#endregion

		#region Zombie
		toAddString = Localization.GetString (Localization.StringKey.Monster_Zombie_Title);
		flavorDescription = Localization.GetString (Localization.StringKey.Monster_Zombie_Flavor);
		trophyValue = 1;
		isBlackmask = false;
		toUse = new List<RollRequirement> ();
		toUse.Add (new RollRequirement (RollRequirement.RollType.Terror, 1));
		success = new List<GameNotification> ();
		failure = new List<GameNotification> ();
		toAdd = new Monster(Monster.MonsterID.ZOMBIE, toAddString, flavorDescription, trophyValue, isBlackmask, toUse, success, failure);
		// Zombie is the last kind. After this line, monsterTypes holds 24 templates, one for each
		// MonsterID value, and 19 of them are outside black mask.
		monsterTypes.Add(toAdd);
		#endregion
	}
	#endregion
}
