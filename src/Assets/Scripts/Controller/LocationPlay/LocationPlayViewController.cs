using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class LocationPlayViewController : MonoBehaviour, IActivatableViewController, IDialogMonsterParent, IDialogDieParent, IDialogRerollParent
{
    public static string kTag = "PlayViewController";
    private const float kYValueShow = -2.35f;
    private const float kYValueHide = -25f;

    public DiceView diceView;
    public LocationPlayView playView;
    public LocationInfoView infoView;
    public AssistParentView assistParentView;

    // Task texture assignment
    public Material matTaskLightning;
    public Material matTaskExplosion;

    public enum LocationPlayStates
    {
        StartLocation,        
        PreRoll,
		Rolling,
        PostRoll,
		PreRollWithCompletion,
		CompleteTask,
		TaskFail
    }

    /// <summary>
    /// TaskFail doubles as the idle state before entry and after leaving. ChangeState configures
    /// nothing for it.
    /// </summary>
    protected LocationPlayStates currentState = LocationPlayStates.TaskFail;
    protected float rollWaitStartTimestamp;
    protected float rollWaitDuration = -1f;
    protected List<Die> pendingTaskCompletionDice = new List<Die>();
    protected Dictionary<Investigator, DieView> pendingInvestigatorFocus = new Dictionary<Investigator, DieView>();

    protected TaskView activeTask;
    protected bool taskWasCompletedThisRoll;

    private AnimatePosition infoAnimation;
    protected bool endingLocation;
    protected bool investigatorDied;

    // Dice view
    public DiceView Dice
    {
        get { return diceView; }
    }

    // Returns the rendering camera
    public Camera ViewCamera
    {
        get { return Camera.mainCamera; }
    }

    #region IView interface and load/unload
    // Move into focus or out of focus
    public void SetActive(bool isActive)
    {
        // Entering state
        if (isActive)
        {
            // Both flags are reset only on entry, so an ended location or a dead investigator
            // blocks the end sequences until the view is activated again.
            endingLocation = false;
            investigatorDied = false;

            // Move the camera into position; we're in the same camera stack currently, so
            // we don't have to do the fader stuff but we do need to match the camera position
            // with where the fader stack camera will be when we get there
            Camera.mainCamera.transform.position = this.gameObject.transform.position;

            // Setup the dice event handling and state
            diceView.RollDone += RollAnimationDone;
            diceView.diceActionView.buttonRoll.scriptWithMethodToInvoke = this;
            diceView.diceActionView.dropView.SetupDropTarget(DieDroppedOnPortal);
            diceView.SetDieRollEnabled(true);
            RegisterNotificationListeners();

            AudioManager.Instance.PlayMusic(AudioManager.AudioMusicPhase.Game);

            // Setup assist parent
            assistParentView.PlaceOnCameraRightEdge(Camera.mainCamera);
            assistParentView.assistViewTapped += ShowAssistDialog;

            // Setup info pane hookup
            NameplateView.Instance.StateChanged += LocationInfoToggle;

            // Load textures
            LoadTextures();
        }

        // Leaving state
        else
        {
            // activeTask is cleared before UnloadTextures runs below, so leaving the location
            // never takes the TaskCancelled path there. That path only runs when UnloadTextures is
            // called on its own with a task still selected.
            activeTask = null;
            currentState = LocationPlayStates.TaskFail;
            this.ResetController();

            // Tear down dice collection display
            diceView.ResetDice();
            // This must pair with the subscription in SetActive(true). Two activations without a
            // deactivation between them would call RollAnimationDone twice per roll.
            diceView.RollDone -= RollAnimationDone;
            diceView.Hide();
            UnRegisterNotificationListeners();

            // Tear down assist parent
            assistParentView.HideAssistIcons(false);
            assistParentView.assistViewTapped -= ShowAssistDialog;

            // Tear down info pane hookup
            NameplateView.Instance.StateChanged -= LocationInfoToggle;

            // Unload textures
            UnloadTextures();
        }
    }

    // Sets as the given task as active; returns
    // false if there is already an active task
    public bool ActivateTask(TaskView toCheck)
    {
        // Re-activating the current task succeeds without change. Only a different task is refused
        // while one is active.
        if (toCheck == activeTask)
        {
            return true;
        }

        else if (activeTask == null)
        {
            activeTask = toCheck;
            return true;
        }

        // Active task not nil but not same as incoming either
        return false;
    }

    // Complete a task with inventory
    public void CompleteTaskWithInventory(Task toResolve, InventoryItem toUse)
    {
        // If was pending complete, soft remove those added dice
        if (activeTask != null && activeTask.ModelObject == toResolve)
        {
            // Dice already pending on this task go back out of play before the inventory item
            // completes it, so the model never sees them as used.
            diceView.AnimateAllDiceCancel(pendingTaskCompletionDice);
            pendingTaskCompletionDice.Clear();
        }

        // Complete the task with the model
        GameModel gm = GameModel.Instance;
        gm.CompleteTask(toResolve, toUse);

        // Handle animations
        playView.CompleteTaskWithoutNegatives(toResolve, AnimationDelegateTaskCompletedWithInventory);
    }

    // Assist target was dropped on valid drop target
    public bool DieDroppedOnAssist(DieView droppedView, DieDropTargetView dropTargetView)
    {
        // Only rolling dice can be used for assists
        Die droppedDie = droppedView.ModelObject;
        // Dice that are held or already used can't be placed on an investigator.
        if (droppedDie.State != Die.DieState.Rolling)
            return false;

        // Get the investigator at the drop
        Investigator focus = assistParentView.DieAssistAccepted(dropTargetView);

        // Clear any pending assist from that investigator
        if (pendingInvestigatorFocus.ContainsKey(focus))
        {
            // If the view currently focusing on investigator was a drag away from this view; return and allow drop is valid
            DieView focusedView = pendingInvestigatorFocus[focus];
            // Dropping a die back on the investigator it already occupies leaves the record
            // unchanged and reports the drop as not accepted.
            if (focusedView == droppedView)
            {
                return false;
            }

            // Animate
            diceView.AnimateDieCancel(focusedView.ModelObject);

            // Put the view back to the ice capsule
            focusedView.UpdateFromModel();

            // Remove the record
            pendingInvestigatorFocus.Remove(focus);
        }

        // Animate
        diceView.AnimateDieToPosition(droppedView.ModelObject, dropTargetView.transform.position);

        // Change view state to held; not really worried about how this
        // might interact with other things changing the view later; 
        // easiest way to make it look like the die is sitting on the investigator
        droppedView.TempChangeDie(droppedDie.Type, Die.DieState.Held, droppedDie.Result);

        // Add pending record
        pendingInvestigatorFocus.Add(focus, droppedView);

        // Play sound
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayGlyphAssisted);

        // Listen for drag away and undo (once, however many dice are on assists)
        diceView.DieDropped -= DieDroppedOnDiceView;
        // Removing before adding keeps exactly one subscription however many dice sit on assists.
        // Removing a handler that isn't attached does nothing.
        diceView.DieDropped += DieDroppedOnDiceView;

        return true;
    }

    // On drag away from assisted die back into the Dice View
    public bool DieDroppedOnDiceView(DieView droppedView)
    {
        // If not pre-roll; abort
        if (currentState != LocationPlayStates.PreRoll)
        {
            // Dragging a die off an assist is only honoured before the roll. In any other state
            // the drop is ignored.
            return false;
        }

        // Get investigator matching the drag away die and remove the record
        Investigator focus = null;
        // This is a linear search by value; the first investigator holding this view wins.
        foreach (Investigator i in pendingInvestigatorFocus.Keys)
        {
            if (pendingInvestigatorFocus[i] == droppedView)
            {
                focus = i;
                break;
            }
        }

        // If no investigator; abort
        if (focus == null)
        {
            return false;
        }

        // Animate
        assistParentView.DieAssistCancelled(focus);
        diceView.AnimateDieCancel(droppedView.ModelObject);

        // Change sticky note view back to rolling state
        droppedView.TempChangeDie(droppedView.ModelObject.Type, Die.DieState.Rolling, droppedView.ModelObject.Result);

        // Remove pending record
        pendingInvestigatorFocus.Remove(focus);

        // Remove listener that looks for drag away if over
        if (pendingInvestigatorFocus.Count == 0)
        {
            // The drag-away listener stays attached while at least one assist is still pending.
            diceView.DieDropped -= DieDroppedOnDiceView;
        }

        return true;
    }

    // Die was successfully droppped on task holder; this represents
    // a potential map to location tag and motive
    public bool DieDroppedOnTask(Die droppedDie, TaskView onTask)
    {
        if (activeTask == null)
        {
            // If the current active task checks out
            if (!TaskCanBeSelected(onTask))
            {
                return false;
            }

            // If onTask can't complete with the dropped die, then we should show it
            List<Die> dieList = new List<Die>();
            dieList.Add(droppedDie);
            // A die that can't finish the task alone goes through the tap path, which selects the
            // task only in PostRoll or PreRollWithCompletion and when selection rules allow it.
            if (!onTask.ModelObject.CanBeCompletedWithDice(dieList))
            {
                this.TaskTapped(onTask);

                // The drop failed already; return that
                if (activeTask == null)
                {
                    return false;
                }

            }

            // Otherwise set it as the active task
            else
            {
                // A die that completes the task on its own makes it active directly, without the
                // tap path's selection animation or state change.
                activeTask = onTask;
            }
        }

        // Check if the dice is valid for this task
        if (onTask != activeTask || !onTask.ModelObject.CanUseDieTowardsCompletingTask(pendingTaskCompletionDice, droppedDie))
        {
            // Reached when a different task is already active, or when this task's rules reject
            // the die given the dice already pending on it.
            Debug.Log("Die Dropped is not active task, or can't be used to complete task");
            return false;
        }

        // Animate the die to the task position
        List<Die> animateDice = new List<Die>();
        animateDice.Add(droppedDie);

        Vector3 dropSpot = activeTask.gameObject.transform.position;

        // Each new dice is added to the displayed row, so animate them to the revised
        // lineup
        diceView.AnimateDiceCompletedToPosition(animateDice, dropSpot);

        // Record the task now is pending completion (sticky)
        pendingTaskCompletionDice.Add(droppedDie);

        // For all the pending dice see if the task can now be completed
        if (onTask.ModelObject.CanBeCompletedWithDice(pendingTaskCompletionDice))
        {
            // Update the view to the completed dice
            onTask.UpdateTaskWithDice(pendingTaskCompletionDice, droppedDie);

            // Animate the task completion
            playView.CompleteTask(onTask.ModelObject, AnimationDelegateTaskCompleted);

            // Update the model
            GameModel gm = GameModel.Instance;
            // The completion animation was started first, but its delegate reads
            // IsLocationComplete. The model must therefore be updated by the time that delegate
            // runs.
            List<Die> actualUsedDice = gm.CompleteTask(onTask.ModelObject, pendingTaskCompletionDice);

            // Remove dice not used
            List<Die> unusedDice = new List<Die>();
            foreach (Die d in pendingTaskCompletionDice)
            {
                if (!actualUsedDice.Contains(d))
                {
                    unusedDice.Add(d);
                }
            }
            // The model may use only some of the pending dice. With three pending and two used,
            // the leftover one is animated back out of play.
            diceView.AnimateAllDiceCancel(unusedDice);

            // Clear the pending completion records
            pendingTaskCompletionDice.Clear();

            // Record that a task was completed this roll, even if it wasn't
            // the last task
            taskWasCompletedThisRoll = true;

            // Put the nameplate terror effects back
            NameplateView.Instance.SetTentaclesVisible(false, true);

            // Allow another task to be chosen
            activeTask = null;
        }

        // If the die couldn't complete the task; call the update anyway; it draws tentacles
        // around a dice receptacle if not
        else
        {
            // The view is updated even when the task is incomplete, so the partial dice are drawn
            // on it.
            onTask.UpdateTaskWithDice(pendingTaskCompletionDice, droppedDie);
        }

        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayGlyphDroppedTask);

        return true;
    }

    public bool DieDroppedOnPortal(DieView droppedDie, DieDropTargetView portalDropTarget)
    {
        // Only a die still rolling may be fed to the portal; other drops are refused.
        if (droppedDie.ModelObject.State != Die.DieState.Rolling)
            return false;

        // Portal drops stay off until CoroutineTaskFailed finishes its waits, so a second die
        // can't start another failure sequence in parallel.
        diceView.diceActionView.dropView.DropsAllowed = false;
        StartCoroutine(CoroutineTaskFailed(droppedDie));
        return true;
    }
    
    // Reusable dialog button handlers
    public void DialogLocationSuccessComplete()
    {
    }
    public void DialogLocationFailComplete()
    {
    }
    public void DialogWildDie(DieView wildDieView)
    {
        DialogWildDieSelection dialog = DialogViewController.Instance.dialogWildDie;
        dialog.LoadDialog(wildDieView);
        DialogViewController.Instance.ShowDialog(dialog);
    }

    // Handle dying investigator in relation to location
    public void HandleEvent(GameNotification toHandle)
    {
        switch (toHandle.ID)
        {
            case GameNotification.GameNotificationType.InvestigatorDead:
                Investigator killedInvestigator = toHandle.Source as Investigator;
                if (killedInvestigator != null)
                {
                    // Only the active investigator's death counts. Other investigators dying leave
                    // the end sequences untouched.
                    if (killedInvestigator == GameModel.Instance.ActiveInvestigator)
                    {
                        Debug.Log("PlayViewController - Investigator has died");
                        investigatorDied = true;
                    }
                }
                break;
            default:
                break;
        }
    }

    // Loads record from the model
    public void LoadModel()
    {
        GameModel gm = GameModel.Instance;

        // Load the playview
        playView.LoadLocation(gm.ActiveLocation);

        // Enable tasks
        playView.SetAllTasksEnabled(true);

        // Load the dice dame
        StartCoroutine(CoroutineLocationEnter());
    }
    #endregion

    // Rolls all dice in dice bag
    public void RollDice()
    {
        GameModel gm = GameModel.Instance;

        // Play sticky dice
        if (pendingInvestigatorFocus.Count > 0)
        {
            foreach (Investigator focus in pendingInvestigatorFocus.Keys)
            {
                Investigator focusedInvestigator = focus;
                DieView focusedView = pendingInvestigatorFocus[focus];

                Die sourceDie = focusedView.ModelObject;

                // Focus the preview die into existance on the model
                gm.FocusDie(sourceDie, focusedInvestigator);

                // Set the model back to rolling and update from the model (will reroll itself when it comes
                // into focus)
                focusedView.ResetView();
                focusedView.UpdateFromModel();
            }

            // Remove all pending record, allow new captures and 
            // remove the outside drag listener
            pendingInvestigatorFocus.Clear();
            // The dictionary is cleared only after the loop. Removing entries inside the foreach
            // would invalidate the enumerator.
            diceView.DieDropped -= DieDroppedOnDiceView;
        }

        // Reject action if roll can't happen from
        // lose conditions
        if (GameModel.Instance.RollWillCauseLocationFailure())
        {
            // Assist dice are already focused into the model above, so they are spent even when
            // this check ends the location instead of rolling.
            this.FailLocation();
            return;
        }

        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayBookFlip);

        // Process roll in model
        gm.RollDice();

        // Get the new results
        List<Die> response = gm.GetAllDice();

        // Roll the views
        diceView.RollDiceTo(response);

        // Update state
        ChangeState(LocationPlayStates.Rolling);
        // This is cleared on every roll, so the one-task-per-roll rule starts fresh each time.
        taskWasCompletedThisRoll = false;
    }

    // Reroll the given dice
    public void ReRollDice(List<Die> toRoll)
    {
        // Update record
        GameModel gm = GameModel.Instance;
        gm.ReRollDice(toRoll);

        // Animate
        diceView.ResetDice();
        diceView.RollDiceTo(toRoll);

        // Update state
        ChangeState(LocationPlayStates.Rolling);
    }

    // Dice view rolls animated - handles time based on model
    public void RollAnimationDone()
    {
        // If terror and not loss; put back the tentacles around the face
        if (!endingLocation)
        {
            // Once the location is ending, the tentacles are no longer updated from terror state.
            NameplateView.Instance.SetTentaclesVisible(GameModel.Instance.WillTerrorEffectFire(), true);
        }

        // Change state based on model
        ChangeStateBasedOnModel();
    }

    // Handle input changes for child items
    public void SetInputEnabled(bool isEnabled)
    {
        // Disable hide button
        if (!isEnabled)
        {
            diceView.diceActionView.SetHidden();
        }
        else
        {
            // Re-applying the current state restores the action view buttons, but it repeats that
            // state's side effects too. PostRoll, for example, plays the vortex sound again.
            ChangeState(currentState);
        }

        // Disable
        diceView.SetInputEnabled(isEnabled);
    }

    public void SetRollEnabled(bool setEnabled)
    {
        diceView.SetDieRollEnabled(setEnabled);
    }

    // Task was valid drop target; animate all the dice back out
    public void TaskCancelled(TaskView taskToCancel)
    {
        if (taskToCancel != activeTask)
        {
            Debug.Log("LocationPlayViewController.TaskCancelled() - Task Cancelled: " + taskToCancel + " does not match the active task: " + activeTask);
            return;
        }

        // Animate all dice as out of play
        diceView.AnimateAllDiceCancel(pendingTaskCompletionDice);

        // Reload the task from source
        activeTask.ReloadModel();

        // Reset the task view
        playView.DeactivateTasks();

        // Clear the pending dice to complete task and remove dice
        pendingTaskCompletionDice.Clear();
       
        // No active task 
        activeTask = null;

        // If there was pending completion and the task is now cancelled, return to pending completion
        if (GameModel.Instance.State == GameModel.GameState.LocationResolve_StudentPostComplete)
        {
            // If the model is still in the post-completion re-roll state, the cancel returns there
            // rather than to a plain post-roll.
            this.ChangeState(LocationPlayStates.PreRollWithCompletion);
        }

        // Else set normal post roll state
        else
        {
            this.ChangeState(LocationPlayStates.PostRoll);
        }
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayTaskDeselected);
    }

    // A task has been sucessfully completed
    public void TaskComplete(TaskView taskToComplete)
    {
        // Wait for the animation to run
        playView.CompleteTask(taskToComplete.ModelObject, AnimationDelegateTaskCompleted);

        // Tell model it was complete
        GameModel gm = GameModel.Instance;
        gm.CompleteTask(taskToComplete.ModelObject, pendingTaskCompletionDice);

        // Clear out the active task assignment
        activeTask = null;
    }

    // Tap a task on the playview
    public void TaskTapped(TaskView taskTapped)
    {
        if (currentState == LocationPlayStates.StartLocation)
        {
            ShowFirstRollDialog();
        }
        else if (currentState == LocationPlayStates.PreRoll && taskWasCompletedThisRoll)
        {
            if (taskWasCompletedThisRoll)
            {
                Show1TaskDialog();
            }
            else
            {
                ShowFirstRollDialog();
            }
        }
        else if (currentState == LocationPlayStates.PostRoll || currentState == LocationPlayStates.PreRollWithCompletion)
        {
            // Show this task
            if (activeTask == null && TaskCanBeSelected(taskTapped))
            {
                // A task can be selected only when none is active. Selecting it enters
                // CompleteTask, which hides the roll button.
                activeTask = taskTapped;
                playView.ActivateTask(taskTapped);

                activeTask.SetEnabled(true);
                AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayTaskSelected);

                // Change state
                ChangeState(LocationPlayStates.CompleteTask);
            }
        }
    }

    // Show a warning dialog that vortex is deal
    public void VortexTapped()
    {
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogVortexWarning);
    }
    
    // Location info toggle menu
    public void LocationInfoHide()
    {
        // Return the case back to the start
        Vector3 pos = this.infoView.gameObject.transform.localPosition;
        
        // The running check also covers a finished hide animation, which keeps its reference
        // because no completion delegate clears it.
        if (this.infoAnimation != null && this.infoAnimation.running && this.infoAnimation.GetSubject() == infoView.gameObject)
        {
            this.infoAnimation.Stop();
        }
        
        // This slides to the hidden local y of -25 over 0.3 seconds. x and z are kept from the
        // current position.
        this.infoAnimation = AnimatePosition.Do(this.infoView.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(pos.x, kYValueHide, pos.z), EZAnimation.linear, 0.3f, 0f, null, null);
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayInfoHide);

        // Release the nameplate toggle button
        NameplateView.Instance.SetButtonDepressed(false);
    }
    // Open/close info pane
    public void LocationInfoToggle()
    {
        // Open the info screen for the current location
        if (NameplateView.Instance.ButtonDepressed)
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayNameplateTapped);
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayInfoShow);

            // Update the locations view to match the current location
            GameModel gm = GameModel.Instance;

            this.infoView.LoadModel(gm.ActiveLocation);

            // Restart the info animation from scratch
            if (this.infoAnimation != null && this.infoAnimation.running && this.infoAnimation.GetSubject() == infoView.gameObject)
            {
                this.infoAnimation.Stop();
            }
            Vector3 pos = this.infoView.gameObject.transform.localPosition;

            // This slides to the shown local y of -2.35 over 0.3 seconds; the completion delegate
            // drops the reference.
            this.infoAnimation = AnimatePosition.Do(this.infoView.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(pos.x, kYValueShow, pos.z), EZAnimation.linear, 0.3f, 0f, null, AnimationDelegateInfoPaneDoneAnimating);
        }

        // Close the info panel
        else
        {
            LocationInfoHide();
        }
    }

    // The location has failed; we've run out of dice to roll for
    public void FailLocation()
    {        
        // Hide infoview if revealed
        this.LocationInfoHide();

        // Force inventroy view closed
        HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
        hVC.investigatorMiniView.inventoryView.HideInventoryList();

        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayFailButtonTapped);

        // If the location is still pending first roll; do a quick location transition
        // (ability to interplay with the recommended story reading)
        if (GameModel.Instance.State == GameModel.GameState.LocationResolve_PreFirstRoll)
        {
            GameModel.Instance.LocationLeave();

            // Get a reference to the game controller and start a short copy
            GameObject.Find(GameController.kTag).GetComponent<GameController>().StartGoToLocationPickSequence();
        }

        // Otherwise start the full time advance
        else
        {
            StartCoroutine(CoroutineLocationFailure());
        }
    }

    #region Resources and Lifetime
    public void LoadTextures()
    {
        // Purposely calling assign after start, since doing that from prefab results in far too much resource load memory wise
        ResourceWrapper.Instance.SetMaterialTexture("Textures/TaskLightning", matTaskLightning);
        ResourceWrapper.Instance.SetMaterialTexture("Textures/TaskCompleteExplosion", matTaskExplosion);
        
        // Load sub-components
        playView.LoadTextures();
        diceView.LoadTextures();
    }

    public void UnloadTextures()
    {
        // If we were not yet resolved, cancel the task
        if (activeTask)
        {
            // TaskCancelled also changes the play state and plays the deselect sound before the
            // tasks are laid out again.
            TaskCancelled(activeTask);
            playView.LayoutTasks(false);
        }

        // Clear materials
        matTaskExplosion.mainTexture = null;
        matTaskLightning.mainTexture = null;

        // Unload sub-components
        playView.UnloadTextures();
        diceView.UnloadTextures();
    }
    #endregion

    #region Animation Delegates
    // Info pane completes animation in or off screen; stop showing it
    protected void AnimationDelegateInfoPaneDoneAnimating(EZAnimation anim)
    {
        infoAnimation = null;
    }

    // Delegate called when playview task has finished the completion animation
    protected void AnimationDelegateTaskCompleted(TaskView wasDone)
    {
        GameModel gm = GameModel.Instance;
        activeTask = null;

        // If no tasks remain, location over
        if (gm.ActiveLocation.IsLocationComplete())
        {
            // The coroutine is started by name, so renaming CoroutineLocationSuccess breaks this
            // call at runtime rather than at compile time.
            this.StartCoroutine("CoroutineLocationSuccess");
        }

        // If tasks remain; change state and update dice
        else
        {
            // Change roll back to vortex once tasks remain
            diceView.diceActionView.SetDiceRollActive();
            // Only the dice path restores the roll button here. The inventory path below relies on
            // ChangeStateBasedOnModel alone.
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayVortexDisappears);

            // Change state
            ChangeStateBasedOnModel();

            // Lay out tasks showing where they are located
            playView.LayoutTasks(true);
        }

    }

    // Task complete with inventory animation
    protected void AnimationDelegateTaskCompletedWithInventory(TaskView wasDone)
    {
        GameModel gm = GameModel.Instance;
        activeTask = null;

        // If no tasks remain, location over
        if (gm.ActiveLocation.IsLocationComplete())
        {
            // Also started by name; it must match the coroutine's method name exactly.
            this.StartCoroutine("CoroutineLocationSuccess");
        }

        // If tasks remain; change state and update dice
        else
        {
            // Change state
            ChangeStateBasedOnModel();

            // Lay out tasks showing where they are located
            playView.LayoutTasks(true);
        }
    }
    #endregion

    #region Coroutines
    // A task has failed on a portal bubble
    protected IEnumerator CoroutineTaskFailed(DieView droppedDie)
    {
        // Change to special day failed state
        ChangeState(LocationPlayStates.TaskFail);
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayGlyphDroppedPortal);

        // Deselect the task (deactivate all for safety - should only be one active/selected tho)
        playView.DeactivateTasks();
        
        // Animate the die altered with a fail mesh
        diceView.diceActionView.StartDieDestroyedAnimation(droppedDie.ModelObject);

        // Animate the die into the portal
        List<Die> toRemove = new List<Die>();
        toRemove.Add(droppedDie.ModelObject);
        diceView.AnimateDiceCompletedToPosition(toRemove, diceView.diceActionView.transform.position);


        // Get all the terror effects to process in the event there are more than one
        List<GameNotification> notificationsToProcess = GameModel.Instance.TerrorEffectsToProcess();
        // Terror notes are shown only when the list is non-empty and the model says a terror
        // effect will fire.
        if (notificationsToProcess.Count > 0 && GameModel.Instance.WillTerrorEffectFire())
        {
            HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
            // The nameplate's screen position is taken once and reused for every notification in
            // the loop.
            Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(NameplateView.Instance.transform.position);
            foreach (GameNotification noteToDisplay in notificationsToProcess)
            {
                if (noteToDisplay.ID == GameNotification.GameNotificationType.DiscardTerrorDice)
                {
                    // Animate the terror dice into the nameplate
                    List<Die> terrorDice = GameModel.Instance.GetRollingTerrorDice();
                    diceView.AnimateDiceCompletedToPosition(terrorDice, NameplateView.Instance.transform.position);
                    // Each displayed notification adds a one-second wait. For example, three fear
                    // notes delay TaskFailLostDie by three seconds, then 0.5 more before drops
                    // reopen.
                    yield return new WaitForSeconds(1f);

                    // Then immediately resolve them
                    GameNotificationProcessor.Instance.PostNotification(noteToDisplay, GameModel.Instance.ActiveLocation);
                    // Once the discard note has been posted, the loop ends, and any notifications
                    // after it in the list are not displayed here.
                    break;
                }

                // Post the notification to animate another fearCast
                hVC.AnimateAndPostNotification(noteToDisplay, new Vector2(screenPos.x, screenPos.y), null);

                yield return new WaitForSeconds(1f);
            }
        }

	    // Wait a moment looking at portal, then update the model once it has fully animated
        GameModel.Instance.TaskFailLostDie(droppedDie.ModelObject);
        yield return new WaitForSeconds(0.5f);
        diceView.diceActionView.dropView.DropsAllowed = true;

        // Change return state to task completion instead of pre-roll
	    if (endingLocation)
	    {
            // If the location started ending during the waits above, CompleteTask keeps the roll
            // button hidden and leaves header input in task-selected mode. PreRoll would show the
            // roll button again.
            this.ChangeState(LocationPlayStates.CompleteTask);
	    }
	    else
	    {
            this.ChangeState(LocationPlayStates.PreRoll);
	    }
    }

    // Location has succeeded
    protected IEnumerator CoroutineLocationSuccess()
    {
        // endingLocation is shared with CoroutineLocationFailure, so whichever starts first runs
        // and the other does nothing. Only SetActive(true) resets it.
        if (!endingLocation)
        {
            endingLocation = true;

            // Retrieve the game controller and disable the heading so it doesn't open inventory
            GameController gc = GameObject.FindGameObjectWithTag(GameController.kTag).GetComponent<GameController>();
            gc.header.SetInputEnabled(false);

            // Wait for existing dialog to close, if any
            while (DialogViewController.Instance.DialogShowing())
            {
                // Any dialog already open is allowed to close before the result dialog replaces
                // it.
                yield return null;
            }

            // If investigator died, don't do any of this
            if (!investigatorDied)
            {
                // Get the notifications for this location, these take focus on the dialog, but the base reward and victory point notifications
                // are processed once the dialog is closed - that way the 3D time has roughly caught up
                List<GameNotification> pendingNotifications = GameModel.Instance.GetLocationSuccessNotifications();

                // Draw the dialog with the generic message or special assigned success message
                DialogViewController.Instance.dialogLocationSuccess.LoadModel(pendingNotifications);
                DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogLocationSuccess);

                // Wait for player to close dialog box
                while (DialogViewController.Instance.DialogShowing())
                {
                    yield return null;
                }

                // Get a reference to the head controller and close the blinds so transition is cleaner
                HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();

                // Wait while it closes
                yield return new WaitForSeconds(hVC.transitionBlinds.AnimateBlindsStandardSpeed(1f));

                // Deselect the task (deactivate all for safety - should only be one active/selected tho)
                playView.DeactivateTasks();
                // Animate dice back into ice capsule
                diceView.ResetDice();
                diceView.diceActionView.SetHidden();
                // The success path records the result in the model here. The failure path leaves
                // that to the clock advance sequence.
                GameModel.Instance.CurrentLocationSucceed();

                // Start the clock advance, since the dialog may permute rewards etc or the time to pay them via full/partial month advance
                gc.StartLocationSuccessCompleted();

                yield return null;
            }
        }
    }

    // Location has failed
    protected IEnumerator CoroutineLocationFailure()
    {
        // Same guard as the success path: a location can only end once until SetActive(true)
        // clears the flag.
        if (!endingLocation)
        {
            endingLocation = true;

            // Retrieve the game controller and disable the heading so it doesn't open inventory
            GameController gc = GameObject.FindGameObjectWithTag(GameController.kTag).GetComponent<GameController>();
            gc.header.SetInputEnabled(false);

            // Wait for existing dialog to close, if any
            while (DialogViewController.Instance.DialogShowing())
            {
                yield return null;
            }

            // It's possible the investigator died from an effect so don't do any of the below
            if (!investigatorDied)
            {
                // Get the notifications for this location, these take focus on the dialog, but the base reward and victory point notifications
                // are processed once the dialog is closed - that way the 3D time has roughly caught up
                List<GameNotification> pendingNotifications = GameModel.Instance.GetLocationFailNotifications();

                // Draw the dialog with the generic message or special assigned success message
                DialogViewController.Instance.dialogLocationFail.LoadModel(pendingNotifications);
                DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogLocationFail);

                // Wait for player to close dialog box
                while (DialogViewController.Instance.DialogShowing())
                {
                    yield return null;
                }

                // Get a reference to the head controller and close the blinds so transition is cleaner
                HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();

                // Wait while it closes
                yield return new WaitForSeconds(hVC.transitionBlinds.AnimateBlindsStandardSpeed(1f));

                // Deselect the task (deactivate all for safety - should only be one active/selected tho)
                playView.DeactivateTasks();
                // Animate dice back into ice capsule
                diceView.ResetDice();
                diceView.diceActionView.SetHidden();

                // Advance clock and player, which in turn will toggle the state to pick (or have won/lost all along the way)
                gc.StartAdvanceClockSequence();
            }
        }
    }

    // Loads the JourneyView model and displays it
    protected IEnumerator CoroutineLocationEnter()
    {
        // Force blinds open
        HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
        hVC.HUDHide(false);
        hVC.SetInputEnabled(true);
        playView.HideAllTasks(false);
        NameplateView.Instance.HideNameplate(false);
        // Yielding the unload operation waits until unused assets are actually released.
        yield return Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(0.5f);
        hVC.transitionBlinds.AnimateBlindsStandardSpeed(0f);
        playView.StartEnterLocationAnimation();
        // Together with the earlier half-second wait, the nameplate and dice appear about 3.9
        // seconds after the unload, and the tasks 0.5 seconds after that.
        yield return new WaitForSeconds(3.4f);

        // Small middle animation of nameplate and dice
        NameplateView.Instance.ShowNameplate(true);
        hVC.HUDShow(true);
        diceView.Show();

        // Animate dice dame into ice capsule
        ChangeState(LocationPlayStates.StartLocation);
        playView.DarkenBackground(0.5f);
        diceView.LoadModel(GameModel.Instance.GetAllDice());

        yield return new WaitForSeconds(0.5f);

        // Slide in tasks from the edge of the screen
        playView.ShowAllTasks(true);
        yield return null;

        // Display tutorial dialog if first time
        if (!GameOptions.Instance.HelpVideo4Watched)
        {
            DialogViewController.Instance.dialogVideoTutorial.LoadModel(VideoCanvasView.VideoType.HowToPlay4);
            DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogVideoTutorial);
            // The flag is set when the tutorial is shown, not when it finishes, so closing it
            // early still counts as watched.
            GameOptions.Instance.HelpVideo4Watched = true;
        }
    }
    #endregion

    #region Helpers

    // Update the state of the controller based on the game states
    protected void ChangeStateBasedOnModel()
    {
        GameModel gm = GameModel.Instance;

        // If game is in post roll; change the display to activate the vortex
        if (gm.State == GameModel.GameState.LocationResolve_PostRoll)
        {
            this.ChangeState(LocationPlayStates.PostRoll);
        }

        // If game was in complete state during re-roll; show ability to continue completing tasks
        else if (gm.State == GameModel.GameState.LocationResolve_StudentPostComplete)
        {
            this.ChangeState(LocationPlayStates.PreRollWithCompletion);
        }
        else
        {
            this.ChangeState(LocationPlayStates.PreRoll);
        }
    }
    // Changes the state of the playview
    protected void ChangeState(LocationPlayStates newState)
    {
        // Configure the visibility of roll and other states
        GameModel gm = GameModel.Instance;

        // TaskFail has no case here. Switching to it only records the state and re-enables header
        // input.
        switch (newState)
        {
            // No task is complete and no rolls have been made
            case LocationPlayStates.StartLocation:
                // Put the dice roll back to active
                diceView.diceActionView.SetDiceRollActive();

                // Hide assist icons
                assistParentView.HideAssistIcons(true);

                break;

            // New roll, all tasks are active
            case LocationPlayStates.PreRoll:
                // Put the dice roll back to active
                diceView.diceActionView.SetDiceRollActive();

                // Tasks should be off by default; deactivate them
                playView.SetAllTasksEnabled(false);

                // Assist icons should appear if there is focus available
                if (!taskWasCompletedThisRoll)
                {
                    List<Investigator> available = gm.InvestigatorsAtLocation(gm.ActiveLocation.ID);
                    List<Investigator> usable = gm.GetInvestigatorsAbleToBeFocused();
                    // Investigators who can be focused and those at the location are passed
                    // separately; drops on the icons route to DieDroppedOnAssist.
                    assistParentView.ShowAssistIcons(usable, available, DieDroppedOnAssist);
                }
                break;
			
            // New roll, but task completed from old roll so need the active tasks
			case LocationPlayStates.PreRollWithCompletion:
                playView.SetAllTasksEnabled(true);
                diceView.diceActionView.SetDiceRollActive();
				break;
				
            // Dice are currently in the process of rolling
            case LocationPlayStates.Rolling:
                // Hide roll button during animation so we don't get triple rolls etc
                // dice state update is broadcast to this class on roll animation done
                diceView.diceActionView.SetHidden();

                // Hide assist icons
                assistParentView.HideAssistIcons(true);
                break;

            // Dice have rolled but user hasn't done anything
            case LocationPlayStates.PostRoll:
                playView.SetAllTasksEnabled(true);

                // Play portal appears sound
                AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayVortexAppear);
                diceView.diceActionView.SetPortalActive();
                break;

            // Player is dragging a die towards a task
            case LocationPlayStates.CompleteTask:
                diceView.diceActionView.SetHidden();

                // Show the task toggle buttons as tappable; clicking outside the task bubbles will ignore the input
                HeaderViewController mainHeader = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
                mainHeader.SetInputTaskSelected();
                break;
        }

        // currentState is assigned only after the switch, so the cases above still see the
        // previous state in it.
        currentState = newState;

        // If not in the case where the task selection state is active (mandatory), turn heading input back on
        if (currentState != LocationPlayStates.CompleteTask)
        {
            HeaderViewController mainHeader = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
            // Every state except CompleteTask turns header input back on, so task selection is the
            // only mode that keeps the header restricted.
            mainHeader.SetInputEnabled(true);
        }
    }
    
    // Resets the controller
    protected void ResetController()
    {
        // Setup dice COLLECTION high level
        diceView.ResetDice();
        NameplateView.Instance.SetTentaclesVisible(false, false);

        // Reset playview
        playView.DeactivateTasks();
        
        // Remove any pending transient deta
        pendingInvestigatorFocus.Clear();
        // Pending assists and task dice are transient. Dropping them here doesn't touch the model.
        pendingTaskCompletionDice.Clear();
    }

    // Show what the assist dice do
    protected void ShowAssistDialog(AssistView tappedView)
    {
        // Draw view asking to show assisted dice + example
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogAssistWarning);
    }

    // Two tasks dialog
    protected void Show1TaskDialog()
    {
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialog1TaskWarning);
    }

    // First roll warning dialog
    protected void ShowFirstRollDialog()
    {
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogFirstRollWarning);
    }

    // Warning dialog for strictly ordered tasks
    protected void ShowStrictOrderDialog()
    {
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogTaskOrderWarning);
    }

    // Warning dialog for terror effects
    protected void ShowTerrorEffectDialog()
    {
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogTerrorWarning);
    }

    // Warning dialog for location effect timings
    protected void ShowLocationEffectDialog()
    {
        List<LocationEffect> fx = GameModel.Instance.ActiveLocation.LocationEffects;
        bool terror = false;
        bool midnight = false;

        // Check if there are terror effects active
        foreach (LocationEffect e in fx)
        {
            if (e.Timing == LocationEffect.EffectTiming.Terror)
            {
                terror = true;
                // Each branch clears the other flag, so the last matching effect in the list
                // decides. For example, [Terror, AtMidnight] shows the midnight dialog, and
                // [AtMidnight, Terror] shows the terror one.
                midnight = false;
            }
            else if (e.Timing == LocationEffect.EffectTiming.AtMidnight)
            {
                midnight = true;
                terror = false;
            }
        }

        // Show correct dialog
        if (midnight)
        {
            DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogMidnightWarning);
        }
        else if (terror)
        {
            DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogTerrorWarning);
        }
    }

    // Prevent location rules out of order; online method
    protected bool TaskCanBeSelected(TaskView toCheck)
    {
        // Two tasks is the same as roll pre-roll but task was complete
		if (this.currentState == LocationPlayStates.PreRoll && this.taskWasCompletedThisRoll)
		{
			// In PreRoll only one task may be completed per roll. A second selection shows the
			// warning and is refused.
			Show1TaskDialog();
			return false;
        }
        
        // Hard rule online, return and trigger dialog
        Location gLocation = GameModel.Instance.ActiveLocation;
        // With no strict order any task may be selected, subject only to the one-task-per-roll
        // check above.
        if (gLocation.StrictOrder)
        {
            List<Task> locTasks = gLocation.Tasks;
            Task nextNeededTask = null;

            // Find the first incomplete task
            for (int i = 0; i < gLocation.Tasks.Count; i++)
            {
                // Strict order: the first task not pending completion is the only selectable one.
                // With A done and B, C open, B is allowed and C shows the dialog.
                nextNeededTask = locTasks[i];
                if (nextNeededTask.IsPendingComplete)
                {
                    continue;
                }

                // If this is the first incomplete task allow; 
                // there are no other complete tasks between it and the first
                // if this isn't the next incomplete task; return and trigger
                // dialog indicating the strict order rule
                if (nextNeededTask == toCheck.ModelObject)
                {
                    return true;
                }
                break;
            }
            // Reached when the tapped task isn't the next open one, or when the location has no
            // open tasks; both show the dialog and return false.
            ShowStrictOrderDialog();
        }
        else
        {
            return true;
        }
        return false;
    }
    #endregion

    #region Notifcation handling
    // Helpers to setup terror affects that might be handled down at this level of the view hierachy
    // Model will route response to changes to controller root
    protected void RegisterNotificationListeners()
    {
        GameNotificationProcessor gnp = GameNotificationProcessor.Instance;
        gnp.AddEventListener(GameNotification.GameNotificationType.DieStateChanged, ListenerDieChanged);
        gnp.AddEventListener(GameNotification.GameNotificationType.TerrorLocationFail, ListenerFailLocation);
    }
    protected void UnRegisterNotificationListeners()
    {
        GameNotificationProcessor gnp = GameNotificationProcessor.Instance;
        gnp.RemoveEventListener(GameNotification.GameNotificationType.DieStateChanged, ListenerDieChanged);
        gnp.RemoveEventListener(GameNotification.GameNotificationType.TerrorLocationFail, ListenerFailLocation);
    }
    #endregion

    #region Notification Listeners
    protected void ListenerDieChanged(GameNotification note)
    {
		Die d = note.Source as Die;
        // The `as` cast yields null when the source is not a Die, and that value is passed on as
        // is.
        this.diceView.DieModelStateChanged(d);	
		
		if (!this.endingLocation)
		{
			// The same rule as after a roll: the tentacles follow terror state only until the
			// location starts ending.
			NameplateView.Instance.SetTentaclesVisible(GameModel.Instance.WillTerrorEffectFire(), true);
		}
    }
    protected void ListenerFailLocation(GameNotification note)
    {
        FailLocation();
    }
    #endregion
}
