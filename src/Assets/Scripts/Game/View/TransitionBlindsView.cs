/*
 * Moves a pair of shades, one above the view and one below it, to a shared coverage fraction. Both
 * public methods turn the fraction into local y positions and stop any running tweens. Each shade
 * is then either snapped or tweened into place, and the visible flag is updated. The tween handles
 * are kept so that later calls can stop them.
 */
using UnityEngine;


public class TransitionBlindsView : MonoBehaviour 
{
	public GameObject goShadeTop;
	public GameObject goShadeBottom;

	bool isVisible;
	AnimatePosition animCurrentTop;
	AnimatePosition animCurrentBottom;

	/// <summary>
	/// At 100% each shade sits at its show position; at 0% it sits 10.5 units further out, at its
	/// hide position.
	/// </summary>
	float yTopShow=5f;
	float yTopHide=15.5f;
	float yBotShow=-5f;
	float yBotHide=-15.5f;
	const float standardSpeedPerSecond=22f;

	public bool IsVisible
	{
		get{return(isVisible);}
	}
	
	/// <summary>
	/// With showPercent 0.5, the top shade goes to 5+10.5*0.5=10.25 and the bottom shade to -10.25.
	/// </summary>
	public void SetBlindsPercent(float showPercent, bool withAnimation, float durSecs, float delaySecs)
	{	
		// Any delay at or below 0.01 s is raised to 0.01 s.
		if (delaySecs<=0.01f)
		{
			delaySecs=0.01f;
		}

		if (animCurrentTop!=null)
		{
			animCurrentTop.Stop();
		}
		
		// Animate top
		Vector3 topPos=goShadeTop.transform.localPosition;
		float ytopDiff=yTopHide-yTopShow;
		topPos.y=yTopShow+(ytopDiff*(1.0f-showPercent));
		if (withAnimation)
		{
			animCurrentTop=AnimatePosition.Do(goShadeTop,EZAnimation.ANIM_MODE.To,topPos,EZAnimation.linear,durSecs,delaySecs,null,AnimationDelegateBlindsDoneAnimating); 
		}
		else
		{
			goShadeTop.transform.localPosition=topPos;
		}

		// Animate bottom
		if (animCurrentBottom!=null)
		{
			animCurrentBottom.Stop();
		}
		Vector3 bottomPos=goShadeBottom.transform.localPosition;
		float yBotDiff=yBotHide-yBotShow;
		bottomPos.y=yBotShow+(yBotDiff*(1.0f-showPercent));
		if (withAnimation)
		{
			animCurrentBottom=AnimatePosition.Do(goShadeBottom,EZAnimation.ANIM_MODE.To,bottomPos,EZAnimation.linear,durSecs,delaySecs,null,AnimationDelegateBlindsDoneAnimating); 
		}
		else
		{
			goShadeBottom.transform.localPosition=bottomPos;
		}

		// Play sound
		if (showPercent>0.85f)
		{
			// Positions are read before a tween has moved the shades. Without animation they
			// already equal their targets, so only animated calls that move both shades more than
			// 1 unit play the sound.
			if (Mathf.Abs(goShadeTop.transform.localPosition.y-topPos.y)>1f)
			{
				if (Mathf.Abs(goShadeBottom.transform.localPosition.y-bottomPos.y)>1f)
				{
					AudioManager.Instance.PlaySFx(AudioManager.Instance.transitionBlindsMove);
				}
			}
		}

		if (showPercent>0.01)
		{
			isVisible=true;
		}
		else
		{
			isVisible=false;
		}
	}	
	
	public float AnimateBlindsStandardSpeed(float showPercent)
	{
		float durSecs=0;

		if (animCurrentTop!=null)
		{
			animCurrentTop.Stop();
		}
		if (animCurrentBottom!=null)
		{
			animCurrentBottom.Stop();
		}

		// Animate top
		Vector3 topPos=goShadeTop.transform.localPosition;
		float ytopDiff=yTopHide-yTopShow;
		topPos.y=yTopShow+(ytopDiff*(1.0f-showPercent));
		
		float ytopDist=Mathf.Abs(goShadeTop.transform.localPosition.y-topPos.y);


		// At 22 units per second, a full 10.5-unit move takes about 0.48 s, which is past the 0.4
		// s sound threshold.
		float durTop=ytopDist/standardSpeedPerSecond;

		
		// Animate bottom
		Vector3 bottomPos=goShadeBottom.transform.localPosition;
		float yBotDiff=yBotHide-yBotShow;
		bottomPos.y=yBotShow+(yBotDiff*(1.0f-showPercent));
		
		float yBotDist=Mathf.Abs(goShadeBottom.transform.localPosition.y-bottomPos.y);
		
		
		float durBottom=yBotDist/standardSpeedPerSecond;

		// Use the longer time of the two
		durSecs=Mathf.Max(durTop,durBottom);

		if (durSecs>0.4f)
		{
			AudioManager.Instance.PlaySFx(AudioManager.Instance.transitionBlindsMove);
		}

		animCurrentTop=AnimatePosition.Do(goShadeTop,EZAnimation.ANIM_MODE.To,topPos,EZAnimation.linear,durSecs,0.01f,null,AnimationDelegateBlindsDoneAnimating); 
		animCurrentBottom=AnimatePosition.Do(goShadeBottom,EZAnimation.ANIM_MODE.To,bottomPos,EZAnimation.linear,durSecs,0.01f,null,AnimationDelegateBlindsDoneAnimating); 



		if (showPercent>0.1f)
		{
			isVisible=true;
		}
		else
		{
			isVisible=false;
		}
		// The returned wait is 0.1 s longer than the tween duration.
		return(durSecs+0.1f);
	}	
	

	protected void AnimationDelegateBlindsDoneAnimating(EZAnimation anim)
	{
		// Any finished animation other than the current top one clears the bottom handle.
		if (anim==animCurrentTop)
		{
			animCurrentTop=null;
		}
		else
		{
			animCurrentBottom=null;
		}
	}
}
