/*
 * Drives the dice-area visuals through three states: hidden, a drop portal that accepts dice, and
 * roll mode with the glowing book and the roll button. SetHidden, SetPortalActive and
 * SetDiceRollActive each set button, glow, particle and drop flags directly, and play the portal
 * entry or exit animations only when the state actually changes. Animations that end by themselves
 * are tracked in currentAnimations and remove themselves through
 * AnimationDelegateAnimationToRemove. StartDieDestroyedAnimation moves and tints the portal, and
 * SetPortalActive moves it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiceActionView : MonoBehaviour
{
    public DieDropTargetView dropView;
	public PackedSprite imagePortal;
	public BoxCollider vortexInteractArea;
    public UIButton buttonRoll;
	public SimpleSprite imageGlow;
	public FadeSprite animationBookGlow;
	public ParticleEmitter particleBookActive;


	/// <summary>
	/// Holds the running portal animations so a state change can stop them; each entry leaves the
	/// list through its completion delegate.
	/// </summary>
	public List<EZAnimation> currentAnimations = new List<EZAnimation>();
	
	/// <summary>
	/// Starts as Hidden, so the first SetPortalActive or SetDiceRollActive call always runs its
	/// entry branch.
	/// </summary>
	protected DiceActionStates currentState = DiceActionStates.Hidden;
	
	/// <summary>
	/// Pushes the portal one unit along negative z while it plays the detonation; SetPortalActive
	/// restores v3PortalOffset.
	/// </summary>
	protected Vector3 v3ExplosionOffset = new Vector3(0.0f, 0.0f, -1.0f);
	protected Vector3 v3PortalOffset = new Vector3(0.0f, 0.0f, 0.0f);

	protected enum DiceActionStates
	{
		Portal = 0,
		Roll,
		Hidden
	};
	
	public void SetHidden()
	{
		currentState = DiceActionStates.Hidden;
        dropView.DropsAllowed = false;
		imagePortal.Hide(true);
        buttonRoll.Hide(true);
		imageGlow.Hide(true);
		particleBookActive.emit = false;
	}
	
	public void SetPortalActive()
	{
		imageGlow.Hide(true);
		buttonRoll.Hide(true);
		dropView.DropsAllowed = true;
		particleBookActive.emit = false;
		
        // The button is disabled as well as hidden, so it cannot be used until SetDiceRollActive
        // turns it back on.
        buttonRoll.controlIsEnabled = false;	
		
		// Reset new animations
		imagePortal.transform.localPosition = v3PortalOffset;
		
		// Calling this again while already in Portal only reapplies the flags above and the
		// position reset, without restarting the entry animation.
		if(currentState != DiceActionStates.Portal)
		{
			StopAllAnimations();
			
			// Reactivates the drop view, which AnimationDelegatePortalInvisible deactivates when
			// the portal leaves.
			dropView.gameObject.SetActiveRecursively(true);
			imagePortal.Hide(false);
			vortexInteractArea.enabled = true;

			// The colour is set to opaque white before the fade, which undoes the tint that
			// StartDieDestroyedAnimation may have applied.
			imagePortal.SetColor(new Color(1.0f,1.0f,1.0f,1.0f));
			currentAnimations.Add(FadeSprite.Do(imagePortal, EZAnimation.ANIM_MODE.To, new Color(1.0f,1.0f,1.0f,1.0f), EZAnimation.linear, 0.5f,
												0.0f, null, AnimationDelegateAnimationToRemove));
			// Scales from 0 to 1 over 0.5 seconds so the portal grows into place.
			currentAnimations.Add(AnimateScale.Do(imagePortal.gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), EZAnimation.linear, 0.5f, 0.0f, null, AnimationDelegateAnimationToRemove));
			imagePortal.PlayAnim((int)PortalAnimations.Display);
			
			currentState = DiceActionStates.Portal;
		}
	}
	
	public void SetDiceRollActive()
	{
		dropView.DropsAllowed = false;
		vortexInteractArea.enabled = false;

		// Reset new animations
		if(currentState == DiceActionStates.Portal)
		{
			// Leaving Portal fades the portal to alpha 0 and scales it to 1.5 after a 0.2 second
			// delay; the scale's end delegate then deactivates the drop view.
			StopAllAnimations();
			
			currentAnimations.Add(FadeSprite.Do(imagePortal, EZAnimation.ANIM_MODE.To, new Color(1.0f,1.0f,1.0f,0.0f), EZAnimation.linear, 0.5f,
												0.0f, null, AnimationDelegateAnimationToRemove));
			currentAnimations.Add(AnimateScale.Do(imagePortal.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.5f,1.5f,1.5f), EZAnimation.linear, 0.5f, 
												0.2f, null, AnimationDelegatePortalInvisible));
			imagePortal.PlayAnim((int)PortalAnimations.Display);
		}
		else
		{
			// From Hidden or Roll there is no exit animation, so the portal is simply hidden.
			imagePortal.Hide(true);
		}
		
		if(currentState != DiceActionStates.Roll)
		{
			imageGlow.Hide(false);			
			// The glow animation goes into its own field rather than into currentAnimations, so
			// StopAllAnimations does not stop it.
			animationBookGlow = FadeSprite.Do(imageGlow, EZAnimation.ANIM_MODE.FromTo, new Color(1.0f,1.0f,1.0f,0.0f), new Color(1.0f,1.0f,1.0f,1.0f), EZAnimation.cubicOut, -1.0f, 0.0f, null, AnimationDelegateAnimationToRemove);

			particleBookActive.emit = true;
			buttonRoll.Hide(false);
			buttonRoll.controlIsEnabled = true;

			currentState = DiceActionStates.Roll;
		}
	}
	
	public void StartDieDestroyedAnimation(Die destroyedDie)
	{
		Color explodeColor;
		
		// Uses the die's Rolling colour for its type as the explosion tint.
		explodeColor = DieView.GetColorForDieState(destroyedDie.Type, Die.DieState.Rolling);
		
		imagePortal.transform.localPosition = v3ExplosionOffset;
			
		imagePortal.SetColor(explodeColor);
			
		imagePortal.PlayAnim((int)PortalAnimations.Detonation);
		// Registers AnimationDelegateExplosionDone to run when the portal animation completes;
		// that handler has an empty body.
		imagePortal.SetAnimCompleteDelegate(AnimationDelegateExplosionDone);
	}
	
	protected void AnimationDelegateExplosionDone(SpriteBase root)
	{
	}
	
	protected void AnimationDelegatePortalInvisible(EZAnimation anim)
	{
        dropView.gameObject.SetActiveRecursively(false);
        imagePortal.StopAnim();
		AnimationDelegateAnimationToRemove(anim);
	}
	
	protected void AnimationDelegateAnimationToRemove(EZAnimation toRemove)
	{
		currentAnimations.Remove(toRemove);
	}
	
	protected void StopAllAnimations()
	{
		// This loop advances only as entries leave the list, which
		// AnimationDelegateAnimationToRemove does when it runs as an animation's completion
		// delegate.
		while(currentAnimations.Count>0)
			currentAnimations[0].Stop();
		currentAnimations.Clear();
	}
}
