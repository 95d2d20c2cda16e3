/*
 * Drives the header HUD: it binds the header buttons to its own methods by name, routes game
 * notifications to the investigator, Ancient One, doom clock and dice pool mini views or to
 * dialogs, and flies notification icons between the screen and the header.
 * AnimateAndPostNotification stores a callback per spawned icon in pendingNotifications, and
 * AnimationDelegateNotificationDone looks it up when the animation ends, posts the notification
 * and then runs the callback. SetActive(true) only wires the buttons. The ability and inventory
 * buttons still ignore taps until SetInputEnabled(true) sets isInputAllowed, which starts false.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeaderViewController : MonoBehaviour
{
    #region const
    public static string kTag = "HeaderViewController";
    /// <summary>
    /// Icons fly for this long, and their shrink waits this long before starting. A notification is
    /// therefore posted 0.5 + 0.25 = 0.75 s after the flight begins.
    /// </summary>
    public const float kHeaderNotificationPosDur = 0.5f;
    public const float kHeadernotificationScaleDur = 0.25f;
    private const float kHUDScaleDur = 0.5f;
    /// <summary>
    /// Added to the z of both ends of every flying icon, moving it one unit along negative z from
    /// the header point it uses.
    /// </summary>
    private const float kNotificationOffsetZ = -1f;

    #endregion

    #region inspector
    public TransitionBlindsView transitionBlinds;
    public Camera headerCamera;
    public AncientOneHeaderView ancientOneMiniView;
    public InvestigatorHeaderView investigatorMiniView;
    public DoomClockHeaderView doomClockMiniView;
    public DicePoolHeaderView dicePoolMiniView;
    public HeaderNotificationView prefabNotificationView;
    public DialogAncientOneGlobal dialogAncientOneGlobal;

    // Called once a notification has flown into the header and been posted
    public delegate void NotificationAnimationDone();

    #endregion

    #region public
    public void SetActive(bool isActive)
    {
        // Buttons invoke the header by name; the inventory list reports its selection
        investigatorMiniView.inventoryView.ItemSelected -= InventoryItemSelected;
        // Because the handler is removed unconditionally first, repeated SetActive(true) calls
        // leave exactly one subscription and SetActive(false) leaves none.
        if(isActive)
        {
            investigatorMiniView.inventoryView.ItemSelected += InventoryItemSelected;
            // Press on the control looks up a public or non-public parameterless method with this
            // exact name by reflection, so renaming any of the five target methods breaks its
            // button.
            ancientOneMiniView.buttonAncientOne.scriptWithMethodToInvoke = this;
            ancientOneMiniView.buttonAncientOne.methodToInvoke = "ShowAncientOneDialog";
            investigatorMiniView.buttonInvestigator.scriptWithMethodToInvoke = this;
            investigatorMiniView.buttonInvestigator.methodToInvoke = "ShowInvestigatorsDialog";
            doomClockMiniView.buttonBG.scriptWithMethodToInvoke = this;
            doomClockMiniView.buttonBG.methodToInvoke = "ShowPauseDialog";
            investigatorMiniView.buttonInvestigatorAbility.scriptWithMethodToInvoke = this;
            investigatorMiniView.buttonInvestigatorAbility.methodToInvoke = "UseInvestigatorAbility";
            investigatorMiniView.buttonInvestigatorInventory.scriptWithMethodToInvoke = this;
            investigatorMiniView.buttonInvestigatorInventory.methodToInvoke = "ToggleInventoryList";
        }
        else
        {
            // Deactivating only disables input; the button bindings set above stay in place.
            SetInputEnabled(false);
        }
    }

    public void HandleEvent(GameNotification toHandle)
    {
        DialogViewController dVC = DialogViewController.Instance;
        // Notification types not listed here fall through and are ignored.
        switch (toHandle.ID)
        {
            case GameNotification.GameNotificationType.InvestigatorSanityChanged:
                investigatorMiniView.ChangeSanity(toHandle);
                break;
            case GameNotification.GameNotificationType.InvestigatorStaminaChanged:
                investigatorMiniView.ChangeStamina(toHandle);
                break;
            case GameNotification.GameNotificationType.NewInvestigator:
                // This case reloads the investigator from the model rather than from the
                // notification's contents.
                investigatorMiniView.LoadModel(GameModel.Instance.ActiveInvestigator);
                break;
            case GameNotification.GameNotificationType.DoomClockChanged:
                doomClockMiniView.AdvanceDoomClock(GameModel.Instance.Clock);
                break;
            case GameNotification.GameNotificationType.AncientOneDoomChanged:
                ancientOneMiniView.ChangeDoom(toHandle);
                break;
            case GameNotification.GameNotificationType.AncientOneElderSignChanged:
                ancientOneMiniView.ChangeElderSign(toHandle);
                break;
            // All four die-related types hand the notification itself to the dice pool view.
            case GameNotification.GameNotificationType.DieStateChanged:
            case GameNotification.GameNotificationType.DieGreen:
            case GameNotification.GameNotificationType.DieYellow:
            case GameNotification.GameNotificationType.DieRed:
                dicePoolMiniView.UpdateDicePool(toHandle);
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationAvailable:
                investigatorMiniView.ShowAbilityEnabled(true);
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationUnavailable:
                investigatorMiniView.ShowAbilityEnabled(false);
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation:
                investigatorMiniView.ShowAbilityPassive();
                break;
            case GameNotification.GameNotificationType.InventoryUse_Available:
                investigatorMiniView.ShowInventoryButtonHighlight(true);
                break;
            case GameNotification.GameNotificationType.InventoryUse_Unavailable:
                investigatorMiniView.ShowInventoryButtonHighlight(false);
                break;
            case GameNotification.GameNotificationType.AncientOneAwake:
                dVC.ShowDialog(dVC.dialogAncientOneAwake);
                break;
            case GameNotification.GameNotificationType.Monster:
                // Draw a monster from the cup and place it on a location
                Monster newMonster = GameModel.Instance.MonsterGetNewRandom();
                Location destination = GameModel.Instance.PlaceNewMonster(newMonster);
                // When no destination location comes back, no dialog is shown.
                if(destination != null)
                {
                    dVC.dialogMonsterAppears.LoadModel(newMonster, destination);
                    dVC.ShowDialog(dVC.dialogMonsterAppears);
                }
                break;
            case GameNotification.GameNotificationType.Ithaqua_Global:
            case GameNotification.GameNotificationType.Yig_Global:
            case GameNotification.GameNotificationType.Hastur_Global:
                // These three global effects share one optional inspector dialog, and they are
                // skipped when it is unassigned.
                if(dialogAncientOneGlobal != null)
                {
                    dialogAncientOneGlobal.LoadModel(GameModel.Instance.ActiveAncientOne);
                    dVC.ShowDialog(dialogAncientOneGlobal);
                }
                break;
        }
    }

    public void ReloadModel()
    {
        GameModel theModel = GameModel.Instance;

        investigatorMiniView.LoadModel(theModel.ActiveInvestigator);
        ancientOneMiniView.ReloadModel(theModel.ActiveAncientOne);
        doomClockMiniView.LoadFromModel(theModel.Clock);
        // Passes null instead of a notification, unlike HandleEvent's die cases.
        dicePoolMiniView.UpdateDicePool(null);
    }

    public void LoadTextures()
    {
        // Reloading the investigator resets its ability and inventory highlights, so keep them
        InvestigatorHeaderView.InventoryBagState bagState = investigatorMiniView.InventoryBag;
        // ReloadModel reloads the investigator view, so the bag state and ability enabled flag are
        // saved first. They must be restored after the reload, or the reload's values would stay.
        bool abilityEnabled = investigatorMiniView.buttonInvestigatorAbility.controlIsEnabled;
        ReloadModel();
        investigatorMiniView.ShowAbilityEnabled(abilityEnabled);
        investigatorMiniView.InventoryBag = bagState;
    }

    public void UnloadTextures()
    {
        // Clears only the Ancient One and investigator textures. LoadTextures, through
        // ReloadModel, is the way back.
        ancientOneMiniView.materialAncientOne.mainTexture = null;
        investigatorMiniView.materialInvestigator.mainTexture = null;
    }

    public void SetInputEnabled(bool isEnabled)
    {
        ancientOneMiniView.SetEnabled(isEnabled);
        investigatorMiniView.SetEnabled(isEnabled);
        doomClockMiniView.SetEnabled(isEnabled);
        // This flag gates only UseInvestigatorAbility and ToggleInventoryList; the three dialog
        // handlers do not check it.
        isInputAllowed = isEnabled;
    }

    // A task must be picked: the header takes no input until then
    public void SetInputTaskSelected()
    {
        SetInputEnabled(false);
        // The list is hidden only when it is showing.
        if(investigatorMiniView.inventoryView.Visible)
        {
            investigatorMiniView.inventoryView.HideInventoryList();
        }
    }

    public void HUDHide(bool isAnimated)
    {
        // The scale (0,0,1) collapses x and y but keeps z at 1; SetHUDScale applies it to all four
        // mini views.
        SetHUDScale(new Vector3(0, 0, 1), isAnimated);
    }

    public void HUDShow(bool isAnimated)
    {
        SetHUDScale(new Vector3(1, 1, 1), isAnimated);
    }

    // Flies the notification from the screen point into the header, then posts it
    public void AnimateAndPostNotification(GameNotification toPost, Vector2 screenPos, NotificationAnimationDone animationDone)
    {
        Vector3 endPos;
        // Doom and ElderSign notifications fly to the Ancient One view, and every other type flies
        // to the investigator view.
        if(toPost.ID == GameNotification.GameNotificationType.Doom || toPost.ID == GameNotification.GameNotificationType.ElderSign)
        {
            endPos = ancientOneMiniView.GetNotificationDestination();
        }
        else
        {
            endPos = investigatorMiniView.GetNotificationDestination();
        }
        // The start is the header-camera point under screenPos at the destination's camera depth,
        // so the flight stays at constant depth before both ends get the z offset.
        Vector3 startPos = HeaderWorldPoint(screenPos, endPos);
        startPos.z += kNotificationOffsetZ;
        endPos.z += kNotificationOffsetZ;

        GameObject newObj = (GameObject)Instantiate(prefabNotificationView.gameObject);
        HeaderNotificationView newView = newObj.GetComponent<HeaderNotificationView>();
        newView.LoadNotification(toPost);
        // Keyed by the spawned view so the end-of-animation handler can find its callback; a null
        // callback is allowed.
        pendingNotifications.Add(newView, animationDone);

        AnimatePosition.Do(newObj, EZAnimation.ANIM_MODE.FromTo, startPos, endPos, EZAnimation.cubicIn, kHeaderNotificationPosDur);
        // The shrink is delayed by the 0.5 s move and lasts 0.25 s. Its completion delegate posts
        // the notification, so posting happens only after the icon has arrived.
        AnimateScale.Do(newObj, EZAnimation.ANIM_MODE.To, new Vector3(0, 0, 0), EZAnimation.cubicIn, kHeadernotificationScaleDur, kHeaderNotificationPosDur, null, AnimationDelegateNotificationDone);
    }

    // Flies a portal icon out of the header to a world point of the main view, then shrinks it away
    public void AnimatePortalIconToWorldPosAndShrink(Vector3 worldPos, float moveDur, float shrinkDur)
    {
        Vector3 startPos = investigatorMiniView.GetNotificationDestination();
        // Converted with the main camera, then mapped back into header space at the icon's
        // starting depth: the reverse direction of AnimateAndPostNotification.
        Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(worldPos);
        Vector3 endPos = HeaderWorldPoint(new Vector2(screenPos.x, screenPos.y), startPos);
        startPos.z += kNotificationOffsetZ;
        // The end z is forced equal to the offset start z, so the icon moves at one depth.
        endPos.z = startPos.z;

        GameObject portalObj = (GameObject)Instantiate(prefabNotificationView.gameObject);
        // The GateOpens notification only sets the icon's look. It is never posted, and
        // AnimationDelegateDestroySubject destroys the object.
        portalObj.GetComponent<HeaderNotificationView>().LoadNotification(new GameNotification(GameNotification.GameNotificationType.GateOpens));

        AnimatePosition.Do(portalObj, EZAnimation.ANIM_MODE.FromTo, startPos, endPos, EZAnimation.cubicOut, moveDur);
        // The shrink starts after moveDur, when the move has ended.
        AnimateScale.Do(portalObj, EZAnimation.ANIM_MODE.To, new Vector3(0, 0, 0), EZAnimation.cubicIn, shrinkDur, moveDur, null, AnimationDelegateDestroySubject);
    }

    // Button handlers (methodToInvoke)
    public void ShowAncientOneDialog()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.headerButtonAncientOne);
        DialogViewController.Instance.dialogAOInfo.LoadModel(GameModel.Instance.ActiveAncientOne);
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogAOInfo);
    }

    public void ShowInvestigatorsDialog()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.headerButtonInvestigator);
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogInvestigators);
    }

    public void ShowPauseDialog()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.headerButtonPause);
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogPause);
    }

    public void UseInvestigatorAbility()
    {
        if(!isInputAllowed)
        {
            // Taps before SetInputEnabled(true) are dropped silently.
            return;
        }
        InventoryItem ability = GameModel.Instance.GetActiveInvestigatorAbility();
        // With no active ability, the tap does nothing.
        if(ability != null)
        {
            DialogViewController.Instance.ShowDialogForInventoryType(ability, null);
        }
    }

    public void ToggleInventoryList()
    {
        if(!isInputAllowed)
        {
            return;
        }
        investigatorMiniView.inventoryView.ToggleInventoryVisible();
    }
    #endregion

    #region protected
    protected void InventoryItemSelected(InventoryItem itemSelected)
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.headerInventoryItemSelected);
        // The list is hidden before the item's dialog opens, so it does not stay open behind the
        // dialog.
        investigatorMiniView.inventoryView.HideInventoryList();
        DialogViewController.Instance.ShowDialogForInventoryType(itemSelected, null);
    }

    protected void AnimationDelegateNotificationDone(EZAnimation anim)
    {
        HeaderNotificationView doneView = ((GameObject)anim.GetSubject()).GetComponent<HeaderNotificationView>();
        // The subject is always a view added by AnimateAndPostNotification; the Dictionary indexer
        // throws for a key it does not hold.
        NotificationAnimationDone animationDone = pendingNotifications[doneView];
        pendingNotifications.Remove(doneView);
        // The notification is read before Destroy, which removes the view that carries it.
        GameNotification toPost = doneView.ModelObject;
        Destroy(doneView.gameObject);

        // Posted with its own Source, and only then does the caller's callback run, so the
        // callback sees the notification already posted.
        GameNotificationProcessor.Instance.PostNotification(toPost, toPost.Source);
        if(animationDone != null)
        {
            animationDone();
        }
    }

    protected void AnimationDelegateDestroySubject(EZAnimation anim)
    {
        Destroy((GameObject)anim.GetSubject());
    }

    // The header-camera world point under a screen point, at the depth of depthPos
    protected Vector3 HeaderWorldPoint(Vector2 screenPos, Vector3 depthPos)
    {
        // The z from WorldToScreenPoint is the camera-space depth of depthPos. ScreenToWorldPoint
        // at that z gives the point under the pixel on that plane: for pixel (100,200) and a point
        // 10 units ahead, it gives the world point 10 units ahead under (100,200).
        float depth = headerCamera.WorldToScreenPoint(depthPos).z;
        return headerCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, depth));
    }

    protected void SetHUDScale(Vector3 toScale, bool isAnimated)
    {
        GameObject[] hudParts = new GameObject[] { ancientOneMiniView.gameObject, investigatorMiniView.gameObject, doomClockMiniView.gameObject, dicePoolMiniView.gameObject };
        foreach(GameObject part in hudParts)
        {
            if(isAnimated)
            {
                // The animated path scales linearly over 0.5 s with no delay. The other path sets
                // the scale at once.
                AnimateScale.Do(part, EZAnimation.ANIM_MODE.To, toScale, EZAnimation.linear, kHUDScaleDur, 0f);
            }
            else
            {
                part.transform.localScale = toScale;
            }
        }
    }
    #endregion

    #region private
    /// <summary>
    /// Entries are removed as each flight ends; an icon destroyed another way would leave its entry
    /// here.
    /// </summary>
    private Dictionary<HeaderNotificationView, NotificationAnimationDone> pendingNotifications = new Dictionary<HeaderNotificationView, NotificationAnimationDone>();
    private bool isInputAllowed = false;
    #endregion
}
