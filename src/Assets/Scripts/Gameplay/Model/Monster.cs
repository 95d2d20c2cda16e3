using UnityEngine;
using System.Collections.Generic;

public class Monster : Task {
	/// <summary>
	/// Unnumbered members count up from the previous value. Inserting one before an explicit value
	/// makes it share that value silently, e.g. a new member after BLOODY_TONGUE would equal
	/// BYAKHEE (3).
	/// </summary>
	public enum MonsterID {
		BLACK_MAN = 0,
		BLOATED_WOMAN = 1,
		BLOODY_TONGUE,
		BYAKHEE = 3,
		CHTHONIAN,
		CULTIST,
		DARK_PHAROAH,
		DARK_YOUNG,
		DIMENSIONAL_SHAMBLER,
		ELDER_THING,
		FIRE_VAMPIRE = 10,
		FLYING_POLYP,
		GHOUL,
		GHOST,
		HAUNTER_DARK,
		HIGH_PRIEST = 15,
		HOUND_TINDALOS,
		MANIAC,
		MIGO,
		SHOGGOTH,
		VAMPIRE = 20,
		WARLOCK,
		WITCH,
		ZOMBIE
	};

	// Internal Values
	private MonsterID type;
	private string name;
	private string flavorText;
	private int trophyValue;
	private bool isBlackmask;
	public List<GameNotification> globalEffects = new List<GameNotification>();

	private Task coveredTask = null;

	
	public Monster(MonsterID newID, string newName, string newFlavor, int newTrophyValue, bool newIsBlack, List<RollRequirement> newRequiredRoll, List<GameNotification> newResults, List<GameNotification> newGlobals) 
		: base(Task.MonsterStatus.None, newRequiredRoll, newResults)
	{
		type = newID;
		name = newName;
		flavorText = newFlavor;
		trophyValue = newTrophyValue;
		isBlackmask = newIsBlack;
		// Globals are copied into this monster's own list. A null list throws.
		globalEffects.AddRange (newGlobals);
	}

	/// <summary>
	/// Copies card data but not the covered task, which starts null, and the status starts at None.
	/// Globals are copied shallowly.
	/// </summary>
	public Monster(Monster copy) 
		: base(Task.MonsterStatus.None, copy.requiredItems, copy.taskResults)
	{
		type = copy.type;
		name = copy.name;
		flavorText = copy.flavorText;
		trophyValue = copy.trophyValue;
		isBlackmask = copy.isBlackmask;
		globalEffects = new List<GameNotification>(copy.globalEffects);
	}

	#region Getters / Setters
	/// <summary>
	/// Gets the static monster ID type
	/// </summary>
	/// <value>The type.</value>
	public MonsterID ID {
		get {
			return type;
		}
	}

	/// <summary>
	/// Gets the name.
	/// </summary>
	/// <value>The name.</value>
	public string Name {
		get {
			return name;
		}
	}

	/// <summary>
	/// Gets the flavor.
	/// </summary>
	/// <value>The flavor.</value>
	public string Flavor {
		get {
			return flavorText;
		}
	}

	/// <summary>
	/// Gets the trophy value.
	/// </summary>
	/// <value>The trophy.</value>
	public int Trophy {
		get {
			return trophyValue;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="Monster"/> is black mask. Remove from normal pool.
	/// </summary>
	/// <value><c>true</c> if is black mask; otherwise, <c>false</c>.</value>
	public bool IsBlackMask {
		get { return isBlackmask; }
	}

	/// <summary>
	/// Gets or sets the covered task. Could be null.
	/// </summary>
	/// <value>The covered task.</value>
	public Task CoveredTask {
		get {
			return coveredTask;
		}
		set {
			coveredTask = value;
		}
	}

	/// <summary>
	/// Gets the global effects.
	/// </summary>
	/// <value>The globals.</value>
	public List<GameNotification> Globals {
		get {
			return new List<GameNotification>(globalEffects);
		}
	}
	#endregion

	/// <summary>
	/// Called by MonsterCard when Monster is set to Active
	/// </summary>
	public void MonsterBecameActive() {
		// Attach globals
		GameNotificationProcessor note_proc = GameNotificationProcessor.Instance;
		foreach (GameNotification note in globalEffects) {
			// Globals are posted with this monster as the source, so MonsterBecameInactive can
			// remove all of them with one notification.
			note_proc.PostNotification(note, this);
		}
	}

	/// <summary>
	/// Called by MonsterCard when Monster is set to Encounter/Inactive
	/// </summary>
	public void MonsterBecameInactive() {
		// Remove globals
		GameNotificationProcessor note_proc = GameNotificationProcessor.Instance;
		GameNotification remove_note = new GameNotification(GameNotification.GameNotificationType.GlobalRemoveWithSource);
		note_proc.PostNotification (remove_note, this);
	}

	/// <summary>
	/// Adds the temporary roll requirements. These are permanently added to the required roll.
	/// </summary>
	/// <param name="toAdd">To add.</param>
	public void AddTemporaryRollRequirements(List<RollRequirement> toAdd) {
		// The same requirements go into both tempItems and requiredItems. A null list throws.
		tempItems.AddRange(toAdd);
		requiredItems.AddRange(toAdd);
	}

	#region Standard Task Interface
	/// <summary>
	/// Fires all TaskResults notifications then resets task
	/// </summary>
	public override void FireTaskResults() {
		base.FireTaskResults();
	}

	/// <summary>
	/// Sets status to None, removes global effects, and resets covered task
	/// </summary>
	public override void Reset() {
		// The base reset runs first, then globals are removed. The remove notification is posted
		// even if the monster was never active.
		base.Reset ();
		MonsterBecameInactive();
		// Dropping the covered task means a reset monster no longer points at the task it was
		// placed over.
		coveredTask = null;
	}

	public override string ToString ()
	{
		return string.Format ("[Monster: Type={0}, Name={1}, PendingComplete={2}]", ID, Name, isPendingComplete);
	}
	#endregion
}
