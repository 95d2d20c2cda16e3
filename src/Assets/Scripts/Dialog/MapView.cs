using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the map: each loaded location gets a pooled view placed on a randomly chosen spawn point,
/// locations ping in turn, and a selector with an icon marks the chosen one. The entrance has its
/// own fixed view and is never in loadedLocations.
/// </summary>
public class MapView : MonoBehaviour
{
	#region Constant Declarations
	private const string					kMapResourcePath								= "Textures/MapMain";
	private const string					kMapEdgeResourcePath							= "Textures/MapEdge";
	private const float						kPingDelay										= 0.33f;
	#endregion

	#region Class Declarations
	public List<GameObject>					allSpawnLocations								= null;
	public MapLocationView					prefabLocation									= null;
	public MapLocationView					entranceLocation								= null;
	public GameObject						selectorParent									= null;
	public MeshFilter						meshSelectedIcon								= null;
	public PackedSprite 					magGlassSheen									= null;
	public Material							matMapMain										= null;
	public Material							matMapEdge										= null;
	#endregion

	#region Working Variables
	/// <summary>
	/// Every spawn point is in exactly one of these two lists. Start puts all of them in the
	/// available list, and each placement or removal moves one point across.
	/// </summary>
	private List<GameObject>				usedMapLocations								= new List<GameObject>();
	private List<GameObject>				availableMapLocations							= new List<GameObject>();
	/// <summary>
	/// Views here are inactive and still subscribed to Selected, so GetFromPool does not subscribe
	/// them again.
	/// </summary>
	private Stack<MapLocationView>			locationViewPool								= new Stack<MapLocationView>();
	private List<MapLocationView>			loadedLocations									= new List<MapLocationView>();
	private AnimatePosition					selectorMovementAnim							= null;
	private AnimateScale					locationIconScaleAnim							= null;
	private Vector3							fullScaleIcon									= new Vector3 (1.65f, 1.65f, 1);
	/// <summary>
	/// -1 means no ping is scheduled yet. The first ping comes kPingDelay after there is something
	/// to ping.
	/// </summary>
	private float							nextPingTime									= -1;
	private int								curPingIndex									= 0;
	private bool							isAnimating										= false;
	private bool							viewActive										= false;
	#endregion

	#region Meta Data Properties

	public bool IsAnimating
	{
		get { return isAnimating; }
	}

	public bool Active
	{
		get { return viewActive; }
		set {
			// Acts only on a change, so setting the same value again does not reload textures or
			// restart the sheen.
			if (value != viewActive) {
				viewActive = value;
				if (viewActive)
				{
					// A null location clears and hides the selected icon.
					LoadTextures (null);
					magGlassSheen.PlayAnim(0);
				}
				else
				{
					UnloadTextures ();
					magGlassSheen.StopAnim();
				}
			}
		}
	}

	#endregion

	#region MonoBehaviour Methods
	void Start ()
	{
		availableMapLocations.AddRange (allSpawnLocations);

		// The entrance view is not pooled, so it is subscribed once here.
		entranceLocation.Selected += new MapLocationView.MapLocationViewEvent (NewLocationSelected);
	}

	void Update ()
	{
		if ((loadedLocations.Count > 0) && viewActive) {

			// Pings one location per kPingDelay in round-robin order. With 3 loaded locations,
			// each one pings about once a second (3 × 0.33s).
			if (nextPingTime < 0)
			{
				nextPingTime = Time.time + kPingDelay;
			}

			if (Time.time > nextPingTime)
			{
				// The index wraps here rather than after the increment because the list can shrink
				// or be replaced between frames.
				if (curPingIndex >= loadedLocations.Count)
				{
					curPingIndex = 0;
				}

				loadedLocations[curPingIndex++].PingLocation();

				nextPingTime = Time.time + kPingDelay;
			}
		}
	}
	#endregion

	#region Public View Methods
	public void AnimateLocationComplete(Location toComplete)
	{
		isAnimating = true;
		// The coroutine clears isAnimating when it finishes.
		StartCoroutine (CoroutineHideLocation (toComplete));
	}

	public void AnimateLocationNew(Location toShow)
	{
		isAnimating = true;
		meshSelectedIcon.gameObject.SetActiveRecursively (false);
		StartCoroutine (CoroutineShowLocation (toShow));
	}

	/// <summary>
	/// Keeps views whose location is still listed where they are, places each new location on a
	/// random free spawn point, and destroys views whose location is gone. The entrance only
	/// reloads its model.
	/// </summary>
	public void LoadLocations(List<Location> toPopulate)
	{
		// Create list that we use to keep track of used MapPointViews.
		// As we add locations, we will add this list. At the end of the function we will unload any config locations that do not have a matching location.
		List<MapLocationView> loadConfigLocs = new List<MapLocationView> ();

		foreach (Location newLoc in toPopulate)
		{
			// Make sure we have the correct Entrance location (this is not really loaded from the config)
			if (newLoc.ID == Location.LocationID.Entrance)
			{
				entranceLocation.LoadModel(newLoc);
			}
			else
			{
				// Check to see if we have a config object for this location
				MapLocationView configLoc = FindLocation(newLoc.ID);
				if (configLoc != null)
				{
					// This is already a loaded config location, so we just keep it
					loadConfigLocs.Add(configLoc);
				}
				else
				{
					// Move a map location gameObject to the spot in the world
					configLoc = GetFromPool();
					// At least one spawn point must be free for each new location.
					GameObject placeholderLoc = availableMapLocations[Random.Range(0, availableMapLocations.Count)];
					configLoc.SetLocation(placeholderLoc);
					configLoc.LoadModel(newLoc);

					// Moves the point to the used list to keep the two lists in step.
					availableMapLocations.Remove(placeholderLoc);
					usedMapLocations.Add(placeholderLoc);

					loadConfigLocs.Add(configLoc);
				}
			}
		}

		// Go through our loaded locations and remove any that do not have a matching config entry
		foreach (MapLocationView configLoc in loadedLocations)
		{
			if (!loadConfigLocs.Contains(configLoc))
			{
				// Stale views are destroyed instead of pooled, so their handler is removed and
				// their spawn point is freed first.
				configLoc.Selected -= NewLocationSelected;
				usedMapLocations.Remove(configLoc.MapLocation);
				availableMapLocations.Add(configLoc.MapLocation);
				Destroy(configLoc.gameObject);
			}
		}

		// Stamp the list with the new one
		loadedLocations = loadConfigLocs;
	}

	// Fire the Location Selected Event on the main LocationPickViewController
	public void NewLocationSelected(MapLocationView tappedView)
	{
		Location locationToSelect = tappedView.ModelObject;
		if(locationToSelect == null)
		{
			if(tappedView == entranceLocation)
			{
				locationToSelect = entranceLocation.ModelObject;
			}
			else
			{
				return;
			}
		}

		// Notify the view controller
		LocationPickViewController vc = GameObject.FindGameObjectWithTag(LocationPickViewController.kTag).GetComponent<LocationPickViewController>();
		vc.LocationSelected(locationToSelect);
	}

	public void SelectLocation(Location toSelect)
	{
		// Get the view we are selecting.  Needs to be found since we generate these from the preset locations.
		MapLocationView matchingView = FindLocation(toSelect.ID);

		// Check for the entrance.. it's an edge case due to which view represents that location.
		if (toSelect.ID == Location.LocationID.Entrance)
		{
			// FindLocation never returns the entrance because it is not in loadedLocations.
			matchingView = entranceLocation;
		}

		// Move the selector
		if (matchingView != null)
		{
			// Converted into the selector parent's parent space, which is the space the selector's
			// local position is in.
			Vector3 localPos = selectorParent.transform.parent.InverseTransformPoint (matchingView.transform.position);
			
			// Check to see if we need to cancel this animation
			if (selectorMovementAnim != null)
			{
				selectorMovementAnim.Stop ();
			}

			// When the move finishes, AnimationDelegateSelectorDoneMoving grows the icon.
			selectorMovementAnim = AnimatePosition.Do(selectorParent, EZAnimation.ANIM_MODE.To, localPos, EZAnimation.linear, 0.25f, 0.01f, null, AnimationDelegateSelectorDoneMoving);
		}

		// Set the new texture if required... don't swap with Entrance
		if (toSelect.ID != Location.LocationID.Entrance)
		{
			string resourceFilePath = QuickIconView.ConvertLocationToResourceIconPath (toSelect.ID);
			// This is a shared material, so the texture changes on every renderer that uses it.
			ResourceWrapper.Instance.SetMaterialTexture (resourceFilePath, meshSelectedIcon.renderer.sharedMaterial);
		}
		else
		{
			// With no texture, GrowIcon leaves the icon hidden, so the entrance shows only the
			// selector.
			meshSelectedIcon.renderer.sharedMaterial.mainTexture = null;
		}
		
		// Kill the current animation if necessary
		if (locationIconScaleAnim != null)
		{
			locationIconScaleAnim.Stop();
		}
		
		// Disable the icon while we are moving... then turn it back on when we're done
		meshSelectedIcon.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Returns Vector3.zero when no view matches. The entrance is never matched.
	/// </summary>
	public Vector3 LocationWorldPos(Location.LocationID toFind)
	{
		foreach(MapLocationView view in loadedLocations)
		{
			if (view.ModelObject.ID == toFind)
			{
				return view.transform.position;
			}
		}

		// Not found...
		return new Vector3 ();
	}

	public void ShrinkIcon()
	{
		isAnimating = true;
		// Scaling to (0,0,1) keeps z at 1. The scale-done delegate clears isAnimating.
		locationIconScaleAnim = AnimateScale.Do (meshSelectedIcon.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0,0,1), EZAnimation.linear, 0.25f, 0, null, AnimationDelegateSelectorDoneScaling);
	}

	public void GrowIcon()
	{
		// Only show the icon if it has a texture
		if(meshSelectedIcon.renderer.sharedMaterial.mainTexture != null)
		{
			isAnimating = true;
			meshSelectedIcon.gameObject.SetActiveRecursively(true);
			// Grows from (0,0,1) to fullScaleIcon, (1.65,1.65,1).
			locationIconScaleAnim = AnimateScale.Do(meshSelectedIcon.gameObject, EZAnimation.ANIM_MODE.By, new Vector3(0, 0, 1), fullScaleIcon, EZAnimation.linear, 0.25f, 0, null, AnimationDelegateSelectorDoneScaling);
		}
	}

	public void LoadTextures(Location iconLocationToLoad)
	{
		// Main map
		ResourceWrapper.Instance.SetMaterialTexture (kMapResourcePath, matMapMain);

		// The map edge
		ResourceWrapper.Instance.SetMaterialTexture (kMapEdgeResourcePath, matMapEdge);

		// The selected icon (if it exists)
		if((iconLocationToLoad != null) && (iconLocationToLoad.ID != Location.LocationID.Entrance))
		{
			string resourceFilePath = QuickIconView.ConvertLocationToResourceIconPath (iconLocationToLoad.ID);
			ResourceWrapper.Instance.SetMaterialTexture (resourceFilePath, meshSelectedIcon.renderer.sharedMaterial);
		}
		else
		{
			meshSelectedIcon.renderer.sharedMaterial.mainTexture = null;
			meshSelectedIcon.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Only the map textures are cleared. The selected icon's texture is kept.
	/// </summary>
	public void UnloadTextures()
	{
		// Main map
		matMapMain.mainTexture = null;

		// The map edge
		matMapEdge.mainTexture = null;
	}
	#endregion

	#region Protected Methods
	protected IEnumerator CoroutineHideLocation(Location toHide)
	{
		// Find the view
		MapLocationView toCompleteView = FindLocation(toHide.ID);

		// Do the "disappear" animation.
		AudioManager.Instance.PlaySFx (AudioManager.Instance.locationPlayTerrorDisappears);
		AnimateScale.Do(toCompleteView.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0,0,0), EZAnimation.elasticIn, 0.5f, 0, null, null);
		// Matches the 0.5s shrink, so the view is pooled only after it has visibly vanished.
		yield return new WaitForSeconds(0.5f);

		// Remove it from the loaded locations..
		loadedLocations.Remove(toCompleteView);
		usedMapLocations.Remove(toCompleteView.MapLocation);
		availableMapLocations.Add (toCompleteView.MapLocation);

		// Set the scale back to 1 for that game object so it doesnt show as being too small in other locations after it has been used.
		toCompleteView.gameObject.transform.localScale = new Vector3 (1, 1, 1);

		// Return it to the pool
		ReturnViewToPool (toCompleteView);
		
		isAnimating = false;
	}

	/// <summary>
	/// Timeline: an optional 1.5s portal wait, then 0.6s, 0.25s and 2s. isAnimating clears about
	/// 2.85s after the start, or 4.35s for other-world locations.
	/// </summary>
	protected IEnumerator CoroutineShowLocation(Location newLocation)
	{
		// Get an unused location
		MapLocationView toShow = GetFromPool ();

		// Move it to a random loc
		GameObject newMapLocation = availableMapLocations [Random.Range (0, availableMapLocations.Count)];
		availableMapLocations.Remove (newMapLocation);
		usedMapLocations.Add (newMapLocation);
		toShow.LoadModel (newLocation);
		toShow.SetLocation (newMapLocation);	
		loadedLocations.Add (toShow);

		// If needed, wait for the portal to extract out to this point
		if (newLocation.IsOtherWorld)
		{
			HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();

			// Shrink it down...
			toShow.gameObject.transform.localScale = new Vector3(0, 0, 1);
			
			// Trigger the location portal to move to this location and shrink out
			hVC.AnimatePortalIconToWorldPosAndShrink(toShow.gameObject.transform.position, 0.75f, 0.5f);

			// Wait for the portal to arrive before making another terror icon pop up.
			yield return new WaitForSeconds(1.5f);
		}

		AudioManager.Instance.PlaySFx (AudioManager.Instance.locationPickLocationAppears);
		// Grows from 0 to 1 over 0.5s. The 0.6s wait below lets it finish first.
		AnimateScale.Do(toShow.gameObject, EZAnimation.ANIM_MODE.By, new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), EZAnimation.elasticOut, 0.5f, 0, null, null);

		// Give it time to appear and grow a bit..
		yield return new WaitForSeconds (0.6f);

		// Move the selector to it!
		Vector3 moveToPos = selectorParent.transform.parent.InverseTransformPoint (newMapLocation.transform.position);
		
		// Check to see if we need to cancel this animation
		if (selectorMovementAnim != null)
		{
			selectorMovementAnim.Stop ();
		}

		// No completion delegate here, because this coroutine shows and grows the icon itself
		// below.
		selectorMovementAnim = AnimatePosition.Do(selectorParent, EZAnimation.ANIM_MODE.To, moveToPos, EZAnimation.linear, 0.25f, 0.01f, null, null);
		
		// Reset the new texture
		string resourceFilePath = QuickIconView.ConvertLocationToResourceIconPath (newLocation.ID);
		ResourceWrapper.Instance.SetMaterialTexture (resourceFilePath, meshSelectedIcon.renderer.sharedMaterial);
		
		// Kill the current scale animation if necessary
		if (locationIconScaleAnim != null)
		{
			locationIconScaleAnim.Stop();
		}
		
		// Disable the icon while we are moving... then make it pop back out
		yield return new WaitForSeconds(0.25f);
		meshSelectedIcon.gameObject.SetActiveRecursively(true);
		locationIconScaleAnim = AnimateScale.Do(meshSelectedIcon.gameObject, EZAnimation.ANIM_MODE.By, new Vector3(0, 0, 1), fullScaleIcon, EZAnimation.linear, 0.25f, 0, null, null);

		// Wait a while longer
		yield return new WaitForSeconds(2);

		// The map re-position is complete
		isAnimating = false;
	}

	protected void AnimationDelegateMapViewDoneAnimating(EZAnimation anim)
	{
		isAnimating = false;
	}
	
	protected void AnimationDelegateSelectorDoneMoving(EZAnimation anim)
	{
		// Reset the current animation (no longer animating)
		selectorMovementAnim = null;
		
		// Show the new selector
		GrowIcon();
	}
	
	/// <summary>
	/// Any finished icon scale, including a shrink, clears isAnimating.
	/// </summary>
	protected void AnimationDelegateSelectorDoneScaling(EZAnimation anim)
	{
		// Reset the current animation (no longer animating)
		locationIconScaleAnim = null;
		
		// Eh, shouldn't hurt.. just make sure we are not animating so we can't break any of the other animations
		isAnimating = false;
	}
	
	protected MapLocationView GetFromPool()
	{
		MapLocationView foundLoc = null;
		if (locationViewPool.Count > 0)
		{
			foundLoc = locationViewPool.Pop();
		}
		else
		{
			GameObject newLocationGO = (GameObject)Object.Instantiate(prefabLocation.gameObject);
			foundLoc = newLocationGO.GetComponent<MapLocationView>();
		
			// Register for the Event
			foundLoc.Selected += NewLocationSelected;
		}

		// Collider enabling..
		foundLoc.gameObject.SetActiveRecursively(true);
		
		return foundLoc;
	}

	protected void ReturnViewToPool(MapLocationView toReturn)
	{
		// Clear out the next lingering state
		toReturn.SetLocation (null);

		// Disable collider while we are inactive
		toReturn.gameObject.SetActiveRecursively(false);
		
		// Push it back in the available pool
		locationViewPool.Push(toReturn);
	}
	
	/// <summary>
	/// Returns the first view whose model has this ID, or null. Every loaded view must have a
	/// model.
	/// </summary>
	protected MapLocationView FindLocation(Location.LocationID toFindID)
	{
		foreach (MapLocationView loadedView in loadedLocations)
		{
			if (loadedView.ModelObject.ID == toFindID)
			{
				return loadedView;
			}
		}
		
		return null;
	}
	#endregion
}
