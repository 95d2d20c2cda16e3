/*
 * Fills and animates the pane that previews one map location before it is chosen. LoadModel shows
 * the investigators standing there. It then fills one of two panes: the entrance pane, with its
 * three radio-selected sub-views for first aid, lost and found and souvenirs, or the normal pane
 * with effects, tasks, locked dice, rewards and penalties. ShowAnimation and HideAnimation slide
 * the pane along its local y axis and keep the tween in runningAnimations. The tween's end
 * callback also stops the magnifier sheen once the pane is hidden. isInitialized is false before
 * the first populate and while each populate runs, which keeps the tab selection handlers silent.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocationPreviewView : MonoBehaviour {

    // Some constants to help with location preview
    protected const float kHidePaneYValue = -22.5f;
    protected const float kShowPaneYValue = 0.0f;
    protected const float kHideIconXValue = 7.0f;
    protected const float kShowIconXValue = 9.0f;

    // public references
    public GameObject parentEntrance;
    public SpriteText textEntranceDescription;
    
    public SpriteText textInvestigatorTrophies;
    public Material matInvestigatorRound;
    public UIRadioBtn buttonFirstAid, buttonLostAndFound, buttonSouvenirs;
    public EntranceFirstAidView entranceFirstAidView;
    public EntranceShopView entranceShopView;
    public EntranceLostAndFoundView entranceLostAndFoundView;

    public GameObject parentNormal;
    public PackedSprite imageEffect;
    public SpriteText textEffect;
    public SpriteText textTrophy;

	public TaskView[] taskViews;
    public PackedSprite[] imagesInvestigators;
    public PackedSprite[] imagesDiceLocked;

    public LocationResultView successes, failures;

    public PackedSprite imageMagSheen;

    // member variables
    private bool isMidnightEffect = false;
    /// <summary>
    /// This flag and the midnight flag above are set by PopulateNormalLocation from the active
    /// effects and read by ShowLocationEffectDialog.
    /// </summary>
    private bool isTerrorEffect = false;
    /// <summary>
    /// False before the first populate and while a populate runs; the three entrance selection
    /// handlers play their sound only when it is true, so the call from Start is silent.
    /// </summary>
    private bool isInitialized = false;
    private bool isVisible = false;

    public bool IsVisible { 
        get { return isVisible; }
    }
    /// <summary>
    /// The selected tab's text is black and the other two tabs are white.
    /// </summary>
    private Color colorButtonTextSelected = new Color(0.0f, 0.0f, 0.0f), colorButtonTextDeselected = new Color(1.0f, 1.0f, 1.0f);

    /// <summary>
    /// Holds the slide tweens still running; AnimationDelegateStopped removes each one as it ends.
    /// </summary>
    private List<EZAnimation> runningAnimations = new List<EZAnimation>();

    public void Start() {
        Localize();
        // Start selects the first aid tab before isInitialized is ever set, so no selection sound
        // plays.
        EntranceMedicalSelected();
        imageMagSheen.StopAnim();
    }

    public void LoadModel(Location toPreview) {
        int currPlayer = 0;

        // Portraits are filled in list order from slot 0, one slot per investigator, and the loop
        // below hides the rest. Example: two investigators fill slots 0 and 1, and slots 2 and up
        // are hidden.
        List<Investigator> investigatorsAtLocation = GameModel.Instance.InvestigatorsAtLocation(toPreview.ID);

        // load investigators
        foreach (Investigator i in investigatorsAtLocation) {
            imagesInvestigators[currPlayer].Hide(false);
            QuickIconView.LoadIcon(i, imagesInvestigators[currPlayer++]);
        }
        // hide the rest of the portraits
        while (currPlayer < imagesInvestigators.Length) {
            imagesInvestigators[currPlayer++].Hide(true);
        }

        // Only the entrance uses the shop-style pane; every other location uses the normal task
        // pane.
        if (toPreview.ID == Location.LocationID.Entrance) {
            PopulateEntranceLocation(toPreview);
        } else {
            PopulateNormalLocation(toPreview);
        }

        // Controls are re-enabled on every load.
        SetControlsEnabled(true);
    }

    public void ShowAnimation() {
        // Stopping first keeps a show tween and a hide tween from fighting over the position.
        StopAllRunningAnimations();

        Vector3 showPosition = new Vector3(gameObject.transform.localPosition.x, kShowPaneYValue, gameObject.transform.localPosition.z);

        // A linear 0.5 s slide that starts after a 0.01 s delay; AnimationDelegateStopped is its
        // end callback and removes it from runningAnimations.
        runningAnimations.Add(
            AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, showPosition,
                               new EZAnimation.Interpolator(EZAnimation.linear), 0.5f, 0.01f, null,
                               AnimationDelegateStopped)
        );

        
        imageMagSheen.PlayAnim(0);
        // isVisible changes when the slide starts, not when it ends.
        isVisible = true;
    }

    public void HideAnimation() {
        StopAllRunningAnimations();

        Vector3 hidePosition = new Vector3(gameObject.transform.localPosition.x, kHidePaneYValue, gameObject.transform.localPosition.z);

        runningAnimations.Add(
            AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, hidePosition,
                               new EZAnimation.Interpolator(EZAnimation.linear), 0.5f, 0.01f, null,
                               AnimationDelegateStopped)
        );

        // The sheen keeps playing here; AnimationDelegateStopped stops it when the hide tween
        // ends, because isVisible is then false.
        isVisible = false;
    }

    /// <summary>
    /// Each of the three selection handlers activates only its own sub-view and plays its sound
    /// once the pane is initialized. It also colours its own tab text black and the other two
    /// white.
    /// </summary>
    public void EntranceMedicalSelected() {
        // active right pane
        entranceFirstAidView.gameObject.SetActiveRecursively(true);
        entranceLostAndFoundView.gameObject.SetActiveRecursively(false);
        entranceShopView.gameObject.SetActiveRecursively(false);

        // update the button
        if (isInitialized) {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationEntranceFirstAidSelected);
        }

        buttonFirstAid.spriteText.SetColor(colorButtonTextSelected);
        buttonLostAndFound.spriteText.SetColor(colorButtonTextDeselected);
        buttonSouvenirs.spriteText.SetColor(colorButtonTextDeselected);
    }

    public void EntranceLostAndFoundSelected() {
        // active right pane
        entranceFirstAidView.gameObject.SetActiveRecursively(false);
        entranceLostAndFoundView.gameObject.SetActiveRecursively(true);
        entranceShopView.gameObject.SetActiveRecursively(false);

        // update the button
        if (isInitialized) {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationEntranceLostAndFoundSelected);
        }

        buttonFirstAid.spriteText.SetColor(colorButtonTextDeselected);
        buttonLostAndFound.spriteText.SetColor(colorButtonTextSelected);
        buttonSouvenirs.spriteText.SetColor(colorButtonTextDeselected);
    }

    public void EntranceSouvenirsSelected() {
        // active right pane
        entranceFirstAidView.gameObject.SetActiveRecursively(false);
        entranceLostAndFoundView.gameObject.SetActiveRecursively(false);
        entranceShopView.gameObject.SetActiveRecursively(true);

        // update the button
        if (isInitialized) {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationEntranceSouvenirShopSelected);
        }

        buttonFirstAid.spriteText.SetColor(colorButtonTextDeselected);
        buttonLostAndFound.spriteText.SetColor(colorButtonTextDeselected);
        buttonSouvenirs.spriteText.SetColor(colorButtonTextSelected);
    }

    /// <summary>
    /// Turns the three tabs and the controls of all three sub-views on or off together.
    /// </summary>
    public void SetControlsEnabled(bool isEnabled) {
        buttonFirstAid.controlIsEnabled = isEnabled;
        buttonLostAndFound.controlIsEnabled = isEnabled;
        buttonSouvenirs.controlIsEnabled = isEnabled;
        entranceFirstAidView.SetControlsEnabled(isEnabled);
        entranceShopView.SetControlsEnabled(isEnabled);
        entranceLostAndFoundView.SetControlsEnabled(isEnabled);
    }

    /// <summary>
    /// Refreshes the trophy count. For a nonzero amount it clones the count text and shows the
    /// amount in the clone, then over one second moves it 1.5 units down while fading it to
    /// transparent. Only the fade has an end callback, AnimationDeleteTextSubject, so the fade is
    /// what destroys the clone.
    /// </summary>
    public void ShowSpentTrophies(int numSpent) {
        textInvestigatorTrophies.Text = GameModel.Instance.ActiveInvestigator.Trophies.ToString();

        if (numSpent != 0) {
            GameObject go = (GameObject)Instantiate(textInvestigatorTrophies.gameObject);
            SpriteText fadeText = go.GetComponent<SpriteText>();
            
            fadeText.transform.parent = textInvestigatorTrophies.transform.parent;
            fadeText.transform.localPosition = textInvestigatorTrophies.transform.localPosition;
            fadeText.Text = numSpent.ToString();
            
            Vector3 endPosition = fadeText.transform.localPosition;
            endPosition.y -= 1.5f;
            AnimatePosition.Do(fadeText.gameObject, EZAnimation.ANIM_MODE.To, endPosition, new EZAnimation.Interpolator( EZAnimation.linear ), 1.0f, 0f, null, null);
            FadeText.Do(fadeText, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), new EZAnimation.Interpolator(EZAnimation.cubicIn), 1.0f, 0f, null, AnimationDeleteTextSubject);
        }
    }

    /// <summary>
    /// End callback for the slide tweens: removing the tween lets StopAllRunningAnimations finish,
    /// and the sheen stops only if the pane was hidden in the meantime.
    /// </summary>
    protected void AnimationDelegateStopped(EZAnimation anim) {
        runningAnimations.Remove(anim);

        if (!isVisible) {
            imageMagSheen.StopAnim();
        }
    }

    /// <summary>
    /// The fade's subject is the cloned SpriteText, so its whole GameObject is destroyed.
    /// </summary>
    protected void AnimationDeleteTextSubject(EZAnimation anim) {
        SpriteText deleteObj = (SpriteText)anim.GetSubject();
        Destroy(deleteObj.gameObject);
    }

    protected void HideTasks() {
        foreach (TaskView tv in taskViews) {
            tv.gameObject.SetActiveRecursively(false);
        }
    }

    protected void Localize() {
        buttonFirstAid.Text = Localization.GetString(Localization.StringKey.UI_EntranceMedical_Title);
        buttonLostAndFound.Text = Localization.GetString(Localization.StringKey.UI_EntranceLostAndFound_Title);
        buttonSouvenirs.Text = Localization.GetString(Localization.StringKey.UI_EntranceSouvenirs_Title);
    }

    protected void ShowLocationEffectDialog() {
        // The two flags are independent, so both warnings can be requested in one call.
        if (isTerrorEffect) {
            DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogTerrorWarning);
        }
        if (isMidnightEffect) {
            DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogMidnightWarning);
        }
    }

    protected void ShowDieLockDialog() {
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogDieLockWarning);
    }

    protected void PopulateEntranceLocation(Location toPreview) {
        isInitialized = false;

        // show entrance pane
        parentNormal.SetActiveRecursively(false);
        parentEntrance.SetActiveRecursively(true);
        // Loads the active investigator's round portrait texture into the shared material.
        string investigatorRoundResource = QuickIconView.ConvertInvestigatorToResourceName(GameModel.Instance.ActiveInvestigator.ID, true);
        ResourceWrapper.Instance.SetMaterialTexture(investigatorRoundResource, matInvestigatorRound);

        textInvestigatorTrophies.Text = GameModel.Instance.ActiveInvestigator.Trophies.ToString();

        // Every sub-view is turned off, then the one whose radio button holds the selection is
        // turned back on, so the chosen tab carries over between previews.
        entranceFirstAidView.gameObject.SetActiveRecursively(false);
        entranceLostAndFoundView.gameObject.SetActiveRecursively(false);
        entranceShopView.gameObject.SetActiveRecursively(false);
        
        if (buttonFirstAid.Value == true) {
            entranceFirstAidView.gameObject.SetActiveRecursively(true);
        } else if (buttonLostAndFound.Value == true) {
            entranceLostAndFoundView.gameObject.SetActiveRecursively(true);
        } else if (buttonSouvenirs.Value == true) {
            entranceShopView.gameObject.SetActiveRecursively(true);
        } else {
            // Weird edge case, on first time, none of the above have been set, so manually set selection and load the first aid
            buttonFirstAid.Value = true;
            entranceFirstAidView.gameObject.SetActiveRecursively(true);
        }

        isInitialized = true;
    }

    protected void PopulateNormalLocation(Location toPreview) {
        isInitialized = false;

        List<LocationEffect> activeLocationEffects = toPreview.LocationEffects;

        // set entrance pane inactive
        parentEntrance.SetActiveRecursively(false);

        // set normal pane active
        parentNormal.SetActiveRecursively(true);

        // Hide all the tasks
        HideTasks();

        // load the description and hide/show the icon that corresponds with an active effect
        textEffect.Text = string.Empty;
        // Effect state is reset before the loop so the icon, text and flags from the previous
        // location don't carry over.
        imageEffect.Hide(true);
        isTerrorEffect = false;
        isMidnightEffect = false;
        // The Norm that there is at most one terror, and one midnight, effect.
        foreach (LocationEffect le in activeLocationEffects) {
            if (le.IsActive) {
                if (le.Timing == LocationEffect.EffectTiming.Terror) {
                    imageEffect.Hide(false);
                    QuickIconView.LoadIcon(GameNotification.GameNotificationType.TerrorEffect, imageEffect);
                    isTerrorEffect = true;
                } else if (le.Timing == LocationEffect.EffectTiming.AtMidnight) {
                    imageEffect.Hide(false);
                    QuickIconView.LoadIcon(GameNotification.GameNotificationType.Midnight, imageEffect);
                    isMidnightEffect = true;
                }
                // Descriptions of every active effect are joined with no separator; if several
                // terror or midnight effects are active, the icon shows the last one found.
                textEffect.Text += le.EffectDescriptionWithQualifier;
            }
        }
        // Default to a "No Effect" if nothing loaded
        if (textEffect.Text == string.Empty) {
            textEffect.Text = Localization.GetString(Localization.StringKey.LocationEffect_NoEffect);
        }
        
        // trophies
        textTrophy.Text = toPreview.TrophyReward.ToString();

        // decide order for loading tasks, -10 is arbitrary, to mean that order is non-sequential
        int orderToLoad = -10;
        // LoadLayoutTasks increments this once per placed task, so strict order numbers tasks 1,
        // 2, 3 and otherwise they get -10, -9, -8.
        if (toPreview.StrictOrder) {
            orderToLoad = 1;
        }

        // Order the tasks to load by ID
        LoadLayoutTasks(toPreview.Tasks, orderToLoad, toPreview.ID);

        // load the locked dice
        int currLockedDice = 0;
        // Each locked die activates its slot's parent object and shows its die icon; the loop
        // below deactivates the parents of the unused slots.
        List<Die.DieType> dieLocks = GameModel.Instance.GetDieLocksForLocation(toPreview);
        foreach (Die.DieType dt in dieLocks) {
            imagesDiceLocked[currLockedDice].gameObject.transform.parent.gameObject.SetActiveRecursively(true);
            imagesDiceLocked[currLockedDice].Hide(false);
            QuickIconView.LoadIcon(dt, imagesDiceLocked[currLockedDice++]);
        }
        // hide the rest of the locked dice portraits
        while (currLockedDice < imagesDiceLocked.Length) {
            imagesDiceLocked[currLockedDice].gameObject.transform.parent.gameObject.SetActiveRecursively(false);
            imagesDiceLocked[currLockedDice++].Hide(true);
        }
        
        // load the bonuses on succed
        successes.LoadModel(toPreview.Rewards);

        // load the penalties on fail
        failures.LoadModel(toPreview.Failures);

        // start the mag glass rad effect
        if (isVisible && !imageMagSheen.IsAnimating()) {
            // Restarts the sheen when the pane is already on screen and the animation has stopped.
            imageMagSheen.PlayAnim(0);
        }
        isInitialized = true;
    }

    /// <summary>
    /// The loop runs until the list is empty; the only removal in this class is
    /// AnimationDelegateStopped, registered as the end callback of each tween added to the list.
    /// </summary>
    protected void StopAllRunningAnimations() {
        while (runningAnimations.Count > 0) {
            runningAnimations[0].Stop();
        }
    }

    ////////////////////////////////////
    // Layout Methods for Location Task
    ////////////////////////////////////
    protected void LoadLayoutTasks(List<Task> allTasks, int orderNumber, Location.LocationID locID) {
        // Empty monster tasks are skipped both when counting and when placing, so the index i
        // counts only placed tasks and lines up with taskViews and the position list.
        int numTasks = 0;
        foreach (Task t in allTasks) {
            if (t.IsEmptyMonsterTask) {
                continue;
            }
            numTasks++;
        }

        List<float> taskScales = new List<float>();
        List<Vector3> taskPositions = new List<Vector3>();

        // Layouts exist for one to five placed tasks; each case adds one scale shared by all tasks
        // and one position per task. Example: three tasks get scale 1.1, two side by side at x
        // -4.3 and 4.3 on the upper row and one centred below at y -3.0.
        switch (numTasks) {
          case 1:
            taskScales.Add(1.5f);
            taskPositions.Add(new Vector3(0.0f, -1.0f, -0.3f));
            break;
          case 2:
            taskScales.Add(1.3f);
            taskPositions.Add(new Vector3(-3.8f, -1.0f, -0.3f));
            taskPositions.Add(new Vector3(3.8f, -1.0f, -0.3f));
            break;
          case 3:
            taskScales.Add(1.1f);
            taskPositions.Add(new Vector3(-4.3f, 1.4f, -0.3f));
            taskPositions.Add(new Vector3(4.3f, 1.4f, -0.3f));
            taskPositions.Add(new Vector3(0.0f, -3.0f, -0.3f));
            break;
          case 4:
            taskScales.Add(1.1f);
            taskPositions.Add(new Vector3(-2.0f, 1.6f, -0.3f));
            taskPositions.Add(new Vector3(4.0f, 1.6f, -0.3f));
            taskPositions.Add(new Vector3(-5.0f, -3.3f, -0.3f));
            taskPositions.Add(new Vector3(1.0f, -3.3f, -0.3f));
            break;
          case 5:
            taskScales.Add(1.0f);
            taskPositions.Add(new Vector3(-2.5f, 1.6f, -0.3f));
            taskPositions.Add(new Vector3(2.5f, 1.6f, -0.3f));
            taskPositions.Add(new Vector3(-5.0f, -3.5f, -0.3f));
            taskPositions.Add(new Vector3(0.0f, -3.5f, -0.3f));
            taskPositions.Add(new Vector3(5.0f, -3.5f, -0.3f));
            break;
        }

        int i = 0;
        foreach (Task t in allTasks) {
            if (t.IsEmptyMonsterTask) {
                continue;
            }
            // Task views beyond the placed count keep the inactive state HideTasks gave them.
            TaskView tv = taskViews[i];
            tv.gameObject.SetActiveRecursively(true);
            // orderNumber is passed and then increased, and i is passed as the view's slot index.
            tv.LoadModel(t, orderNumber++, locID, i);
            tv.SetDefaultScale(taskScales[0], false);
            tv.SetDefaultPosition(taskPositions[i++], false);
        }
    }
}
