/*
 * Drives an in-game help viewer: a table-of-contents scroll list on one side and one instantiated
 * page prefab plus an optional picture on the other. PopulateList fills helpList once through
 * SetupHelpList and adds one list row per entry in the same order, so a row's position equals its
 * helpList index. Row selection, the Next/Prev buttons, the CurrentHelpIndex setter and resuming
 * the app all set currentIndex and then run the LoadCurrentIndex coroutine, which clamps the
 * index, swaps the page and image, and frees unused assets. CloseHelp raises Close, while
 * CleanupMemory is the separate step that destroys the page and drops both textures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HelpViewController : MonoBehaviour
{
	/// <summary>
	/// Hidden by LoadCurrentIndex on the last entry; also disabled while a page load is running.
	/// </summary>
	public UIButton buttonNext;
	/// <summary>
	/// Hidden by LoadCurrentIndex on entry 0; also disabled while a page load is running.
	/// </summary>
	public UIButton buttonPrev;
	/// <summary>
	/// Shown by PopulateList and hidden again by CloseHelp.
	/// </summary>
	public UIButton buttonClose;
	/// <summary>
	/// Holds one row per helpList entry in the same order, so GetItem(currentIndex) and
	/// ScrollToItem(currentIndex) address the row of the current topic.
	/// </summary>
	public UIScrollList listTableOfContents;
	/// <summary>
	/// Receives the texture from "Textures/HelpMaterial"; PopulateList reloads it only when
	/// mainTexture is null, and CleanupMemory clears it.
	/// </summary>
	public Material matHelpBGMaterial;
	/// <summary>
	/// Receives the picture of the current entry from the "Help/" folder, or null when the entry
	/// has no imageNamePath.
	/// </summary>
	public Material matImageMaterial;
	/// <summary>
	/// Template cloned by CreateItem for every row; its text is restyled per entry as category or
	/// sub-category.
	/// </summary>
	public GameObject prefabListItem;
	/// <summary>
	/// Parent of each instantiated page; the page is placed at its local origin.
	/// </summary>
	public Transform pageSpawnPoint;
	/// <summary>
	/// Font, material, colour and size for top-level rows; the SubCategory fields below style the
	/// indented rows.
	/// </summary>
	public Color colorCategory;
	public Material matFontCategory;
	public TextAsset txtFontCategory;
	public float categoryCharSize;
	public Color colorSubCategory;
	public Material matFontSubCategory;
	public TextAsset txtFontSubCategory;
	public float subCategoryCharSize;
	
	/// <summary>
	/// One page prefab per help topic, grouped by section; SetupHelpList pairs each with a title
	/// and image name, so an unassigned field gives an entry whose page cannot be instantiated.
	/// </summary>
	public GameObject Overview;
	public GameObject OverviewObjective;
	public GameObject OverviewAdventures;
	public GameObject OverviewElderSigns;
	public GameObject OverviewLoseGame;
	public GameObject Investigators;
	public GameObject InvestgatorsTeamSetup;
	public GameObject InvestigatorsGameTurn;
	public GameObject InvestigatorSanityStamina;
	public GameObject InvestigatorSpecialAbilities;
	public GameObject InvestigatorStartingItems;
	public GameObject InvestigatorTrophies;
	
	public GameObject HUD;
	public GameObject HUDElderSign;
	public GameObject HUDDoomTrack;
	public GameObject HUDAncientOne;
	public GameObject HUDClock;
	public GameObject HUDPauseMenu;
	public GameObject HUDTeamStatus;
	public GameObject HUDAbilityIcon;
	public GameObject HUDInventoryIcon;
	
	public GameObject Map;
	public GameObject MapMarkers;
	public GameObject MapMarkerRings;
	public GameObject MapQuickIcons;
	public GameObject MapPreviewPane;
	public GameObject MapEntrance;
	
	public GameObject Tasks;
	public GameObject TaskRequirements;
	public GameObject TaskResults;
	public GameObject TaskMonsters;
	public GameObject TaskMonsterDeath;
	public GameObject TaskOrderedTasks;
	
	public GameObject Adventure;
	public GameObject AdventureInfo;
	public GameObject AdventureGlyphs;
	public GameObject AdventureSpecialGlyphs;
	public GameObject AdventureWildGlyph;
	public GameObject AdventureCompletingTasks;
	public GameObject AdventureFailTasks;
	public GameObject AdventureFocusing;
	public GameObject AdventureRewards;
	public GameObject AdventurePenalties;
	public GameObject AdventureTerror;
	
	public GameObject Midnight;
	
	public GameObject Inventory;
	public GameObject InventoryCommon;
	public GameObject InventoryUnique;
	public GameObject InventorySpells;
	public GameObject InventoryClue;
	public GameObject InventoryAlterGlyph;
	public GameObject InventoryHealing;
	public GameObject InventoryFindGate;
	public GameObject InventoryDefeatMonster;
	
	public GameObject Abilities;
	public GameObject AbilitiesHealing;
	public GameObject AbilitiesExtraItems;
	public GameObject AbilitiesAlterGlyphs;
	public GameObject AbilitiesGainGlyphs;
	public GameObject AbilitiesImmunity;
	public GameObject AbilitiesTasks;
	public GameObject AbilitiesPickInventory;
	
	/// <summary>
	/// Instance of the page on screen; null before the first load and after CleanupMemory, which
	/// also stops OnApplicationPause from reloading.
	/// </summary>
	private GameObject currentPage;
	/// <summary>
	/// Built once, on the first PopulateList, and reused; with 62 entries valid indices run from 0
	/// to 61.
	/// </summary>
	private List<HelpItem> helpList = new List<HelpItem>();
	/// <summary>
	/// Index into helpList and into the table-of-contents rows; LoadCurrentIndex pulls it back into
	/// 0..Count-1 before use.
	/// </summary>
	private int currentIndex;
	
	/// <summary>
	/// Starts as an empty delegate, so CloseHelp can invoke it with no subscribers and no null
	/// check.
	/// </summary>
	public event HelpDelegate Close = delegate {};
	
	/// <summary>
	/// Setting the index loads that page at once; out-of-range values are clamped by
	/// LoadCurrentIndex rather than rejected, for example 100 becomes 61.
	/// </summary>
	public int CurrentHelpIndex
	{
		get
		{
			return currentIndex;
		}
		set
		{
			currentIndex = value;
			StartCoroutine(LoadCurrentIndex());
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		currentIndex = 0;
	}
	
	/// <summary>
	/// On resume, and only while a page exists, reloads the background texture and rebuilds the
	/// current page and its image.
	/// </summary>
	void OnApplicationPause(bool isPaused)
	{
		if(isPaused == false && currentPage != null)
		{
			ResourceWrapper.Instance.SetMaterialTexture("Textures/HelpMaterial",matHelpBGMaterial);
			StartCoroutine(LoadCurrentIndex());
		}
	}
	
	/// <summary>
	/// Moves one entry forward. From index 61 of 62 the increment gives 62, which is clamped back
	/// to 61, so the click replays the last page and Next stays hidden. helpList must already be
	/// filled by PopulateList.
	/// </summary>
	public void NextTopic()
	{
		currentIndex++;
		if(currentIndex >= helpList.Count - 1)
		{
			currentIndex = helpList.Count - 1;
		}
		AudioManager.Instance.PlaySFx(AudioManager.Instance.helpGuideNext);
		StartCoroutine(LoadCurrentIndex());
	}
	
	public void PrevTopic()
	{
		// From index 0 this gives -1, which the check resets to 0.
		currentIndex--;
		if(currentIndex <= 0)
		{
			currentIndex = 0;
		}
		AudioManager.Instance.PlaySFx(AudioManager.Instance.helpGuidePrevious);
		StartCoroutine(LoadCurrentIndex());
	}
	
	/// <summary>
	/// Rebuilds the table of contents. The background texture is loaded only if missing, for
	/// example after CleanupMemory. No page is instantiated here; that waits for a selection or
	/// navigation call.
	/// </summary>
	public void PopulateList()
	{
		// Clears the old rows first so repeated calls do not duplicate entries.
		listTableOfContents.ClearList(true);
		
		// The topic list is static, so it is built only while empty.
		if(helpList.Count <= 0)
		{
			SetupHelpList();
		}
		
		if(matHelpBGMaterial.mainTexture == null)
		{
			ResourceWrapper.Instance.SetMaterialTexture("Textures/HelpMaterial",matHelpBGMaterial);
		}
		
		foreach(HelpItem cur in helpList)
		{
			IUIListObject newObject = listTableOfContents.CreateItem(prefabListItem);
			// Sub-categories get their own font, colour and size; their names also carry two
			// leading spaces from SetupHelpList, which indents them.
			if(cur.isSubCatgory)
			{
				newObject.TextObj.SetFont(txtFontSubCategory,matFontSubCategory);
				newObject.TextObj.SetColor(colorSubCategory);
				newObject.TextObj.SetCharacterSize(subCategoryCharSize);
			}
			else
			{
				newObject.TextObj.SetFont(txtFontCategory,matFontCategory);
				newObject.TextObj.SetColor(colorCategory);
				newObject.TextObj.SetCharacterSize(categoryCharSize);
			}
			newObject.Text = cur.Name;
			// Stores the HelpItem itself on the row; ListItemSelected maps a row back to its index
			// by comparing this reference.
			newObject.Data = cur;
		}
		// Highlights the first entry so the list opens at the top.
		listTableOfContents.SelectedItem = listTableOfContents.GetItem(0);
		buttonClose.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Finds the entry whose reference equals the selected row's Data and takes its index. If none
	/// matches, Find returns null and IndexOf(null) returns -1, which LoadCurrentIndex turns into
	/// 0.
	/// </summary>
	public void ListItemSelected()
	{
		currentIndex = helpList.IndexOf((helpList.Find(delegate(HelpItem obj) {
			return obj == listTableOfContents.SelectedItem.Data;
		})));
		AudioManager.Instance.PlaySFx(AudioManager.Instance.helpGuideSelected);
		StartCoroutine(LoadCurrentIndex());
	}
	
	/// <summary>
	/// Only the list rows and close button are removed here; the page instance and textures stay
	/// until CleanupMemory is called.
	/// </summary>
	public void CloseHelp()
	{
		listTableOfContents.ClearList(true);
		AudioManager.Instance.PlaySFx(AudioManager.Instance.helpGuideBack);
		buttonClose.gameObject.SetActiveRecursively(false);
		Close();
	}
	
	/// <summary>
	/// Frees the help view's heavy resources: the page instance and both material textures. A later
	/// PopulateList reloads the background because its mainTexture is then null.
	/// </summary>
	public void CleanupMemory()
	{
		if(currentPage != null)
		{
			Destroy(currentPage);
			currentPage = null;
		}
		
		matImageMaterial.mainTexture = null;
		matHelpBGMaterial.mainTexture = null;
	}
	
	/// <summary>
	/// Shows helpList[currentIndex]. Steps: clamp the index and hide the end buttons, disable
	/// input, swap the page, sync the list row and image, wait for unused assets to unload, then
	/// scroll and re-enable input. Needs a non-empty helpList, because with Count 0 the second
	/// clamp sets the index to -1.
	/// </summary>
	protected IEnumerator LoadCurrentIndex()
	{
		if(currentIndex <= 0)
		{
			currentIndex = 0;
			buttonPrev.Hide(true);
		}
		else
		{
			buttonPrev.Hide(false);
		}
		// Checked after the lower clamp, so with one entry the index ends at 0 and both buttons
		// are hidden.
		if(currentIndex >= helpList.Count - 1)
		{
			currentIndex = helpList.Count - 1;
			buttonNext.Hide(true);
		}
		else
		{
			buttonNext.Hide(false);
		}
		// Input stays off across the yield below, so list and arrow clicks cannot start another
		// load in the middle of this one.
		listTableOfContents.controlIsEnabled = false;
		buttonPrev.controlIsEnabled = false;
		buttonNext.controlIsEnabled = false;
		
		// Destroys the old page right away instead of at frame end, so it is gone before the new
		// page is added and before the asset unload.
		DestroyImmediate(currentPage);
		currentPage = (GameObject)Instantiate(helpList[currentIndex].prefabPage);
		currentPage.transform.parent = pageSpawnPoint;
		// A zero vector, so the page sits exactly on pageSpawnPoint.
		currentPage.transform.localPosition = new Vector3();
		
		// Valid because row order matches helpList order.
		listTableOfContents.SelectedItem = listTableOfContents.GetItem(currentIndex);
		// A non-empty name is loaded from the Help folder, for example "MuseumMap" becomes
		// "Help/MuseumMap"; an empty name blanks the picture.
		if(helpList[currentIndex].imageNamePath != string.Empty)
		{
			ResourceWrapper.Instance.SetMaterialTexture("Help/" + helpList[currentIndex].imageNamePath,matImageMaterial);
		}
		else
		{
			matImageMaterial.mainTexture = null;
		}
		
		// Waits for the unload to finish, which frees assets no longer referenced, such as the
		// previous page's picture, before input returns.
		yield return Resources.UnloadUnusedAssets();
		
		// Scrolls the list so the selected row is in view, taking 0.2 seconds.
		listTableOfContents.ScrollToItem(currentIndex,0.2f);
		listTableOfContents.controlIsEnabled = true;
		buttonPrev.controlIsEnabled = true;
		buttonNext.controlIsEnabled = true;
	}
	
	/// <summary>
	/// Fills helpList in display order. Each section starts with a category entry followed by its
	/// sub-category entries, and this order sets the indices, the Next/Prev sequence and the row
	/// positions. The 62 entries run from index 0 ("overview") to 61 ("  Pick Inventory"). Several
	/// entries share one image name, such as "MuseumMap" for three topics.
	/// </summary>
	protected void SetupHelpList()
	{
		// Cleared first so a second call cannot append a second copy of every topic.
		helpList.Clear();
		HelpItem curItem = null;
		
		//setup first topic which is our "overview" topic for misc
		curItem = new HelpItem();
		curItem.isSubCatgory = false;
		curItem.Name = "overview";
		curItem.imageNamePath = "Azathoth";
		curItem.prefabPage = Overview;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		// The two leading spaces indent sub-category titles in the list.
		curItem.Name = "  Objective";
		curItem.imageNamePath = "HUDPointElderSign";
		curItem.prefabPage = OverviewObjective;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Adventures";
		curItem.imageNamePath = "MuseumMap";
		curItem.prefabPage = OverviewAdventures;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Elder Signs";
		curItem.imageNamePath = "ElderSigns";
		curItem.prefabPage = OverviewElderSigns;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Lose Game";
		curItem.imageNamePath = "HUDPointDoom";
		curItem.prefabPage = OverviewLoseGame;
		helpList.Add(curItem);
		//investigator
		curItem = new HelpItem();
		curItem.isSubCatgory = false;
		curItem.Name = "investigators";
		curItem.imageNamePath = "InvestigatorPickHeader";
		curItem.prefabPage = Investigators;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Team Setup";
		curItem.imageNamePath = "InvestigatorPick";
		curItem.prefabPage = InvestgatorsTeamSetup;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Game Turn";
		curItem.imageNamePath = "MuseumMap";
		curItem.prefabPage = InvestigatorsGameTurn;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Sanity/Stamina";
		curItem.imageNamePath = "InvestigatorSanityStamina";
		curItem.prefabPage = InvestigatorSanityStamina;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Special Abilities";
		curItem.imageNamePath = "HUDPointAbility";
		curItem.prefabPage = InvestigatorSpecialAbilities;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Starting Items";
		curItem.imageNamePath = "InvestigatorPickStartingItems";
		curItem.prefabPage = InvestigatorStartingItems;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Trophies";
		curItem.imageNamePath = "Trophies";
		curItem.prefabPage = InvestigatorTrophies;
		helpList.Add(curItem);
		//HUD
		curItem = new HelpItem();
		curItem.isSubCatgory = false;
		curItem.Name = "hud";
		curItem.imageNamePath = "HUDFull";
		curItem.prefabPage = HUD;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Elder Sign Track";
		curItem.imageNamePath = "HUDPointElderSign";
		curItem.prefabPage = HUDElderSign;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Doom Track";
		curItem.imageNamePath = "HUDPointDoom";
		curItem.prefabPage = HUDDoomTrack;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Ancient One";
		curItem.imageNamePath = "HUDAOPointDialog";
		curItem.prefabPage = HUDAncientOne;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Clock";
		curItem.imageNamePath = "HUDPointClock";
		curItem.prefabPage = HUDClock;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Pause Menu";
		curItem.imageNamePath = "HUDClockPointDialog";
		curItem.prefabPage = HUDPauseMenu;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Team Status";
		curItem.imageNamePath = "HUDTeamStatus";
		curItem.prefabPage = HUDTeamStatus;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Ability Icon";
		curItem.imageNamePath = "HUDPointAbility";
		curItem.prefabPage = HUDAbilityIcon;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Inventory Icon";
		curItem.imageNamePath = "HUDPointInventory";
		curItem.prefabPage = HUDInventoryIcon;
		helpList.Add(curItem);
		
		//Map
		curItem = new HelpItem();
		curItem.isSubCatgory = false;
		curItem.Name = "museum map";
		curItem.imageNamePath = "MuseumMap";
		curItem.prefabPage = Map;
		helpList.Add(curItem);
		
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Map Markers";
		curItem.imageNamePath = "MapMarkers";
		curItem.prefabPage = MapMarkers;
		helpList.Add(curItem);
		
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Marker Rings";
		curItem.imageNamePath = "MapMarkerRings";
		curItem.prefabPage = MapMarkerRings;
		helpList.Add(curItem);
		
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Quick Icons";
		curItem.imageNamePath = "MapQuickIcons";
		curItem.prefabPage = MapQuickIcons;
		helpList.Add(curItem);
		
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Preview";
		curItem.imageNamePath = "MapPreview";
		curItem.prefabPage = MapPreviewPane;
		helpList.Add(curItem);
		
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Entrance";
		curItem.imageNamePath = "MapEntrance";
		curItem.prefabPage = MapEntrance;
		helpList.Add(curItem);
		
		//tasks
		curItem = new HelpItem();
		curItem.isSubCatgory = false;
		curItem.Name = "tasks";
		curItem.imageNamePath = "TaskDuo";
		curItem.prefabPage = Tasks;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Requirements";
		curItem.imageNamePath = "TaskCompletion";
		curItem.prefabPage = TaskRequirements;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Results";
		curItem.imageNamePath = "TaskResults";
		curItem.prefabPage = TaskResults;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Monsters";
		curItem.imageNamePath = "TaskMonsters";
		curItem.prefabPage = TaskMonsters;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Monster Death";
		curItem.imageNamePath = "TaskMonsterDeath";
		curItem.prefabPage = TaskMonsterDeath;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Ordered Tasks";
		curItem.imageNamePath = "TaskOrdered";
		curItem.prefabPage = TaskOrderedTasks;
		helpList.Add(curItem);
		
		//Adventures
		curItem = new HelpItem();
		curItem.isSubCatgory = false;
		curItem.Name = "adventures";
		curItem.imageNamePath = "Adventure";
		curItem.prefabPage = Adventure;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Info";
		curItem.imageNamePath = "AdventureInfo";
		curItem.prefabPage = AdventureInfo;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Glyphs";
		curItem.imageNamePath = "AdventureGlyphs";
		curItem.prefabPage = AdventureGlyphs;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Special Glyphs";
		curItem.imageNamePath = "AdventureGlyphSpecial";
		curItem.prefabPage = AdventureSpecialGlyphs;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Wild Glyph";
		curItem.imageNamePath = "AdventureWild";
		curItem.prefabPage = AdventureWildGlyph;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Task Complete";
		curItem.imageNamePath = "TaskCompletion";
		curItem.prefabPage = AdventureCompletingTasks;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Task Fail";
		curItem.imageNamePath = "AdventureFailTask";
		curItem.prefabPage = AdventureFailTasks;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Focusing";
		curItem.imageNamePath = "AdventureFocus";
		curItem.prefabPage = AdventureFocusing;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Rewards";
		curItem.imageNamePath = "AdventureRewards";
		curItem.prefabPage = AdventureRewards;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Penalties";
		curItem.imageNamePath = "AdventurePenalties";
		curItem.prefabPage = AdventurePenalties;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Terror Effects";
		curItem.imageNamePath = "AdventureTerror";
		// Last adventures entry; "midnight" below is a category with no sub-categories, at index
		// 44.
		curItem.prefabPage = AdventureTerror;
		helpList.Add(curItem);
		
		//Midnight
		curItem = new HelpItem();
		curItem.isSubCatgory = false;
		curItem.Name = "midnight";
		curItem.imageNamePath = "Midnight";
		curItem.prefabPage = Midnight;
		helpList.Add(curItem);
		
		//Inventory
		curItem = new HelpItem();
		curItem.isSubCatgory = false;
		curItem.Name = "inventory";
		curItem.imageNamePath = "Inventory";
		curItem.prefabPage = Inventory;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Common";
		curItem.imageNamePath = "InventoryCommon";
		curItem.prefabPage = InventoryCommon;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Unique";
		curItem.imageNamePath = "InventoryUnique";
		curItem.prefabPage = InventoryUnique;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Spell";
		curItem.imageNamePath = "InventorySpells";
		curItem.prefabPage = InventorySpells;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Clue";
		curItem.imageNamePath = "InventoryClueToken";
		curItem.prefabPage = InventoryClue;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Alter Glyph";
		curItem.imageNamePath = "InventoryAlterGlyph";
		curItem.prefabPage = InventoryAlterGlyph;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Find Gate";
		curItem.imageNamePath = "InventoryFindGate";
		curItem.prefabPage = InventoryFindGate;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Defeat Monster";
		curItem.imageNamePath = "InventoryDefeatMonster";
		curItem.prefabPage = InventoryDefeatMonster;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Healing";
		curItem.imageNamePath = "InventoryHealing";
		curItem.prefabPage = InventoryHealing;
		helpList.Add(curItem);
		
		//abilities
		curItem = new HelpItem();
		curItem.isSubCatgory = false;
		// Unlike the other category titles this one is capitalised, so it shows as written here.
		curItem.Name = "Abilities";
		curItem.imageNamePath = "HUDPointAbility";
		curItem.prefabPage = Abilities;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Healing";
		curItem.imageNamePath = "InventoryHealing";
		curItem.prefabPage = AbilitiesHealing;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Extra Items";
		curItem.imageNamePath = "AbilityExtraItem";
		curItem.prefabPage = AbilitiesExtraItems;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Alter Glyphs";
		curItem.imageNamePath = "AbilityAlterGlyph";
		curItem.prefabPage = AbilitiesAlterGlyphs;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Gain Glyphs";
		curItem.imageNamePath = "AbilityTrustFund";
		curItem.prefabPage = AbilitiesGainGlyphs;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Immunity";
		curItem.imageNamePath = "AbilityScience";
		curItem.prefabPage = AbilitiesImmunity;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Extra Tasks";
		curItem.imageNamePath = "AbilityStudious";
		curItem.prefabPage = AbilitiesTasks;
		helpList.Add(curItem);
		curItem = new HelpItem();
		curItem.isSubCatgory = true;
		curItem.Name = "  Pick Inventory";
		curItem.imageNamePath = "AbilityScrounge";
		curItem.prefabPage = AbilitiesPickInventory;
		helpList.Add(curItem);
	}
	
	/// <summary>
	/// Signature of the Close event: no arguments and no return value.
	/// </summary>
	public delegate void HelpDelegate();
}
