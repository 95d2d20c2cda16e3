using UnityEngine;
using System.Collections;


/// <summary>
/// Turn-change dialog: the image and the name slam in from opposite sides, drift slowly while the
/// blinds close, and then the dialog hides itself and reports that it has ended.
/// </summary>
public class DialogNewInvestigator : DialogBase
{
	private const float kSlamDur = 0.5f;
	private const float kGlideDur = 3f;
	/// <summary>
	/// Fraction passed to AnimateBlindsStandardSpeed for the first, partial close; the full close
	/// later passes 1.0.
	/// </summary>
	private const float kShadePer = 0.4f;
	#region MemberVariables

	Investigator model;
	public GameObject imageBG;
	public Material imageMat;
	public MeshFilter meshInvestigatorImage;

	private Vector3 v3InvestigatorNameStartPos1 = new Vector3(-4.5f, -8.8f, -0.1f);
	private Vector3 v3InvestigatorNameEndPos1 = new Vector3(4.5f, -8.8f, -0.1f);

	private Vector3 v3InvestigatorImageStartPos1 = new Vector3(3.5f, -6.5f, 0);
	private Vector3 v3InvestigatorImageEndPos1 = new Vector3(-3.5f, -6.5f, 0);

	/// <summary>
	/// Glide end points sit 0.5 past the slam end points, so over kGlideDur the name drifts from x
	/// 4.5 to 5.0 and the image from -3.5 to -4.0.
	/// </summary>
	private Vector3 v3InvestigatorNameGlideEnd = new Vector3(5.0f, -8.8f, -0.1f);
	private Vector3 v3InvestigatorImageGlideEnd = new Vector3(-4.0f, -6.5f, 0);
	#endregion

	#region Methods
	
	// Because of dynamic evals and quartz viewer instances, we need to make sure we reload textures if we get paused and unpaused
	public void OnApplicationPause(bool isPaused)
	{
		// Textures are reloaded only on resume; nothing is freed here on pause.
		if (!isPaused)
		{
			this.LoadTextures();
		}
	}

	/// <summary>
	/// Must be called before Show, because Show and LoadTextures read model.Name and model.ID.
	/// </summary>
	public void LoadModel(Investigator toLoad)
	{
		this.model = toLoad;
	}

	public override void ConfirmDialog ()
	{
		base.ConfirmDialog();

		// Cancel any later related events here in target subclass
		this.StopCoroutine("CoroutineDisplayStatus");
	}

	public override void Show ()
	{
		this.gameObject.SetActiveRecursively(true);

		// Set up the image and background
		this.LoadTextures();

		this.imageMat.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		// The image is placed at its slam start so it sits there during the initial wait.
		this.meshInvestigatorImage.gameObject.transform.localPosition = this.v3InvestigatorImageStartPos1;
		this.textTitle.Text =  this.model.Name;

		// Save the game so that the player can play the game, in new game, it is used as a separator for
		// start game progress
		GameModel.Instance.GameStateSave();

		this.StartCoroutine(CoroutineNextInvestigator());
	}

	/// <summary>
	/// Chained from the image slam, which lasts kSlamDur (0.5 s); the 3 s glide then ends 3.5 s
	/// after the slam began, 0.25 s after the blinds start closing.
	/// </summary>
	protected void AnimationDelegateImageSlamDone(EZAnimation anim)
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorNewHitInvestigator);

		AnimatePosition.Do(this.meshInvestigatorImage.gameObject, EZAnimation.ANIM_MODE.To,
		                              this.v3InvestigatorImageGlideEnd, EZAnimation.linear, kGlideDur, 0
		);
	}

	protected void AnimationDelegateTextSlamDone(EZAnimation anim)
	{
		AnimatePosition.Do(this.textTitle.gameObject, EZAnimation.ANIM_MODE.To,
		                              this.v3InvestigatorNameGlideEnd, EZAnimation.linear, kGlideDur, 0
		);
	}
	
	protected IEnumerator CoroutineNextInvestigator()
	{
		// Blinds in a bit, title and image slam in, then the blinds close fully
		HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();

		// Timeline after this wait: partial blinds, a 0.5 s slam, a 3.25 s hold, then a full
		// close.
		yield return new WaitForSeconds(DialogBase.kDefaultShowDuration);

		hVC.transitionBlinds.AnimateBlindsStandardSpeed(kShadePer);

		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorNewEnterInvestigator);
		AnimatePosition.Do(this.meshInvestigatorImage.gameObject, EZAnimation.ANIM_MODE.From,
		                              this.v3InvestigatorImageStartPos1, this.v3InvestigatorImageEndPos1, EZAnimation.linear, kSlamDur, 0, null,
										AnimationDelegateImageSlamDone
		);
		AnimatePosition.Do(this.textTitle.gameObject, EZAnimation.ANIM_MODE.From,
		                              this.v3InvestigatorNameStartPos1, this.v3InvestigatorNameEndPos1, EZAnimation.linear, kSlamDur, 0, null,
										AnimationDelegateTextSlamDone
		);

		// Let it go for a bit
		yield return new WaitForSeconds(3.25f);

		// Close the blinds completely
		yield return new WaitForSeconds(hVC.transitionBlinds.AnimateBlindsStandardSpeed(1.0f));

		// Runs only after the blinds are fully closed, so dropping the textures is never seen.
		this.imageMat.mainTexture = null;
		this.meshInvestigatorImage.renderer.sharedMaterial.mainTexture = null;

		this.gameObject.SetActiveRecursively(false);
		// Last step, so code waiting for this dialog resumes with the blinds already closed.
		DialogViewController.Instance.DialogEnded(this);

		yield return null;
	}

	// Handles Unity loading in all related resources (for asynchronous loads that might occur)
	protected void LoadTextures()
	{
		// Dynamically load the initial images needed for backing on first iteration
		
		// Both the image material for the quickview, and the mesh are set up here
		string resourcePath = QuickIconView.ConvertLocationToResourceBGPath(Location.LocationID.WhenNightFalls);
		// The background always uses the WhenNightFalls location image, whatever the investigator.
		ResourceWrapper.Instance.SetMaterialTexture(resourcePath, this.imageMat);
		
		// Mesh follows renderer
		string resPathInvestigator =  QuickIconView.ConvertInvestigatorToHeroResourceName(this.model.ID);
		// sharedMaterial is changed in place, so every renderer sharing that material shows this
		// texture.
		ResourceWrapper.Instance.SetMaterialTexture(resPathInvestigator, this.meshInvestigatorImage.renderer.sharedMaterial);
	}

	#endregion
}
