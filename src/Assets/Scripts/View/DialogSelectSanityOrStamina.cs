/*
 * Asks whether a +1, -1 or maximum change applies to sanity or stamina, preselects one option from
 * the investigator's current values, and reports the chosen ResultType to the parent through
 * IDialogSelectSanityStaminaParent. LoadModel must be called before Show, because the preselection
 * reads the stored investigator.
 */
using System;

public class DialogSelectSanityOrStamina : DialogBase
{
    public enum DialogType {
        Plus1,
        Minus1,
        Max
    }
    public enum ResultType {
        SanityMinus1,
        SanityPlus1,
        StaminaMinus1,
        StaminaPlus1,
        SanityMax,
        StaminaMax
    }
    
    protected Investigator modelInvestigator;
    protected DialogType actionTypeToRepresent;
    protected IDialogSelectSanityStaminaParent parentStaminaSanityParentVC;
    
    public QuickIconView investigatorImage;
    public UIRadioBtn sanityRadio;
    public UIRadioBtn staminaRadio;
    
    public void LoadModel(Investigator toLoad, DialogType actionType, IDialogSelectSanityStaminaParent newParentVC) {
        modelInvestigator = toLoad;
        actionTypeToRepresent = actionType;
        parentStaminaSanityParentVC = newParentVC;
    }
    
    
    // ---- Overrides ----
    
    public override void ConfirmDialog() {
        // The dialog is closed through the base class before the parent receives the result.
        base.ConfirmDialog();
        
        parentStaminaSanityParentVC.DialogSelectedStaminaSanity(GetSelectedValue());
    }
    
    public override void Show() {
        base.Show();
        
        // The icon comes from the active investigator, not from the investigator given to
        // LoadModel.
        investigatorImage.LoadIcon(GameModel.Instance.ActiveInvestigator);
        textTitle.Text = Localization.GetString(Localization.StringKey.UI_StaminaOrSanityDialog_Instructions);
        
        // Both radios are cleared and confirm hidden, then the preselection below picks one and
        // shows confirm again.
        sanityRadio.Value = false;
        staminaRadio.Value = false;
        buttonConfirm.gameObject.SetActiveRecursively(false);
        
        MagicallySelectOption(this.actionTypeToRepresent);
        // A -1 change cannot be cancelled.
        if (actionTypeToRepresent == DialogType.Minus1) {
            buttonCancel.gameObject.SetActiveRecursively(false);
        }
    }
    
    // --- End Overrides ----
    
    // ---- Action Listeners ----
    
    public void OptionSelected() {
        buttonConfirm.gameObject.SetActiveRecursively(true);
    }
    
    // ---- End Action Listeners ----
    
    protected ResultType GetSelectedValue() {
        // The sanity radio alone decides, so stamina is chosen whenever sanity is unset, even with
        // neither set; the final return only covers DialogType values outside the enum.
        if (sanityRadio.Value) {
            switch (actionTypeToRepresent) {
            case DialogType.Minus1:
                return ResultType.SanityMinus1;
            case DialogType.Plus1:
                return ResultType.SanityPlus1;
            case DialogType.Max:
                return ResultType.SanityMax;
            }
        }
        else {
            switch (actionTypeToRepresent) {
            case DialogType.Minus1:
                return ResultType.StaminaMinus1;
            case DialogType.Plus1:
                return ResultType.StaminaPlus1;
            case DialogType.Max:
                return ResultType.StaminaMax;
            }
        }
        
        return ResultType.SanityPlus1;
    }
    
    protected void MagicallySelectOption(DialogType dialogType) {
        // Plus1 and Max choose the lower stat and break ties toward sanity; Minus1 chooses the
        // higher stat and breaks ties toward stamina. With sanity 3 and stamina 5, Plus1 picks
        // sanity and Minus1 picks stamina.
        if (dialogType == DialogType.Plus1 || dialogType == DialogType.Max) {
            
            if (modelInvestigator.CurrentSanity <= modelInvestigator.CurrentStamina) {
                sanityRadio.Value = true;
            } else {
                staminaRadio.Value = true;
            }
            
            OptionSelected();
        }
        else if (dialogType == DialogType.Minus1) {
            
            if (modelInvestigator.CurrentSanity > modelInvestigator.CurrentStamina) {
                sanityRadio.Value = true;
            } else {
                staminaRadio.Value = true;
            }
            
            OptionSelected();
        }
    }
}
