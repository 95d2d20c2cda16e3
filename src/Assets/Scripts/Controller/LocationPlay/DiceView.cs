using System;
using System.Collections.Generic;
using UnityEngine;

#region Dice View
/// <summary>
/// Book of dice views. Drops on any die go to DieDropped, and RollDone is raised once a roll's
/// short timer runs out.
/// </summary>
public class DiceView : MonoBehaviour
{

    public delegate void DiceViewEventHandler();
    public delegate bool DieDroppedOnDiceViewHandler(DieView droppedDie);
    
    private const float kDieRollingDuration = 0.1f;
    private const float kDieMoveToDuration = 0.5f;
    protected const float kBookAnimDuration = 0.5f;

    public event DieDroppedOnDiceViewHandler DieDropped;
    public event DiceViewEventHandler RollDone;

    #region inspector variables
    public DieView[] diceViews;
    public DiceActionView diceActionView;
    public PackedSprite imagePageFlip;
    public GameObject prefabDieAddSparkleBlast;
    public Material matPageFlip;
    public Material matDiceView;
    #endregion inspector variables

    protected Vector3 vShowBookPosition;
    protected Vector3 vHideBookPosition;
    
    /// <summary>
    /// A value of -1 means no roll is pending. Any positive value is the Time.time after which
    /// Update raises RollDone once.
    /// </summary>
    protected float rollingDoneTimestamp = -1;

    public void Start()
    {
        // X and z keep the local position held at Start. Only y moves, from -13 when hidden to
        // -8.5 when shown.
        vShowBookPosition = new Vector3(
            gameObject.transform.localPosition.x, 
            -8.5f, 
            gameObject.transform.localPosition.z
        );
            
        vHideBookPosition = new Vector3(
            gameObject.transform.localPosition.x, 
            -13f, 
            gameObject.transform.localPosition.z
        );
            
        diceActionView.SetHidden();
        
        foreach (DieView dieView in diceViews)
        {
            // Every die forwards drag-and-drop events here, so DieDropped sees drops on any die.
            dieView.DropDelegateView = OnEZDragDrop;
        }
        
        imagePageFlip.Hide(true);
        // When the page flip finishes, the dice play their done-rolling animation.
        imagePageFlip.SetAnimCompleteDelegate(AnimationDelegateBookFlipDone);

        diceActionView.SetDiceRollActive();
    }

    public void Update()
    {
        // Check to see if we should end the rolling animation, or if we should keep waiting...
        if (rollingDoneTimestamp > 0 &&
            Time.time > rollingDoneTimestamp)
        {
            if (RollDone != null) 
            {
                RollDone();
            }
                        
            // Reset right away so RollDone fires only once per roll.
            rollingDoneTimestamp = -1;
        }
    }
    
    /// <summary>
    /// This shows the dice book, loads its textures and animates its transform into view.
    ///</summary>
    public void Show()
    {
        gameObject.SetActiveRecursively( true );
        // Textures load before the slide-in so the book is drawn while it moves.
        LoadTextures();
        
        AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.FromTo, vHideBookPosition, vShowBookPosition, 
            new EZAnimation.Interpolator( EZAnimation.linear), kBookAnimDuration, 0.01f,
            null, null);
    }
    
    /// <summary>
    /// This causes the dice book's transform to be animated and exited, before the book itself
    /// is hidden. 
    /// 
    ///</summary>
    public void Hide()
    {   
        // The completion callback deactivates the book and unloads textures, but only after the
        // 0.5s slide-out ends.
        AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.FromTo, vShowBookPosition, vHideBookPosition, 
            new EZAnimation.Interpolator( EZAnimation.linear), kBookAnimDuration, 0.01f,
            null, AnimationDelegateBookHideDone);
    }
    
    /// <summary>
    /// This causes the set of dice passed in to animate to the passed in location, and return the 
    /// amount of time the animation will take.
    /// </summary>
    /// <param name="usedDice">
    /// A <see cref="List<Die>"/>
    /// </param>
    /// <param name="worldPosition">
    /// A <see cref="Vector3"/>
    /// </param>
    /// <returns>
    /// A <see cref="System.Single"/>
    /// </returns>
    public float AnimateDiceCompletedToPosition(List<Die> usedDice, Vector3 worldPosition)
    {        
        foreach (DieView dieView in this.diceViews)
        {
            // Views whose model is not in the list are left alone. The duration is returned even
            // if nothing matched.
            if (usedDice.Contains(dieView.ModelObject))
            {
                dieView.CompleteTaskAnimationAtPosition(worldPosition, kDieMoveToDuration);
            }
        }
        
        return kDieMoveToDuration;
    }

    /// <summary>
    /// This causes the passed in die to animate to the position passed in, returning the 
    /// amount of time the animation will take.
    /// </summary>
    /// <param name="toAnimate">
    /// A <see cref="Die"/>
    /// </param>
    /// <param name="worldPosition">
    /// A <see cref="Vector3"/>
    /// </param>
    /// <returns>
    /// A <see cref="System.Single"/>
    /// </returns>
    public float AnimateDieToPosition(Die toAnimate, Vector3 worldPosition)
    {
        foreach (DieView dieView in this.diceViews)
        {
            if (dieView.ModelObject == toAnimate)
            {
                dieView.AnimateToPosition(worldPosition, kDieMoveToDuration);
                // Only the first view showing this die is animated.
                break;
            }
        }
        
        return kDieMoveToDuration;
    }

    /// <summary>
    /// This causes the passed in dice to animate to the position passed in, returning the 
    /// amount of time the animation will take.
    /// </summary>
    /// <param name="usedDice">
    /// A <see cref="List<Die>"/>
    /// </param>
    /// <param name="worldPosition">
    /// A <see cref="Vector3"/>
    /// </param>
    /// <returns>
    /// A <see cref="System.Single"/>
    /// </returns>
    public float AnimateDiceToPosition(List<Die> usedDice, Vector3 worldPosition)
    {
        foreach (DieView dieView in this.diceViews)
        {
            if (usedDice.Contains(dieView.ModelObject))
            {
                dieView.AnimateToPosition(worldPosition, kDieMoveToDuration);
            }
        }
        
        return kDieMoveToDuration;
    }

    public float AnimateDieCancel(Die toCancel)
    {
        foreach (DieView dieView in this.diceViews)
        {
            if (dieView.ModelObject == toCancel)
            {
                dieView.CancelAnimationToPosition(kDieMoveToDuration);
                // The drop handler is hooked up again so the cancelled die can be dragged again.
                dieView.DropDelegateView = OnEZDragDrop;
                break;
            }
        }
        
        return kDieMoveToDuration;
    }

    public float AnimateAllDiceCancel(List<Die> cancelledDice)
    {
        foreach (DieView dieView in this.diceViews)
        {
            if (cancelledDice.Contains(dieView.ModelObject))
            {
                dieView.CancelAnimationToPosition(kDieMoveToDuration);
            }
        }
        
        return kDieMoveToDuration;
    }

    /// <summary>
    /// This is where we can kick off the rolled animation for the actual dice and the new dice to set
    /// respectively.
    /// 
    /// </summary>
    /// <param name="sprite">
    /// A <see cref="SpriteBase"/>
    /// </param>
    public void AnimationDelegateBookFlipDone(SpriteBase sprite)
    {
        // Ignores other sprites, and any completion after the flip image is already hidden, so the
        // dice animation starts once per flip.
        if (sprite != imagePageFlip || imagePageFlip.IsHidden()) return;

        imagePageFlip.Hide(true);
            
        foreach (DieView dieView in diceViews)
        {
            dieView.AnimateDoneRolling();
        }
		
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayGlyphsAppears);
    }

    /// <summary>
    /// This method causes a sparkle blast when a die changes state from uncommitted to held.
    /// </summary>
    /// <param name='model'>
    /// Model.
    /// </param>
    public void DieModelStateChanged(Die model)
    {
        foreach(DieView dieView in diceViews)
        {
            if(dieView.ModelObject == model)
            {
                // A sparkle plays only for a die that is Added and has no result yet.
                if(model.State == Die.DieState.Added
                    && model.Result == Die.DieResult.EMPTY)
                {
                    // If this is a new die, add the sparkle blast particle system.
                    Vector3 sparkleLocation = dieView.transform.position;
                    // Moved 0.1 along -z so the blast does not sit at the same depth as the die.
                    sparkleLocation.z = sparkleLocation.z - 0.1f;
                    SparkleBlastView.CreateSparkleBlast(
                            prefabDieAddSparkleBlast,
                            DieView.GetColorForDieState(model.Type, model.State),
                            sparkleLocation);
                }
                
                // Every view showing this model is reloaded, not just the first.
                dieView.LoadModel(model);
            }
        }
    }

    public void LoadModel(List<Die> diceToLoad)
    {
        // If there are more dice than views, this logs and returns. Views keep their old contents.
        if (diceToLoad.Count > diceViews.Length)
        {
            Debug.LogError("DiceView.LoadModel - Too many dice in the model (" + diceToLoad.Count + ") compared to number of views (" + diceViews.Length + ")");
            return;
        }
        
        int index = 0;
        
        foreach (Die dieToLoad in diceToLoad)
        {
            // Reset before loading so state from the last die does not carry over.
            diceViews[index].ResetView();
            diceViews[index++].LoadModel(dieToLoad);
        }
        
        // Index now equals the dice count. With 3 dice and 5 views, views 3 and 4 are hidden.
        HideDiceFromIndex(index);
        
        // Cancels any pending RollDone from an earlier roll.
        rollingDoneTimestamp = -1;
    }

    public void OnEZDragDrop(EZDragDropParams dropParams)
    {
        // Only the final drop matters. Drag start, hover and other events are ignored.
        if (dropParams.evt != EZDragDropEvent.Dropped)
        {
            return;
        }

        // is the die that was dropped? call the delegate, see if we handled it
        GameObject dieGo = dropParams.dragObj.transform.parent.gameObject;
        // The dragged object is a child of the die's GameObject, so the DieView sits on the
        // parent.
        DieView dieView = dieGo.GetComponent<DieView>();
        
        if (DieDropped != null)
        {
            // DropHandled takes the handler's answer. With no subscriber it is left as it was.
            dropParams.dragObj.DropHandled = DieDropped(dieView);
        }
    }
    
    public void ResetDice()
    {
        foreach (DieView dieView in diceViews)
        {
            dieView.ResetView();
            dieView.DropDelegateView = OnEZDragDrop;
        }
    }
    
    /// <summary>
    /// This method causes the dice view to animate from the existing values to the new dice values.
    /// 
    /// This takes a little bit of time...
    ///</summary>
    public void RollDiceTo(List<Die> diceResults)
    {
        // Unlike LoadModel, this only logs, and the roll goes on.
        if (diceResults.Count > diceViews.Length)
        {
            Debug.LogError("DiceView.LoadModel - Too many dice in the model (" + diceResults.Count + ") compared to number of views (" + diceViews.Length + ")");
        }
        
        // we need to hide the dice images in their original positions before the page flip
        foreach (DieView dieView in this.diceViews)
        {            
            dieView.UpdateFromModel();
            dieView.SetVisible(false);
        }
        
        imagePageFlip.Hide(false);
        imagePageFlip.PlayAnim("PageFlip");
                       
        // RollDone fires 0.1s from now, whether or not the page flip has finished.
        rollingDoneTimestamp = Time.time + kDieRollingDuration;
    }
    
    /// <summary>
    /// This way we can enable or disable input for the dice on the fly, instead of having to know
    /// the current state. This is so we can say block interaction during terror checks and such.
    /// </summary>
    /// <param name="isEnabled">
    /// A <see cref="System.Boolean"/>
    /// </param>
    public void SetInputEnabled(bool isEnabled)
    {
        if (isEnabled)
        {
            foreach (DieView dieView in diceViews)
            {
                // Enabling puts back the look given by each die's model.
                dieView.UpdateFromModel();
            }
        }
        else
        {
            foreach (DieView dieView in diceViews)
            {
                // Views with no die loaded are skipped. The others are drawn as Lost with no
                // result until input is enabled again.
                if (dieView.ModelObject != null)
                {
                    dieView.TempChangeDie(dieView.ModelObject.Type, Die.DieState.Lost, Die.DieResult.EMPTY);
                }
            }
        }
    }
    
    /// <summary>
    /// This is a way to enable or disable the dice rolling on the fly... so we can block it when we are rolling or during
    /// on the log.
    /// </summary>
    /// <param name="isEnabled">
    /// A <see cref="System.Boolean"/>
    /// </param>
    public void SetDieRollEnabled(bool isEnabled)
    {
        if (isEnabled)
        {
            // Enabling also resets the roll button to its active state. Disabling only turns the
            // button off.
            diceActionView.SetDiceRollActive();
        }
        diceActionView.buttonRoll.controlIsEnabled = isEnabled;
    }
    
    public void LoadTextures()
    {
        ResourceWrapper.Instance.SetMaterialTexture( "Textures/PageFlip", matPageFlip );
        ResourceWrapper.Instance.SetMaterialTexture( "Textures/DieView", matDiceView );
    }
    
    public void UnloadTextures()
    {
        // Dropping the texture references lets Show load them again later.
        matPageFlip.mainTexture = null;
        matDiceView.mainTexture = null;
    }
    
    protected void AnimationDelegateBookHideDone( EZAnimation anim )
    {
        this.gameObject.SetActiveRecursively(false);
        UnloadTextures();
    }
    
    protected void HideDiceFromIndex(int startToHideIndex)
    {
        // If the start index is at or past the view count, nothing is hidden.
        for (int index = startToHideIndex; index < diceViews.Length; index++)
        {
            diceViews[index].SetVisible(false);
        }
    }
}
#endregion Dice View
