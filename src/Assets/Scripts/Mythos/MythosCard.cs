using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Container class for mythos data.
/// </summary>
public class MythosCard {
	// Immediate Data
	private string immediateTitle;
	private string immediateText;
	private List<GameNotification> immediateEvents = new List<GameNotification>();
	// Lingering Data
	private string lingeringTitle;
	private string lingeringText;
	private List<MythosEffect> lingeringEffects = new List<MythosEffect>();

	/// <summary>
	/// Initializes a new instance of the <see cref="MythosCard"/> class.
	/// </summary>
	/// <param name="newImmediateTitle">New immediate title.</param>
	/// <param name="newImmediateText">New immediate text.</param>
	/// <param name="newImmediateEvents">New immediate events.</param>
	/// <param name="newLingeringTitle">New lingering title.</param>
	/// <param name="newLingeringText">New lingering text.</param>
	/// <param name="newLingeringEffect">New lingering effect.</param>
	public MythosCard(string newImmediateTitle, string newImmediateText, List<GameNotification> newImmediateEvents, string newLingeringTitle, string newLingeringText, MythosEffect newLingeringEffect) {
		immediateTitle = newImmediateTitle;
		immediateText = newImmediateText;
		// Kept by reference. A null list makes Immediate and CardBecameActive throw.
		immediateEvents = newImmediateEvents;

		lingeringTitle = newLingeringTitle;
		lingeringText = newLingeringText;
		// A card holds at most one lingering effect. With null it holds none, and the lingering
		// loops do nothing.
		if (newLingeringEffect != null) {
			lingeringEffects.Clear ();
			lingeringEffects.Add (newLingeringEffect);
		}
	}

	#region Getters / Setters
	/// <summary>
	/// Gets the immediate title.
	/// </summary>
	/// <value>The immediate title.</value>
	public string ImmediateTitle {
		get { 
			return immediateTitle;
		}
	}
	
	/// <summary>
	/// Gets the immediate text.
	/// </summary>
	/// <value>The immediate text.</value>
	public string ImmediateText {
		get {
			return immediateText;
		}
	}
	
	/// <summary>
	/// Gets the immediate.
	/// </summary>
	/// <value>The immediate.</value>
	public List<GameNotification> Immediate {
		get {
			return new List<GameNotification>(immediateEvents);
		}
	}

	/// <summary>
	/// Gets the lingering title.
	/// </summary>
	/// <value>The lingering title.</value>
	public string LingeringTitle {
		get { 
			return lingeringTitle;
		}
	}
	
	/// <summary>
	/// Gets the lingering text.
	/// </summary>
	/// <value>The lingering text.</value>
	public string LingeringText {
		get {
			return lingeringText;
		}
	}
	
	/// <summary>
	/// Gets the lingering.
	/// </summary>
	/// <value>The lingering.</value>
	public List<MythosEffect> Lingering {
		get {
			return new List<MythosEffect>(lingeringEffects);
		}
	}
	#endregion

	/// <summary>
	/// Called when card becomes active (connected to encounter, etc)
	/// </summary>
	public void CardBecameActive() {
		// Fire immediate effects
		GameNotificationProcessor note_proc = GameNotificationProcessor.Instance;
		// Immediate events are posted with this card as the source, before any lingering effect
		// appears.
		foreach (GameNotification note in immediateEvents) {
			note_proc.PostNotification(note, this);
		}

		// Allow lingering effects to pop up
		foreach(MythosEffect effect in lingeringEffects) {
			// Each lingering effect is told it appeared, once per call. Calling this twice repeats
			// both the immediate events and MythosAppeared.
			effect.MythosAppeared();
		}
	}

	/// <summary>
	/// Called when card removed (defeated!)
	/// </summary>
	public void CardBecameInactive() {
		// Remove lingering effects
		foreach (MythosEffect effect in lingeringEffects) {
			// Only lingering effects are notified. Immediate events already posted are not
			// withdrawn here.
			effect.MythosRemoved();
		}
	}
}
