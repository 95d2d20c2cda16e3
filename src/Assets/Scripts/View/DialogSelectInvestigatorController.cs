/*
 * Lets the player choose which investigator receives an inventory item's effects. LoadModel must
 * set the item before Show. Show fills the selection views and enables only those that can take at
 * least one effect. OptionSelected previews the effects on the chosen view and undoes the preview
 * on the previously chosen one. ConfirmDialog applies the effects for real, plays the sanity or
 * stamina cues and reports the item as used.
 */
using System.Collections.Generic;

public class DialogSelectInvestigatorController : DialogBase
{   
    protected InventoryItem itemToUse;
    /// <summary>
    /// View holding the current temporary preview. It is null until the first pick after Show.
    /// </summary>
    protected InvestigatorSelectView prevSelected;
    
    public OriginDialogIconView dialogSourceIcon;
    public SpriteText textDescription;
    public List<InvestigatorSelectView> selections;
    
    public void LoadModel (InventoryItem toUse) {
        itemToUse = toUse;
    }
    
    // ---- Overrides ----
    
    public override void Show() {
        base.Show();
        dialogSourceIcon.LoadInventoryItem(itemToUse);
        textTitle.Text = itemToUse.Name;
        
        List<Investigator> investigators = GameModel.Instance.GetAllInvestigators();
        
        for (int i = 0; i < selections.Count; i++) {
            InvestigatorSelectView isv = selections[i];
            // Slots beyond the number of investigators get a null investigator and skip the enable
            // check.
            if (i >= investigators.Count) {
                isv.LoadInvestigator(null);
                continue;
            }
            
            isv.LoadInvestigator(investigators[i]);
            
            // A view is enabled when any one of the item's effects can apply to it. Every view
            // starts deselected.
            GameNotification[] notifications = itemToUse.Effects;
            bool shouldEnable = false;
            foreach (GameNotification gn in notifications) {
                if (isv.CanApplyNotification(gn)) {
                    shouldEnable = true;
                    break;
                }
            }
            
            isv.SetSelected(false);
            isv.SetEnabled(shouldEnable);
        }
        
        GameNotification[] notificationList = itemToUse.Effects;
        // The loop doesn't stop at a match, so the last matching effect sets the description. If
        // none match, the text left from earlier stays.
        foreach (GameNotification gn in notificationList) {
            switch (gn.ID) {
            case GameNotification.GameNotificationType.StaminaAnyFull:
                textDescription.Text = Localization.GetString(Localization.StringKey.UI_SelectInvestigatorDialog_FullStamina);
                break;
            case GameNotification.GameNotificationType.SanityAnyFull:
                textDescription.Text = Localization.GetString(Localization.StringKey.UI_SelectInvestigatorDialog_FullSanity);
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_Psychologist:
                textDescription.Text = Localization.GetString(Localization.StringKey.UI_SelectInvestigatorDialog_1Sanity);
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_Doctor:
                textDescription.Text = Localization.GetString(Localization.StringKey.UI_SelectInvestigatorDialog_1Stamina);
                break;
            }
            
        }
        
        
        // Clearing the previous pick and hiding confirm makes confirmation possible only after a
        // new pick.
        prevSelected = null;
        buttonConfirm.gameObject.SetActiveRecursively(false);
    }
    
    // --- End overrides ----
    // ---- Action Listeners ----
    
    public void OptionSelected() {
        // The first pick reveals confirm. Later picks reload the old view to discard its preview
        // before the new one gets it.
        if (prevSelected == null) {
            buttonConfirm.gameObject.SetActiveRecursively(true);
        } else {
            prevSelected.ReloadInvestigator();
        }
        
        // The first view reporting GetSelected wins. If none does, the result is null.
        InvestigatorSelectView currentSelected = GetSelectedInvestigator();
        GameNotification[] notifications = itemToUse.Effects;
        foreach (GameNotification gn in notifications) {
            currentSelected.TempApplyNotification(gn);
        }
        prevSelected = currentSelected;
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericSelectionMade);
    }
    
    public override void ConfirmDialog() {
        base.ConfirmDialog();
        
        GameModel gm = GameModel.Instance;
        GameNotification[] notifications = itemToUse.Effects;
        
        InvestigatorSelectView currentSelected = GetSelectedInvestigator();
        foreach (GameNotification gn in notifications) {
            currentSelected.ApplyNotification(gn);
        }
        // Cleared so the applied view is not reloaded as a stale preview.
        prevSelected = null;
        
        bool useSanityCue = false;
        bool useStaminaCue = false;
        // Each cue plays at most once. Both play if the effects include stamina and sanity kinds.
        foreach (GameNotification gn in itemToUse.Effects) {
            switch (gn.ID) {
            case GameNotification.GameNotificationType.InvestigatorAbility_Doctor:
            case GameNotification.GameNotificationType.StaminaAnyFull:
                useStaminaCue = true;
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_Psychologist:
            case GameNotification.GameNotificationType.SanityAnyFull:
                useSanityCue = true;
                break;
            }
        }
        
        if (useSanityCue) {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.headerSanityGained);
        }
        if (useStaminaCue) {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.headerStaminaGained);
        }
        
        // Usage is recorded against the active investigator, not the one who received the effects.
        gm.ActiveInvestigator.InventoryUsed(itemToUse);
    }
   
    protected InvestigatorSelectView GetSelectedInvestigator() {
        foreach (InvestigatorSelectView v in selections) {
            if (v.GetSelected()) {
                return v;
            }
        }
        return null;
    }
}
