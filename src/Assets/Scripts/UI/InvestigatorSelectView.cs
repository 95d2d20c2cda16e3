/*
 * Shows one investigator as a selectable radio button with a portrait, a status overlay, and
 * sanity and stamina numbers with circular gauges. LoadInvestigator resets every widget and then
 * reveals parts according to the investigator's state. It also keeps the investigator as the model
 * that ReloadInvestigator and the notification methods work on. For a notification,
 * CanApplyNotification tests eligibility, TempApplyNotification previews the effect on the labels
 * and gauges only, and ApplyNotification changes the model itself. Floating "+n" texts come from
 * ApplyAnimation, which clones a stat label, fades and moves the clone, and destroys it when the
 * fade ends.
 */
using UnityEngine;

public class InvestigatorSelectView : MonoBehaviour
{
    /// <summary>
    /// Mid-grey tint that SetEnabled(false) puts on the portrait; the enabled colour below is plain
    /// white.
    /// </summary>
    private readonly Color kDisabledColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    private readonly Color kEnabledColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Animation names for the status overlay, one each for insane, dead and playable
    /// investigators.
    /// </summary>
    private const string kInsaneStatus = "Shatter";
    private const string kDeadStatus = "Bloody";
    private const string kNormalStatus = "Normal";
    
    public UIRadioBtn buttonSelection;
    public PackedSprite imageInvestigator;
    public PackedSprite imageInvestigatorStatus;
    public SpriteText textSanity;
    public PackedSprite imageSanity;
    public CircularProgressView progressSanity;
    public SpriteText textStamina;
    public PackedSprite imageStamina;
    public CircularProgressView progressStamina;

    /// <summary>
    /// Last loaded investigator, or null for an empty or invalid slot; while null, every
    /// notification method returns at once or reports false.
    /// </summary>
    protected Investigator modelInvestigator;

    private AnimatePosition animApplyPos;
    private FadeTextAlpha animApplyFade;

    /// <summary>
    /// Every widget is reset first, so a reused view keeps nothing from the investigator it showed
    /// before.
    /// </summary>
    public void LoadInvestigator(Investigator toLoad)
    {
        // Stat texts, icons and gauges start hidden or empty; only the Playable case below shows
        // them again.
        imageInvestigatorStatus.Hide(true);
        imageStamina.Hide(true);
        imageSanity.Hide(true);
        textSanity.Hide(true);
        textStamina.Hide(true);
        progressSanity.SetPercent(0.0f);
        progressStamina.SetPercent(0.0f);

        SetSelected(false);
        
        // An empty slot shows the invalid-investigator icon, is greyed and unclickable, and clears
        // the model.
        if (toLoad == null || toLoad.ID == Investigator.InvestigatorID.INVALID)
        {
            modelInvestigator = null;
            string anim = QuickIconView.ConvertInvestigatorToAnimName(Investigator.InvestigatorID.INVALID);
            imageInvestigator.PlayAnim(anim);
            
            buttonSelection.controlIsEnabled = false;
            SetEnabled(false);
            SetSelected(false);
            return;
        }
               
        QuickIconView.LoadIcon(toLoad, imageInvestigator);
        imageInvestigatorStatus.Hide(false);
        // This turns the button on, but the switch below turns it off again for dead or insane
        // investigators, who stay in full colour yet cannot be picked.
        SetEnabled(true);

        switch (toLoad.Status)
        {
            case Investigator.InvestigatorState.Deceased:
                imageInvestigatorStatus.PlayAnim(kDeadStatus);
                buttonSelection.controlIsEnabled = false;
                break;
            case Investigator.InvestigatorState.Insane:
                imageInvestigatorStatus.PlayAnim(kInsaneStatus);
                buttonSelection.controlIsEnabled = false;
                break;
            case Investigator.InvestigatorState.Playable:
                imageInvestigatorStatus.PlayAnim(kNormalStatus);
                buttonSelection.controlIsEnabled = true;
                
                imageStamina.Hide(false);
                imageSanity.Hide(false);
                textSanity.Hide(false);
                textStamina.Hide(false);
                textSanity.Text = toLoad.CurrentSanity.ToString();
                // The gauge takes the fraction current over max, e.g. 3 of 5 sanity gives 0.6.
                progressSanity.SetPercent((float)toLoad.CurrentSanity / (float)toLoad.MaxSanity);

                textStamina.Text = toLoad.CurrentStamina.ToString();
                progressStamina.SetPercent((float)toLoad.CurrentStamina / (float)toLoad.MaxStamina);
                break;
            // Any other status keeps the overlay visible without playing a new animation, leaves
            // the button enabled and keeps the stats hidden.
            default:
                break;
        }
        
        // The model is stored for dead and insane investigators too, so ReloadInvestigator can
        // redraw them.
        modelInvestigator = toLoad;
    }
    
    /// <summary>
    /// Redraws from the stored model, for example after ApplyNotification changed its stats, or to
    /// drop a TempApplyNotification preview; with no model it shows the empty slot.
    /// </summary>
    public void ReloadInvestigator()
    {
        LoadInvestigator(modelInvestigator);
    }
    
    /// <summary>
    /// Gets value of the control
    /// </summary>
    public bool GetSelected()
    {
        return buttonSelection.Value;
    }
    
    /// <summary>
    /// Changes the enabled status of the control.
    /// Disabling the control also unselects the control.
    /// </summary>
    public void SetEnabled(bool isEnabled)
    {
        buttonSelection.controlIsEnabled = isEnabled;

        if (isEnabled == true)
        {
            imageInvestigator.SetColor(kEnabledColor);   
        }
        else
        {
            // The value is cleared so that a disabled slot is never left selected; enabling again
            // does not restore the selection.
            buttonSelection.Value = false;
            imageInvestigator.SetColor(kDisabledColor);
        }
    }
    
    /// <summary>
    /// Changes only whether the button can be clicked, leaving the portrait colour and current
    /// selection as they are, unlike SetEnabled.
    /// </summary>
    public void SetButtonSelectable(bool canBeSelected)
    {
        buttonSelection.controlIsEnabled = canBeSelected;
    }

    /// <summary>
    /// Only visibility changes; texts and gauge values stay as loaded, and the gauges' circle icons
    /// are hidden as well.
    /// </summary>
    public void ShowStats(bool showStats)
    {
        textSanity.Hide(!showStats);
        textStamina.Hide(!showStats);
        progressSanity.imageCircleIcon.Hide(!showStats);
        progressStamina.imageCircleIcon.Hide(!showStats);
        imageSanity.Hide(!showStats);
        imageStamina.Hide(!showStats);
    }

    /// <summary>
    /// Changes the selection status of the control.
    /// </summary>
    public void SetSelected(bool isSelected)
    {
        buttonSelection.Value = isSelected;
    }

    /// <summary>
    /// Only a playable investigator qualifies, and only while the healed stat is below its maximum:
    /// stamina 4 of 5 gives true for Doctor or StaminaAnyFull, 5 of 5 gives false. Every other
    /// type, including SanityAll and StaminaAll, gives false.
    /// </summary>
    public bool CanApplyNotification(GameNotification toApply)
    {
        if (modelInvestigator == null || modelInvestigator.Status != Investigator.InvestigatorState.Playable)
        {
            return false;
        }

        switch (toApply.ID)
        {
            case GameNotification.GameNotificationType.InvestigatorAbility_Doctor:
            case GameNotification.GameNotificationType.StaminaAnyFull:
                if (modelInvestigator.CurrentStamina < modelInvestigator.MaxStamina)
                {
                    return true;
                }
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_Psychologist:
            case GameNotification.GameNotificationType.SanityAnyFull:
                if (modelInvestigator.CurrentSanity < modelInvestigator.MaxSanity)
                {
                    return true;
                }
                break;
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// Preview only: labels, gauges and floating text change, but the model does not, and the
    /// status is not checked here. With stamina 2 of 5, StaminaAnyFull shows "5", floats "+3" and
    /// fills the gauge.
    /// </summary>
    public void TempApplyNotification(GameNotification toApply)
    {
        if (modelInvestigator == null)
        {
            return;
        }

        switch (toApply.ID)
        {
            // These two only float the notification's Data amount; the labels and gauges stay as
            // they are, and ApplyNotification has no case for them.
            case GameNotification.GameNotificationType.SanityAll:
                ApplyAnimation(textSanity, toApply.Data);
                break;
            case GameNotification.GameNotificationType.StaminaAll:
                ApplyAnimation(textStamina, toApply.Data);
                break;
            case GameNotification.GameNotificationType.StaminaAnyFull:
                textStamina.Text = modelInvestigator.MaxStamina.ToString();
                ApplyAnimation(textStamina, modelInvestigator.MaxStamina - modelInvestigator.CurrentStamina);
                progressStamina.SetPercent(1.0f);
                break;
            case GameNotification.GameNotificationType.SanityAnyFull:
                textSanity.Text = modelInvestigator.MaxSanity.ToString();
                ApplyAnimation(textSanity, modelInvestigator.MaxSanity - modelInvestigator.CurrentSanity);
                progressSanity.SetPercent(1.0f);
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_Psychologist:
                // The label is capped at the maximum: sanity 3 of 4 shows "4", and 4 of 4 also
                // shows "4".
                textSanity.Text = Mathf.Min(modelInvestigator.CurrentSanity + 1, modelInvestigator.MaxSanity).ToString();
                ApplyAnimation(textSanity, 1);
                progressSanity.SetPercent((float)(modelInvestigator.CurrentSanity + 1) / (float)modelInvestigator.MaxSanity);
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_Doctor:
                textStamina.Text = Mathf.Min(modelInvestigator.CurrentStamina + 1, modelInvestigator.MaxStamina).ToString();
                ApplyAnimation(textStamina, 1);
                progressStamina.SetPercent((float)(modelInvestigator.CurrentStamina + 1) / (float)modelInvestigator.MaxStamina);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Writes the effect into the model through AffectStamina or AffectSanity; the view is not
    /// redrawn here. The full-restore types pass the maximum as the amount.
    /// </summary>
    public void ApplyNotification(GameNotification toApply)
    {
        if (modelInvestigator == null)
        {
            return;
        }

        switch (toApply.ID)
        {
            case GameNotification.GameNotificationType.StaminaAnyFull:
                modelInvestigator.AffectStamina(modelInvestigator.MaxStamina);
                break;
            case GameNotification.GameNotificationType.SanityAnyFull:
                modelInvestigator.AffectSanity(modelInvestigator.MaxSanity);
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_Psychologist:
                modelInvestigator.AffectSanity(1);
                break;
            case GameNotification.GameNotificationType.InvestigatorAbility_Doctor:
                modelInvestigator.AffectStamina(1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called when the fade from ApplyAnimation ends; it destroys the cloned label, so each
    /// floating text lasts only the half-second fade.
    /// </summary>
    protected void AnimationDelegateAppliedEffectDone(EZAnimation anim)
    {
        SpriteText obj = anim.GetSubject() as SpriteText;

        GameObject.Destroy(obj.gameObject);
    }

    /// <summary>
    /// A qty of 3 shows "+3" and a qty of -2 shows "-2".
    /// </summary>
    protected void ApplyAnimation(SpriteText startObj, int qty)
    {
        GameObject obj = GameObject.Instantiate(startObj.gameObject) as GameObject;
        // Sharing the parent places the clone in the same local space as the label it copies.
        obj.transform.parent = startObj.transform.parent;
        SpriteText newObj = obj.GetComponent<SpriteText>();

        if (qty > 0)
        {
            newObj.Text = "+" + qty.ToString();
        }
        else
        {
            newObj.Text = "-" + Mathf.Abs(qty).ToString();
        }

        Vector3 endPos = Vector3.zero;
        endPos.y += 1.0f;
        // Fades the clone to transparent white over 0.5 seconds, then the delegate destroys it.
        FadeText.Do(newObj, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.5f, 0f, null, AnimationDelegateAppliedEffectDone);
        // Moves the clone one unit up on y over the same 0.5 seconds.
        AnimatePosition.Do(obj, EZAnimation.ANIM_MODE.By, startObj.transform.localPosition, endPos, EZAnimation.linear, 0.5f, 0.0f, null, null);
    }
}
