/*
 * Posts a notification telling listeners whether an investigator ability can be used, chosen by
 * the controller's current play state and the active investigator. After a roll, the answer
 * depends on the investigator's post-roll item and whether the game model says its first effect
 * would have impact. At location start, only the one investigator ID checked below gets an
 * "available" notification. Other states post nothing.
 */
using UnityEngine;

public partial class LocationPlayViewController
{
    protected void CheckInvestigatorAbilities()
	{
        if (currentState == LocationPlayStates.PostRoll)
        {
            // Untap die ability
            InventoryItem postRollIdol = GameModel.Instance.ActiveInvestigator.GetInvestigatorPostRollAbility();
            // The null check comes first so that Effects is never read when the investigator has
            // no post-roll item.
            if (postRollIdol != null && GameModel.Instance.EffectHasImpact(postRollIdol.Effects[0]))
            {

                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationAvailable), this);
            }
            else
            {
                // Every post-roll check posts one of the two notifications, so a stale "available"
                // is replaced by "unavailable".
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationUnavailable), this);
            }
        }
        else if (currentState == LocationPlayStates.StartLocation)
        {
            // If the investigator is dilettante; make the high high ability available
            if (GameModel.Instance.ActiveInvestigator.ID == Investigator.InvestigatorID.DILETTANTE)
            {
                // No "unavailable" notification is posted in this state for other investigators.
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationAvailable), this);
            }

            // If the investigator is author; 
            else if (GameModel.Instance.ActiveInvestigator.ID == Investigator.InvestigatorID.AUTHOR)
            {
            }
        }
    }
}
