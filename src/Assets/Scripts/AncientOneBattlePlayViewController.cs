/*
 * Runs one battle against the active ancient one. LoadModel builds the attack task, fills the
 * task, dice and doom views from GameModel, and posts a Doom notification to line the doom count
 * up with the track. RollDice either rolls all dice or, if the roll would fail the location or too
 * few dice remain, goes straight to the fail coroutine. The dice view's RollDone event, hooked up
 * in SetActive, calls DiceRollingDone, which tells the task view whether the rolled dice can
 * complete the task. CompleteTask plays the hit sequence, which removes one doom and then returns
 * to PreRoll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controls the ancient one battle view.
/// </summary>
public class AncientOneBattlePlayViewController : MonoBehaviour,IDialogDieParent,IDialogRerollParent
{
    
    public enum AncientOneBattleStates{
        PreRoll,
        Rolling,
        PostRoll,
        AnimationHit,
        AnimationFail
    }
    /// <summary>
    /// ChangeState only stores this value; none of its switch cases run any code.
    /// </summary>
    protected AncientOneBattleStates currentState;

    public Camera viewCam;
    public DiceView diceView;
    public SimpleSprite imageAncientOne;
    public AncientOneTaskView taskAncientOne; // for checking tasks
    public List<DoomTrackIconView> doomTrack;
    public GameObject inputBlockerAll;
    public GameObject inputBlockerSansDice;
    public static string kTag = "AncientOneBattleController"; // for debug spew
    // model stuff
    protected AncientOne modelAncientOne;
    protected List<Die> pendingDice;
    protected Task aoTask;
    /// <summary>
    /// Counts animation callbacks that have not yet arrived. CoroutineTaskComplete adds one for
    /// each animation it starts and waits until AnimationDelegateAnimationDone has brought the
    /// count back to zero.
    /// </summary>
    protected int numPendingAnimations;
    public DiceView Dice{get{return diceView;}}
    void Start () {
        // Gives the task view a back-reference so that input it handles reaches this controller.
        taskAncientOne.aoPlayVC = this; // handle input
   }

    public void LoadModel()
    {
        modelAncientOne = GameModel.Instance.ActiveAncientOne;
        // A new task is built on every load from the ancient one's AttackTask, with no monster
        // status and an empty notification list.
        aoTask = new Task(Task.MonsterStatus.None, modelAncientOne.AttackTask, new List<GameNotification>());
        taskAncientOne.LoadModel(aoTask);
        diceView.LoadModel(GameModel.Instance.GetAllDice());
        SetAOImage(modelAncientOne);
        int preDoomCount = modelAncientOne.DoomCount;
        int doomTrackCount = modelAncientOne.DoomTrack.Count;
        // The difference between track length and current doom, e.g. a 10-slot track at doom 3
        // posts Doom +7. The post comes before SetDoomTrack, which reads DoomCount from the model.
        int howMuchToMove = doomTrackCount - preDoomCount;
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.Doom,howMuchToMove),this);
        SetDoomTrack(modelAncientOne);
    }

    public void RollDice()
    {
        // On either failure the dice are not rolled at all, and the fail coroutine ends the turn.
        if(GameModel.Instance.RollWillCauseLocationFailure() || !EnoughDiceForTask())
        {
            ChangeState(AncientOneBattleStates.AnimationFail);
            StartCoroutine("CoroutineTaskFail");
            return;
        }
        GameModel.Instance.RollDice();
        diceView.RollDiceTo(GameModel.Instance.GetAllDice());
        ChangeState(AncientOneBattleStates.Rolling);

    }
    public void ReRollDice(List<Die> toRoll)
    {
        // Only the given dice are rerolled and animated; the others keep their faces.
        GameModel.Instance.ReRollDice(toRoll);
        diceView.RollDiceTo(toRoll);
        ChangeState(AncientOneBattleStates.Rolling);
    }
    public void CompleteTask()
    {
        ChangeState(AncientOneBattleStates.AnimationHit);
        StartCoroutine("CoroutineTaskComplete");

    }
    public void DiceRollingDone()
    {
        ChangeState(AncientOneBattleStates.PostRoll);
        // Only the dice that are still rolling are checked against the task's requirements.
        taskAncientOne.ShowCompletable(aoTask.CanBeCompletedWithDice(GameModel.Instance.GetRollingDice())); // check and see if the user has won
    }

    public void SetActive(bool isActive)
    {
        if(isActive)
        {
            // SetActive(false) removes this handler, so toggling the view does not stack duplicate
            // RollDone calls. The roll button's target is set only on activation.
            diceView.RollDone += DiceRollingDone;
            diceView.diceActionView.buttonRoll.scriptWithMethodToInvoke = this;
        }
        else
        {
            diceView.RollDone -= DiceRollingDone;
        }
        gameObject.SetActiveRecursively(isActive);
    }
    public void ResolveAncientOneAttack()
    {
        switch(modelAncientOne.ID)
        {
        case AncientOne.AncientOneID.Cthulhu:
            // Doom rises by one only while the count is below the track length, so it never goes
            // past the last slot.
            if(modelAncientOne.DoomCount < modelAncientOne.DoomTrack.Count)
            {
                GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.Doom,1),this);
                SetDoomTrack(modelAncientOne);
            }

            // A single coin flip is shared by all playable investigators: each loses one max
            // stamina, or each loses one max sanity.
            bool chosenIsStamina = (RandFuncs.RndRange(2) == 0);
            foreach(Investigator current in GameModel.Instance.GetAllInvestigators())
            {
                if(current.Status == Investigator.InvestigatorState.Playable )
                {
                    if(chosenIsStamina)
                        current.SetMaxStamina(current.MaxStamina-1);
                    else
                        current.SetMaxSanity(current.MaxSanity-1);
                }
            }
            break;
        case AncientOne.AncientOneID.Nyarlathotep:
            foreach(Investigator current2 in GameModel.Instance.GetAllInvestigators())
            {
                if(current2.Status == Investigator.InvestigatorState.Playable )
                {
                    // An investigator with no clues loses sanity equal to their current sanity,
                    // which takes it to zero; otherwise they lose one clue.
                    if(current2.NumberOfInventoryType(InventoryItem.InventoryType.Clue) <= 0)
                        current2.AffectSanity(-current2.CurrentSanity);
                    else
                        current2.RemoveClues(1);
                }
            }
            break;
        case AncientOne.AncientOneID.Ithaqua:
            foreach(Investigator current3 in GameModel.Instance.GetAllInvestigators())
            {
                if(current3.Status == Investigator.InvestigatorState.Playable )
                {
                    // An investigator with no clues loses 2 stamina; otherwise they lose one clue.
                    if(current3.NumberOfInventoryType(InventoryItem.InventoryType.Clue) <= 0)
                        current3.AffectStamina(-2);
                    else
                        current3.RemoveClues(1);
                }
            }
            break;
        }
    }

    protected void AnimationDelegateAnimationDone( EZAnimation anim)
    {
        numPendingAnimations--;
        // Keeps stray callbacks from driving the count negative, which would let a later wait loop
        // end early.
        if(numPendingAnimations < 0)
            numPendingAnimations = 0;

    }
    protected void ChangeState(AncientOneBattleStates newState)
    {
        currentState = newState;
        switch(currentState)
        {
        case AncientOneBattleStates.PreRoll:
            break;
        case AncientOneBattleStates.Rolling:
            break;
        case AncientOneBattleStates.PostRoll:
            break;
        }
    }

    protected bool EnoughDiceForTask()
    {
        // Compares dice counts only, not faces. For example, 3 rolling dice against 4 required
        // items returns false.
        if(GameModel.Instance.GetRollingDice().Count < aoTask.RequiredItems.Count)
            return false;
        return true;
    }
    protected IEnumerator CoroutineTaskComplete()
    {
        // Rolling stays disabled for the whole hit sequence and is turned back on only after the
        // doom change.
        diceView.SetDieRollEnabled(false);

        taskAncientOne.ShowCompletable(false);
        List<Die> rollingDice = GameModel.Instance.GetRollingDice();
        List<Die> usedDice = aoTask.GetDiceUsedToCompleteTask(rollingDice);
        float waitTime = diceView.AnimateDiceCompletedToPosition(usedDice,taskAncientOne.transform.position);
        // Waits for the duration that the dice-to-task animation reports before marking those dice
        // Used.
        yield return new WaitForSeconds(waitTime);
        foreach(Die toUpdate in usedDice)
        {
            toUpdate.State = Die.DieState.Used;
        }

        // shake the image and fade to red
        Shake.Do(imageAncientOne.gameObject,new Vector3(1f,1f,0f),4,1f,0f,null,AnimationDelegateAnimationDone);
        numPendingAnimations += 1;
        FadeSprite.Do(imageAncientOne,EZAnimation.ANIM_MODE.To,new Color(1,0,0,1f),EZAnimation.linear,1f,0f,null,AnimationDelegateAnimationDone);
        numPendingAnimations += 1;
        while(numPendingAnimations > 0)
        {
            yield return null;
        }
        // Restores the normal tint with no callback, so the coroutine does not wait for it.
        FadeSprite.Do(imageAncientOne,EZAnimation.ANIM_MODE.To,new Color(1,1,1,1f),EZAnimation.linear,1,0f,null,null);

        // A completed attack task removes one doom.
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.Doom, -1), this); // award doom 
        SetDoomTrack(modelAncientOne);
        ChangeState(AncientOneBattleStates.PreRoll);
        diceView.SetDieRollEnabled(true);
        yield return null;
    }
    protected IEnumerator CoroutineTaskFail()
    {
        // Records the failure in the model, resets the dice views, then announces that the battle
        // turn is finished.
        GameModel.Instance.AOInvestigatorFailed();
        diceView.ResetDice();
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.AOBattleTurnFinished), this);
        yield return null; 
    }
    protected void ListenerDieChanged( GameNotification note)
    {
        // Source is cast with as, so a source that is not a Die is passed as null.
        diceView.DieModelStateChanged(note.Source as Die);
    }
    protected void RegisterNotificationListeners()
    {
        GameNotificationProcessor gnp = GameNotificationProcessor.Instance;
        
        gnp.AddEventListener(GameNotification.GameNotificationType.DieStateChanged,ListenerDieChanged);
    }
    protected void SetAOImage(AncientOne toShow)
    {
    }
    protected void SetDoomTrack(AncientOne toShow)
    {
        // Reads modelAncientOne, not the toShow argument. Icons at or above DoomCount are hidden
        // and lower ones are loaded from the track: with doom 2 and 5 icons, icons 0 and 1 show
        // and 2 to 4 hide. DoomCount must not exceed DoomTrack.Count, or the indexing throws.
        List<bool> doomTrackCopy = modelAncientOne.DoomTrack;
        int modelDoomCount = modelAncientOne.DoomCount;
        for(int i=0;i < doomTrack.Count;i++)
        {
            if(i >= modelDoomCount)
            {
                doomTrack[i].Hide(true);
            }
            else
            {
                doomTrack[i].Hide(false);
                doomTrack[i].GetComponent<DoomTrackIconView>().LoadModel(doomTrackCopy[i],true);
            }
        }
    }
}
