/*
 * Presents one die on screen and drives its visuals from a Die model. LoadModel stores the model
 * and hides lost dice. UpdateFromModel passes through TempChangeDie, which recolors the die, sets
 * visibility and draggability, then plays the result frame, and it also manages a looping glow for
 * wild dice. Position and scale tweens on the interact area are kept in fields, so a new tween
 * stops the old one and the done callbacks clear them. Drag begin, cancel and drop events toggle
 * particles and a spinning effect, and they restore the icon's book tilt while it is in the book.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DieView : MonoBehaviour
{
    public PackedSprite dieIcon;
    /// <summary>
    /// Button that receives drag and drop events; every move, shrink, pop-in and spin tween here
    /// runs on its game object.
    /// </summary>
    public UIButton     dieInteractArea;
    public ParticleEmitter dieParticles;
    public PackedSprite dieLockBorder;
    public PackedSprite dieEffects;
    public SimpleSprite dieGlow;
   
    /// <summary>
    /// Looping glow fade for wild dice, stopped before each restart or when the glow is hidden.
    /// </summary>
    private FadeSprite      animGlow;
    private Die             model;
    /// <summary>
    /// Running position tween, or null once its done callback fires; a non-null value is stopped
    /// before another starts.
    /// </summary>
    private AnimatePosition curAnimationPos;
    private AnimateScale    curAnimationScale;
    private AnimateRotation curEffectRotation;
    /// <summary>
    /// Target of the last AnimateToPosition, in this view's local space.
    /// </summary>
    private Vector3         pendingLocation;
    /// <summary>
    /// True while the icon carries the book tilt; a cancelled drag only rotates the icon back when
    /// this is set. SetImageStraight clears it and SetImageBookOffset sets it.
    /// </summary>
    private bool            isInBook = true;
    /// <summary>
    /// Icon's local euler angles recorded in Start and reused as the book tilt.
    /// </summary>
    private Vector3         rotationImageBook;
    protected EZDragDropDelegate dropDelegateView;
    
    /// <summary>
    /// One tint per die type, plus a held tint that overrides type in both Colorize and
    /// GetColorForDieState.
    /// </summary>
    public static Color colorGreenTint = new Color(0.2f, 1, 0.2f, 1);
    public static Color colorRedTint = new Color(0.85f, 0.1f, 0.1f, 1);
    public static Color colorYellowTint = new Color(.9f, .82f, .1f, 1);
    public static Color colorHeldTint = new Color(0.7f, 0.1f, .9f, 1);
    public static Color colorGrayTint = new Color(.5f, .5f, .5f, 1);
    
    /// <summary>
    /// Color changes over time to make for a "faded" particle system.
    /// </summary>
    Color[] particleColors = 
    {
        new Color(1,1,1,  .04f),
        new Color(1,1,1,  .706f),
        new Color(.58f,.58f,.58f, 1),
        new Color(.2f,.2f,.2f,  .706f),
        new Color(0,0,0, .04f)
    };
    
    public Die ModelObject
    {
        get { return model; }
    }
    
    /// <summary>
    /// Reads and writes the delegate on the DieDropHandler attached to the interact area, not the
    /// dropDelegateView field, so that object needs a DieDropHandler for this to work.
    /// </summary>
    public EZDragDropDelegate DropDelegateView
    {
        get {
            DieDropHandler ddh = dieInteractArea.gameObject.GetComponent<DieDropHandler>();
            return ddh.dropDelegate;
        }
        set {
            DieDropHandler ddh = dieInteractArea.gameObject.GetComponent<DieDropHandler>();
            ddh.dropDelegate = value;
        }
    }
    
    /// <summary>
    /// Particles start off and the drag handler is hooked up. The icon's starting rotation is saved
    /// as the book tilt that SetImageBookOffset and a drag cancel later restore.
    /// </summary>
    public void Start()
    {
        dieParticles.emit = false;
        dieInteractArea.AddDragDropDelegate(EZDragDropDelegateHandler);
        
        rotationImageBook = dieIcon.transform.localRotation.eulerAngles;
        
        dieGlow.Hide(true);
    }
    
    /// <summary>
    /// This changes the color of the die image & other effects to match the current
    /// die type and state if necessary.
    /// </summary>
    public void Colorize(Die.DieType type, Die.DieState state)
    {
        // Stays (0,0,0,0), fully transparent black, when the state is not Held and the type
        // matches no case.
        Color newCol = new Color();
        
        // Held takes priority over type, so a held red die gets the held tint rather than red.
        if (state == Die.DieState.Held)
        {
            newCol = colorHeldTint;
        }
        else
        {
            switch (type)
            {
            case Die.DieType.Green:
                newCol = colorGreenTint;
                break;
            case Die.DieType.Yellow:
                newCol = colorYellowTint;
                break;
            case Die.DieType.Red:
                newCol = colorRedTint;
                break;
            }
        }
        
        dieIcon.SetColor(newCol);
        dieLockBorder.SetColor(newCol);
        dieEffects.SetColor(newCol);
        
        //Set the color of the sweep effect when the user drags dice.
        ParticleAnimator particleRotation = dieParticles.GetComponent<ParticleAnimator>();
        
        // The particle fade is only retinted when the emitter has a ParticleAnimator; otherwise
        // only the three sprites change color.
        if (particleRotation)
        {
            List<Color> rotColors = new List<Color>();
            for(int i = 0; i < particleColors.Length ; i++)
            {
                // Each fade step is multiplied component by component by the tint. For example,
                // the second step (1,1,1,0.706) with the green tint (0.2,1,0.2,1) gives
                // (0.2,1,0.2,0.706).
                rotColors.Add(particleColors[i] * newCol);
            }
            particleRotation.colorAnimation = rotColors.ToArray();
        }
    }
    
    /// <summary>
    /// This makes sure that the die is not being dragged, and only animates the die position.
    /// 
    ///</summary>
    public void CompleteTaskAnimationAtPosition(Vector3 worldPosition, float duration)
    {
        // Moves the interact area to the target while shrinking it, over the same duration, after
        // stopping any scale tween already running.
        AnimateToPosition(worldPosition, duration);
        
        if (curAnimationScale != null)
        {
            curAnimationScale.Stop();
        }
        
        // Scale ends at zero, so the die stays invisible until CancelAnimationToPosition or
        // ResetView brings it back to scale 1.
        curAnimationScale = AnimateScale.Do(dieInteractArea.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0, 0, 0),
            new EZAnimation.Interpolator(EZAnimation.linear), duration, 0.01f,
            AnimationDelegateScaleStart, AnimationDelegateScaleDone);        
    }
    
    /// <summary>
    /// This method changes the die's image based on the die's state as rolling and recolorizes it. By calling this,
    /// the drag special effect is trumped.
    /// </summary>
    public void AnimateDoneRolling()
    {
        // Without a model there is nothing to refresh or animate.
        if (model == null)
        {
            return;
        }

        UpdateFromModel();

        //Make die spin quickly when released.
        if(model.State == Die.DieState.Rolling)
        {
            // Pops the die in from zero to full scale while it spins from -180 to 360 degrees
            // about z, 540 degrees in all, over 0.75 s. These tweens are not kept in the fields,
            // so Cancel and Reset do not stop them.
            AnimateScale.Do(dieInteractArea.gameObject, EZAnimation.ANIM_MODE.FromTo,
                            new Vector3(0,0,0), new Vector3(1,1,1),
                            new EZAnimation.Interpolator(EZAnimation.cubicOut),
                            .75f, 0.0f, null, null);

            AnimateRotation.Do(dieInteractArea.gameObject, EZAnimation.ANIM_MODE.FromTo,
                                new Vector3(0,0,-180), new Vector3(0,0,360),
                                new EZAnimation.Interpolator(EZAnimation.cubicOut),
                                .75f, 0.0f, null, null);
        }
        
    }
    
    /// <summary>
    /// This method causes the button to animate to the passed in location. 
    /// 
    /// </summary>
    /// <param name="worldPosition">
    /// A <see cref="Vector3"/> the world position to go to.
    /// </param>
    /// <param name="duration">
    /// A <see cref="System.Single"/> the time it should take in seconds
    /// </param>
    public void AnimateToPosition(Vector3 worldPosition, float duration)
    {        
        // The world target is converted into this view's local space, the same space in which
        // CancelAnimationToPosition and ResetView send the interact area back to (0,0,0).
        pendingLocation = transform.InverseTransformPoint(worldPosition);
        
        // Stopping the previous tween first keeps two position tweens from driving the same object
        // at once.
        if (curAnimationPos != null)
        {
            curAnimationPos.Stop();
        }
        
        curAnimationPos = AnimatePosition.Do(dieInteractArea.gameObject, EZAnimation.ANIM_MODE.To, pendingLocation, 
                                             new EZAnimation.Interpolator(EZAnimation.cubicOut), duration, 0.01f,
        	                                 AnimationDelegatePositionStart, AnimationDelegatePositionDone);
        
    }
    
    /// <summary>
    /// Undoes a move: it stops any running position and scale tweens, then eases the interact area
    /// back to the local origin and full scale over the given duration.
    /// </summary>
    public void CancelAnimationToPosition(float duration)
    {        
        if (curAnimationPos != null)
        {
            curAnimationPos.Stop();
        }
        
        if (curAnimationScale != null)
        {
            curAnimationScale.Stop();
        }
        
        curAnimationPos = AnimatePosition.Do(dieInteractArea.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0,0,0),
                                             new EZAnimation.Interpolator(EZAnimation.cubicOut), duration, 0.01f,
        	                                 AnimationDelegatePositionStart, AnimationDelegatePositionDone);
        
        curAnimationScale = AnimateScale.Do(dieInteractArea.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1,1,1),
                                            new EZAnimation.Interpolator(EZAnimation.linear), duration, 0.01f,
        	                                AnimationDelegateScaleStart, AnimationDelegateScaleDone);
    }
    
    /// <summary>
    /// Maps a roll result to its icon frame name, with EMPTY using "Neutral". Any result not listed
    /// yields an empty string.
    /// </summary>
    public static string GetRollAnimFrameName(Die.DieResult result)
    {
        string name = String.Empty;
        
        switch (result)
        {
        case Die.DieResult.INVESTIGATION1:
            name += "Investigate1";
            break;
        case Die.DieResult.INVESTIGATION2:
            name += "Investigate2";
            break;
        case Die.DieResult.INVESTIGATION3:
            name += "Investigate3";
            break;
        case Die.DieResult.INVESTIGATION4:
            name += "Investigate4";
            break;
        case Die.DieResult.LORE:
            name += "Lore";
            break;
        case Die.DieResult.PERIL:
            name += "Peril";
            break;
        case Die.DieResult.TERROR:
            name += "Terror";
            break;
        case Die.DieResult.WILD:
            name += "Wild";
            break;
        case Die.DieResult.EMPTY:
            name += "Neutral";
            break;
        }
        
        return name;
    }
    
    /// <summary>
    /// Lost dice are hidden and skip UpdateFromModel, so their color, frame and glow are left as
    /// they last were.
    /// </summary>
    public void LoadModel(Die toLoad)
    {
        model = toLoad;
        
        if (toLoad.State == Die.DieState.Lost)
        {
            SetVisible(false);
            return;
        }
        
        SetVisible(true);
        UpdateFromModel();
    }
    
    /// <summary>
    /// Ends any tracked tweens, then snaps the interact area to the origin at unit scale, clears
    /// particles and puts the icon back to the book tilt.
    /// </summary>
    public void ResetView()
    {
        if (curAnimationPos != null)
        {
            curAnimationPos.End();
        }
        
        if (curAnimationScale != null)
        {
            curAnimationScale.End();
        }
        
        dieParticles.ClearParticles();
        dieInteractArea.transform.localPosition = new Vector3(0, 0, 0);
        dieInteractArea.transform.localScale = new Vector3(1, 1, 1);
        
        SetImageBookOffset();
    }
    
    public void SetInteractable(bool isInteractable)
    {
        dieInteractArea.IsDraggable = isInteractable;
    }
    
    public void SetVisible(bool isVisible)
    {
        // SetActiveRecursively switches this object and all its children, and the control's
        // enabled flag is set to match.
        gameObject.SetActiveRecursively(isVisible);
        dieInteractArea.controlIsEnabled = isVisible;
    }
    
    public void SetImageStraight() 
    {
        isInBook = false;
        dieIcon.transform.localRotation = Quaternion.identity;
    }
    
    public void SetImageBookOffset()
    {
        isInBook = true;
        dieIcon.transform.localRotation = Quaternion.Euler( rotationImageBook );
    }
    
    /// <summary>
    /// Opens the wild-die dialog only for a die that rolled wild and only while no other dialog is
    /// showing. The controller is looked up by tag on every tap.
    /// </summary>
    public void Tapped()
    {
        if (this.model.RolledWild &&
            !DialogViewController.Instance.DialogShowing())
        {
            LocationPlayViewController _controller = 
                GameObject.FindGameObjectWithTag( LocationPlayViewController.kTag ).GetComponent<LocationPlayViewController>();
            
            _controller.DialogWildDie(this);
        }
    }
    
    /// <summary>
    /// This can be used to fake die states with minimal animation confusion.
    /// </summary>
    /// <param name="tempType">
    /// A <see cref="Die.DieType"/>
    /// </param>
    /// <param name="tempState">
    /// A <see cref="Die.DieState"/>
    /// </param>
    /// <param name="tempResult">
    /// A <see cref="Die.DieResult"/>
    /// </param>
    public void TempChangeDie(Die.DieType tempType, Die.DieState tempState, Die.DieResult tempResult)
    {
        // recolorize
        Colorize(tempType, tempState);

        // what state
        switch (tempState)
        {
        
        // Added dice are shown but cannot be dragged, while Held and Rolling dice are shown and
        // draggable. Each of these hides the drag effect sprite.
        case Die.DieState.Added:
            SetVisible(true);
            dieLockBorder.Hide(false);
            dieIcon.Hide(false);
            dieInteractArea.IsDraggable = false;
            dieEffects.Hide(true);
            break;
        case Die.DieState.Held:
            SetVisible(true);
            dieIcon.Hide(false);
            dieLockBorder.Hide(false);
            dieInteractArea.IsDraggable = true;
            dieEffects.Hide(true);
            break;
        case Die.DieState.Lost:
        case Die.DieState.Locked:
            //Both Locked and Lost don't need to be visible.
            SetVisible(false);
            return;
        case Die.DieState.Rolling:
            SetVisible(true);
            dieIcon.Hide(false);
            dieLockBorder.Hide(false);
            dieInteractArea.IsDraggable = true;
            dieEffects.Hide(true);
            break;
        // These states, like Lost and Locked, return before PlayAnim, so the hidden icon keeps its
        // previous frame.
        case Die.DieState.Available:
        case Die.DieState.Used:
            //These should not be visible.

            SetVisible(false);
            return;
        }
        
        //Apply animation
        string rollAnim = DieView.GetRollAnimFrameName(tempResult);
        // Reached only for Added, Held, Rolling or a state the switch does not list.
        dieIcon.PlayAnim(rollAnim);
    }
    
    public void UpdateFromModel()
    {
        if (model == null)
        {
            // With no model the die is drawn as a lost green die, which simply hides it.
            TempChangeDie(Die.DieType.Green, Die.DieState.Lost, Die.DieResult.EMPTY);
        }
        else
        {
            TempChangeDie(model.Type, model.State, model.Result);
        }
        
        /// Do wilds glow on top...
        if (model != null &&
            (model.State == Die.DieState.Held ||
             model.State == Die.DieState.Rolling) &&
            model.RolledWild)
        {
            // The glow runs only for held or rolling dice that rolled wild. Any earlier glow tween
            // is stopped first so two fades do not run on the same sprite.
            if (animGlow != null) 
                animGlow.Stop();
            
            dieGlow.Hide(false);
            animGlow = FadeSprite.Do(dieGlow, EZAnimation.ANIM_MODE.FromTo, Color.black, Color.white, 
                new EZAnimation.Interpolator(EZAnimation.cubicInOut), -1, 0.01f, null, null);
        }
        else
        {
            if (animGlow != null) 
                animGlow.Stop();

            dieGlow.Hide(true);
        }

    }
    
    /// <summary>
    /// This is called when drag events happen on the button. We need it because we want a drag hotspot
    /// larger than the button control... so we add the button to a dummy object.
    /// </summary>
    /// <param name="parms">
    /// A <see cref="EZDragDropParams"/>
    /// </param>
    void EZDragDropDelegateHandler(EZDragDropParams parms)
    {
        // On drag start, particles and the selected effect switch on, a drag sound plays and the
        // effect sprite starts spinning. The spin tween is kept so a later drop or cancel can stop
        // it.
        if (parms.evt == EZDragDropEvent.Begin)
        {
            dieParticles.emit = true;
            dieEffects.Hide(false);
			AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayGlyphDraggingStart);
            dieEffects.PlayAnim("DieSelected");
            curEffectRotation = AnimateRotation.Do(dieEffects.gameObject, EZAnimation.ANIM_MODE.FromTo, 
                new Vector3(0,0,0), new Vector3(0,0,180), 
                new EZAnimation.Interpolator(EZAnimation.linear), -4, 0.0f, null, null);
            
            //Fix uneven rotation when dragging a die across a screen.
            this.dieIcon.transform.localRotation = Quaternion.identity;
        }        
        
        // Cancel and drop undo the drag visuals. Stopping curEffectRotation here relies on a Begin
        // event having set it first.
        if (parms.evt == EZDragDropEvent.Cancelled ||
            parms.evt == EZDragDropEvent.Dropped)
        {
            dieParticles.emit = false;
            dieEffects.Hide(true);
            dieEffects.transform.localRotation = Quaternion.identity;
            curEffectRotation.Stop();
            
            // Only a cancelled drag of a die in the book tilts the icon back, over the UI
            // manager's cancel duration; a drop leaves the icon straight.
            if (parms.evt == EZDragDropEvent.Cancelled && isInBook)
            {
                float transitionDuration = UIManager.instance.cancelDragDuration;
                AnimateRotation.Do(dieIcon.gameObject, EZAnimation.ANIM_MODE.To, rotationImageBook, 
                        new EZAnimation.Interpolator(EZAnimation.linear), transitionDuration, 0.0f, null, null);
            }
        }
        
        // When the cancel finishes, the icon is set to the exact book tilt, whatever angle the
        // cancel tween reached.
        if (parms.evt == EZDragDropEvent.CancelDone &&
            isInBook)
        {
            this.dieIcon.transform.localRotation = Quaternion.Euler( rotationImageBook );
        }
    }
    
    protected void AnimationDelegatePositionStart( EZAnimation anim )
    {
    }
    
    /// <summary>
    /// Clearing the field tells the null checks in the other methods that no position tween needs
    /// stopping or ending.
    /// </summary>
    protected void AnimationDelegatePositionDone( EZAnimation anim )
    {
        curAnimationPos = null;
    }
    
    /// <summary>
    /// Likewise marks that no scale tween is running.
    /// </summary>
    protected void AnimationDelegateScaleDone( EZAnimation anim )
    {
        curAnimationScale = null;
    }
    
    protected void AnimationDelegateScaleStart( EZAnimation anim )
    {
        
    }
    
    /// <summary>
    /// Static method. Returns the associated color for a die that is the type, state, and result.
    /// </summary>
    /// <param name='type'>
    /// Type.
    /// </param>
    /// <param name='state'>
    /// State.
    /// </param>
    /// <returns>
    /// Color.
    /// </returns>
    public static Color GetColorForDieState(Die.DieType type, Die.DieState state)
    {
        // Held overrides type, as in Colorize. An unknown type returns opaque white, whereas
        // Colorize would leave transparent black.
        switch(state)
        {
        case Die.DieState.Held:
            return DieView.colorHeldTint;
        }
        
        switch(type)
        {
        case Die.DieType.Green:
            return DieView.colorGreenTint;
        case Die.DieType.Red:
            return DieView.colorRedTint;
        case Die.DieType.Yellow:
            return DieView.colorYellowTint;
        }

        return new Color(1, 1, 1, 1);
    }
}
