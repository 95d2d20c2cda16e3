/*
 * Drives the header panel for one investigator. It shows stamina and sanity as numbers and
 * circular progress, the portrait texture, and an ability button and an inventory button with glow
 * states. LoadModel binds the investigator and resets the display. ChangeSanity and ChangeStamina
 * react to notifications by spawning a floating copy of the number that drifts, fades and destroys
 * itself, while the main number pulses. Animation handles kept in fields let later calls stop or
 * end earlier animations, and all inventory button changes go through SetInventoryState.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvestigatorHeaderView : MonoBehaviour
{
    /// <summary>
    /// Glowing means the button is clickable with a pulsing glow, Visible means clickable with no
    /// glow, and Disabled means not clickable and tinted grey.
    /// </summary>
    public enum InventoryBagState
    {
        Glowing,
        Visible,
        Disabled
    }

    public UIButton buttonInvestigator;
    public Material materialInvestigator;
    public PackedSprite imageInvestigatorStatus;
    public UIButton buttonInvestigatorAbility;
    public SimpleSprite imageAbilityGlow;
    public UIButton buttonInvestigatorInventory;
    public SimpleSprite imageInventoryGlow;
    public InventoryListView inventoryView;
    public CircularProgressView progressStamina;
    public CircularProgressView progressSanity;
    public SpriteText textStamina;
    public SpriteText textSanity;

    protected Investigator model;

    /// <summary>
    /// Handles to running animations so a later call can stop or end them. Null means none is
    /// running.
    /// </summary>
    protected FadeSprite animInventoryHighlight;
    protected FadeSprite animAbilityHighlight;
    protected FadeSprite animAbility;
    protected FadeSprite animBlood;
    /// <summary>
    /// Starts as Glowing, the enum's zero value, while no glow is running. LoadModel sets Disabled,
    /// and after that a Glowing request passes the equality check in SetInventoryState.
    /// </summary>
    protected InventoryBagState curInventoryState;

    /// <summary>
    /// The full time of the number pulse. The grow to 1.2 takes half (0.5) and
    /// AnimationGrowComplete shrinks back over the same half, so the total is 1.0.
    /// </summary>
    public static float kAnimateIconDuration = 1.0f;
    
    public InventoryBagState InventoryBag
    {
        get { return curInventoryState; }
        // Routes through SetInventoryState so that setting the property also applies the sound,
        // glow and button tint.
        set { SetInventoryState(value); }
    } 
    
    void Start()
    {
       // The status sprite holds the blood splatter and stays hidden until ShowBloodSplatter plays
       // it.
       imageInvestigatorStatus.Hide(true);
    }
    
    void Update()
    {
    }

    public Vector3 GetNotificationDestination()
    {
        // Gives the world position of the portrait button, for callers that move notifications
        // toward the header.
        return buttonInvestigator.transform.position;
    }
    
    public float LoadModel(Investigator curInvestigator)
    {
        // The model is kept because ChangeSanity and ChangeStamina read its current and maximum
        // values and compare notification sources against it.
        model = curInvestigator;
        textStamina.Text = curInvestigator.CurrentStamina.ToString();
        textSanity.Text = curInvestigator.CurrentSanity.ToString();
        // The ratio is cast to float so it is fractional. For example, sanity 3 of max 5 sets the
        // ring to 0.6.
        progressSanity.SetPercent((float)curInvestigator.CurrentSanity/curInvestigator.MaxSanity);
        progressStamina.SetPercent((float)curInvestigator.CurrentStamina/curInvestigator.MaxStamina);
        // ShowAbilityEnabled returns early when the button already matches, so this only changes
        // anything if the ability was shown as enabled.
        ShowAbilityEnabled(false);
        SetInventoryState(InventoryBagState.Disabled);
        LoadInvestigatorTexture(curInvestigator);
        // Returns zero because loading plays no animation that callers need to wait for.
        return 0.0f;
    }
    
    public float ChangeSanity(GameNotification note)
    {
        // Ignores notes from a different investigator. Notes whose source is not an Investigator
        // are applied to the bound model.
        if(note.Source is Investigator && note.Source != model)
        { return 0.0f; }

        // Only negative data counts as damage. Zero takes the gain branch and shows "+0", and for
        // example -2 shows "-2" while 3 shows "+3".
        if (note.Data < 0)
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.headerSanityDamaged);
            // The clone is parented to the sanity text so it moves with the header, starts on top
            // of it, then drifts for 1 second while its alpha fades to 0. The fade's completion
            // callback destroys the clone.
            SpriteText damage = ((GameObject)Object.Instantiate(textSanity.gameObject)).GetComponent<SpriteText>();
            damage.transform.parent = textSanity.transform;
            damage.transform.position = textSanity.transform.position;
            damage.Text = note.Data.ToString();
        
            Vector3 endPos = damage.transform.localPosition;
            // Damage numbers drift 1.5 local units down, and gains drift the same distance up.
            endPos.y -= 1.5f;
        
            AnimatePosition.Do(damage.gameObject, EZAnimation.ANIM_MODE.To, endPos,
                EZAnimation.linear, 1.0f, 0.0f, null, null);
            FadeText.Do(damage, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.cubicIn, 1.0f, 0.0f,
                null, AnimationDeleteTextSubject);

            // The blood splatter plays only for damage, never for gains.
            ShowBloodSplatter();
        }
        else
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.headerSanityGained);
            SpriteText gain = ((GameObject)Object.Instantiate(textSanity.gameObject)).GetComponent<SpriteText>();
            gain.transform.parent = textSanity.transform;
            gain.transform.position = textSanity.transform.position;
            gain.Text = "+" + note.Data.ToString();
        
            Vector3 endPos = gain.transform.localPosition;
            endPos.y += 1.5f;
        
            AnimatePosition.Do(gain.gameObject, EZAnimation.ANIM_MODE.To, endPos,
             EZAnimation.linear, 1.0f, 0.0f, null, null);
            FadeText.Do(gain, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.cubicIn, 1.0f, 0.0f,
                null, AnimationDeleteTextSubject);
        }
        
        // The text and ring come from the model's current values, not from note.Data. Data only
        // sets the floating delta.
        textSanity.Text = model.CurrentSanity.ToString();
        progressSanity.SetPercent((float)model.CurrentSanity/model.MaxSanity);
        // Grows the number to 1.2 over half the pulse time. AnimationGrowComplete then scales it
        // back to 1.
        AnimateScale.Do(textSanity.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.2f, 1.2f, 1.0f),
                EZAnimation.cubicOut, kAnimateIconDuration/2.0f, 0.0f, null, AnimationGrowComplete);
        
        // Tells the caller the header animation lasts kAnimateIconDuration, against zero for an
        // ignored note.
        return kAnimateIconDuration;
    }
    
    /// <summary>
    /// Mirrors ChangeSanity with the stamina text, ring and sounds: the same source filter,
    /// floating delta, splatter on damage and pulse.
    /// </summary>
    public float ChangeStamina(GameNotification note)
    {
        if(note.Source is Investigator && note.Source != model)
        { return 0.0f; }

        if (note.Data < 0)
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.headerStaminaDamaged);
            SpriteText damage = ((GameObject)Object.Instantiate(textStamina.gameObject)).GetComponent<SpriteText>();
            damage.transform.parent = textStamina.transform;
            damage.transform.position = textStamina.transform.position;
            damage.Text = note.Data.ToString();
            
            Vector3 endPos = damage.transform.localPosition;
            endPos.y -= 1.5f;
            
            AnimatePosition.Do(damage.gameObject, EZAnimation.ANIM_MODE.To, endPos,
                EZAnimation.linear, 1.0f, 0.0f, null, null);
            FadeText.Do(damage, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.cubicIn, 1.0f, 0.0f,
                null, AnimationDeleteTextSubject );

            ShowBloodSplatter();
        }
        else
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.headerStaminaGained);
            SpriteText gain = ((GameObject)Object.Instantiate(textStamina.gameObject)).GetComponent<SpriteText>();
            gain.transform.parent = textStamina.transform;
            gain.transform.position = textStamina.transform.position;
            gain.Text = "+" + note.Data.ToString();
            
            Vector3 endPos = gain.transform.localPosition;
            endPos.y += 1.5f;
            
            AnimatePosition.Do(gain.gameObject, EZAnimation.ANIM_MODE.To, endPos,
                EZAnimation.linear, 1.0f, 0.0f, null, null);
            FadeText.Do(gain, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.cubicIn, 1.0f, 0.0f,
                null, AnimationDeleteTextSubject);
        }
        
        // Shows the model's stamina after the change and sets the ring from current over max
        // stamina.
        textStamina.Text = model.CurrentStamina.ToString();
        progressStamina.SetPercent((float)model.CurrentStamina/model.MaxStamina);
        AnimateScale.Do(textStamina.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.2f, 1.2f, 1.0f), 
                EZAnimation.cubicOut, kAnimateIconDuration/2.0f, 0.0f, null, AnimationGrowComplete);
        
        return kAnimateIconDuration;
    }
    
    /// <summary>
    /// Only the portrait button and the two numbers change. The ability and inventory buttons keep
    /// their own state.
    /// </summary>
    public void SetEnabled(bool isEnabled)
    {
        Color newColor;
        if(isEnabled)
        {
            newColor = GameController.kEnabledColor;
        }
        else
        {
            newColor = GameController.kDisableColor;
        }
        
        buttonInvestigator.controlIsEnabled = isEnabled;
        textStamina.SetColor(newColor);
        textSanity.SetColor(newColor);
    }
    
    public void ShowAbilityEnabled(bool isEnabled)
    {
        // Matching state returns at once, so repeated calls replay no sound and do not restart the
        // glow.
        if(buttonInvestigatorAbility.controlIsEnabled == isEnabled)
        { return; }

        if(isEnabled)
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.headerAbilityAvailable);
            // Any passive ability fade is ended before the tint is set, so the full white set next
            // is the one that remains.
            if(animAbility != null)
            { animAbility.End(); }

            buttonInvestigatorAbility.controlIsEnabled = true;
            buttonInvestigatorAbility.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));

            if(animAbilityHighlight != null)
            { animAbilityHighlight.Stop(); }

            imageAbilityGlow.Hide(false);
            // The glow fades from black to white, and the handle is kept so the disable branch or
            // the next enable can stop it.
            animAbilityHighlight = FadeSprite.Do(imageAbilityGlow, EZAnimation.ANIM_MODE.FromTo, new Color(0.0f, 0.0f, 0.0f), 
                            new Color(1.0f, 1.0f, 1.0f), EZAnimation.cubicInOut, -1.0f, 0.01f, null, null);
        }
        else
        {
            if(animAbility != null)
            { animAbility.End(); }

            buttonInvestigatorAbility.controlIsEnabled = false;
            buttonInvestigatorAbility.SetColor(new Color(0.3f, 0.3f, 0.3f, 1.0f));

            if(animAbilityHighlight != null)
            { animAbilityHighlight.Stop(); }

            // Cleared so a later call does not stop an animation that has already been stopped.
            animAbilityHighlight = null;
            imageAbilityGlow.Hide(true);
        }
    }

    public void ShowAbilityPassive()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.headerAbilityUsed);
        // The sound plays at once, and the flash runs in the coroutine over about 1.1 seconds.
        StartCoroutine(CoroutineShowPassiveAbilityActivation());
    }

    public void ShowInventoryButtonHighlight(bool isEnabled)
    {
        if(isEnabled)
        {
            SetInventoryState(InventoryBagState.Glowing);
        }
        else
        {
            // With the highlight off, the state depends on the active investigator's inventory
            // from GameModel, not on the bound model. An empty list disables the button.
            List<InventoryItem> items = GameModel.Instance.ActiveInvestigator.GetAllInventoryItems();
            if(items.Count <= 0)
            {
                SetInventoryState(InventoryBagState.Disabled);
            }
            else
            {
                SetInventoryState(InventoryBagState.Visible);
            }
        }
    }

    protected void AnimationDelegateAbilityHighlightStart(EZAnimation anim)
    {
    }

    protected void AnimationDelegateAbilityHighlightDone(EZAnimation anim)
    {
        // Clears the handle so null again means no ability animation is running.
        animAbility = null;
    }

    /// <summary>
    /// The completion callback for fades of the cloned number texts. It casts the subject to
    /// SpriteText and destroys its GameObject, so each floating number is removed once it has
    /// faded.
    /// </summary>
    protected void AnimationDeleteTextSubject(EZAnimation anim)
    {
        SpriteText subject = (SpriteText) anim.GetSubject();
        Destroy(subject.gameObject);
    }

    protected void AnimationGrowComplete(EZAnimation anim)
    {
        // The subject is a GameObject because the grow was started on the text's gameObject.
        // Shrinking over anim.Duration makes both halves equal.
        AnimateScale.Do((GameObject)anim.GetSubject(), EZAnimation.ANIM_MODE.To, new Vector3(1.0f, 1.0f, 1.0f), 
                EZAnimation.cubicIn, anim.Duration, 0.0f, null, null);
    }

    /// <summary>
    /// Ends a passive ability flash: the button is greyed and disabled again and the handle is
    /// cleared.
    /// </summary>
    protected void AnimationDelegateAbilityPassiveHideComplete(EZAnimation anim)
    {
        buttonInvestigatorAbility.controlIsEnabled = false;
        buttonInvestigatorAbility.SetColor(new Color(0.3f, 0.3f, 0.3f, 1.0f));
        animAbility = null;
    }

    protected void AnimationDelegateAbilityPassiveShowComplete(EZAnimation anim)
    {
        // Holds white for a 2.0 second delay, then fades to grey over 0.3 seconds, with
        // AnimationDelegateAbilityPassiveHideComplete resetting the button afterward.
        animAbility = FadeSprite.Do(buttonInvestigatorAbility, EZAnimation.ANIM_MODE.FromTo, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(0.3f, 0.3f, 0.3f, 1.0f), 
                            EZAnimation.linear, 0.3f, 2.0f, null, AnimationDelegateAbilityPassiveHideComplete);
    }

    protected void AnimationDelegateBloodDone(EZAnimation anim)
    {
        // Hides the splatter and clears the handle so the next damage can play a new one.
        imageInvestigatorStatus.Hide(true);
        animBlood = null;
    }

    protected System.Collections.IEnumerator CoroutineShowPassiveAbilityActivation()
    {
        // The button is marked enabled during the flash. A ShowAbilityEnabled(true) call in this
        // window therefore returns early, and the last line disables the button again.
        buttonInvestigatorAbility.controlIsEnabled = true;
        FadeSprite curAnim = FadeSprite.Do(buttonInvestigatorAbility, EZAnimation.ANIM_MODE.FromTo, new Color(0.3f, 0.3f, 0.3f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 
                            EZAnimation.cubicOut, 0.5f, 0.01f, null, null);
        // Waits slightly longer than the 0.5 second fade so it has finished before End is called
        // and the reverse fade starts.
        yield return new WaitForSeconds(0.55f);
        curAnim.End();

        curAnim = FadeSprite.Do(buttonInvestigatorAbility, EZAnimation.ANIM_MODE.FromTo, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(0.3f, 0.3f, 0.3f, 1.0f), 
                            EZAnimation.cubicIn, 0.5f, 0.01f, null, null);
        yield return new WaitForSeconds(0.55f);
        curAnim.End();

        buttonInvestigatorAbility.controlIsEnabled = false;
    }

    protected void SetInventoryState(InventoryBagState newState)
    {
        // An unchanged state returns at once, so no sound replays and no glow restarts.
        if(newState == curInventoryState)
        { return; }

        // Any running glow is torn down first, so leaving Glowing for another state always stops
        // the pulse and hides the glow image.
        if(animInventoryHighlight != null)
        { animInventoryHighlight.Stop(); }

        imageInventoryGlow.Hide(true);
        animInventoryHighlight = null;

        switch(newState)
        {
            case InventoryBagState.Glowing:
                AudioManager.Instance.PlaySFx(AudioManager.Instance.headerInventoryAvailable);
                buttonInvestigatorInventory.controlIsEnabled = true;
                buttonInvestigatorInventory.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));

                if(animInventoryHighlight != null)
                { animInventoryHighlight.Stop(); }

                imageInventoryGlow.Hide(false);
                // The glow fades from black to white, and the handle stays in
                // animInventoryHighlight until the next state change stops it.
                animInventoryHighlight = FadeSprite.Do(imageInventoryGlow, EZAnimation.ANIM_MODE.FromTo, new Color(0.0f, 0.0f, 0.0f), 
                            new Color(1.0f, 1.0f, 1.0f), EZAnimation.cubicInOut, -1.0f, 0.01f, null, null);
                break;
            case InventoryBagState.Visible:
                buttonInvestigatorInventory.controlIsEnabled = true;
                buttonInvestigatorInventory.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
                break;
            case InventoryBagState.Disabled:
                buttonInvestigatorInventory.controlIsEnabled = false;
                buttonInvestigatorInventory.SetColor(new Color(0.3f, 0.3f, 0.3f, 1.0f));
                break;
        }

        // Stored only after the visuals are applied, and it is what the equality check and the
        // InventoryBag getter read.
        curInventoryState = newState;
    }

    protected void ShowBloodSplatter()
    {
        // Unity's integer Random.Range excludes the upper bound, so the index is 0 or 1 and one of
        // the two clips is chosen.
        int splatterIndex = Random.Range(0,2);
        string splatterAnim = string.Empty;
        switch(splatterIndex)
        {
            case 0:
                splatterAnim = "Blood1";
                break;
            case 1:
                splatterAnim = "Blood2";
                break;
        }

        // While a splatter is still fading, new damage plays no second one. The first finishes and
        // AnimationDelegateBloodDone clears the handle.
        if(animBlood != null)
        { return; }

        imageInvestigatorStatus.PlayAnim(splatterAnim);
        imageInvestigatorStatus.Hide(false);
        imageInvestigatorStatus.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        // Fades alpha from 1 to 0 over 1 second. The done callback then hides the sprite.
        animBlood = FadeSprite.Do(imageInvestigatorStatus, EZAnimation.ANIM_MODE.FromTo, new Color(1.0f, 1.0f, 1.0f, 1.0f), 
                        new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.cubicIn, 1.0f, 0.01f, null, AnimationDelegateBloodDone);
    }


    protected void LoadInvestigatorTexture(Investigator toLoad)
    {
        // The path is the folder plus a per-ID name. For example, DOCTOR gives
        // "Header/Investigators/Doctor".
        string invIconMatName = "Header/Investigators/";
        switch (toLoad.ID)
        {
            case Investigator.InvestigatorID.ARCHAEOLOGIST:
                invIconMatName += "Archaeologist";
                break;
            case Investigator.InvestigatorID.AUTHOR:
                invIconMatName += "Author";
                break;
            case Investigator.InvestigatorID.DILETTANTE:
                invIconMatName += "Dilettante";
                break;
            case Investigator.InvestigatorID.DOCTOR:
                invIconMatName += "Doctor";
                break;
            case Investigator.InvestigatorID.DRIFTER:
                invIconMatName += "Drifter";
                break;
            case Investigator.InvestigatorID.MAGICIAN:
                invIconMatName += "Magician";
                break;
            case Investigator.InvestigatorID.NUN:
                invIconMatName += "Nun";
                break;
            case Investigator.InvestigatorID.PRIVATE_EYE:
                invIconMatName += "PrivateEye";
                break;
            case Investigator.InvestigatorID.PROFESSOR:
                invIconMatName += "Professor";
                break;
            case Investigator.InvestigatorID.GANGSTER:
                invIconMatName += "Gangster";
                break;
            case Investigator.InvestigatorID.PHOTOGRAPHER:
                invIconMatName += "Photographer";
                break;
            case Investigator.InvestigatorID.PSYCHOLOGIST:
                invIconMatName += "Psychologist";
                break;
            case Investigator.InvestigatorID.RESEARCHER:
                invIconMatName += "Researcher";
                break;
            case Investigator.InvestigatorID.SALESMAN:
                invIconMatName += "Salesman";
                break;
            case Investigator.InvestigatorID.SCIENTIST:
                invIconMatName += "Scientist";
                break;
            case Investigator.InvestigatorID.STUDENT:
                invIconMatName += "Student";
                break;
            default:
                // An unlisted ID is only logged, and the bare folder path is still passed on
                // below.
                Debug.Log("Investigator Header View - Unable to find image for investigator icon: " + toLoad.ID);
                break;
        }

        // The texture named by the path is applied to materialInvestigator through
        // ResourceWrapper.
        ResourceWrapper.Instance.SetMaterialTexture(invIconMatName, materialInvestigator);
    }
}
