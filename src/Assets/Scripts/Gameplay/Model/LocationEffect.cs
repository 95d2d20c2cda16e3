using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A location card's effect: a list of notifications fired either once on entering play or on each
/// TerrorEffect notification. Midnight effects are not fired here.
/// </summary>
public class LocationEffect {
	public enum EffectTiming {
		Immediate,
		Terror,
		AtMidnight
	};

	private EffectTiming myTiming;					// Whether the effect is always on, or during a particular phase (eg midnight)
	private bool isActive = true;					// Whether the effect is valid or not
	private List<GameNotification> effects = new List<GameNotification>();		// What the effect *does*
	public string effectDescription;				// FLAVOR ONLY! What players read when revealed

	public LocationEffect(EffectTiming whenToFire, string description, List<GameNotification> whatToFire) {
		myTiming = whenToFire;
		effectDescription = description;
		// The caller's list is kept, not copied, so later edits to it change what fires. A null
		// list makes FireNotifications and Effects throw.
		effects = whatToFire;
	}

	/// <summary>
	/// Gets the timing.
	/// </summary>
	/// <value>The timing.</value>
	public EffectTiming Timing {
		get{ return myTiming;}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="LocationEffect"/> is active.
	/// </summary>
	/// <value><c>true</c> if is active; otherwise, <c>false</c>.</value>
	public bool IsActive {
		get{ return isActive; }
		set { 
			isActive = value; 
		}
	}

	/// <summary>
	/// Gets the effects.
	/// </summary>
	/// <value>The effects.</value>
	public List<GameNotification> Effects {
		get{
			// This is a shallow copy. Callers cannot change which notifications fire, but the
			// notification objects themselves are shared.
			return new List<GameNotification>(effects);
		}
	}

	/// <summary>
	/// Gets the effect description.
	/// </summary>
	/// <value>The effect description.</value>
	public string EffectDescription {
		get { return effectDescription; }
	}

	/// <summary>
	/// Gets the effect description with qualifier.
	/// </summary>
	/// <value>The effect description with qualifier.</value>
	public string EffectDescriptionWithQualifier {
		get { 
			string toReturn = string.Empty;
			switch (myTiming) {
			case EffectTiming.AtMidnight :
				// Each starter is joined straight onto the description with no separator, so the
				// localized starter must carry its own spacing.
				toReturn = Localization.GetString(Localization.StringKey.LocationEffect_Midnight_Starter);
				break;
			case EffectTiming.Terror :
				toReturn = Localization.GetString(Localization.StringKey.LocationEffect_Terror_Starter);
				break;
			}
			// Immediate effects get no starter, so the result is just the description.
			toReturn = toReturn + effectDescription;
			return toReturn;
		}
	}

	#region Helpers
	/// <summary>
	/// Called when the LocationEffect becomes active (Terror notifications)
	/// </summary>
	public void BecameActive() {
		// Add notifications as needed
		if (myTiming == EffectTiming.Terror) {
			// Only Terror effects subscribe. BecameInactive must be called to unsubscribe the same
			// handler, or it keeps firing after removal.
			GameNotificationProcessor.Instance.AddEventListener(GameNotification.GameNotificationType.TerrorEffect, FireNotifications);
		}
	}

	/// <summary>
	/// Called when the LocationEffect becomes inactive/removed
	/// </summary>
	public void BecameInactive() {
		// Remove any notifications (none for immediate)
		if (myTiming == EffectTiming.Terror) {
			GameNotificationProcessor.Instance.RemoveEventListener(GameNotification.GameNotificationType.TerrorEffect, FireNotifications);
		}
	}

	/// <summary>
	/// Called when card becomes active (eg Crash into monster)
	/// </summary>
	public void EnteredPlay() {
		// Fire Immediate
		if (myTiming == EffectTiming.Immediate) {
			// Null is passed because FireNotifications never reads its argument.
			FireNotifications(null);
		}
	}

	/// <summary>
	/// Called when card is removed (eg Monster is defeated)
	/// </summary>
	public void LeftPlay() {
		// This runs whatever the timing. It does not unsubscribe the Terror listener;
		// BecameInactive does that.
		GameNotification note = new GameNotification(GameNotification.GameNotificationType.GlobalRemoveWithSource);
		// Clear all notifications from this card
		GameNotificationProcessor.Instance.PostNotification(note, this);
	}
	#endregion

	/// <summary>
	/// Fires the effect (cause effect to fire properly). Ignores timing.
	/// </summary>
	public void FireNotifications(GameNotification note) {
		// Ignore this effect if not active
		if (!isActive) {
			// An inactive Terror effect stays subscribed and simply does nothing on each
			// TerrorEffect.
			return;
		}
		GameNotificationProcessor note_proc = GameNotificationProcessor.Instance;
		// Post every event
		foreach (GameNotification effect in effects) {
			// Each effect is posted with this as the source, so the GlobalRemoveWithSource sent by
			// LeftPlay can match it.
			note_proc.PostNotification(effect, this);
		}
	}
}
