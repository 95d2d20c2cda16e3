/*
 * Shows the current Ancient One's card. LoadModel stores the model and loads textures into shared
 * materials. Show slides the dialog in from an offset above its resting position and fills in the
 * name, effect and attack texts, the portrait, the doom track and the elder sign progress. Both
 * materials are cleared once the hide animation finishes. When the application resumes from pause,
 * the textures are reloaded from the stored model.
 */
using UnityEngine;
using System.Collections.Generic;
	

public class DialogAncientOneInfo : DialogBase {
	public	Material 				matDialogSpriteMap;
	public	SpriteText				textAOName;
	public  SpriteText				textAOGameEffectTitle;
	public  SpriteText				textAOGameEffectDescription;
	public	Material				matAOPic;
	public	List<DoomTrackIconView>	doomIcons;
	public	SpriteText				textElderSignCount;
	public	CircularProgressView	progressElderSign;
	public	SpriteText				textAttackTitle;
	public	SpriteText				textAOAttackText;
	
	private	AncientOne						modelAO;
	
	// Use this for initialization
	private void Start () {
		Localize();
	}
	
	void OnApplicationPause(bool isPaused)
	{
		if (isPaused == false)
		{
			LoadTextures();
		}
	}

	public void LoadModel(AncientOne toShow)
	{
		modelAO = toShow;
		LoadTextures();
	}
	
	public override void Show()
	{
		base.gameObject.SetActiveRecursively(true);
	
		// The resting position is recorded on every Show and used as the end point of the slide;
		// the start point is that position raised by kDefaultShowYOffset.
		vDefaultPos = base.gameObject.transform.localPosition;
		Vector3 posOffscreen = vDefaultPos;
		posOffscreen.y += kDefaultShowYOffset;
		AnimatePosition.Do(base.gameObject, EZAnimation.ANIM_MODE.FromTo, posOffscreen, base.gameObject.transform.localPosition, EZAnimation.linear, kDefaultShowDuration);
	
		AncientOne curAO = modelAO;
		textAOName.Text							= curAO.Name;
		textAOGameEffectTitle.Text				= curAO.GameEffectTitle;
		textAOGameEffectDescription.Text		= curAO.GameEffectText;
		textAOAttackText.Text					= curAO.AttackText;
		
		LoadAncientOneMaterial(curAO.ID);
		
		List<bool>	doomTrack		= curAO.DoomTrack;
		int 		doomCount 		= curAO.DoomCount;
		bool		doomIconActive 	= false;
		
		int doomTrackCounter = 0;
		while(doomTrackCounter < doomTrack.Count)
		{
			// Lights the first doomCount slots: with DoomCount 3, slots 0 to 2 are active because
			// 1 to 3 are at most 3, and slot 3 onward is inactive.
			doomIconActive = (doomTrackCounter + 1) <= doomCount;
			// doomIcons needs at least as many entries as the doom track, or this index goes out
			// of range.
			doomIcons[doomTrackCounter].LoadModel(doomTrack[doomTrackCounter], doomIconActive);
			doomTrackCounter++;
		}
		// Icons beyond the length of the doom track are hidden, so a short track leaves no stale
		// icons.
		while (doomTrackCounter < doomIcons.Count)
		{
			doomIcons[doomTrackCounter++].Hide(true);
		}
		
		int elderSignCount = curAO.ElderSignCount;
		int maxElderSignCount = curAO.ElderSignMaxCount;
		// The fill is a fraction, so 2 of 6 elder signs gives about 0.33; with a maximum of 0,
		// float division yields NaN or infinity.
		progressElderSign.SetPercent((float)elderSignCount / (float)maxElderSignCount);
		
		// The label shows the maximum count, not the current one.
		textElderSignCount.Text = maxElderSignCount.ToString();
		
		
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogAncientOneAppear);
	}

	protected override void AnimateHide()
	{
		base.AnimateHide();
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogAncientOneDisappear);
	}

	protected override void AnimationDelegateHideAnimationDone (EZAnimation anim)
	{
		base.AnimationDelegateHideAnimationDone(anim);
		// Removes both textures from the shared materials once the dialog is hidden; LoadModel or
		// a resume puts them back.
		matAOPic.mainTexture = null;
		matDialogSpriteMap.mainTexture = null;
	}
	
	protected void Localize()
	{
		textAttackTitle.Text = string.Empty;	
	}
	
	
	protected void LoadTextures()
	{
		ResourceWrapper.Instance.SetMaterialTexture("Textures/AncientOneDialog", matDialogSpriteMap);
		// Before LoadModel has run, modelAO is null, so a resume reloads only the sprite map.
		if (modelAO != null)
		{
			LoadAncientOneMaterial(modelAO.ID);
		}
	}

	protected void LoadAncientOneMaterial(AncientOne.AncientOneID toLoad)
	{
		// An ID missing from the switch leaves the bare "AncientOnes/" path, which is passed on
		// unchanged.
		string resourcePath = "AncientOnes/";
		switch (toLoad)
		{
		case AncientOne.AncientOneID.Cthulhu:
			resourcePath += "Cthulhu";
			break;

		case AncientOne.AncientOneID.Ithaqua:
			resourcePath += "Ithaqua";
			break;

		case AncientOne.AncientOneID.Nyarlathotep:
			resourcePath += "Nyarlathotep";
			break;

		case AncientOne.AncientOneID.Azathoth:
			resourcePath += "Azathoth";
			break;

		case AncientOne.AncientOneID.Hastur:
			resourcePath += "Hastur";
			break;

		case AncientOne.AncientOneID.ShubNiggurath:
			resourcePath += "ShubNiggurath";
			break;

		case AncientOne.AncientOneID.Yig:
			resourcePath += "Yig";
			break;

		case AncientOne.AncientOneID.YogSothoth:
			resourcePath += "YogSothoth";
			break;
		}
		ResourceWrapper.Instance.SetMaterialTexture(resourcePath, matAOPic);
	}
}
