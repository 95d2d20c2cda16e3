/*
 * Shows the doom clock as a day/night dial whose z rotation follows the clock value, set directly
 * or animated one step at a time. Advance requests are queued, and only the first one starts at
 * once. Each finished rotation's callback then dequeues it and starts the next, so rapid advances
 * play in order instead of overlapping. Enabling switches the background button and the dial tint
 * together.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoomClockHeaderView : MonoBehaviour
{
    /// <summary>
    /// Start and end rotation of one queued dial step.
    /// </summary>
    protected class DoomClockAnimation
    {
        public Vector3 fromVal;
        public Vector3 toVal;
        
        public DoomClockAnimation(Vector3 newFrom, Vector3 newTo)
        {
            this.fromVal = newFrom;
            this.toVal = newTo;
        }
    }
    
    protected const float kDoomClockAdvanceAnimationDuration = 1.0f;
    
    public PackedSprite imageDayNight;
    public UIButton buttonBG;
    
    /// <summary>
    /// The head of the queue is the step now animating, and it stays queued until its end callback
    /// removes it.
    /// </summary>
    private Queue<DoomClockAnimation> pendingAnimations = new Queue<DoomClockAnimation>();
    
    void Start()
    {
        Localize();
    }
    
    /// <summary>
    /// This method loads the view from the doomclock model... setting the turn rotation accordingly.
    /// </summary>
    /// <param name='model'>
    /// Model.
    /// </param>
    public void LoadFromModel(DoomClock model)
    {
        // Values 3, 6 and 9 map to 270, 180 and 90 degrees about z. Any other value, such as 0 or
        // 12, leaves the dial at 0.
        Vector3 turnRotation = new Vector3();
        
        switch (model.Value)
        {
        case 3:
            turnRotation.z = 270;
            break;
        case 6:
            turnRotation.z = 180;
            break;
        case 9:
            turnRotation.z = 90;
            break;
        default:
            turnRotation.z = 0;
            break;
        }
        
        imageDayNight.transform.localRotation = Quaternion.Euler(turnRotation);
    }
    
    /// <summary>
    /// This method animates the clock to the point given by the doom clock model.
    /// </summary>
    /// <param name='model'>
    /// Model.
    /// </param>
    public float AdvanceDoomClock(DoomClock model)
    {
        int newVal = model.Value;
        
        Vector3 fromRotation = new Vector3();
        Vector3 toRotation = new Vector3();
        
        // Each step turns the dial back 90 degrees; a value of 6 animates from 270 to 180.
        // Unmatched values animate from 90 to 0, so the 360 start for value 3 continues on from
        // that 0 position.
        switch (newVal)
        {
        case 3:
            fromRotation.z = 360;
            toRotation.z = 270;
            break;
        case 6:
            fromRotation.z = 270;
            toRotation.z = 180;
            break;
        case 9:
            fromRotation.z = 180;
            toRotation.z = 90;
            break;
        default:
            fromRotation.z = 90;
            toRotation.z = 0;
            break;
        }
        
        DoomClockAnimation anim = new DoomClockAnimation(fromRotation, toRotation);
        
        pendingAnimations.Enqueue(anim);
        if (pendingAnimations.Count == 1) // if there is only 1 animation, we have to start it now. Otherwise, end animation delegate starts new ones
        {
            StartAnimation(pendingAnimations.Peek());
        }
        
        // Returns the length of one step, not of the whole queue, so a caller that waits this long
        // may resume before earlier queued steps have finished.
        return kDoomClockAdvanceAnimationDuration;
    }
    
    public void SetEnabled(bool isEnabled)
    {
        buttonBG.controlIsEnabled = isEnabled;
        
        Color newColor;
        
        if (isEnabled)
        {
            newColor = GameController.kEnabledColor;
        }
        else
        {
            newColor = GameController.kDisableColor;
        }
        
        imageDayNight.SetColor(newColor);
    }
    
    /// <summary>
    /// Drops the finished head and starts the next step, which keeps the queue head equal to the
    /// running step.
    /// </summary>
    protected void AnimateDelegateEndRotation(EZAnimation anim)
    {
        pendingAnimations.Dequeue();
        if (pendingAnimations.Count > 0)
        {
            StartAnimation(pendingAnimations.Peek());
        }
    }
    
    protected void Localize()
    {
        
    }
    
    protected void StartAnimation(DoomClockAnimation toAnim)
    {
        // The sound plays at the start of every step, including queued ones.
        AudioManager.Instance.PlaySFx(AudioManager.Instance.headerDayNightChanged);

        AnimateRotation.Do(imageDayNight.gameObject, EZAnimation.ANIM_MODE.FromTo, 
            toAnim.fromVal, toAnim.toVal, 
            new EZAnimation.Interpolator(EZAnimation.bounceOut), kDoomClockAdvanceAnimationDuration, 0.0f, 
            null, AnimateDelegateEndRotation);
    }
}
