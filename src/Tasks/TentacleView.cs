/*
 * Switches a list of tentacle sprites and a button between shown and hidden. Show unhides them,
 * plays the appear animation and fades the button in, while Hide plays that animation in reverse
 * and fades the button out. Completion callbacks check the shared isHiding flag, so sprites and
 * the button are hidden only after their hiding animations end.
 */
using UnityEngine;
using System.Collections.Generic;

public class TentacleView : MonoBehaviour
{
    // Constants
    static string kTentacleShow = "Appear";
    
    
    // Public variables
    public List<PackedSprite> tentacles;
    public UIButton buttonTerror;
    
    // Private variables
    bool isHiding;
    FadeSprite animIcon;

    // Mono Behavior
    // Use this for initialization
    void Start ()
    {
        foreach (PackedSprite tent in tentacles)
        {
            tent.SetAnimCompleteDelegate(AnimationDelegateDone);
            tent.Hide(true);
            // This is set only inside the loop, so with an empty tentacles list isHiding stays
            // false and the first Show returns false.
            isHiding = true;
        }
        buttonTerror.Hide(true);
    }
    
    // My functions
    public bool Show()
    {
        if (isHiding)
        {
            // we need to show
            isHiding = false;
            foreach (PackedSprite tent in tentacles)
            {
                tent.Hide(false);
                tent.PlayAnim(kTentacleShow);
            }
            buttonTerror.Hide(false);
            // Any fade still running is stopped, so only the new fade drives the button's color.
            if (null != animIcon)
            {
                animIcon.Stop();
            }
            animIcon = FadeSprite.Do(buttonTerror, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 1), EZAnimation.cubicIn, 0.5f, 0.0f, null, AnimationDelegateIconDone);
            return true;
        }
        return false;
    }
    
    public bool Hide()
    {
        if (!isHiding)
        {
            isHiding = true;
            foreach (PackedSprite tent in tentacles)
            {
                tent.PlayAnimInReverse(kTentacleShow);
            }
            if (null != animIcon)
            {
                animIcon.Stop();
            }
            animIcon = FadeSprite.Do(buttonTerror, EZAnimation.ANIM_MODE.To, new Color(1, 1, 1, 0), EZAnimation.cubicIn, 0.5f, 0.0f, null, AnimationDelegateIconDone);
            return true;
        }
        return false;
    }
    
    // animation delegates
    protected void AnimationDelegateIconDone(EZAnimation anim)
    {
        if (isHiding)
        {
            buttonTerror.Hide(true);
        }
        animIcon = null;
    }
    
    /// <summary>
    /// Runs when a tentacle animation ends; while hiding, it hides the sprite once the reverse play
    /// finishes.
    /// </summary>
    protected void AnimationDelegateDone(SpriteBase doneAnim)
    {
        if (isHiding)
        {
            doneAnim.Hide(true);
        }
    }
}
