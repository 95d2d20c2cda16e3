/*
 * Runs a card effect's notifications through the shared GameNotificationProcessor, always with the
 * effect itself as the source. An Immediate effect posts its notifications when it appears. An
 * AtMidnight effect posts nothing at that point. Removal posts one removal notice for this source,
 * whatever the timing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MythosEffect
{
    public enum EffectTiming
    {
        AtMidnight,
        Immediate
    }

    private EffectTiming myTiming;
    private List<GameNotification> notifications;

    public MythosEffect(EffectTiming newTiming, List<GameNotification> newEffects)
    {
        myTiming = newTiming;
        notifications = newEffects;
    }


    public EffectTiming Timing
    {
        get { return myTiming; }
    }

    /// <summary>
    /// Returns a shallow copy, so callers can change the list without touching the stored one.
    /// </summary>
    public List<GameNotification> Effects
    {
        get { return new List<GameNotification>(notifications); }
    }


    public void MythosAppeared()
    {
        if (myTiming == EffectTiming.Immediate)
        {
            foreach (GameNotification note in notifications) {
				GameNotificationProcessor.Instance.PostNotification(note, this);
			}
        }
    }

    public void MythosRemoved()
    {
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.GlobalRemoveWithSource), this);
    }

    /// <summary>
    /// Posts every stored notification with this effect as source, whatever the timing.
    /// </summary>
    protected void FireNotifications(GameNotification note)
    {
        GameNotificationProcessor processor = GameNotificationProcessor.Instance;
        foreach (GameNotification effectNote in notifications)
        {
            processor.PostNotification(effectNote, this);
        }
    }
}
