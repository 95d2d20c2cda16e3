/*
 * Builds and manages two draw piles of Location objects: a main pile and a pile of other-world
 * portals. CreateAllLocationsAndPortals empties both lists and refills them in a fixed order with
 * 47 main locations and 8 portals. Each is assembled from localized name and flavor strings, a
 * trophy value, an ordering flag, an other-world flag, a list of Task objects built from
 * RollRequirement lists, outcome GameNotification lists and an optional LocationEffect. The
 * constructor and CreateLocations both run that build, and piles keep the built order until
 * Shuffle runs. Entries leave through the Draw methods or RemoveLocationFromGame, and
 * ReturnLocation appends them back to the end of one pile.
 */
using UnityEngine;

/// <summary>
/// Holds no state beyond the two lists. Index 0 of each list is the top of that pile. Every method
/// reads or rewrites only those two lists, so the deck has no other counters or flags to keep in
/// step.
/// </summary>
public class LocationDeck {
	/// <summary>
	/// Main pile. DrawLocation() takes from index 0, and ReturnLocation and the build append at the
	/// end. A returned location is therefore drawn last unless Shuffle runs first. Shuffle replaces
	/// this reference with a newly built list rather than reordering in place.
	/// </summary>
	private System.Collections.Generic.List<Location> locations = new System.Collections.Generic.List<Location>();
	/// <summary>
	/// Portal pile, kept apart from the main pile so DrawPortal and NumberOfPortalLocationsInDeck
	/// see only other-world entries. It holds 8 entries right after a build and follows the same
	/// top-at-index-0 rule as locations.
	/// </summary>
	private System.Collections.Generic.List<Location> portals = new System.Collections.Generic.List<Location>();

	// ctor
	public LocationDeck() { CreateAllLocationsAndPortals(); }

	// Create the locations then add all locations to the location list and all portals to the portal list.
	public void CreateLocations() { CreateAllLocationsAndPortals(); }

	/// <summary>
	/// Reads the element at index 0, then RemoveAt(0) shifts every remaining element down one
	/// place. Example: with [A, B, C] it returns A and leaves [B, C]. On an empty pile the List
	/// indexer throws ArgumentOutOfRangeException, so the pile must be non-empty before calling.
	/// This overload never returns null.
	/// </summary>
	public Location DrawLocation() { Location l = locations[0]; locations.RemoveAt(0); return l; }

	// Draw the location with the given ID.  Return null if not found.
	public Location DrawLocation(Location.LocationID toDrawID) {
		// Stays null unless the scan below finds an entry whose ID equals toDrawID.
		Location l = null;

		// Linear scan from the top of the pile. The break keeps the first match, so if two entries
		// share an ID, the one nearer index 0 is drawn.
		foreach (Location l2 in locations) {
			if (l2.ID == toDrawID) { l = l2; break; }
		}

		// When l is null nothing is removed, because neither build nor ReturnLocation can put a
		// null into the list (ReturnLocation reads IsOtherWorld first, which fails on null). When
		// l was found, Remove deletes the first element the default equality comparer matches, and
		// the pile shrinks by one.
		locations.Remove(l);
		// Returns the drawn entry, or null for an ID not in the pile. Unlike DrawLocation(), an
		// empty pile here just yields null instead of throwing.
		return l;
	}

	/// <summary>
	/// Same top-of-pile draw as DrawLocation(), applied to the portal list. It throws
	/// ArgumentOutOfRangeException when no portals remain, so NumberOfPortalLocationsInDeck can be
	/// checked first. Example: on an unshuffled deck it returns the AnotherDimension entry and
	/// leaves 7 portals.
	/// </summary>
	public Location DrawPortal() { Location p = portals[0]; portals.RemoveAt(0); return p; }

	// Draw the location with the given ID.  Return null if not found.
	public Location DrawPortal(Location.LocationID toDrawID) {
		// Stays null unless a portal with the requested ID is still in the portal pile. Main-pile
		// IDs are never searched here, so asking for a main location's ID returns null.
		Location l = null;

		// Scans from the top and stops at the first match, mirroring the main-pile lookup.
		foreach (Location l2 in portals) {
			if (l2.ID == toDrawID) { l = l2; break; }
		}

		// A null l matches nothing, so a missing ID leaves the pile unchanged. A found entry is
		// removed by its first equal occurrence.
		portals.Remove(l);
		// Returns the removed portal, or null when the ID was not found or the pile was empty.
		return l;
	}

	/// <summary>
	/// Portals still in the pile: 8 after a build, one fewer per successful draw, one more per
	/// portal handed back. Shuffle leaves the count unchanged.
	/// </summary>
	public int NumberOfPortalLocationsInDeck() { return portals.Count; }

	/// <summary>
	/// Sends an entry back to the bottom of one pile, chosen by IsOtherWorld. Every entry the build
	/// puts into portals is constructed with the other-world flag true, and every main-pile entry
	/// with false. There is no duplicate check, so returning an entry still in a pile leaves it
	/// there twice. A null argument fails when IsOtherWorld is read, before anything is added. Call
	/// Shuffle afterwards if the returned entry should not sit last.
	/// </summary>
	public void ReturnLocation(Location toReturn) {
		// True sends the entry to portals and false to locations. Either way it is appended, so it
		// becomes the last entry drawn from that pile.
		if (toReturn.IsOtherWorld) { portals.Add(toReturn); }
		else { locations.Add(toReturn); }
	}

	/// <summary>
	/// Remove the given portal or location from the lists.
	/// </summary>
	/// <param name="toRemove">To remove.</param>
	public void RemoveLocationFromGame(Location toRemove) {
		// Removes from both lists so the caller need not know which pile holds the entry. Remove
		// on a list lacking the entry just returns false and changes nothing. Only the first
		// occurrence in each list goes, so an entry returned twice still leaves one copy behind.
		// Unlike a draw, nothing is returned.
		portals.Remove(toRemove);
		locations.Remove(toRemove);
	}

	// Shuffles both decks.
	public void Shuffle() {
		// Rebuilds each pile by repeatedly picking a random index among the remaining old
		// elements, moving that element to the new list, and removing it from the old one. With a
		// uniform generator every ordering of n elements is equally likely. The two piles are
		// shuffled separately, so no entry ever crosses between them.
		System.Collections.Generic.List<Location> newLocation = new System.Collections.Generic.List<Location>();
		System.Collections.Generic.List<Location> newPortals = new System.Collections.Generic.List<Location>();
		// Only a starting value; each loop overwrites i before it is used as an index.
		int i = -1;

		// Runs once per element, since each pass removes one from locations. An empty pile skips
		// the loop and ends up as a new empty list.
		while (locations.Count > 0) {
			// UnityEngine.Random.Range with int arguments excludes the maximum, so i always falls
			// in 0..Count-1. Example: from [A, B, C], Range(0,3) gives 1 and B moves; from [A, C],
			// Range(0,2) gives 0 and A moves; from [C], Range(0,1) gives 0 and C moves. The new
			// order is [B, A, C].
			i = Random.Range(0, locations.Count);
			newLocation.Add(locations[i]);
			// Removing the chosen element is what guarantees it is picked only once and that the
			// loop ends. Each RemoveAt shifts the later elements, so shuffling n entries costs on
			// the order of n squared moves, which stays small for 47 main locations.
			locations.RemoveAt(i);
		}

		// Same pick-and-remove pass for the portal pile, drawing from Random.Range(0,
		// portals.Count) so only the 8 or fewer portals are mixed among themselves.
		while (portals.Count > 0) {
			i = Random.Range(0, portals.Count);
			newPortals.Add(portals[i]);
			portals.RemoveAt(i);
		}

		// Both old lists are now empty, so swapping references in installs the shuffled orders.
		// Entries keep their identity; only their positions change.
		locations = newLocation;
		portals = newPortals;
	}

	/// <summary>
	/// Builds every entry from scratch. Being protected, it can also be called from a derived
	/// class. Clearing first means repeated calls, such as the constructor followed by
	/// CreateLocations, give exactly 47 main locations and 8 portals rather than stacking copies.
	/// Each call makes new Location objects, so entries drawn before a rebuild are different
	/// instances from the rebuilt ones. The result keeps the written order below; nothing here
	/// shuffles.
	/// </summary>
	protected void CreateAllLocationsAndPortals() {
		// Emptying both lists also discards anything returned or left undrawn, so after this call
		// the piles reflect only the definitions below.
		locations.Clear();
		portals.Clear();

		// APeculiarSpecimen
		Location temp;
		// The temp variables declared in this first block are reused by every later block, and
		// each block reassigns them before its own Location constructor call. This entry has
		// trophy 2 and the ordering flag set. Its three tasks are Investigation 3, Investigation
		// 6, and a Peril requirement given an explicit value of 1. The success list holds Monster
		// then ElderSign, the partial list holds one StaminaCurrent -1, and no effect is attached.
		string tempName = Localization.GetString(Localization.StringKey.Location_APeculiarSpecimen_Name);
		string tempText = Localization.GetString(Localization.StringKey.Location_APeculiarSpecimen_Flavor);
		// Left unassigned here; it is first read in the ASecretGathering block after being set,
		// which C# definite assignment requires. Blocks without an effect leave the previous text
		// in place, but it is only passed on when a LocationEffect is constructed.
		string tempEffectText;
		int tempTrophy = 2;
		// The ordering flag is true for 14 of the 47 main locations and false for all 8 portals.
		bool tempStrictOrder = true;
		// False for every entry added to locations and true for every entry added to portals,
		// which keeps the flag consistent with the pile ReturnLocation chooses from IsOtherWorld.
		bool tempOtherWorld = false;
		// New task and requirement lists are created for each entry and each task instead of
		// clearing and reusing one list. That way no two Task or Location objects are handed the
		// same list instance, and a later block cannot change a list already passed in.
		System.Collections.Generic.List<Task> tasks = new System.Collections.Generic.List<Task>();
		System.Collections.Generic.List<RollRequirement> taskReqs = new System.Collections.Generic.List<RollRequirement>();
		// The second argument of the Investigation requirement is its value, here 3. Later entries
		// use values from 1 to 9 for Investigation.
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		// The third Task argument is that task's own notification list. It is an inline empty list
		// here, so the list variables stay free for the entry-level outcome lists below.
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		// Replaced, not cleared, so the first task keeps its Investigation 3 requirement while the
		// second task gets a list holding only Investigation 6.
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 6));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		// Peril is built with an explicit value of 1 here. Most Peril, Terror and Lore
		// requirements elsewhere use the one-argument form.
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril, 1));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		// The success list passed as the Location's eighth argument. Rewards are listed as
		// separate GameNotification entries, so duplicates such as two ClueCurrent entries count
		// twice.
		System.Collections.Generic.List<GameNotification> success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		// The list passed in the ninth Location slot. Most blocks fill it with negative
		// StaminaCurrent and SanityCurrent entries or Doom.
		System.Collections.Generic.List<GameNotification> partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		System.Collections.Generic.List<GameNotification> fail = null;
		// No LocationEffect; the constructor receives null for this entry, as in every block that
		// assigns null here.
		LocationEffect locationEffect = null;
		// Argument order used by every block: ID, name, flavor text, trophy, ordering flag,
		// other-world flag, tasks, success list, the list in the ninth slot, then the effect or
		// null.
		temp = new Location(Location.LocationID.APeculiarSpecimen, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		// Appended first, so APeculiarSpecimen sits at index 0 and is what DrawLocation() returns
		// on an unshuffled deck.
		locations.Add(temp);

		// ASecretGathering
		tempName = Localization.GetString(Localization.StringKey.Location_ASecretGathering_Name);
		// Trophy 2, ordering flag off. Two tasks: Investigation 6, and a pair of Lore
		// requirements. Success gives Monster, ClueCurrent, GateOpens and ElderSign. The ninth
		// slot holds two StaminaCurrent -1 entries, and a Terror-timed effect carries one
		// SanityCurrent -1.
		tempText = Localization.GetString(Localization.StringKey.Location_ASecretGathering_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 6));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		// Needing two Lore results is expressed as two separate RollRequirement entries in the
		// same list rather than one entry with a count.
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.GateOpens));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		// Here fail is not a per-task list. It becomes the notification list of the
		// LocationEffect, the role it plays in most blocks that build an effect.
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		// The effect text key matches the notification list it is paired with: Lose1Sanity
		// alongside one SanityCurrent -1 entry.
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_Lose1Sanity);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.ASecretGathering, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// ATerribleDiscovery
		tempName = Localization.GetString(Localization.StringKey.Location_ATerribleDiscovery_Name);
		// Trophy 2, ordering flag off. Task one needs Investigation 3 plus Terror, and task two
		// needs two Lore. Each task carries its own one-entry SanityCurrent -1 list. Success gives
		// two ClueCurrent and ElderSign, the ninth slot holds two SanityCurrent -1, and there is
		// no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_ATerribleDiscovery_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		// In this block fail serves as the first task's penalty list and is filled before the Task
		// is built. Reassigning fail to a new list for the second task leaves this first list's
		// single entry untouched.
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		// No effect is built, so the fail lists assigned above exist only inside the two Task
		// objects.
		locationEffect = null;
		temp = new Location(Location.LocationID.ATerribleDiscovery, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// AdministrationOffice
		tempName = Localization.GetString(Localization.StringKey.Location_AdministrationOffice_Name);
		// Trophy 1, ordering flag off. The tasks are one Lore requirement and Investigation 9.
		// Success gives two ClueCurrent. The ninth slot mixes SanityCurrent -1 with a ClueCurrent
		// entry, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_AdministrationOffice_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		// Investigation 9 is the highest Investigation value in this method, shared only with
		// RiotInTheStreets.
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 9));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		// This ninth-slot list includes a ClueCurrent entry next to the SanityCurrent -1, so it is
		// not limited to losses.
		partial.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		locationEffect = null;
		temp = new Location(Location.LocationID.AdministrationOffice, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// AncientRelics
		tempName = Localization.GetString(Localization.StringKey.Location_AncientRelics_Name);
		// Trophy 1, ordering flag off. Two tasks with the same requirements, Lore plus
		// Investigation 3. Success gives ClueCurrent and SpellCurrent, the ninth slot holds one
		// SanityCurrent -1, and a Terror-timed effect carries SanityCurrent -1.
		tempText = Localization.GetString(Localization.StringKey.Location_AncientRelics_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		// MonsterStatus.Full on this task and None on the next is the only difference between the
		// two tasks, whose requirement lists match.
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_Lose1Sanity);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.AncientRelics, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// BloodOnTheFloor
		tempName = Localization.GetString(Localization.StringKey.Location_BloodOnTheFloor_Name);
		// Trophy 2, ordering flag on. Three tasks: Investigation 2, Investigation 3, then Terror
		// plus Peril. Success gives ClueCurrent, CommonItemCurrent and ElderSign. The ninth slot
		// holds StaminaCurrent -1 and SanityCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_BloodOnTheFloor_Flavor);
		tempTrophy = 2;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 2));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.BloodOnTheFloor, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// DidYouHearThat
		tempName = Localization.GetString(Localization.StringKey.Location_DidYouHearThat_Name);
		// Trophy 2, ordering flag off. The tasks are one Peril and two Peril. Success gives
		// ClueCurrent, SpellCurrent and Monster, and the ninth slot holds one SanityCurrent -1. An
		// Immediate effect holds DieGreen -1 with the LockGreen text.
		tempText = Localization.GetString(Localization.StringKey.Location_DidYouHearThat_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		// Here partial is only a fresh empty list for the task's third argument. It is reassigned
		// before anything is passed as the entry's ninth-slot list.
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		// DieGreen with -1 pairs with the LockGreen text. The three Immediate effects in this
		// method each hold one Die entry with -1: green here, yellow at GalaInTheGreatHall, red at
		// WeNeedToFindHelp.
		fail.Add(new GameNotification(GameNotification.GameNotificationType.DieGreen, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Immediate_LockGreen);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Immediate, tempEffectText, fail);
		temp = new Location(Location.LocationID.DidYouHearThat, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// DontFallAsleep
		tempName = Localization.GetString(Localization.StringKey.Location_DontFallAsleep_Name);
		// Trophy 2, ordering flag off. The tasks are one Terror and two Terror. Success gives
		// ClueCurrent, SpellCurrent and ElderSign, and the ninth slot holds one SanityCurrent -1.
		// An AtMidnight effect holds SanityAll -1.
		tempText = Localization.GetString(Localization.StringKey.Location_DontFallAsleep_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		// SanityAll instead of SanityCurrent goes with the AllLose1Sanity text. The All
		// notification types appear only in the AtMidnight effects of DontFallAsleep, Curator and
		// TheHedgeMaze.
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityAll, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Midnight_AllLose1Sanity);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.AtMidnight, tempEffectText, fail);
		temp = new Location(Location.LocationID.DontFallAsleep, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// ForgottenKnowledge
		tempName = Localization.GetString(Localization.StringKey.Location_ForgottenKnowledge_Name);
		// Trophy 1, ordering flag off. The tasks are one Lore, then Terror plus Investigation 8.
		// Success gives SpellCurrent, UniqueItemCurrent and another SpellCurrent. The ninth slot
		// holds SanityCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_ForgottenKnowledge_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 8));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		// A second SpellCurrent entry; because rewards are separate entries, this location's
		// success list yields two spells and one unique item.
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.ForgottenKnowledge, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// GalaInTheGreatHall
		tempName = Localization.GetString(Localization.StringKey.Location_GalaInTheGreatHall_Name);
		// Trophy 2, ordering flag off. Task one needs Investigation 2, Lore and Peril. Task two
		// needs Investigation 3 and carries SanityCurrent -1. Success gives two ClueCurrent,
		// SpellCurrent and ElderSign, the ninth slot holds Doom, and an Immediate effect holds
		// DieYellow -1.
		tempText = Localization.GetString(Localization.StringKey.Location_GalaInTheGreatHall_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 2));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		// The first task receives an empty list, while the second receives its own list with one
		// SanityCurrent -1, so only the second task carries a penalty of its own.
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		// Doom is built with no amount argument here, as in every success or ninth-slot list in
		// this method. Only the effect lists pass an explicit Doom amount of 1.
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.DieYellow, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Immediate_LockYellow);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Immediate, tempEffectText, fail);
		temp = new Location(Location.LocationID.GalaInTheGreatHall, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// GateToElsewhere
		tempName = Localization.GetString(Localization.StringKey.Location_GateToElsewhere_Name);
		// Trophy 2, ordering flag off. The tasks are one Lore with MonsterStatus.Full, then two
		// Lore. Success gives ClueCurrent, GateOpens and another ClueCurrent. The ninth slot holds
		// Doom, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_GateToElsewhere_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.GateOpens));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		locationEffect = null;
		temp = new Location(Location.LocationID.GateToElsewhere, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// HallwayOnFire
		tempName = Localization.GetString(Localization.StringKey.Location_HallwayOnFire_Name);
		// Trophy 2, ordering flag on. Two single-Peril tasks, the first with MonsterStatus.Full,
		// and each carries its own StaminaCurrent -1. Success gives two UniqueItemCurrent, and the
		// ninth slot holds two StaminaCurrent -1. A Terror-timed effect holds StaminaCurrent -1
		// with the Lose1Stamina text.
		tempText = Localization.GetString(Localization.StringKey.Location_HallwayOnFire_Flavor);
		tempTrophy = 2;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		// In this block partial holds each task's penalty. Both tasks get a separate list with one
		// StaminaCurrent -1, and partial is reassigned again before the entry-level list is built.
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_Lose1Stamina);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.HallwayOnFire, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// HauntedByAShadowyFigure
		tempName = Localization.GetString(Localization.StringKey.Location_HauntedByAShadowyFigure_Name);
		// Trophy 2, ordering flag off. The first task has no roll requirements, only
		// MonsterStatus.Full. The second needs Peril plus Terror. Success gives Monster,
		// ClueCurrent, UniqueItemCurrent and ElderSign, and the ninth slot holds two SanityCurrent
		// -1. A Terror-timed effect holds Monster with the MonsterAppears text.
		tempText = Localization.GetString(Localization.StringKey.Location_HauntedByAShadowyFigure_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		// taskReqs stays empty for this task, which carries MonsterStatus.Full and no roll
		// requirement. Every task built in this method with an empty requirement list has
		// MonsterStatus.Full.
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_MonsterAppears);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.HauntedByAShadowyFigure, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// HorribleVisions
		tempName = Localization.GetString(Localization.StringKey.Location_HorribleVisions_Name);
		// Trophy 2, ordering flag off. The tasks are Peril plus Terror with MonsterStatus.Full,
		// then Lore plus Peril. Success gives ElderSign and UniqueItemCurrent. The ninth slot
		// holds two SanityCurrent -1 and two StaminaCurrent -1, and an AtMidnight effect adds
		// Doom.
		tempText = Localization.GetString(Localization.StringKey.Location_HorribleVisions_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		// Two Doom entries of 1 each, not one entry of 2, which makes up the AddDoom2 text: 1 + 1
		// = 2.
		fail.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
		fail.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Midnight_AddDoom2);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.AtMidnight, tempEffectText, fail);
		temp = new Location(Location.LocationID.HorribleVisions, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// KoiPond
		tempName = Localization.GetString(Localization.StringKey.Location_KoiPond_Name);
		// Trophy 2, ordering flag off. The tasks are one Terror with MonsterStatus.Full, then
		// Terror plus two Peril. Success gives Monster, ClueCurrent, CommonItemCurrent and
		// ElderSign. A Terror-timed effect holds TerrorLocationFail with the FailLocation text.
		tempText = Localization.GetString(Localization.StringKey.Location_KoiPond_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		// The variable roles swap in this block. fail collects the losses sent to the ninth slot
		// (SanityCurrent -1 and two StaminaCurrent -1), and partial carries the effect list.
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		fail.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		fail.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial = new System.Collections.Generic.List<GameNotification>();
		// TerrorLocationFail is given an amount of 1 here. SomethingHasBrokenFree builds the same
		// type with no amount argument.
		partial.Add(new GameNotification(GameNotification.GameNotificationType.TerrorLocationFail, 1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_FailLocation);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, partial);
		// The ninth argument is fail in this block, matching the swap above, so the three losses
		// still reach the same slot that other blocks fill from partial.
		temp = new Location(Location.LocationID.KoiPond, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, fail, locationEffect);
		locations.Add(temp);

		// LateNightBreakIn
		tempName = Localization.GetString(Localization.StringKey.Location_LateNightBreakIn_Name);
		// Trophy 1, ordering flag off. The tasks are Investigation 3 with MonsterStatus.Full, then
		// Investigation 6. Success gives one ClueCurrent, and the ninth slot receives
		// StaminaCurrent -1. A Terror-timed effect holds TrophyCurrent -1 with the Lose1Trophy
		// text.
		tempText = Localization.GetString(Localization.StringKey.Location_LateNightBreakIn_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		// partial starts as a per-task empty list and is reused later as the effect list, the same
		// swap of fail and partial that KoiPond uses.
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 6));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.TrophyCurrent, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_Lose1Trophy);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, partial);
		// fail, holding StaminaCurrent -1, is passed in the ninth slot, and the TrophyCurrent -1
		// list travels inside locationEffect.
		temp = new Location(Location.LocationID.LateNightBreakIn, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, fail, locationEffect);
		locations.Add(temp);

		// LightsOut
		tempName = Localization.GetString(Localization.StringKey.Location_LightsOut_Name);
		// Trophy 2, ordering flag on. Three tasks: Investigation 3, two Peril, and two Lore.
		// Success gives ElderSign and SpellCurrent. The ninth slot holds StaminaCurrent -1, Doom
		// and StaminaCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_LightsOut_Flavor);
		tempTrophy = 2;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.LightsOut, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// MedusaExhibit
		tempName = Localization.GetString(Localization.StringKey.Location_MedusaExhibit_Name);
		// Trophy 2, ordering flag on. Three tasks: Terror with MonsterStatus.Full, then Lore, each
		// carrying SanityCurrent -1, then Investigation 7 with no penalty. Success gives Monster,
		// SpellCurrent, CommonItemCurrent and ElderSign. The ninth slot holds two SanityCurrent
		// -1, and a Terror-timed effect holds DiscardTerrorDice.
		tempText = Localization.GetString(Localization.StringKey.Location_MedusaExhibit_Flavor);
		tempTrophy = 2;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 7));
		// The third task gets an inline empty list instead of going through fail, so fail can be
		// reassigned for the effect without touching any list already handed to a Task.
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		// DiscardTerrorDice is given an amount of 1 here. RemainsOfTheHighPriest, TheGraveyard and
		// TheLoadingDock build it with no amount argument.
		fail.Add(new GameNotification(GameNotification.GameNotificationType.DiscardTerrorDice, 1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_DiscardTerrorDice);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.MedusaExhibit, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// MysteriousTome
		tempName = Localization.GetString(Localization.StringKey.Location_MysteriousTome_Name);
		// Trophy 2, ordering flag off. The tasks are Investigation 3 plus Terror with
		// MonsterStatus.Full, then two Lore. Success gives ClueCurrent, GateOpens and
		// SpellCurrent. The ninth slot holds Doom, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_MysteriousTome_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.GateOpens));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		locationEffect = null;
		temp = new Location(Location.LocationID.MysteriousTome, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// PleaseDoNotTouchTheExhibits
		tempName = Localization.GetString(Localization.StringKey.Location_PleaseDoNotTouchTheExhibits_Name);
		// Trophy 2, ordering flag off. Task one needs two Terror with MonsterStatus.Full and
		// carries SanityCurrent -1. Task two needs two Peril and carries StaminaCurrent -1.
		// Success gives two ElderSign, and the ninth slot holds SanityCurrent -1, StaminaCurrent
		// -1 and Doom. A Terror-timed effect adds Doom.
		tempText = Localization.GetString(Localization.StringKey.Location_PleaseDoNotTouchTheExhibits_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		fail = new System.Collections.Generic.List<GameNotification>();
		// One Doom entry of 1 goes with the AddDoom text, against two entries of 1 for
		// HorribleVisions' AddDoom2.
		fail.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_AddDoom);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.PleaseDoNotTouchTheExhibits, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// RiotInTheStreets
		tempName = Localization.GetString(Localization.StringKey.Location_RiotInTheStreets_Name);
		// Trophy 2, ordering flag on. The tasks are Investigation 3, then Investigation 9. Success
		// gives ElderSign, UniqueItemCurrent and CommonItemCurrent. The ninth slot holds Doom, and
		// a Terror-timed effect holds StaminaCurrent -1 with the Lose1Stamina text.
		tempText = Localization.GetString(Localization.StringKey.Location_RiotInTheStreets_Flavor);
		tempTrophy = 2;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 9));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_Lose1Stamina);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.RiotInTheStreets, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// RemainsOfTheHighPriest
		tempName = Localization.GetString(Localization.StringKey.Location_RemainsOfTheHighPriest_Name);
		// Trophy 1, ordering flag off. The tasks are one Peril, then Lore plus Investigation 6.
		// Success gives ClueCurrent and SpellCurrent, and the ninth slot receives StaminaCurrent
		// -1 through fail. A Terror-timed effect holds DiscardTerrorDice built from partial.
		tempText = Localization.GetString(Localization.StringKey.Location_RemainsOfTheHighPriest_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 6));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial = new System.Collections.Generic.List<GameNotification>();
		// Same fail/partial swap as KoiPond. partial now holds the effect's DiscardTerrorDice
		// entry, and fail, passed in the ninth slot, holds StaminaCurrent -1.
		partial.Add(new GameNotification(GameNotification.GameNotificationType.DiscardTerrorDice));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_DiscardTerrorDice);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, partial);
		temp = new Location(Location.LocationID.RemainsOfTheHighPriest, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, fail, locationEffect);
		locations.Add(temp);

		// SomethingHasBrokenFree
		tempName = Localization.GetString(Localization.StringKey.Location_SomethingHasBrokenFree_Name);
		// Trophy 1, ordering flag off. The tasks are one Peril with MonsterStatus.Full, then two
		// Terror. Success gives Monster, ClueCurrent, SpellCurrent and UniqueItemCurrent. The
		// ninth slot holds StaminaCurrent -1, and a Terror-timed effect holds TerrorLocationFail.
		tempText = Localization.GetString(Localization.StringKey.Location_SomethingHasBrokenFree_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		// TerrorLocationFail with no amount argument, paired with the same FailLocation text as
		// KoiPond, whose entry passes 1.
		fail.Add(new GameNotification(GameNotification.GameNotificationType.TerrorLocationFail));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_FailLocation);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.SomethingHasBrokenFree, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// StayAwayFromTheWindows
		tempName = Localization.GetString(Localization.StringKey.Location_StayAwayFromTheWindows_Name);
		// Trophy 2, ordering flag off. The tasks are Investigation 8, then two Peril. Success
		// gives two ElderSign. The ninth slot holds four entries: StaminaCurrent -1 twice, Doom
		// and SanityCurrent -1. There is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_StayAwayFromTheWindows_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 8));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.StayAwayFromTheWindows, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TempestInATeapot
		tempName = Localization.GetString(Localization.StringKey.Location_TempestInATeapot_Name);
		// Trophy 1, ordering flag on. Three tasks: Investigation 4 with MonsterStatus.Full, one
		// Terror, then Peril plus Lore. Success gives ClueCurrent, CommonItemCurrent and
		// ElderSign. The ninth slot holds SanityCurrent -1, StaminaCurrent -1 and Doom, and there
		// is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_TempestInATeapot_Flavor);
		tempTrophy = 1;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 4));
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		locationEffect = null;
		temp = new Location(Location.LocationID.TempestInATeapot, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// Archives
		tempName = Localization.GetString(Localization.StringKey.Location_Archives_Name);
		// Trophy 1, ordering flag off. Three tasks, each including Lore: Lore alone with
		// MonsterStatus.Full, Lore plus Investigation 3, and Lore plus Peril. Success gives two
		// UniqueItemCurrent, the ninth slot holds SanityCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_Archives_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.Archives, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// Curator
		tempName = Localization.GetString(Localization.StringKey.Location_Curator_Name);
		// Trophy 2, ordering flag off. The tasks are three Lore, then Lore plus Investigation 3.
		// Success gives ClueCurrent, CommonItemCurrent and ElderSign, and the ninth slot holds two
		// SanityCurrent -1. An AtMidnight effect holds TrophyAll -2.
		tempText = Localization.GetString(Localization.StringKey.Location_Curator_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		// Three Lore entries in one list is the most Lore any single task here requires.
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		// One TrophyAll entry of -2 goes with the Lose2Trophies text. By contrast, HorribleVisions
		// reaches a total of 2 with two separate Doom entries.
		fail.Add(new GameNotification(GameNotification.GameNotificationType.TrophyAll, -2));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Midnight_Lose2Trophies);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.AtMidnight, tempEffectText, fail);
		temp = new Location(Location.LocationID.Curator, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TheElderSign
		tempName = Localization.GetString(Localization.StringKey.Location_TheElderSign_Name);
		// Trophy 2, ordering flag on. Three tasks: Lore carrying SanityCurrent -1, Lore carrying
		// StaminaCurrent -1, and Investigation 2 plus Lore with no penalty. Success gives two
		// ClueCurrent, Doom and ElderSign. The ninth slot holds SanityCurrent -1, and there is no
		// effect.
		tempText = Localization.GetString(Localization.StringKey.Location_TheElderSign_Flavor);
		tempTrophy = 2;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 2));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		// Doom sits in the success list here. GreatHallOfCeleano, PlateauOfLeng and TheAbyss do
		// the same; every other Doom in a non-effect list is in the ninth slot.
		success.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.TheElderSign, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TheGiftShop
		tempName = Localization.GetString(Localization.StringKey.Location_TheGiftShop_Name);
		// Trophy 1, ordering flag on. The tasks are Investigation 3 with MonsterStatus.Full, then
		// Lore plus Investigation 3. Success gives one UniqueItemCurrent, the ninth slot holds
		// SanityCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_TheGiftShop_Flavor);
		tempTrophy = 1;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.TheGiftShop, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TheGuidedTour
		tempName = Localization.GetString(Localization.StringKey.Location_TheGuidedTour_Name);
		// Trophy 1, ordering flag on. Three single-requirement tasks: Investigation 2,
		// Investigation 4, and Lore. Success gives ClueCurrent, CommonItemCurrent and ClueCurrent.
		// The ninth slot holds SanityCurrent -1 and StaminaCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_TheGuidedTour_Flavor);
		tempTrophy = 1;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 2));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 4));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.TheGuidedTour, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TheGraveyard
		tempName = Localization.GetString(Localization.StringKey.Location_TheGraveyard_Name);
		// Trophy 1, ordering flag off. Three single-requirement tasks: Peril, Terror, and
		// Investigation 7. Success gives ClueCurrent, GateOpens and UniqueItemCurrent. The ninth
		// slot receives SanityCurrent -1 through fail, and a Terror-timed effect holds
		// DiscardTerrorDice built from partial.
		tempText = Localization.GetString(Localization.StringKey.Location_TheGraveyard_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 7));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.GateOpens));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		// Another fail/partial swap: partial is rebuilt as the effect list, while fail, holding
		// SanityCurrent -1, is what reaches the ninth Location argument.
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.DiscardTerrorDice));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_DiscardTerrorDice);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, partial);
		temp = new Location(Location.LocationID.TheGraveyard, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, fail, locationEffect);
		locations.Add(temp);

		// TheHallOfTheDead
		tempName = Localization.GetString(Localization.StringKey.Location_TheHallOfTheDead_Name);
		// Trophy 1, ordering flag off. Three tasks: Lore with MonsterStatus.Full, two Peril, and
		// Investigation 5. Success gives ClueCurrent, CommonItemCurrent and UniqueItemCurrent. The
		// ninth slot holds StaminaCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_TheHallOfTheDead_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 5));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.TheHallOfTheDead, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TheHedgeMaze
		tempName = Localization.GetString(Localization.StringKey.Location_TheHedgeMaze_Name);
		// Trophy 2, ordering flag off. The tasks are Investigation 2 plus Peril, then two Peril.
		// Success gives Monster, UniqueItemCurrent, CommonItemCurrent and ElderSign. The ninth
		// slot holds StaminaCurrent -1, and an AtMidnight effect holds StaminaAll -1.
		tempText = Localization.GetString(Localization.StringKey.Location_TheHedgeMaze_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 2));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		// StaminaAll, the stamina counterpart of the SanityAll entry in DontFallAsleep, goes with
		// the AllLose1Stamina text.
		fail.Add(new GameNotification(GameNotification.GameNotificationType.StaminaAll, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Midnight_AllLose1Stamina);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.AtMidnight, tempEffectText, fail);
		temp = new Location(Location.LocationID.TheHedgeMaze, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// HiddenPassage
		tempName = Localization.GetString(Localization.StringKey.Location_HiddenPassage_Name);
		// Trophy 2, ordering flag on. Three tasks: Investigation 3, Peril plus Investigation 3,
		// and Lore. Success gives two ElderSign, the ninth slot holds two StaminaCurrent -1, and
		// there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_HiddenPassage_Flavor);
		tempTrophy = 2;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.HiddenPassage, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TheKeyToBeyond
		tempName = Localization.GetString(Localization.StringKey.Location_TheKeyToBeyond_Name);
		// Trophy 1, ordering flag on. The tasks are Investigation 3, then Lore, Peril and
		// Investigation 2 together. Success gives ClueCurrent, GateOpens and ClueCurrent. The
		// ninth slot holds SanityCurrent -1, and a Terror-timed effect holds SanityCurrent -1.
		tempText = Localization.GetString(Localization.StringKey.Location_TheKeyToBeyond_Flavor);
		tempTrophy = 1;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 2));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.GateOpens));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_Lose1Sanity);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.TheKeyToBeyond, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TheLoadingDock
		tempName = Localization.GetString(Localization.StringKey.Location_TheLoadingDock_Name);
		// Trophy 1, ordering flag off. The tasks are one Peril, then Peril plus Investigation 3.
		// Success gives one CommonItemCurrent, and the ninth slot holds SanityCurrent -1 and
		// StaminaCurrent -1. A Terror-timed effect holds DiscardTerrorDice, this time built
		// through fail with the usual roles.
		tempText = Localization.GetString(Localization.StringKey.Location_TheLoadingDock_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.DiscardTerrorDice));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_DiscardTerrorDice);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.TheLoadingDock, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TheMissingRecords
		tempName = Localization.GetString(Localization.StringKey.Location_TheMissingRecords_Name);
		// Trophy 1, ordering flag off. The tasks are Investigation 6, then Lore plus Investigation
		// 3. Success gives two ClueCurrent, the ninth slot holds StaminaCurrent -1, and there is
		// no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_TheMissingRecords_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 6));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.TheMissingRecords, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// SecurityOffice
		tempName = Localization.GetString(Localization.StringKey.Location_SecurityOffice_Name);
		// Trophy 1, ordering flag on. Three tasks, all Investigation, with values 2, 3 and 6.
		// Success gives two CommonItemCurrent, the ninth slot holds two SanityCurrent -1, and
		// there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_SecurityOffice_Flavor);
		tempTrophy = 1;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 2));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 6));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.SecurityOffice, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// StorageCloset
		tempName = Localization.GetString(Localization.StringKey.Location_StorageCloset_Name);
		// Trophy 2, ordering flag on. Three tasks: Investigation 3 with MonsterStatus.Full,
		// Investigation 3 again, then two Lore. Success gives ClueCurrent, GateOpens and
		// UniqueItemCurrent. The ninth slot holds SanityCurrent -1 and Doom, and there is no
		// effect.
		tempText = Localization.GetString(Localization.StringKey.Location_StorageCloset_Flavor);
		tempTrophy = 2;
		tempStrictOrder = true;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.GateOpens));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		locationEffect = null;
		temp = new Location(Location.LocationID.StorageCloset, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TheWritingOnTheWall
		tempName = Localization.GetString(Localization.StringKey.Location_TheWritingOnTheWall_Name);
		// Trophy 2, ordering flag off. The first task has an empty requirement list and
		// MonsterStatus.Full. The second needs Lore, Peril and Investigation 5. Success gives
		// SpellCurrent, GateOpens, CommonItemCurrent and Monster, and the ninth slot holds Doom. A
		// Terror-timed effect holds TrophyCurrent -1.
		tempText = Localization.GetString(Localization.StringKey.Location_TheWritingOnTheWall_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		// A task with no RollRequirement entries, following the same empty-list-with-Full pattern
		// as HauntedByAShadowyFigure.
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 5));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.GateOpens));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.TrophyCurrent, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_Lose1Trophy);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.TheWritingOnTheWall, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TheresSomethingInTheBasement
		tempName = Localization.GetString(Localization.StringKey.Location_TheresSomethingInTheBasement_Name);
		// Trophy 1, ordering flag off. Three tasks: Investigation 6 with MonsterStatus.Full, one
		// Lore, and one Terror. Success gives ClueCurrent and UniqueItemCurrent. The ninth slot
		// holds SanityCurrent -1 and StaminaCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_TheresSomethingInTheBasement_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 6));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.TheresSomethingInTheBasement, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// TransportedByMagic
		tempName = Localization.GetString(Localization.StringKey.Location_TransportedByMagic_Name);
		// Trophy 2, ordering flag off. The tasks are Investigation 6, then two Lore. Success gives
		// two SpellCurrent and GateOpens. The ninth slot holds Doom and SanityCurrent -1, and an
		// AtMidnight effect adds one Doom.
		tempText = Localization.GetString(Localization.StringKey.Location_TransportedByMagic_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 6));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.GateOpens));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		// A single Doom entry of 1 goes with the AddDoom1 text, against two entries for
		// HorribleVisions' AddDoom2.
		fail.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Midnight_AddDoom1);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.AtMidnight, tempEffectText, fail);
		temp = new Location(Location.LocationID.TransportedByMagic, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// UnnaturalHabitat
		tempName = Localization.GetString(Localization.StringKey.Location_UnnaturalHabitat_Name);
		// Trophy 1, ordering flag off. The first task has no requirements and MonsterStatus.Full.
		// The second needs two Peril plus Investigation 3. Success gives one SpellCurrent, and the
		// ninth slot holds StaminaCurrent -1. A Terror-timed effect holds SanityCurrent -1.
		tempText = Localization.GetString(Localization.StringKey.Location_UnnaturalHabitat_Flavor);
		tempTrophy = 1;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_Lose1Sanity);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.UnnaturalHabitat, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// VerminInThePipes
		tempName = Localization.GetString(Localization.StringKey.Location_VerminInThePipes_Name);
		// Trophy 2, ordering flag off. Three tasks, each including Investigation 3, the last
		// adding Peril. Success gives ClueCurrent and two CommonItemCurrent. The ninth slot holds
		// StaminaCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_VerminInThePipes_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.VerminInThePipes, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// WeNeedToFindHelp
		tempName = Localization.GetString(Localization.StringKey.Location_WeNeedToFindHelp_Name);
		// Trophy 2, ordering flag off. The first task is empty with MonsterStatus.Full. The second
		// needs two Peril, Lore and Investigation 3. Success gives CommonItemCurrent and
		// SpellCurrent. The ninth slot holds two SanityCurrent -1 and StaminaCurrent -1, and an
		// Immediate effect holds DieRed -1.
		tempText = Localization.GetString(Localization.StringKey.Location_WeNeedToFindHelp_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, partial));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		// Four requirements in one list is the largest task in this method, matched only by
		// Rlyeh's second task.
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		partial = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, partial));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		// DieRed -1 with the LockRed text completes the three Immediate Die effects, alongside
		// green at DidYouHearThat and yellow at GalaInTheGreatHall.
		fail.Add(new GameNotification(GameNotification.GameNotificationType.DieRed, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Immediate_LockRed);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Immediate, tempEffectText, fail);
		temp = new Location(Location.LocationID.WeNeedToFindHelp, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// WhenNightFalls
		tempName = Localization.GetString(Localization.StringKey.Location_WhenNightFalls_Name);
		// Trophy 2, ordering flag off. Three tasks: an empty one with MonsterStatus.Full, one
		// Terror, then Peril plus two Lore. Success gives ClueCurrent, UniqueItemCurrent and
		// ElderSign. The ninth slot holds two SanityCurrent -1 and two StaminaCurrent -1, and
		// there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_WhenNightFalls_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.WhenNightFalls, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		locations.Add(temp);

		// YouBecomeThatWhichYouFearMost
		tempName = Localization.GetString(Localization.StringKey.Location_YouBecomeThatWhichYouFearMost_Name);
		// Trophy 2, ordering flag off. The first task is empty with MonsterStatus.Full, and the
		// second needs three Terror. Success gives Monster, ClueCurrent, UniqueItemCurrent and
		// ElderSign. The ninth slot holds SanityCurrent -1, and an AtMidnight effect holds Monster
		// with the MonsterAppears text.
		tempText = Localization.GetString(Localization.StringKey.Location_YouBecomeThatWhichYouFearMost_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = false;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, new System.Collections.Generic.List<GameNotification>()));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Midnight_MonsterAppears);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.AtMidnight, tempEffectText, fail);
		temp = new Location(Location.LocationID.YouBecomeThatWhichYouFearMost, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		// The last main-pile entry, so on an unshuffled deck it sits at index 46 of locations.
		locations.Add(temp);

		// ** Portals **

		// AnotherDimension
		tempName = Localization.GetString(Localization.StringKey.Location_AnotherDimension_Name);
		// First portal: trophy 2, ordering flag off, other-world flag now true. The tasks are Lore
		// plus Investigation 1 with MonsterStatus.Partial, then Terror plus Peril. Success gives
		// SpellCurrent, CommonItemCurrent and ElderSign. The ninth slot holds SanityCurrent -1 and
		// two StaminaCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_AnotherDimension_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = true;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 1));
		fail = new System.Collections.Generic.List<GameNotification>();
		// MonsterStatus.Partial is used only by portal tasks in this method: here, at Rlyeh and at
		// Yuggoth.
		tasks.Add(new Task(Task.MonsterStatus.Partial, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.AnotherDimension, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		// portals.Add instead of locations.Add: from here on each entry goes to the portal pile,
		// which ends with 8 entries, AnotherDimension at index 0.
		portals.Add(temp);

		// CityOfTheGreatRace
		tempName = Localization.GetString(Localization.StringKey.Location_CityOfTheGreatRace_Name);
		// Trophy 2, other-world. The tasks are Investigation 3 with MonsterStatus.Full, then
		// Terror, Lore and Peril. Success gives UniqueItemCurrent, Monster and ElderSign. The
		// ninth slot holds SanityCurrent -1 and two StaminaCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_CityOfTheGreatRace_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = true;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.Monster));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.CityOfTheGreatRace, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		portals.Add(temp);

		// GreatHallOfCeleano
		tempName = Localization.GetString(Localization.StringKey.Location_GreatHallOfCeleano_Name);
		// Trophy 2, other-world. Three single-requirement tasks: Terror with MonsterStatus.Full,
		// Lore, and Investigation 6. Success gives Doom, SpellCurrent and ElderSign, the ninth
		// slot holds SanityCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_GreatHallOfCeleano_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = true;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 6));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.GreatHallOfCeleano, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		portals.Add(temp);

		// PlateauOfLeng
		tempName = Localization.GetString(Localization.StringKey.Location_PlateauOfLeng_Name);
		// Trophy 2, other-world. The tasks are Lore plus Terror with MonsterStatus.Full, then
		// Terror, Peril and Terror. Success gives two ClueCurrent, Doom and ElderSign, and the
		// ninth slot holds two StaminaCurrent -1. This is the only portal given a LocationEffect:
		// Terror-timed, with SanityCurrent -1.
		tempText = Localization.GetString(Localization.StringKey.Location_PlateauOfLeng_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = true;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		fail = new System.Collections.Generic.List<GameNotification>();
		fail.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		tempEffectText = Localization.GetString(Localization.StringKey.LocationEffect_Terror_Lose1Sanity);
		locationEffect = new LocationEffect(LocationEffect.EffectTiming.Terror, tempEffectText, fail);
		temp = new Location(Location.LocationID.PlateauOfLeng, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		portals.Add(temp);

		// Rlyeh
		tempName = Localization.GetString(Localization.StringKey.Location_Rlyeh_Name);
		// Trophy 2, other-world. The first task pairs two Investigation 1 requirements with
		// MonsterStatus.Partial. The second needs two Lore, Peril and Terror. Success gives
		// UniqueItemCurrent and three ElderSign. The ninth slot holds two SanityCurrent -1 and two
		// StaminaCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_Rlyeh_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = true;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		// Three-argument RollRequirement form: the two entries match in type and value and differ
		// only in the final flag, false then true. Yuggoth uses the same pattern with Peril and
		// Terror.
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 1, false));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 1, true));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Partial, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		// The third ElderSign entry makes this the only success list in the method with three of
		// them; the most any other list holds is two.
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.Rlyeh, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		portals.Add(temp);

		// TheAbyss
		tempName = Localization.GetString(Localization.StringKey.Location_TheAbyss_Name);
		// Trophy 2, other-world. The tasks are Peril plus Terror with MonsterStatus.Full, then two
		// Lore plus Peril. Success gives ElderSign, Doom, SpellCurrent and UniqueItemCurrent. The
		// ninth slot holds two SanityCurrent -1 and StaminaCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_TheAbyss_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = true;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Full, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		success.Add(new GameNotification(GameNotification.GameNotificationType.Doom));
		success.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.TheAbyss, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		portals.Add(temp);

		// TheDreamlands
		tempName = Localization.GetString(Localization.StringKey.Location_TheDreamlands_Name);
		// Trophy 2, other-world. It has a single task, Peril, Lore and Investigation 3, making it
		// the only entry in either pile with one task. Success gives two ClueCurrent and
		// ElderSign, the ninth slot holds SanityCurrent -1, and there is no effect.
		tempText = Localization.GetString(Localization.StringKey.Location_TheDreamlands_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = true;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Lore));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.TheDreamlands, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		portals.Add(temp);

		// Yuggoth
		tempName = Localization.GetString(Localization.StringKey.Location_Yuggoth_Name);
		// Trophy 2, other-world. The first task holds Peril 1 with the flag false and Terror 1
		// with the flag true, under MonsterStatus.Partial. The second needs Investigation 8.
		// Success gives two ElderSign, CommonItemCurrent and UniqueItemCurrent. The ninth slot
		// holds two SanityCurrent -1 and StaminaCurrent -1.
		tempText = Localization.GetString(Localization.StringKey.Location_Yuggoth_Flavor);
		tempTrophy = 2;
		tempStrictOrder = false;
		tempOtherWorld = true;
		tasks = new System.Collections.Generic.List<Task>();
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Peril, 1, false));
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Terror, 1, true));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.Partial, taskReqs, fail));
		taskReqs = new System.Collections.Generic.List<RollRequirement>();
		taskReqs.Add(new RollRequirement(RollRequirement.RollType.Investigation, 8));
		fail = new System.Collections.Generic.List<GameNotification>();
		tasks.Add(new Task(Task.MonsterStatus.None, taskReqs, fail));
		success = new System.Collections.Generic.List<GameNotification>();
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		success.Add(new GameNotification(GameNotification.GameNotificationType.ElderSign));
		success.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent));
		success.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent));
		partial = new System.Collections.Generic.List<GameNotification>();
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1));
		partial.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1));
		locationEffect = null;
		temp = new Location(Location.LocationID.Yuggoth, tempName, tempText, tempTrophy, tempStrictOrder, tempOtherWorld, tasks, success, partial, locationEffect);
		// Last portal added, so an unshuffled portal pile ends with Yuggoth at index 7 and
		// NumberOfPortalLocationsInDeck reports 8.
		portals.Add(temp);
	}
}
