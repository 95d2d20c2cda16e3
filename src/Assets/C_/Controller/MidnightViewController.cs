/*
 * Runs the midnight screen as a chain of coroutines. StartSequence resets the widgets, lays out
 * every investigator except the active one, draws the next mythos card and collects the locations
 * with midnight effects. CoroutineInitialSequence then animates the clock and title, and
 * CoroutineProcessMythosEffect shows the card's immediate effects. Each NextSequence call runs
 * CoroutineNextEffect, which flies the visible effects into the header and waits until
 * numPendingAnimations reaches zero and no dialog shows. It then shows the next location or ends
 * the sequence. curLocationIndex decides both the next stage and whether posted notifications are
 * sourced from the mythos card or the current location.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MidnightViewController : MonoBehaviour
{
	/// <summary>
	/// Resource path of the background texture, applied to matBG both in StartSequence and in
	/// LoadTextures.
	/// </summary>
	private const string kBGStarSky = "Textures/Midnight";
	private const float kHandRotDur = 0.5f;
	private const float kMoveScaleDur = 0.5f;
	private const float kScaleEffectTextFadeDur = 0.5f;
	private const float kEffectShowScaleDur = 0.5f;
	private const float kEffectShowDelay = 0.5f;
	private const float kLocationIconScaleDur = 0.5f;
	/// <summary>
	/// Pause after each effect's header notification is posted, so successive notifications fly in
	/// one after another.
	/// </summary>
	private const float kHeaderNotificationWaitDur = 0.25f;
	
	#region Members
	
	public Material matBG;
	
	public List<InvestigatorSelectView> otherInvestigatorViews;
	public List<ResultView>             effectViews;
	
	public PackedSprite imageMidnightIcon;
	
	public GameObject     locationParent;
	public MeshFilter     meshLocationIcon;
	public SpriteText     textTitle, textEffectTitle, textNoEffectText;
	public GameObject     clockParent, clockHand;
	public UIButton       buttonNext;
	private MythosCard    curMythos;
	private List<Location> locationMidnights = new List<Location>();
	/// <summary>
	/// Index of the next location to show; 0 means the mythos stage is still current. With two
	/// locations, the first Next shows location 0 (index becomes 1), the second shows location 1
	/// (index becomes 2), and the third ends the sequence.
	/// </summary>
	private int           curLocationIndex;
	
	public HeaderNotificationView prefabNotificationView;
	/// <summary>
	/// Notifications still animating: each header post and each extra team notification increments
	/// it, and the two animation delegates decrement it. CoroutineNextEffect waits for it to reach
	/// zero.
	/// </summary>
	private int numPendingAnimations;

	/// <summary>
	/// Location whose effect is on screen; LoadTextures reapplies its icon, and it becomes the
	/// notification source once curLocationIndex is above 0.
	/// </summary>
	private Location currentProcessingLocation;
	private bool isVisible;
	
	#endregion
	
	// Anims members
	
	private Vector3 clockStartPos     = new Vector3(0,4.3f,5);
	private Vector3 clockFinalPos     = new Vector3(9.25f,7.1f,5);
	private Vector3 clockStartScale   = new Vector3(2f,2f,1f);
	private Vector3 clockFinalScale   = new Vector3(1f,1f,1f);
	private Vector3 clockHandStartRot = new Vector3(0,0,40f);
	private Vector3 clockHandFinalRot = new Vector3(0,0,0);
	private Color   colorFadeOut      = new Color(1,1,1,0f);
	private Color   colorFadeIn       = new Color(1,1,1,1f);
	
	/// <summary>
	/// Vector3 values convert implicitly to Vector2 (z dropped); these are the ends of the
	/// horizontal span that effect views are laid out along.
	/// </summary>
	private Vector2 effectsLeft        = new Vector3(-6f,0f);
	private Vector2 effectsRight       = new Vector3(6f,0f);
	/// <summary>
	/// Effect views, the no-effect text and the location icon all grow from zero to full scale.
	/// </summary>
	private Vector3 effectStartScale   = new Vector3(0f,0f,1);
	private Vector3 effectEndScale     = new Vector3(1,1,1);
	
	#region Getters
	
	public bool IsVisible {
		get { return isVisible; }	
	}
	
	#endregion

	#region Entry Points
	
	/// <summary>
	/// Span for the other investigators' views; the z value becomes each view's depth.
	/// </summary>
	private Vector3 v3OtherInvestigatorsStart = new Vector3(-4.5f,-7.8f,8.67f);
	private Vector3 v3OtherInvestigatorsEnd   = new Vector3(4.5f,-7.8f,8.67f);

	public void StartSequence() {
		isVisible = true;
		curLocationIndex = 0;
		ResetAll();
		
		ResourceWrapper.Instance.SetMaterialTexture(kBGStarSky,matBG);
		
		GameModel modelRef = GameModel.Instance;
		modelRef.IsMidnight = true;
		
		List<Investigator> invesList = new List<Investigator>();
		List<Investigator> allInvestigators = modelRef.GetAllInvestigators();
		foreach (Investigator inves in allInvestigators) {
			if (inves == modelRef.ActiveInvestigator) {
				continue;
			}
			invesList.Add(inves);
		}
		// One point per listed investigator; the loop below reads only indices below
		// invesList.Count.
		List<Vector2> layoutPoints = LayoutHelper.GridPyramid2DLayoutObjects(invesList.Count,v3OtherInvestigatorsStart,v3OtherInvestigatorsEnd,1,3);
		InvestigatorSelectView curDetail = null;
		for (int i = 0; i < otherInvestigatorViews.Count; ++i) {
			curDetail = otherInvestigatorViews[i];
			// Views beyond the investigator count are deactivated, which CoroutineNextEffect later
			// uses to skip them; investigators beyond the view count get no view.
			if (i >= invesList.Count) {
				curDetail.gameObject.SetActiveRecursively(false);
				continue;
			}
			curDetail.gameObject.SetActiveRecursively(true);
			curDetail.LoadInvestigator(invesList[i]);
			curDetail.transform.localPosition = new Vector3(layoutPoints[i].x,layoutPoints[i].y,v3OtherInvestigatorsStart.z);
			curDetail.SetButtonSelectable(false);
		}
		
		// The card is drawn first, so curMythos holds the newly active card.
		modelRef.NextMythosCard();
		curMythos = modelRef.ActiveMythos;
		
		locationMidnights.Clear();
		locationMidnights.AddRange(modelRef.GetLocationsWithMidnightEffects());
		textTitle.Text = Localization.GetString(Localization.StringKey.UI_Midnight_Title);
		
		StartCoroutine(CoroutineInitialSequence());
	}
	
	/// <summary>
	/// The Next button is hidden first, so it cannot start a second CoroutineNextEffect that would
	/// post the same effects again; the coroutine stages turn it back on.
	/// </summary>
	public void NextSequence() {
		buttonNext.gameObject.SetActiveRecursively(false);
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogMidnightNext);
		StartCoroutine(CoroutineNextEffect());
	}

	/// <summary>
	/// Restores textures after Cleanup; the location icon is only reapplied once a location stage
	/// has started.
	/// </summary>
	public void LoadTextures() {
		ResourceWrapper.Instance.SetMaterialTexture(kBGStarSky,matBG);
		
		if (currentProcessingLocation != null) {
			string resourcePath = QuickIconView.ConvertLocationToResourceIconPath(currentProcessingLocation.ID);
			ResourceWrapper.Instance.SetMaterialTexture(resourcePath, meshLocationIcon.renderer.sharedMaterial);
		}
	}
	
	public void Cleanup() {
		matBG.mainTexture = null;
	}

	#endregion
	
	#region Animation Delegates
	
	// Invoked after header flies in animation completes
	protected void AnimationDelegateHeaderAnimationDone() {
		// Paired with the numPendingAnimations++ after each AnimateAndPostNotification call.
		numPendingAnimations--;
	}
	
	
	
	private float kExtraNotificationOffsetZ = -1f;
	/// <summary>
	/// Maps each flying team-notification copy to the investigator view it lands on; filled in
	/// CoroutineNextEffect and read when that copy's animation ends.
	/// </summary>
	private Dictionary<HeaderNotificationView,InvestigatorSelectView> teamNotifications = new Dictionary<HeaderNotificationView, InvestigatorSelectView>();
	
	/// <summary>
	/// Fires when a copy's scale-down ends: it applies the notification to the target investigator
	/// view, reloads that view, destroys the copy and releases one pending count.
	/// </summary>
	protected void AnimationDelegateExtraNotificationDone(EZAnimation anim) {
		HeaderNotificationView thisObj = ((GameObject)anim.GetSubject()).GetComponent<HeaderNotificationView>();
		InvestigatorSelectView myInvesSelect = teamNotifications[thisObj];
		myInvesSelect.TempApplyNotification(thisObj.ModelObject);
		myInvesSelect.ReloadInvestigator();
		
		GameObject.Destroy(thisObj.gameObject);
		
		numPendingAnimations--;
	}
	
	#endregion
	
	/// <summary>
	/// Returns the clock to its large centred start pose and hides everything else before the intro
	/// animation.
	/// </summary>
	protected void ResetAll() {
		textNoEffectText.Hide(true);
		foreach (ResultView curView in effectViews)  {
			curView.SetVisible(false);
		}
		
		clockParent.SetActiveRecursively(true);
		clockParent.transform.localPosition = clockStartPos;
		clockParent.transform.localScale    = clockStartScale;
		
		textTitle.Hide(true);
		textEffectTitle.Hide(true);
		imageMidnightIcon.Hide(true);
		
		locationParent.SetActiveRecursively(false);
		buttonNext.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Hides the clock and the previous stage's texts, effect views and Next button before a
	/// location is shown.
	/// </summary>
	protected void ResetForLocationEffect() {
		clockParent.SetActiveRecursively(false);
		
		textEffectTitle.Hide(true);
		textNoEffectText.Hide(true);
		
		locationParent.SetActiveRecursively(false);
		buttonNext.gameObject.SetActiveRecursively(false);
		
		foreach (ResultView curView in effectViews)  {
			curView.SetVisible(false);
		}
	}
	
	/// <summary>
	/// Timing: the hand turns over 0.5s. After 0.5s the chime plays, the clock moves and shrinks
	/// into the corner, and the icon and title fade in over 0.5s. After a further 0.7s the mythos
	/// effects start.
	/// </summary>
	protected IEnumerator CoroutineInitialSequence() {
		AnimateRotation.Do(clockHand, EZAnimation.ANIM_MODE.FromTo, clockHandStartRot, clockHandFinalRot, EZAnimation.linear, kHandRotDur);
		
		yield return new WaitForSeconds(0.5f);		
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogMidnightChime);
		
		AnimatePosition.Do(clockParent,EZAnimation.ANIM_MODE.FromTo,clockStartPos,clockFinalPos,EZAnimation.linear,kMoveScaleDur);
		AnimateScale.Do(clockParent,EZAnimation.ANIM_MODE.FromTo,clockStartScale,clockFinalScale,EZAnimation.linear,kMoveScaleDur);
		
		imageMidnightIcon.Hide(false);
		FadeSprite.Do(imageMidnightIcon,EZAnimation.ANIM_MODE.FromTo,colorFadeOut,colorFadeIn,EZAnimation.linear, 0.5f);
		
		textTitle.Hide(false);
		FadeText.Do(textTitle,EZAnimation.ANIM_MODE.FromTo,colorFadeOut,colorFadeIn,EZAnimation.linear, 0.5f);
		
		yield return new WaitForSeconds(0.5f + 0.2f);
		
		StartCoroutine(CoroutineProcessMythosEffect());
	}
	
	protected IEnumerator CoroutineNextEffect() {
		HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
		
		foreach (ResultView curView in effectViews) {
			if (!curView.IsVisible) {
				continue;
			}
			curView.SetVisible(false);
	        
			GameNotification toPostNotification = curView.ModelNotification;
			// The index is incremented as each location starts, so 0 means mythos effects and
			// anything higher means the current location; the cast gives both branches of the
			// conditional a common type.
			toPostNotification.Source = (curLocationIndex > 0) ? (object)currentProcessingLocation : curMythos;
			// Screen position of the effect view, so the header animation starts where the effect
			// was displayed.
			Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(curView.gameObject.transform.position);
			hVC.AnimateAndPostNotification(toPostNotification,new Vector2(screenPos.x,screenPos.y),AnimationDelegateHeaderAnimationDone);
	        numPendingAnimations++;
			
			yield return new WaitForSeconds(kHeaderNotificationWaitDur);
			
			#region Extra Team Notifications
			GameNotification noteToPost = curView.ModelNotification;
			// Team-wide effects also fly a copy to every active other-investigator view, each
			// adding one pending animation.
			if (noteToPost.ID == GameNotification.GameNotificationType.SanityAll || noteToPost.ID == GameNotification.GameNotificationType.StaminaAll || noteToPost.ID == GameNotification.GameNotificationType.TrophyAll) {
				foreach (InvestigatorSelectView toAffect in otherInvestigatorViews) {
					if (!toAffect.gameObject.active) {
						continue; // Not in use
					}
					
					GameObject newObj = (GameObject)Instantiate(prefabNotificationView.gameObject);
															
					Vector3 startPos = curView.gameObject.transform.position;
					startPos.z += kExtraNotificationOffsetZ;
					Vector3 endPos = toAffect.transform.position;
					endPos.z += kExtraNotificationOffsetZ;
					HeaderNotificationView newObjComp = newObj.GetComponent<HeaderNotificationView>();
					newObjComp.LoadNotification(noteToPost);
					// The copy moves over kHeaderNotificationPosDur, then the scale-down starts
					// after that same delay; its completion calls
					// AnimationDelegateExtraNotificationDone.
					AnimatePosition.Do(newObj,EZAnimation.ANIM_MODE.FromTo,startPos,endPos,EZAnimation.cubicIn,HeaderViewController.kHeaderNotificationPosDur);
					AnimateScale.Do(newObj,EZAnimation.ANIM_MODE.To,new Vector3(0,0,0),EZAnimation.cubicIn,HeaderViewController.kHeadernotificationScaleDur,HeaderViewController.kHeaderNotificationPosDur,null,AnimationDelegateExtraNotificationDone);
					teamNotifications.Add(newObjComp,toAffect);
					numPendingAnimations++;
				}
			}
			#endregion
		}

		// Polled each frame until every notification has landed and any dialog has closed.
		while (numPendingAnimations > 0 || DialogViewController.Instance.DialogShowing()) {
			yield return null;
		}
		
		yield return new WaitForSeconds(1f);
		
		if (curLocationIndex < locationMidnights.Count) {
			ResetForLocationEffect();
			StartCoroutine(CoroutineProcessLocationEffect(locationMidnights[curLocationIndex]));
			++curLocationIndex;
		} else {
			// Only the flags are cleared after the last location; the view's objects are left as
			// they are.
			GameModel.Instance.IsMidnight = false;
			isVisible = false;
		}
	}
	
	protected IEnumerator CoroutineProcessMythosEffect() {
		textEffectTitle.Hide(false);
		textEffectTitle.Text = curMythos.ImmediateTitle;
		FadeText.Do(textEffectTitle, EZAnimation.ANIM_MODE.FromTo, colorFadeOut, colorFadeIn, EZAnimation.linear, 0.5f);
		
		yield return new WaitForSeconds(0.5f);
		
		List<GameNotification> effects = curMythos.Immediate;
		// An empty immediate list shows the no-effect text instead of effect views.
		if (effects.Count < 1) {
			textNoEffectText.Hide(false);
			AnimateScale.Do(textNoEffectText.gameObject,EZAnimation.ANIM_MODE.FromTo,effectStartScale,effectEndScale,EZAnimation.linear,0.5f);
			yield return new WaitForSeconds(0.5f);
		} else {
			// Effects beyond the number of effect views are never displayed.
			List<Vector2> layoutPoints = LayoutHelper.GridPyramid2DLayoutObjects(effects.Count,effectsLeft,effectsRight,1,effectViews.Count);
			
			for (int i = 0; i < effectViews.Count; ++i) {
				ResultView curEffectView = effectViews[i];
				if (i >= effects.Count) {
					curEffectView.SetVisible(false);
					continue;
				}
				curEffectView.SetVisible(true);
				curEffectView.LoadModel(effects[i]);
				curEffectView.transform.localPosition = layoutPoints[i];
				
				AnimateScale.Do(curEffectView.gameObject,EZAnimation.ANIM_MODE.FromTo,effectStartScale,effectEndScale,EZAnimation.linear,kEffectShowScaleDur);
				
				// Staggers the views: with three effects they appear at 0, 0.5 and 1.0s, and with
				// the 0.5s wait below, the Next button appears at 2.0s.
				yield return new WaitForSeconds(kEffectShowDelay);
			}
			yield return new WaitForSeconds(0.5f);
		}
		
		buttonNext.gameObject.SetActiveRecursively(true);
		yield return true;
	}
	
	/// <summary>
	/// Records the location for LoadTextures and for the notification source, then scales its icon
	/// in over 0.5s.
	/// </summary>
	protected IEnumerator CoroutineProcessLocationEffect(Location toProcess) {
		currentProcessingLocation = toProcess;
		string resourcePath = QuickIconView.ConvertLocationToResourceIconPath(toProcess.ID);
		ResourceWrapper.Instance.SetMaterialTexture(resourcePath, meshLocationIcon.renderer.sharedMaterial);
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogMidnightChime);
		
		locationParent.SetActiveRecursively(true);
		AnimateScale.Do(locationParent,EZAnimation.ANIM_MODE.FromTo,effectStartScale,effectEndScale,EZAnimation.linear,kLocationIconScaleDur);
		
		yield return new WaitForSeconds(0.5f);
		
		List<LocationEffect> locationEffects = toProcess.LocationEffects;
		
		// We either have ALL effects within a location to be midnight, or NONE, so we just have one badge for the
		// location that represents ALL of its individual effects
		LocationEffect effectToShow = null;
		// Only the first AtMidnight effect is shown; if there is none, just the icon and the Next
		// button appear.
		foreach (LocationEffect effect in locationEffects) {
			if (effect.Timing != LocationEffect.EffectTiming.AtMidnight) {
				continue;
			}
			effectToShow = effect; break;

		}
		if (effectToShow != null) {
			textEffectTitle.Hide(false);
			textEffectTitle.Text = effectToShow.EffectDescription;
			FadeText.Do(textEffectTitle, EZAnimation.ANIM_MODE.FromTo, colorFadeOut, colorFadeIn, EZAnimation.linear, 0.5f);
			yield return new WaitForSeconds(0.5f);
			
			List<GameNotification> effects = effectToShow.Effects;

			List<Vector2> layoutPoints = LayoutHelper.GridPyramid2DLayoutObjects(effects.Count,effectsLeft,effectsRight,1,effectViews.Count);
			
			for (int i = 0; i < effectViews.Count; ++i) {
				ResultView curEffectView = effectViews[i];
				if (i >= effects.Count) {
					curEffectView.SetVisible(false);
					continue;
				}
				curEffectView.SetVisible(true);
				curEffectView.LoadModel(effects[i]);
				curEffectView.transform.localPosition = layoutPoints[i];
				
				AnimateScale.Do(curEffectView.gameObject,EZAnimation.ANIM_MODE.FromTo,effectStartScale,effectEndScale,EZAnimation.linear,kEffectShowScaleDur);
				
				yield return new WaitForSeconds(kEffectShowDelay);
			}
			yield return new WaitForSeconds(0.5f);
		}
		
		buttonNext.gameObject.SetActiveRecursively(true);
		yield return null;
	}
}
