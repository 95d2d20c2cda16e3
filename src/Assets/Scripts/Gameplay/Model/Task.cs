using System.Collections.Generic;

public class Task {
	public enum MonsterStatus {
		None,		// a normal task
		Partial,	// a slot a monster can take; it adds the requirements not covered by the monster
		Full		// a slot a monster can take, covering the whole task
	};

	// Internal Values
	private MonsterStatus monsterStatus;
	private bool isCoveredByMonster;
	protected bool isPendingComplete;
	protected List<RollRequirement> requiredItems = new List<RollRequirement>();
	protected List<RollRequirement> tempItems = new List<RollRequirement>();
	protected List<GameNotification> taskResults = new List<GameNotification>();

	public Task(MonsterStatus newStatus, List<RollRequirement> newRequired, List<GameNotification> newResults) {
		monsterStatus = newStatus;
		if (newRequired != null) requiredItems.AddRange(newRequired);
		if (newResults != null) taskResults.AddRange(newResults);
	}

	#region Getters / Setters
	/// <summary>
	/// Gets whether this task is a slot a monster can take.
	/// </summary>
	public MonsterStatus MonsterType {
		get { return monsterStatus; }
	}

	/// <summary>
	/// Gets or sets whether a monster has been placed on this task.
	/// </summary>
	public bool IsCoveredByMonster {
		get { return isCoveredByMonster; }
		set { isCoveredByMonster = value; }
	}

	/// <summary>
	/// Gets or sets whether this task was completed during the current visit.
	/// </summary>
	public bool IsPendingComplete {
		get { return isPendingComplete; }
		set { isPendingComplete = value; }
	}

	/// <summary>
	/// Gets whether this is a monster slot with no requirements: not shown, not needed to complete the location.
	/// </summary>
	public bool IsEmptyMonsterTask {
		get { return monsterStatus != MonsterStatus.None && requiredItems.Count == 0; }
	}

	/// <summary>
	/// Gets the current requirements, temporary ones included. The objects themselves, not copies.
	/// </summary>
	public List<RollRequirement> RequiredItems {
		get { return new List<RollRequirement>(requiredItems); }
	}

	/// <summary>
	/// Gets the result notifications.
	/// </summary>
	public List<GameNotification> Results {
		get { return new List<GameNotification>(taskResults); }
	}
	#endregion

	#region Dice
	/// <summary>
	/// Whether the usable dice (Rolling or Held) can meet every requirement, each die used once. Changes no die.
	/// </summary>
	public bool CanBeCompletedWithDice(List<Die> dicePool) {
		return MatchDice(dicePool, new int[dicePool.Count]) == 0;
	}

	/// <summary>
	/// The smallest set of usable dice that completes the task (empty if nothing is required), or null. Changes no die.
	/// </summary>
	public List<Die> GetDiceUsedToCompleteTask(List<Die> dicePool) {
		int[] best = new int[dicePool.Count];
		if (MatchDice(dicePool, best) > 0) return null;

		List<Die> toSpend = new List<Die>();
		for (int i = 0; i < best.Length; i++) {
			if (best[i] >= 0) toSpend.Add(dicePool[i]);
		}
		return toSpend;
	}

	/// <summary>
	/// Whether newDie is usable, not already pending, and meets something the pending dice leave unmet.
	/// </summary>
	public bool CanUseDieTowardsCompletingTask(List<Die> pendingDice, Die newDie) {
		if (newDie.State != Die.DieState.Rolling && newDie.State != Die.DieState.Held) return false;
		if (pendingDice.Contains(newDie)) return false;

		List<Die> withNew = new List<Die>(pendingDice);
		withNew.Add(newDie);
		return MatchDice(withNew, new int[withNew.Count]) < MatchDice(pendingDice, new int[pendingDice.Count]);
	}

	/// <summary>
	/// New requirements, in the order of RequiredItems, each qty reduced by what the pending dice meet (never below 0).
	/// </summary>
	public List<RollRequirement> GetUpdatedRollRequirementsWithDice(List<Die> pendingDice) {
		int[] best = new int[pendingDice.Count];
		MatchDice(pendingDice, best);

		int[] met = new int[requiredItems.Count];
		for (int i = 0; i < best.Length; i++) {
			if (best[i] >= 0) met[best[i]] += requiredItems[best[i]].DieMatchesRollRequirement(pendingDice[i].Result);
		}

		List<RollRequirement> updated = new List<RollRequirement>();
		for (int i = 0; i < requiredItems.Count; i++) {
			RollRequirement req = requiredItems[i];
			int left = req.qty - met[i];
			updated.Add(new RollRequirement(req.roll, left > 0 ? left : 0, req.IsCoveredByMonster));
		}
		return updated;
	}

	/// <summary>
	/// Exact search: each usable die meets at most one requirement or none. Fills best with the requirement
	/// index of each die (-1 if unused) for the assignment leaving the fewest points unmet, then using the
	/// fewest dice. Returns the points left unmet. Changes no die and does not reorder the list.
	/// </summary>
	private int MatchDice(List<Die> dice, int[] best) {
		int[] remaining = new int[requiredItems.Count];
		for (int i = 0; i < remaining.Length; i++) {
			remaining[i] = requiredItems[i].qty > 0 ? requiredItems[i].qty : 0;
		}
		int[] score = new int[] { int.MaxValue, int.MaxValue };	// points unmet, dice used
		SearchDice(dice, 0, remaining, new int[dice.Count], 0, best, score);
		return score[0];
	}

	private void SearchDice(List<Die> dice, int index, int[] remaining, int[] assign, int used, int[] best, int[] score) {
		if (index == dice.Count) {
			int unmet = 0;
			foreach (int left in remaining) unmet += left;
			if (unmet < score[0] || (unmet == score[0] && used < score[1])) {
				score[0] = unmet;
				score[1] = used;
				assign.CopyTo(best, 0);
			}
			return;
		}

		Die die = dice[index];
		if (die.State == Die.DieState.Rolling || die.State == Die.DieState.Held) {
			for (int i = 0; i < remaining.Length; i++) {
				int points = requiredItems[i].DieMatchesRollRequirement(die.Result);
				if (points <= 0 || remaining[i] <= 0) continue;

				int before = remaining[i];
				remaining[i] = before > points ? before - points : 0;
				assign[index] = i;
				SearchDice(dice, index + 1, remaining, assign, used + 1, best, score);
				remaining[i] = before;
			}
		}

		assign[index] = -1;
		SearchDice(dice, index + 1, remaining, assign, used, best, score);
	}
	#endregion

	/// <summary>
	/// For a Partial slot, the requirements not covered by the monster, which it adds to the monster. Empty otherwise.
	/// </summary>
	public List<RollRequirement> GetRollRequirementsAddedToMonster() {
		List<RollRequirement> toAdd = new List<RollRequirement>();
		if (monsterStatus != MonsterStatus.Partial) return toAdd;

		foreach (RollRequirement req in requiredItems) {
			if (!req.IsCoveredByMonster) toAdd.Add(req);
		}
		return toAdd;
	}

	#region Standard Task Interface
	/// <summary>
	/// Nothing is left to do here: Location posts TaskComplete / MonsterWasDefeated, GameModel makes a defeated
	/// monster inactive, TaskView posts every result (and a monster's trophy) through the header, and Location
	/// resets and returns monsters when the location is left. Posting the results here would apply them twice.
	/// </summary>
	public virtual void FireTaskResults() {
	}

	/// <summary>
	/// Removes the temporary requirements, clears pending complete and covered by monster
	/// </summary>
	public virtual void Reset() {
		foreach (RollRequirement temp in tempItems) {
			requiredItems.Remove(temp);
		}
		tempItems.Clear();
		isPendingComplete = false;
		isCoveredByMonster = false;
	}

	public override string ToString ()
	{
		return string.Format ("[Task: Type={0}, Requirements={1}, PendingComplete={2}, Covered={3}]", monsterStatus, requiredItems.Count, isPendingComplete, isCoveredByMonster);
	}
	#endregion
}
