using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu panel that browses the Ancient One pool with wrap-around next/previous and a random pick.
/// It shows the selected one's images, stats and attack tasks.
/// </summary>
public class MenuAncientOnePanelView : MonoBehaviour
{
	#region Class Declarations
	public Material							matAOImage										= null;
	public Material							matAOImageNext									= null;
	public Material							matAOImagePrev									= null;
	public SpriteText						elderSignCount									= null;
	public SpriteText						doomCount										= null;
	public GameObject						taskIconTray									= null;
	public List<TaskIconView>				taskIcons										= null;
	public SpriteText						ancientOneName									= null;
	public SpriteText						ancientOneTitle									= null;
	public SpriteText						ancientOneEffect								= null;
	public SpriteText						ancientOneAttackText							= null;
	public SpriteText						textAttack										= null;
	public SpriteText						textSelect										= null;
	#endregion

	#region Working Variables
	protected List<AncientOne>				allAncientOnes									= null;
	/// <summary>
	/// Index into allAncientOnes; it keeps its value between LoadView calls.
	/// </summary>
	protected int							curIndex 										= 0;

	// Hard-coded tray positions used to center 1, 2 or 3 task icons.
	protected float							kTaskIconTray3XPos								= -6.853923f;
	protected float							kTaskIconTray2XPos								= -5.473621f;
	protected float							kTaskIconTray1XPos								= -4.057926f;

	#endregion

	#region Public Methods
	// Called by MainMenu.. this function takes the place of Start()
	public void LoadView() {

		// Fetched from a fresh AncientOnePool on each call. The pool must not be empty, because
		// the entry at curIndex is read straight away.
		allAncientOnes = new AncientOnePool().GetAllAncientOnes();

		Debug.Log ("There are " + allAncientOnes.Count + " Ancient Ones in the pool.");
		// curIndex is not reset here, so it must still be below the new pool's count.
		ShowInfo (allAncientOnes[curIndex]);
	}

	// Called by the "Back" local button
	public void BackButtonPressed()
	{
		MenuSystemViewController vc = GameObject.FindGameObjectWithTag(MenuSystemViewController.kTag).GetComponent<MenuSystemViewController>();

		// Transition to the next view
		vc.ShowMainPanel ();
	}

	public void ShowNextAO() {

		// Wraps around: with 8 entries, index 7 moves to 0.
		curIndex = GetNextIndex ();

		ShowInfo (allAncientOnes [curIndex]);
	}

	public void ShowPreviousAO() {

		// Wraps around: index 0 moves to the last entry.
		curIndex = GetPreviousIndex ();

		ShowInfo (allAncientOnes [curIndex]);
	}

	/// <summary>
	/// The index from RandFuncs.RndRange is used directly, so it must be a valid index into
	/// allAncientOnes.
	/// </summary>
	public void GetRandomAO() {

		// Set the current index
		curIndex = RandFuncs.RndRange (allAncientOnes.Count);

		// Show the new Ancient One
		ShowInfo (allAncientOnes [curIndex]);
	}
	#endregion

	#region UI Delegate Functions
	public void InvestigatorButtonPressed() {

		// Show the MenuPick View
		MenuSystemViewController vc = GameObject.FindGameObjectWithTag(MenuSystemViewController.kTag).GetComponent<MenuSystemViewController>();
		// The panel is shown first, and only then is its view loaded.
		vc.ShowInvestigatorPanel();

		// Force the View to Initialize
		vc.investigatorPanelView.GetComponent<MenuInvestigatorPickView> ().LoadView ();
	}
	#endregion

	#region Public Getter Functions
	/// <summary>
	/// Valid only after LoadView has filled the pool.
	/// </summary>
	public AncientOne GetAncientOne() {
		return allAncientOnes [curIndex];
	}
	#endregion
	
	#region Protected Methods
	protected void ShowInfo(AncientOne toLoad) {

		Debug.Log ("Showing AO index: " + curIndex);

		// Image
		LoadAOImage(toLoad.ID, true, matAOImage);
		// The neighbour thumbnails use the same wrap rules. With a single Ancient One, both show
		// the current one.
		LoadAOImage(allAncientOnes[GetPreviousIndex ()].ID, false, matAOImagePrev);
		LoadAOImage(allAncientOnes[GetNextIndex ()].ID, false, matAOImageNext);

		// Stats
		doomCount.Text = toLoad.DoomTrack.Count.ToString();
		// Doom shows the length of the doom track, while elder signs show the maximum count.
		elderSignCount.Text = toLoad.ElderSignMaxCount.ToString();

		// Info
		ancientOneName.Text = toLoad.Name;
		ancientOneTitle.Text = toLoad.GameEffectTitle;
		ancientOneEffect.Text = toLoad.GameEffectText;

		// Attack Info		
		ancientOneAttackText.Text = toLoad.AttackText;
		
		// Attack
		ShowAttackTasks(toLoad.AttackTask);
	}

	/// <summary>
	/// Large images come from "AncientOnes/" and small ones from "Header/AncientOnes/". An ID
	/// missing from the switch leaves just the folder prefix as the name.
	/// </summary>
	protected void LoadAOImage(AncientOne.AncientOneID idToLoad, bool isLarge, Material mat) {

		// Get the base filename of the Ancient One to show.
		string baseName = isLarge ? "AncientOnes/" : "Header/AncientOnes/";
		switch (idToLoad)
		{
		case AncientOne.AncientOneID.Cthulhu:
			baseName += "Cthulhu";
			break;

		case AncientOne.AncientOneID.Ithaqua:
			baseName += "Ithaqua";
			break;
			
		case AncientOne.AncientOneID.Nyarlathotep:
			baseName += "Nyarlathotep";
			break;
			
		case AncientOne.AncientOneID.Azathoth:
			baseName += "Azathoth";
			break;
			
		case AncientOne.AncientOneID.Hastur:
			baseName += "Hastur";
			break;
			
		case AncientOne.AncientOneID.ShubNiggurath:
			baseName += "ShubNiggurath";
			break;
			
		case AncientOne.AncientOneID.Yig:
			baseName += "Yig";
			break;
			
		case AncientOne.AncientOneID.YogSothoth:
			baseName += "YogSothoth";
			break;
		}
		
		// Set the new sheet
		ResourceWrapper.Instance.SetMaterialTexture (baseName, mat);
	}

	/// <summary>
	/// The layout covers at most three icons, so taskIcons needs at least three entries whenever
	/// any task exists.
	/// </summary>
	protected void ShowAttackTasks(List<RollRequirement> attackTask) {

		// Deal with the hard-coded number of icons.
		if (attackTask.Count == 0)
		{
			// Turn off
			taskIconTray.SetActiveRecursively(false);
		}
		else if (attackTask.Count == 1)
		{
			// Center the tray
			taskIconTray.transform.position = new Vector3(kTaskIconTray1XPos, taskIconTray.transform.position.y, taskIconTray.transform.position.z);

			// Turn on
			taskIconTray.SetActiveRecursively(true);
			
			// Show 1 icon
			taskIcons[0].Visible(true);
			
			// Don't show the others
			taskIcons[1].Visible(false);
			taskIcons[2].Visible(false);
		}
		else if (attackTask.Count == 2)
		{
			// Center the tray
			taskIconTray.transform.position = new Vector3(kTaskIconTray2XPos, taskIconTray.transform.position.y, taskIconTray.transform.position.z);
			
			// Turn on
			taskIconTray.SetActiveRecursively(true);
			
			// Show 2 icons
			taskIcons[0].Visible(true);
			taskIcons[1].Visible(true);
			
			// Don't show the other
			taskIcons[2].Visible(false);
		}
		else
		{
			// Center the tray
			taskIconTray.transform.position = new Vector3(kTaskIconTray3XPos, taskIconTray.transform.position.y, taskIconTray.transform.position.z);
			
			// Turn on
			taskIconTray.SetActiveRecursively(true);
			
			// Show all icons
			taskIcons[0].Visible(true);
			taskIcons[1].Visible(true);
			// Four or more tasks also land here; the loop below loads only as many as taskIcons
			// holds.
			taskIcons[2].Visible(true);
		}

		// Show this Ancient One's requirements on the icons shown
		for (int i = 0; i < attackTask.Count && i < taskIcons.Count; i++)
		{
			// isMonster is false, so attack icons always get the Location border. LoadModel also
			// calls Visible(true) on each icon it loads.
			taskIcons[i].LoadModel(false, attackTask[i]);
		}
	}

	protected int GetNextIndex()
	{
		int nextIndex = curIndex + 1;

		if (nextIndex >= allAncientOnes.Count)
			nextIndex = 0;

		return nextIndex;
	}

	protected int GetPreviousIndex()
	{
		int prevIndex = curIndex - 1;
		
		if (prevIndex < 0)
			prevIndex = allAncientOnes.Count - 1;

		return prevIndex;
	}
	#endregion
}
