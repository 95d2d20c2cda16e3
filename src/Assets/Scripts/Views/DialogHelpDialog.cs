using UnityEngine;

// Conveniently name "HelpController", but the HelpMenu prefab word AWESOME.
public class DialogHelpDialog : DialogBase 
{
	// Short-cut reference to the help controller.
	public HelpViewController helpController;
	
	// The last used index, just incase this dialog is opened again after last time.
	private int lastUsedIndex;
	
	public void Start() {

	}

	/// <summary>
	/// vDefaultPos is re-read from the current localPosition on every Show, so the dialog must sit
	/// at its onscreen spot when this is called.
	/// </summary>
	public override void Show() {
		base.gameObject.SetActiveRecursively(true);
		// Cache off the vDefault seeing as we are OVERRIDING IT???
		this.vDefaultPos = base.gameObject.transform.localPosition;

		Vector3 vOffscreenPos = this.vDefaultPos;
		vOffscreenPos.y += kDefaultShowYOffset;
		
		Vector3 vOnscreenPos = this.vDefaultPos;
		
		base.gameObject.transform.localPosition = vOffscreenPos;
		// Starts offset on y by kDefaultShowYOffset and slides back to its rest position after a
		// 0.5 s delay.
		AnimatePosition.Do(base.gameObject, EZAnimation.ANIM_MODE.FromTo, vOffscreenPos, vOnscreenPos, EZAnimation.linear, kDefaultShowDuration, 0.5f, null, null);
		
		// Added on every Show and removed in HelpClosed. Two Shows without a close would add the
		// handler twice.
		this.helpController.Close += this.HelpClosed;
		
		// Activates the menu in case it is not on already for any reason.
		// I think I might have been forgetting to call it this whole time. HAH
		helpController.PopulateList();
		// Restored after PopulateList so the index applies to the filled list.
		this.helpController.CurrentHelpIndex = this.lastUsedIndex;
	}

	protected void HelpClosed() {
		this.helpController.Close -= this.HelpClosed;
		// Saved here, before the hide delegate calls CleanupMemory.
		this.lastUsedIndex = this.helpController.CurrentHelpIndex;
		
		Vector3 vOffscreenPos = this.vDefaultPos;
		vOffscreenPos.y += kDefaultShowYOffset;
		
		AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, vOffscreenPos, EZAnimation.linear, kDefaultShowDuration, 0.0f, null, AnimationDelegateHideAnimationDone);
	}
	
	protected override void AnimationDelegateHideAnimationDone(EZAnimation anim) {
		this.helpController.CleanupMemory();
		base.AnimationDelegateHideAnimationDone(anim);
	}
}
