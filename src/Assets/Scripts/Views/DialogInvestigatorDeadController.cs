using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// This dialog is for investigators that have met their demise at the hands of the ancient one.
public class DialogInvestigatorDeadController : DialogBase {
	
	// The material file path for the death material.
	private const string kMatDeathResource = "Textures/InvestigatorDeath";
	

	// Even though the InvestigatorStatus enum doesn't have this yet, could be done like that.
	private const string kDeathString = "Dead";
	private const string kInsaneString = "Insane";
	
	/// <summary>
	/// Also the length of the stamp's rotate and scale animations below.
	/// </summary>
	private const float kDesaturationTime = 0.5f;
	private const float kStampDuration 	= 0.5f;
	
	/// <summary>
	/// Fraction the blinds close while the dialog plays. The coroutine closes them fully (1.0) at
	/// the end.
	/// </summary>
	private const float kShadesPercent = 0.4f;	
	
	public Material matBG;			// The dialog bg gets much darker.
	public MeshFilter meshInvestigatorImage;	// The picture that is shown for the investigator.
	public PackedSprite imageStatus;	// The status with the death icon (and alpha)

	public PackedSprite imageStamp;		// The Stamp of DOOM image.

	public Material matDeath;		// All of the icons on this dialog have the same gradient.

	// Positions and timings used by the animations.
	private Vector3 v3InvestigatorStartPos 		= new Vector3(25.0f, -6.0f, 0.0f);		// pos the image starts out at offscreen
	private Vector3 v3InvestigatorStopPos		= new Vector3(0.0f, -6.0f, 0.0f);		// Pos the image stops at on "screen"
	private float kInvestigatorPosDur 	= 0.5f;									// How long it takes to "say" the person onscreen
	
	private Vector3 v3StampStartRotation		= new Vector3(0.0f, 0.0f, 80.0f);		// Original rotation before animation
	private Vector3 v3StampEndRotation		= new Vector3(0.0f, 0.0f, -20.0f);		// Final rotation before animation off screen.

	private Vector3 v3StampStartScale 			= new Vector3(2.0f, 2.0f, 1.0f);		// Stamp starts this swole (smaller is swoler)
	private Vector3 v3StampEndScale				= new Vector3(1.0f, 1.0f, 1.0f);		// Stamp ends this...proportionate(original) size
	// A list of pending investigators to show
	private Queue<Investigator> pendingDeaths = new Queue<Investigator>();
	
	// The investigator this dialog is set up for.
	private Investigator modelLoading;
	
	// Called by the controller to set things up before Show()
	public void LoadModel(Investigator toLoad) {
		// Show dequeues, so every Show needs a prior LoadModel. Dequeue on an empty queue throws
		// InvalidOperationException. modelLoading is overwritten by the dequeue in Show.
		this.pendingDeaths.Enqueue(toLoad);
		this.modelLoading = toLoad;
	}
	
	/// <summary>
	/// On resume the textures are set again, using modelLoading, which must already be set.
	/// </summary>
	private void OnApplicationPause(bool isPaused) {
		if (isPaused == false) {
			this.LoadTextures();
		}
	}
	
	public override void Show() {
		
		// Retrieve the investigator data.
		// Sets up the images and text.
		this.modelLoading = this.pendingDeaths.Dequeue();
		
		// Turn this damn gameobject on.
		base.gameObject.SetActiveRecursively(true);
		
		// Must follow the dequeue because it reads modelLoading.ID for the hero texture.
		this.LoadTextures();

		// Make sure the lights are out of this room.
		matBG.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		
		// Reset position of the image to be off screen.
		this.meshInvestigatorImage.gameObject.transform.localPosition = this.v3InvestigatorStartPos;
		
		// Set the name text.
		this.textTitle.Text = this.modelLoading.Name;
		// Hide the two pretty pictures.
		this.imageStamp.Hide(true);
		this.imageStatus.Hide(true);
		
		// Setup the other stuff
		StartCoroutine("CoroutineDisplayStatus");
	}
	
	// Called when the application is waking back up to refresh 'materials' (not their resources, mind you).
	protected void LoadTextures() {
		// Set up the death texture, just to be sure its not cleared when paused.
		ResourceWrapper.Instance.SetMaterialTexture(kMatDeathResource, this.matDeath);
		

		// Load the BG
		string bgFilepath = QuickIconView.ConvertLocationToResourceBGPath(Location.LocationID.WhenNightFalls);
		ResourceWrapper.Instance.SetMaterialTexture(bgFilepath, this.matBG);
		
		// Load the Investigator.
		string heroFilepath = QuickIconView.ConvertInvestigatorToHeroResourceName(this.modelLoading.ID);
		ResourceWrapper.Instance.SetMaterialTexture(heroFilepath, this.meshInvestigatorImage.renderer.sharedMaterial);
	}
	
	/// <summary>
	/// Runs the sequence in order: partial blinds, slide in, desaturate, status and stamp, hold,
	/// full blinds, cleanup.
	/// </summary>
	protected IEnumerator CoroutineDisplayStatus() {

		// Grab the header, attached to the blinds transition.
		HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
		
		// We don't do anything until the blinds are closed.
		yield return new WaitForSeconds(hVC.transitionBlinds.AnimateBlindsStandardSpeed(kShadesPercent));
		
		// Start the investigator animation.
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorLostEnterInvestigator);
		
		// Slide the image on the end of the white card.
		AnimatePosition.Do(this.meshInvestigatorImage.gameObject, EZAnimation.ANIM_MODE.FromTo, this.v3InvestigatorStartPos, this.v3InvestigatorStopPos, EZAnimation.cubicOut, kInvestigatorPosDur, 0.0f, null, null);
		
		// Waits exactly the slide duration, so the next sound plays as the image stops.
		yield return new WaitForSeconds(kInvestigatorPosDur);
		
		// Next portion
		// Play a sound
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorLostInvestigatorStop);
		
		// Desaturate the image next.
		float startTime = Time.time;
		// per runs from 0 toward 1 over kDesaturationTime. At 0.25s of 0.5s, _Color is 0.5.
		while ((Time.time - startTime) < kDesaturationTime) {
			float per = (Time.time - startTime) / kDesaturationTime;
			// Changes the shared material, so every renderer using it is affected. It is reset to
			// 1 during cleanup.
			this.meshInvestigatorImage.renderer.sharedMaterial.SetFloat("_Color", 1.0f-per);
			yield return null;
		}
		
		// Just in case its still color but it should be completely black and white.
		// Important on low-framerate devices.
		this.meshInvestigatorImage.renderer.sharedMaterial.SetFloat("_Color", 0.0f);
		
		// Next portion begins.
		// Update the textures to the correct result
		if (this.modelLoading.Status == Investigator.InvestigatorState.Deceased) {
			// Any state other than Deceased shows the Insane animation. These strings must match
			// the animation names on both sprites.
			this.imageStatus.PlayAnim(kDeathString);
			this.imageStamp.PlayAnim(kDeathString);
			AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorLostDead);
		}
		else {
			this.imageStatus.PlayAnim(kInsaneString);
			this.imageStamp.PlayAnim(kInsaneString);
			AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorLostInsane);
		}
		
		this.imageStatus.Hide(false);
		// This darkens the hideout in prep for the stamp to hit the table.
		matBG.color = new Color(0.35f, 0.35f, 0.35f, 1.0f);
		
		
		// Next portion of the cutscene
		this.imageStamp.Hide(false);
		
		// Rotation (80 to -20 degrees) and scale (2 to 1) share kStampDuration, so they finish
		// together.
		AnimateRotation.Do(this.imageStamp.gameObject, EZAnimation.ANIM_MODE.FromTo, this.v3StampStartRotation, this.v3StampEndRotation, EZAnimation.linear, kStampDuration, 0.0f, null, null);
		AnimateScale.Do(this.imageStamp.gameObject, EZAnimation.ANIM_MODE.FromTo, this.v3StampStartScale, this.v3StampEndScale, EZAnimation.linear, kStampDuration, 0.0f, null, null);
		
		// The hit sound waits for both stamp animations to end.
		yield return new WaitForSeconds(kStampDuration);
		
		// This plays the animation when the stamp hits the table, so the "thud" is somewhat reasonable
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorLostStampHit);

		// This "admires" the fully rendered and complete dialog.
		yield return new WaitForSeconds(2.0f);
		
		// Closes the blinds fully and waits for them before cleanup.
		yield return new WaitForSeconds(hVC.transitionBlinds.AnimateBlindsStandardSpeed(1.0f));
		
		// Clean up leftover memory with the textures. The materials stay for quicker restart.
		this.meshInvestigatorImage.renderer.sharedMaterial.SetFloat("_Color", 1.0f);
		// Only the textures are cleared. LoadTextures assigns them again on the next Show.
		this.meshInvestigatorImage.renderer.sharedMaterial.mainTexture = null;
		matBG.mainTexture = null;
		matDeath.mainTexture = null;
		
		// Turn this gameobject off and let the controller know it is safe to move on.
		base.gameObject.SetActiveRecursively(false);
		// Called after deactivation so the controller moves on only once this dialog is off.
		DialogViewController.Instance.DialogEnded(this);
	}
}
