using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds queued monster and destination pairs and plays the arrival animation for one pair on each
/// Show.
/// </summary>
public class DialogMonsterAppears : DialogBase
{
	/// <summary>
	/// Both starting and stopping go by this name, because Unity's StopCoroutine with a string only
	/// stops coroutines started with that string.
	/// </summary>
	private const string kDialogMainCoroutine = "DialogMain";
	#region Constructors
	#endregion

	#region MemberVariables

	protected Monster  monster;
	protected Location destination;
	/// <summary>
	/// Keyed by monster, so queuing the same monster twice throws, and key order is not guaranteed
	/// to be the order added.
	/// </summary>
	protected Dictionary<Monster, Location> dataQueue = new Dictionary<Monster, Location>();
	private Crash animScary;
	protected Color originalShadeColor;

	protected Vector3 v3MonsterStartPos = new Vector3(-5.8f, -2.5f, -0.4f);
	protected Vector3 v3MonsterStartScale = new Vector3(1.3f, 1.3f, 1);

	public TaskView monsterTask;
	public GameObject parentDestination;
	public PackedSprite imageDestinationBorder;
	public Material matLocation;
	public SpriteText textDestination;
	public MeshFilter meshBG;
	#endregion



	#region Methods

	public void LoadModel (Monster toAddMonster, Location toAddDestination)
	{
		this.dataQueue.Add(toAddMonster, toAddDestination);
	}

	// Because of dynamic evals and quartz viewer instances, we need to make sure we reload textures if we get paused and unpaused
	private void OnApplicationPause(bool isPaused)
	{
		if (!isPaused)
		{
			this.LoadTextures();
		}
	}

	public override void Show ()
	{
		base.gameObject.SetActiveRecursively(true);

		// Things obviously not needed on this dialog
		this.meshBG.gameObject.SetActiveRecursively (false);

		// Keys are copied so the pair can be removed from the dictionary after it is read.
		List<Monster> keys = new List<Monster>(this.dataQueue.Keys);
		// With nothing queued the dialog hides and reports itself ended at once.
		if (keys.Count == 0)
		{
			base.gameObject.SetActiveRecursively(false);
			DialogViewController.Instance.DialogEnded(this);
			return;
		}
		this.monster = keys[0];
		this.destination = this.dataQueue[monster];
		this.dataQueue.Remove(this.monster);

		// Load the monster track view, which passes the calculated effects to the location
		monsterTask.LoadModel(monster, -1, this.destination.ID, 1);

		// Post setup control overrides
		this.monsterTask.gameObject.transform.localPosition = this.v3MonsterStartPos;
		this.monsterTask.gameObject.transform.localScale = new Vector3(1.3f, 1, 1);

		// Hidden until DialogMain scales it in.
		this.monsterTask.gameObject.SetActiveRecursively(false);

		// Text of title
		if (this.monster.ID == Monster.MonsterID.ELDER_THING)
		{
			this.textTitle.Text = Localization.GetString(Localization.StringKey.UI_MonsterAppears_Text_BeforeVowel);
		}
		else
		{
			this.textTitle.Text = Localization.GetString(Localization.StringKey.UI_MonsterAppears_Text_BeforeNormal);
		}
		this.textTitle.Text += this.monster.Name;
		this.textTitle.Text += Localization.GetString(Localization.StringKey.UI_MonsterAppears_Text_After);
		// Hidden until DialogMain drops it in after the blackout.
		this.textTitle.Hide(true);

		// Load up the destination textures
		ResourceWrapper.Instance.SetMaterialTexture(QuickIconView.ConvertLocationToResourceIconPath(this.destination.ID), this.matLocation);
		this.textDestination.Text = this.destination.Name;
		this.parentDestination.SetActiveRecursively(false);
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogMonsterAppears);
		
		// Confirm stays hidden until DialogMain enables it, so the player cannot end the intro
		// early.
		buttonConfirm.gameObject.SetActiveRecursively(false);

		// Start the animation
		this.StartCoroutine(kDialogMainCoroutine);
	}

	public override void ConfirmDialog()
	{
		buttonConfirm.gameObject.SetActiveRecursively(false);

		// Whatever is going on right now, we don't need it.
		StopCoroutine(kDialogMainCoroutine);
		StartCoroutine(DialogEnd());
	}

	protected IEnumerator DialogMain()
	{
		// Shade in the background over the regular shade
		PackedSprite imageShade = DialogViewController.Instance.imageShadeAll;
		// Saved so DialogEnd can fade the shade back to it.
		this.originalShadeColor = imageShade.color;
		FadeSprite.Do(imageShade, EZAnimation.ANIM_MODE.To, new Color(0,0,0,1), EZAnimation.linear, 0.5f);
		
		// After letting it blackout for a little...
		yield return new WaitForSeconds(0.6f);
		
		// Title drops down, bounces sligh tly
		this.textTitle.Hide(false);
		// Kept so DialogEnd can stop the title animation.
		animScary = Crash.Do(this.textTitle.gameObject, new Vector3(1,1,0), 0.5f, 0.5f);
		
		// Start a reshaded background
		ResourceWrapper.Instance.SetMaterialTexture("Monsters/MonsterAppearsBG", this.meshBG.renderer.sharedMaterial);
		this.meshBG.gameObject.SetActiveRecursively(true);
		
		// Reading mesh gives this filter its own mesh instance, so the vertex colours do not
		// change the shared asset.
		Mesh meshImageBG =  this.meshBG.mesh;
		Color[] newMeshColors =  new Color[meshImageBG.vertices.Length];
		for (int ndxMC = 0; ndxMC < newMeshColors.Length; ndxMC++)
		{
			newMeshColors[ndxMC] = new Color(0,0,0,1);
		}
		meshImageBG.colors = newMeshColors;
		
		float timeStart = Time.time;
		float kShadeDur = 0.5f;
		while (Time.time - timeStart < kShadeDur)
		{
			// Goes from 0 to 1 over 0.5 s; at 0.25 s every vertex is 0.5 grey. The loop exits
			// before the value reaches exactly 1.
			float curVal = EZAnimation.linear(Time.time - timeStart, 0, 1, kShadeDur);
			for (int ndxMC = 0; ndxMC < newMeshColors.Length; ndxMC++)
			{
				newMeshColors[ndxMC] = new Color(curVal, curVal, curVal ,1);
			}
			meshImageBG.colors = newMeshColors;
			yield return null;
		}
		
		// Extra pause for thematic mood
		yield return new WaitForSeconds(0.5f);
		
		// Destination in beside monster
		this.parentDestination.SetActiveRecursively(true);
		AnimateScale.Do(this.parentDestination, EZAnimation.ANIM_MODE.From, new Vector3(0,0,1), new Vector3(1,1,1), EZAnimation.cubicOut, 1, 0);
		
		// Monster appears in rising dramatically from position off screen bottom left.
		this.monsterTask.gameObject.SetActiveRecursively(true);
		
		AnimateScale.Do(this.monsterTask.gameObject, EZAnimation.ANIM_MODE.From, new Vector3(0,0,1), new Vector3(1.3f, 1.3f, 1), EZAnimation.cubicOut, 1, 0);
		
		// Give them time to read
		yield return new WaitForSeconds(1.2f);
		// Reached about 2.8 s after the coroutine starts: 0.6 + 0.5 + 0.5 + 1.2 s, plus frame
		// time.
		buttonConfirm.gameObject.SetActiveRecursively(true);
		
		// Use anim to make the title "crash" animation, use a slow delay between them.
		while (true)
		{
			// The loop never ends by itself; ConfirmDialog stops it by name.
			yield return new WaitForSeconds(3);
			animScary = Crash.Do(this.textTitle.gameObject, new Vector3(1,1,0), 0.5f, 0);
		}
	}
	
	protected IEnumerator DialogEnd()
	{
		// Read the source location point we want to move it to
		// Slide it to slot 0
		Vector3 v3MoveToPos = this.imageDestinationBorder.transform.position;
		// Converted into the parent's local space to match v3MonsterStartPos, which is a local
		// position.
		v3MoveToPos = this.monsterTask.transform.parent.InverseTransformPoint(v3MoveToPos);
		v3MoveToPos.z =  this.v3MonsterStartPos.z;
		
		AnimatePosition.Do(this.monsterTask.gameObject, EZAnimation.ANIM_MODE.From,
				this.v3MonsterStartPos, v3MoveToPos, EZAnimation.linear, 0.5f, 0.01f
		);
		
		// The 0.5 s delay makes the shrink start as the 0.5 s move ends.
		AnimateScale.Do (this.monsterTask.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0,0,1), EZAnimation.cubicIn, 0.5f, 0.5f);
		
		// Monsters track and destination shrink away
		yield return new WaitForSeconds(1.1f);
		// By 1.1 s the monster's move and shrink (0.5 + 0.5 s) are done.
		AnimateScale.Do(this.parentDestination, EZAnimation.ANIM_MODE.To, new Vector3(0,0,1), EZAnimation.cubicIn, 0.5f, 0.01f);
		
		// Title vanishes
		animScary.Stop();
		this.textTitle.gameObject.SetActiveRecursively(false);

		// Unblacken, over 0.5 seconds
		Mesh meshImageBG =  this.meshBG.mesh;
		Color[] newMeshColors =  new Color[meshImageBG.vertices.Length];
		for (int ndxMC = 0; ndxMC < newMeshColors.Length; ndxMC++)
		{
			newMeshColors[ndxMC] = new Color(0,0,0,1);
		}
		meshImageBG.colors = newMeshColors;
		
		float timeStart = Time.time;
		float kShadeDur = 0.5f;
		while (Time.time - timeStart < kShadeDur)
		{
			// Runs from 1 down to 0 over 0.5 s; at 0.25 s the value is 0.5.
			float curVal = EZAnimation.linear(Time.time - timeStart, 1, -1, kShadeDur);
			for (int ndxMC = 0; ndxMC < newMeshColors.Length; ndxMC++)
			{
				newMeshColors[ndxMC] = new Color(curVal, curVal, curVal ,1);
			}
			meshImageBG.colors = newMeshColors;
			yield return null;
		}
			
		// Reset the BG textures to save memory
		this.meshBG.gameObject.SetActiveRecursively(false);
		// Clearing the texture means LoadTextures must set it again if the dialog is shown after a
		// pause.
		this.meshBG.renderer.sharedMaterial.mainTexture = null;
		
		// Blend out the normal shade
		PackedSprite imageShade = DialogViewController.Instance.imageShadeAll;
		FadeSprite.Do(imageShade, EZAnimation.ANIM_MODE.To, this.originalShadeColor, EZAnimation.linear, 0.5f, 0.01f);

		// 0.51 s covers the 0.5 s fade and its 0.01 s delay.
		yield return new WaitForSeconds(0.51f);

		// This shouldn't be visible any longer
		this.parentDestination.SetActiveRecursively(false);
		base.gameObject.SetActiveRecursively(false);
		DialogViewController.Instance.DialogEnded(this);
	}

	// Handles Unity loading in all related resources (for asynchronous loads that might occur)
	protected void LoadTextures()
	{
		ResourceWrapper.Instance.SetMaterialTexture("Monsters/MonsterAppearsBG", this.meshBG.renderer.sharedMaterial);
		// Uses the current destination, so it depends on Show having set one.
		ResourceWrapper.Instance.SetMaterialTexture(QuickIconView.ConvertLocationToResourceIconPath(this.destination.ID), this.matLocation);
		
		// Reload the monster task view
		this.monsterTask.ReloadModel();
	}

	#endregion
}
