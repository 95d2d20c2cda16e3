/*
 * Unity view for one task card at a location. It binds a Task model to a border sprite, a main
 * icon, an order sprite and a row of TaskIconView children that show roll requirements, results
 * and monster global effects. Selection, showing, hiding and default placement run as scale and
 * position animations, and each new animation ends the one still running. Die drops and the
 * complete and cancel buttons are forwarded to the LocationPlayViewController found by tag.
 * Completion runs a coroutine that counts pending animations and fires the stored delegate when
 * the count falls to zero. CreateLocationTaskIcons must run before LoadModel is called for a
 * non-monster task.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TaskView : MonoBehaviour
{
    /// <summary>
    /// Set only by LoadModel and null until then, which is why ReloadModel and LoadTextures check
    /// it first.
    /// </summary>
    protected Task model;
    protected int taskOrder;
    /// <summary>
    /// The location and index are kept so that ReloadModel and LoadTextures can run LoadMainIcon
    /// again with the same key into locationTaskIcons.
    /// </summary>
    protected Location.LocationID modelLocationID;
    protected int modelTaskIndex;
    const float kAnimationScaleDuration = 0.5f;
    const float kAnimationPositionDuration = 0.5f;
    public PackedSprite imageBorder;
    public PackedSprite imageDieAddedEffect;
    public GameObject icon;
    public UIButton buttonComplete;
    public UIButton buttonCancel;
    public PackedSprite imageOrder;
    public Transform[] taskIconLocations;
    public GameObject prefabTaskIcon;
    /// <summary>
    /// Holds one view per taskIconLocations slot, created once. LoadModel fills it from index 0, so
    /// the requirements, the shown results and the global effects together must fit in the slot
    /// count, or the indexing throws.
    /// </summary>
    protected List<TaskIconView> taskIcons = new List<TaskIconView>();
    /// <summary>
    /// Size of the shared icon-name pool. With the "00" format, i = 1 gives "TaskIcons/task001" and
    /// i = 43 gives "TaskIcons/task043".
    /// </summary>
    private static int kNumTaskIcons = 43;
    /// <summary>
    /// A static table shared by every TaskView and keyed by location. Each list holds the icon
    /// names that LoadMainIcon indexes by task index.
    /// </summary>
    private static Dictionary<Location.LocationID, List<string>> locationTaskIcons = new Dictionary<Location.LocationID, List<string>>();
    /// <summary>
    /// The resting scale and position that the NoneSelected state animates back to. They are
    /// updated by SetDefaultScale and SetDefaultPosition.
    /// </summary>
    float originalScale;
    Vector3 originalPosition;
    Vector3 shrinkPosition;
    /// <summary>
    /// These hold the running animations. The done delegates set them back to null, and the
    /// Translate and Scale helpers use them to end an unfinished animation before they start the
    /// next one.
    /// </summary>
    AnimatePosition animationPosition;
    AnimateScale animationScale;
    /// <summary>
    /// The target of the last scale animation. AnimationDelegateScaleDone assigns it again so the
    /// transform ends exactly on the target.
    /// </summary>
    protected Vector3 animationScaleFinal;
    /// <summary>
    /// True only when the model has no roll requirements. Only then does the Selected state show
    /// the complete button.
    /// </summary>
    private bool taskRequiresNoDice;
    const string kBorderMonster = "Monster";
    const string kBorderNormal = "Normal";
    const string kEffectsComplete = "TaskComplete";
    const string kEffectsApply = "DieAdded";
    public static float kLargeScaleSize = 1.75f;
    public static float kSmallScaleSize = 0.5f;
    /// <summary>
    /// The local position a selected task moves to; NotSelected changes only the scale, not the
    /// position.
    /// </summary>
    public static Vector3 selectedPosition = new Vector3(-1, -1, -11);
    protected bool isDisabled;

    public PackedSprite lightning;
    public PackedSprite explosion;

    /// <summary>
    /// Fired once, by AnimationTaskIconDoneCallback, when the pending count reaches zero, and then
    /// cleared so it cannot fire twice.
    /// </summary>
    TaskDelegate toFireWhenDoneAnimating = null;
    /// <summary>
    /// Counts completion animations still running. Each one started adds 1, and each done callback
    /// subtracts 1.
    /// </summary>
    int numPendingAnimations;

    #region public functions
    public delegate void TaskDelegate(TaskView task);

    public Task ModelObject
    {
        get{return model;}
    }

    public int TaskOrder
    {
        get{return taskOrder;}
    }

    public enum TaskSelectionState
    {
        Selected,
        NoneSelected,
        NotSelected,
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    public void Start()
    {
        // LoadModel may already have created the icons. CreateTaskIconsAtPositions returns early
        // in that case, so this call never duplicates them.
        CreateTaskIconsAtPositions();

        if (null != buttonComplete)
        {
            buttonComplete.Hide(true);
        }
        if (null != buttonCancel)
        {
            buttonCancel.Hide(true);
        }
        if (null != imageDieAddedEffect)
        {
            imageDieAddedEffect.Hide(true);
        }
        if (null != lightning)
        {
            lightning.Hide(true);
        }
        if (null != explosion)
        {
            explosion.Hide(true);
            // The explosion's end is wired into the same pending-animation count as the header
            // notifications.
            explosion.SetAnimCompleteDelegate(SpriteAnimationDelegateExplosionDone);
        }
    }

    /// <summary>
    /// Completes the task and calls the delegate when it is done.
    /// </summary>
    public void CompleteTask(TaskDelegate whenDone)
    {
        // The delegate is stored before the coroutine starts, because the coroutine's final
        // callback reads it.
        toFireWhenDoneAnimating = whenDone;
        icon.SetActiveRecursively(false);
        if (null != imageOrder)
        {
            imageOrder.Hide(true);
        }
        if (null != buttonCancel)
        {
            buttonCancel.Hide(true);
        }
        if (null != buttonComplete)
        {
            buttonComplete.Hide(true);
        }
        imageBorder.Hide(true);

        if (lightning != null)
        {
            lightning.PlayAnim(0);
        }
        if (null != animationScale)
        {
            animationScale.Stop();
        }
        numPendingAnimations++;
        // Passing true means negative results are posted as well.
        // CompleteTaskWithoutNegativeEffects differs only by passing false.
        StartCoroutine(CoroutineFireTaskResults(true));
    }

    /// <summary>
    /// Completes the task without its negative effects and calls the delegate when it is done.
    /// </summary>
    public void CompleteTaskWithoutNegativeEffects(TaskDelegate whenDone)
    {
        // Same sequence as CompleteTask, but the coroutine skips every result whose
        // IsNegativeEffect is true.
        toFireWhenDoneAnimating = whenDone;
        icon.SetActiveRecursively(false);
        if (null != imageOrder)
        {
            imageOrder.Hide(true);
        }
        if (null != buttonCancel)
        {
            buttonCancel.Hide(true);
        }
        if (null != buttonComplete)
        {
            buttonComplete.Hide(true);
        }
        imageBorder.Hide(true);

        if (lightning != null)
        {
            lightning.PlayAnim(0);
        }
        if (null != animationScale)
        {
            animationScale.Stop();
        }
        numPendingAnimations++;
        StartCoroutine(CoroutineFireTaskResults(false));
    }

    /// <summary>
    /// Cancels the task view.
    /// </summary>
    public void CancelTask()
    {
        // The controller is looked up by tag on each call, and it decides what cancelling means
        // for this view.
        GameObject activeGame = GameObject.FindGameObjectWithTag(LocationPlayViewController.kTag);
        LocationPlayViewController cntlr = activeGame.GetComponent<LocationPlayViewController>();
        cntlr.TaskCancelled(this);
    }

    /// <summary>
    /// Confirms the task and fires the results.
    /// </summary>
    public void ConfirmTask()
    {
        // Completion is requested through the controller, which may later call CompleteTask with a
        // delegate.
        GameObject activeGame = GameObject.FindGameObjectWithTag(LocationPlayViewController.kTag);
        LocationPlayViewController cntlr = activeGame.GetComponent<LocationPlayViewController>();
        cntlr.TaskComplete(this);
    }

    /// <summary>
    /// Loads up the view with information from the model.
    /// </summary>
    /// <param name='toLoad'>
    /// To load.
    /// </param>
    public void LoadModel(Task toLoad, int order, Location.LocationID locID, int taskIndex)
    {
        // Keeps the model and its icon key so that a later ReloadModel can repeat this load with
        // the same arguments.
        model = toLoad;
        modelLocationID = locID;
        modelTaskIndex = taskIndex;

        // Makes sure the icon slots exist even when LoadModel runs before Start.
        CreateTaskIconsAtPositions();
        if (null != explosion)
        {
            explosion.Hide(true);
        }
        if (null != lightning)
        {
            lightning.Hide(true);
        }
        // The view is reactivated because a finished completion deactivates the whole object, so a
        // reused view would otherwise stay hidden.
        gameObject.SetActiveRecursively(true);
        imageBorder.Hide(false);
        if (null != imageDieAddedEffect)
        {
            imageDieAddedEffect.Hide(true);
        }

        taskOrder = order;

        if (null != imageOrder)
        {
            imageOrder.Hide(false);
            // Order 1 plays sprite animation 0; an order outside the sprite's animation range
            // hides the order image.
            ConvertToRomanNumeral(taskOrder);
        }

        List<RollRequirement> reqs = toLoad.RequiredItems;
        int nextIndex = 0;
        bool isMonster = toLoad is Monster;
        taskRequiresNoDice = true;
        TaskIconView toDisplay = null;
        // Slots are packed in a fixed order: requirements, then results, then global effects. Any
        // requirement clears taskRequiresNoDice.
        foreach (RollRequirement req in reqs)
        {
            toDisplay = taskIcons[nextIndex++];
            taskRequiresNoDice = false;
            toDisplay.SetCompleted(false, false);
            toDisplay.LoadModel(isMonster, req);
        }

        List<GameNotification> effs = toLoad.Results;
        foreach (GameNotification eff in effs)
        {
            // Unique-item and clue results get no icon slot, but they stay in Results, so the
            // completion coroutine still posts them.
            if (eff.ID == GameNotification.GameNotificationType.UniqueItemCurrent || eff.ID == GameNotification.GameNotificationType.ClueCurrent)
            {
                continue;
            }
            // The completed state is reset because the icon may still show state from a task this
            // view held before.
            taskIcons[nextIndex].SetCompleted(false, false);
            taskIcons[nextIndex++].LoadModel(isMonster, eff);
        }

        if (isMonster)
        {
            // Load up the global effects (like retribution)
            Monster mon = toLoad as Monster;
            List<GameNotification> globalEffects = mon.globalEffects;
            foreach (GameNotification global in globalEffects)
            {
                taskIcons[nextIndex].SetCompleted(false, false);
                taskIcons[nextIndex++].LoadModel(isMonster, global);
            }
        }

        LoadMainIcon(toLoad, locID, taskIndex);
        // Slots past the last one used are hidden. For example, 2 requirements and 1 result fill
        // indices 0 to 2, and index 3 onward is hidden.
        HideTaskIconsFromIndex(nextIndex);
    }


    /// <summary>
    /// Records originalScale in both modes. The direct path stops a running scale animation so it
    /// cannot keep changing the scale after the assignment.
    /// </summary>
    public void SetDefaultScale(float newScale, bool isAnimated)
    {
        if (isAnimated)
        {
            ScaleTaskAnimated(newScale);
        }
        else
        {
            if (null != animationScale)
            {
                animationScale.Stop();
            }
            gameObject.transform.localScale = new Vector3(newScale, newScale, 1);
        }
        originalScale = newScale;
    }

    /// <summary>
    /// The position counterpart of SetDefaultScale; it also records the resting position used by
    /// NoneSelected.
    /// </summary>
    public void SetDefaultPosition(Vector3 newPos, bool isAnimated)
    {
        if (isAnimated)
        {
            TranslateTaskAnimated(newPos);
        }
        else
        {
            if (null != animationPosition)
            {
                animationPosition.Stop();
            }
            gameObject.transform.localPosition = newPos;
        }
        originalPosition = newPos;
    }
    #endregion

    #region event handlers
    /// <summary>
    /// Raises the EZ drag drop event.
    /// </summary>
    /// <param name='dropParams'>
    /// Drop parameters.
    /// </param>
    public void OnEZDragDrop(EZDragDropParams dropParams)
    {
        // Only the final drop is handled, and every other drag event is ignored.
        if (dropParams.evt != EZDragDropEvent.Dropped)
        {
            return;
        }
        GameObject activeController = GameObject.FindGameObjectWithTag(LocationPlayViewController.kTag);
        LocationPlayViewController cntlr = activeController.GetComponent<LocationPlayViewController>();
        // Expects the dragged object to be a child of a DieView.
        DieView die = dropParams.dragObj.transform.parent.gameObject.GetComponent<DieView>();
        Die dieModel = die.ModelObject;
        
        // Whether the controller accepts the die decides whether the drag system treats the drop
        // as handled.
        dropParams.dragObj.DropHandled = cntlr.DieDroppedOnTask(dieModel, this);
    }

    /// <summary>
    /// Rebuilds every icon from the stored model and arguments, for example to show the full
    /// requirements again.
    /// </summary>
    public void ReloadModel()
    {
        if (null != ModelObject)
        {
            LoadModel(ModelObject, taskOrder, modelLocationID, modelTaskIndex);
        }
    }

    /// <summary>
    /// Reapplies only the main icon texture and border, without touching the icon slots.
    /// </summary>
    public void LoadTextures()
    {
        if (null != ModelObject)
        {
            LoadMainIcon(ModelObject, modelLocationID, modelTaskIndex);
        }
    }

    public void SetEnabled(bool isEnabled)
    {
        MeshFilter meshFilter = icon.GetComponent<MeshFilter>();
        // MeshFilter.mesh returns this renderer's own mesh instance, so recoloring its vertices
        // tints only this icon.
        Mesh cloneMesh = meshFilter.mesh;

        Color newColor;
        if (isEnabled)
        {
            isDisabled = false;
            newColor = GameController.kEnabledColor;
        }
        else
        {
            isDisabled = true;
            newColor = GameController.kDisableColor;
        }
        imageBorder.SetColor(newColor);
        if (null != imageOrder)
        {
            imageOrder.SetColor(newColor);
        }
        Color[] colors;
        // A mesh without vertex colors returns an empty array, so the array is sized to the vertex
        // count; a colors array must match that count.
        if (cloneMesh.colors.Length == 0)
        {
            colors = new Color[cloneMesh.vertices.Length];
        }
        else
        {
            colors = new Color[cloneMesh.colors.Length];
        }
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = newColor;
        }
        cloneMesh.colors = colors;
        // Child icons are enabled or disabled along with the card.
        foreach (TaskIconView iconView in taskIcons)
        {
            iconView.SetEnabled(isEnabled);
        }
    }

    /// <summary>
    /// Sets the selection state of the task.
    /// </summary>
    /// <param name='state'>
    /// The new selection state.
    /// </param>
    public void SetTaskSelectionState(TaskSelectionState state)
    {
        // Selected enlarges the card and moves it to selectedPosition. NoneSelected restores the
        // resting scale and position. NotSelected only shrinks the card in place.
        switch (state)
        {
            case TaskSelectionState.Selected:
                // The complete button appears only for tasks that need no dice; other tasks
                // progress through die drops.
                if (taskRequiresNoDice)
                {
                    buttonComplete.Hide(false);
                }
                buttonCancel.gameObject.SetActiveRecursively(true);
                buttonCancel.Hide(false);
                ScaleTaskAnimated(kLargeScaleSize);
                TranslateTaskAnimated(selectedPosition);
                break;
            case TaskSelectionState.NoneSelected:
                buttonComplete.Hide(true);
                buttonCancel.Hide(true);
                ScaleTaskAnimated(originalScale);
                TranslateTaskAnimated(originalPosition);
                break;
            case TaskSelectionState.NotSelected:
                buttonComplete.Hide(true);
                buttonCancel.Hide(true);
                ScaleTaskAnimated(kSmallScaleSize);
                break;
        }
    }

    public void ShowTaskAnimated(bool isAnimated)
    {
        // Animates back to originalScale, which HideTaskAnimated leaves unchanged, so Show undoes
        // Hide.
        SetDefaultScale(originalScale, isAnimated);
    }

    public void HideTaskAnimated(bool isAnimated)
    {
        if (isAnimated)
        {
            // Scaling to 0 hides the card without deactivating it, so its icons and state remain
            // loaded.
            ScaleTaskAnimated(0);
        }
        else
        {
            if (null != animationScale)
            {
                animationScale.Stop();
            }
            gameObject.transform.localScale = new Vector3(0, 0, 1);
        }
    }

    public void UpdateTaskWithDice(List<Die> pendingDice, Die newDie)
    {
        imageDieAddedEffect.Hide(false);
        // The burst grows from 0 to 1.5 and turns 45 degrees over 0.5 seconds, after a 0.01 second
        // delay.
        AnimateScale.Do(imageDieAddedEffect.gameObject, EZAnimation.ANIM_MODE.FromTo, Vector3.zero, new Vector3(1.5f, 1.5f, 1.0f), EZAnimation.cubicOut, 0.5f, 0.01f, null, null);
        AnimateRotation.Do(imageDieAddedEffect.gameObject, EZAnimation.ANIM_MODE.FromTo, Vector3.zero, new Vector3(0, 0, 45), EZAnimation.linear, 0.5f, 0.01f, null, null);

        Color newColor = DieView.GetColorForDieState(newDie.Type, Die.DieState.Rolling);
        // The burst starts at alpha 0.75 in the die's rolling color and fades to 0 over 0.25
        // seconds after a 0.25 second delay. AnimationDelegateTaskEffectDone then hides it.
        newColor.a = 0.75f;
        Color finalColor = newColor;
        finalColor.a = 0;
        imageDieAddedEffect.SetColor(newColor);
        FadeSprite.Do(imageDieAddedEffect, EZAnimation.ANIM_MODE.FromTo, newColor, finalColor, EZAnimation.linear, 0.25f, 0.25f, null, AnimationDelegateTaskEffectDone);
        if (null != lightning)
        {
            lightning.Hide(false);
            lightning.PlayAnim(0);
        }

        // Requirements are recomputed against the pending dice. A quantity of 0 marks that slot
        // done, and any other quantity reloads the slot to show what remains. Slot indices assume
        // the same order as RequiredItems.
        List<RollRequirement> reqs = model.GetUpdatedRollRequirementsWithDice(pendingDice);
        int nextIndex = 0;
        bool isMonster = model is Monster;
        foreach (RollRequirement req in reqs)
        {
            if (req.qty == 0)
            {
                taskIcons[nextIndex++].SetCompleted(true, true);
            }
            else
            {
                taskIcons[nextIndex].SetCompleted(false, true);
                taskIcons[nextIndex++].LoadModel(isMonster, req);
            }
        }
    }
    #endregion

    #region animation handlers
    protected void AnimationTaskIconDoneCallback()
    {
        // When the count reaches zero with a delegate stored, the delegate gets this view, is
        // cleared, and the object is deactivated.
        numPendingAnimations--;
        if (numPendingAnimations <= 0)
        {
            if (null != toFireWhenDoneAnimating)
            {
                toFireWhenDoneAnimating(this);
                toFireWhenDoneAnimating = null;
                gameObject.SetActiveRecursively(false);
            }
        }
    }
    protected void AnimationDelegateTaskEffectDone(EZAnimation doneAnim)
    {
        imageDieAddedEffect.Hide(true);
    }
    protected void SpriteAnimationDelegateExplosionDone(SpriteBase sprite)
    {
        explosion.Hide(true);
        AnimationTaskIconDoneCallback();
    }
    protected void AnimationDelegateScaleDone(EZAnimation scaleDone)
    {
        // Snaps to the exact target and clears the handle, so the next ScaleTaskAnimated has
        // nothing to end.
        gameObject.transform.localScale = animationScaleFinal;
        animationScale = null;
    }
    protected void AnimationDelegatePositionDone(EZAnimation posDone)
    {
        animationPosition = null;
    }
    #endregion

    #region helpers
    protected void ConvertToRomanNumeral(int number)
    {
        if (null == imageOrder)
        {
            return;
        }
        // Numbers from 1 to the animation count map to animations 0 to count-1, and any other
        // number hides the order image.
        if (0 < number && number <= imageOrder.animations.Length)
        {
            imageOrder.Hide(false);
            imageOrder.PlayAnim(number - 1);
        }
        else
        {
            imageOrder.Hide(true);
        }
    }

    protected IEnumerator CoroutineFireTaskResults(bool withNegativeEffects)
    {
        GameObject activeGame = GameObject.FindGameObjectWithTag(LocationPlayViewController.kTag);
        LocationPlayViewController playController = activeGame.GetComponent<LocationPlayViewController>();
        GameObject activeHeader = GameObject.FindGameObjectWithTag(HeaderViewController.kTag);
        HeaderViewController headerController = activeHeader.GetComponent<HeaderViewController>();

        List<GameNotification> results = model.Results;
        // The count restarts at 0 here, then gains 1 for the explosion and 1 for each notification
        // posted.
        numPendingAnimations = 0;

        Vector3 screenCoords = playController.ViewCamera.WorldToScreenPoint(transform.position);

        numPendingAnimations++;
        explosion.Hide(false);
        explosion.PlayAnim(0);
        imageBorder.Hide(true);
        imageDieAddedEffect.Hide(true);
        icon.SetActiveRecursively(false);
        imageOrder.Hide(true);
        lightning.Hide(true);
        foreach (TaskIconView toHide in taskIcons)
        {
            toHide.Visible(false);
        }

        screenCoords = playController.ViewCamera.WorldToScreenPoint(transform.position);
        // handle monster capture special case
        if (model is Monster)
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayMonsterComplete); 
            Monster monsterTask = model as Monster;
            // A captured monster adds a trophy notification that starts from the card's screen
            // position and counts as one more pending animation.
            numPendingAnimations++;
            headerController.AnimateAndPostNotification(new GameNotification(GameNotification.GameNotificationType.TrophyCurrent, monsterTask.Trophy), new Vector2(screenCoords.x, screenCoords.y), AnimationTaskIconDoneCallback);
        }
        else
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayTaskComplete);
        }

        foreach (GameNotification toDisplay in results)
        {
            // A negative result starts from the screen position of the icon that shows it. If no
            // icon matches, screenCoords keeps its last value.
            if (toDisplay.IsNegativeEffect())
            {
                if (!withNegativeEffects)
                {
                    // let's just skip this one
                    continue;
                }
                // negative effect, we need to track down the Model and have that display
                numPendingAnimations++;
                foreach (TaskIconView toFind in taskIcons)
                {
                    if (toFind.Model == toDisplay)
                    {
                        screenCoords = playController.ViewCamera.WorldToScreenPoint(toFind.transform.position);
                        break;
                    }
                }
            }
            else
            {
                screenCoords = playController.ViewCamera.WorldToScreenPoint(transform.position);
                numPendingAnimations++;
                // Positive results start from the card and are spaced 0.4 seconds apart, while
                // negative ones are posted without waiting. For a plain task with two positive
                // results, the count reaches 3, and each of the three done callbacks takes 1 away.
                yield return new WaitForSeconds(0.4f);
            }
            headerController.AnimateAndPostNotification(toDisplay, new Vector2(screenCoords.x, screenCoords.y), AnimationTaskIconDoneCallback);
        }
        yield return null;
    }

    protected void CreateTaskIconsAtPositions()
    {
        // Icons are created only once; later calls return as soon as the list is as long as the
        // slot array.
        if (taskIcons.Count >= taskIconLocations.Length)
        {
            // already created
            return;
        }
        for(int i = 0; i < taskIconLocations.Length; i++)
        {
            GameObject toCreate = (GameObject)Instantiate(prefabTaskIcon);
            if (null != toCreate)
            {
                // Each icon is parented to its slot with zero offset and unit scale, so the slot
                // transform alone places it.
                toCreate.transform.parent = taskIconLocations[i];
                toCreate.transform.localPosition = new Vector3();
                toCreate.transform.localScale = new Vector3(1, 1, 1);

                TaskIconView newIcon = toCreate.GetComponent<TaskIconView>();
                taskIcons.Add(newIcon);

            }
        }
    }

    protected void HideTaskIconsFromIndex(int startIndex)
    {
        while (startIndex < taskIcons.Count)
        {
            taskIcons[startIndex++].Visible(false);
        }
    }

    protected void TranslateTaskAnimated(Vector3 destination)
    {
        // Ending the previous move first keeps two animations from driving the same position. The
        // "To" mode starts from the current position.
        if (null != animationPosition)
        {
            animationPosition.End();
        }
        animationPosition = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, destination, EZAnimation.linear, kAnimationPositionDuration, 0.01f, null, AnimationDelegatePositionDone);
    }

    protected void ScaleTaskAnimated(float xySize)
    {
        // The previous scale animation is ended for the same reason, before animationScaleFinal is
        // replaced with the new target.
        if (null != animationScale)
        {
            animationScale.End();
        }
        animationScaleFinal = new Vector3(xySize, xySize,1);
        animationScale = AnimateScale.Do(gameObject, EZAnimation.ANIM_MODE.To, animationScaleFinal, EZAnimation.linear, kAnimationScaleDuration, 0.01f, null, AnimationDelegateScaleDone);
    }

    protected void LoadMainIcon(Task toFind, Location.LocationID locID, int taskIndex)
    {
        // load the texture for the task
        Material material = icon.GetComponent<MeshRenderer>().sharedMaterial;
        Monster monster = toFind as Monster;
        if (monster == null)
        {
            // not a monster, check the pool of icons
            imageBorder.PlayAnim(kBorderNormal);
            // Non-monster tasks read the static table, which needs CreateLocationTaskIcons to have
            // run and taskIndex to be below the 5 names stored per location.
            string toLoad = locationTaskIcons[locID][taskIndex];
            ResourceWrapper.Instance.SetMaterialTexture(toLoad, material);
            return;
        }

        imageBorder.PlayAnim(kBorderMonster);
        string locationString = "Monsters/";
        // Each monster ID maps to a texture name under "Monsters/". An ID not listed leaves the
        // path as just the folder.
        switch(monster.ID)
        {
            case Monster.MonsterID.BLACK_MAN:
                locationString += "BlackMan";
                break;
            case Monster.MonsterID.BLOATED_WOMAN:
                locationString += "BloatedLady";
                break;
            case Monster.MonsterID.BLOODY_TONGUE:
                locationString += "BloodyTongue";
                break;
            case Monster.MonsterID.BYAKHEE:
                locationString += "Byakhee";
                break;
            case Monster.MonsterID.CHTHONIAN:
                locationString += "Chthonian";
                break;
            case Monster.MonsterID.CULTIST:
                locationString += "Cultist";
                break;
            case Monster.MonsterID.DARK_YOUNG:
                locationString += "DarkYoung";
                break;
            case Monster.MonsterID.DIMENSIONAL_SHAMBLER:
                locationString += "DimensionalShambler";
                break;
            case Monster.MonsterID.ELDER_THING:
                locationString += "ElderThing";
                break;
            case Monster.MonsterID.FIRE_VAMPIRE:
                locationString += "FireVampire";
                break;
            case Monster.MonsterID.FLYING_POLYP:
                locationString += "FlyingPolyp";
                break;
            case Monster.MonsterID.GHOST:
                locationString += "Ghost";
                break;
            case Monster.MonsterID.GHOUL:
                locationString += "Ghoul";
                break;
            case Monster.MonsterID.HAUNTER_DARK:
                locationString += "HaunterOfTheDark";
                break;
            case Monster.MonsterID.HIGH_PRIEST:
                locationString += "HighPriest";
                break;
            case Monster.MonsterID.HOUND_TINDALOS:
                locationString += "HoundOfTindalos";
                break;
            case Monster.MonsterID.MANIAC:
                locationString += "Maniac";
                break;
            case Monster.MonsterID.MIGO:
                locationString += "Migo";
                break;
            case Monster.MonsterID.DARK_PHAROAH:
                locationString += "Pharoah";
                break;
            case Monster.MonsterID.SHOGGOTH:
                locationString += "Shoggoth";
                break;
            case Monster.MonsterID.VAMPIRE:
                locationString += "Vampire";
                break;
            case Monster.MonsterID.WARLOCK:
                locationString += "Warlock";
                break;
            case Monster.MonsterID.WITCH:
                locationString += "Witch";
                break;
            case Monster.MonsterID.ZOMBIE:
                locationString += "Zombie";
                break;
        }
        ResourceWrapper.Instance.SetMaterialTexture(locationString, material);
    }
    #endregion

    #region static region
    /// <summary>
    /// Builds the 43 icon names in order, from task001 to task043.
    /// </summary>
    private static List<string> CreateTaskIconPool()
    {
        List<string> retList = new List<string>();
        string template = "TaskIcons/task0";
        for (int i = 1; i <= kNumTaskIcons; i++)
        {
            retList.Add(template + i.ToString("00"));
        }
        return retList;
    }
    
    public static void CreateLocationTaskIcons()
    {
        // Clearing first lets a second call deal the icons again; otherwise Add would throw on a
        // duplicate location key.
        locationTaskIcons.Clear();
        List<string> masterPool = CreateTaskIconPool();
        List<string> workingPool = new List<string>();
        int numLocations = 58;
        int numTaskIcons = 5;
        List<string> taskSetForLocation = new List<string>();
        // Each of the 58 location indices, cast to LocationID, gets 5 names drawn without
        // replacement from a fresh copy of the pool. Names are distinct within a location but may
        // repeat across locations.
        for (int locationIndex = 0; locationIndex < numLocations; locationIndex++)
        {
            workingPool.Clear();
            workingPool.AddRange(masterPool);
            taskSetForLocation = new List<string>();
            for (int j = 0; j < numTaskIcons; j++)
            {
                // The integer Random.Range excludes its upper bound, so the index always falls
                // inside the shrinking working pool.
                int location = UnityEngine.Random.Range(0, workingPool.Count);
                string toSelect = workingPool[location];
                taskSetForLocation.Add(toSelect);
                workingPool.RemoveAt(location);
            }
            locationTaskIcons.Add((Location.LocationID)locationIndex, taskSetForLocation);
        }
    }
    #endregion
}
