/*
 * Runs the location-pick screen. It keeps a list of available locations sorted by map position,
 * plus a current index into that list, and shows the selected location on the small view, map,
 * nameplate and preview. SetActive hooks the nameplate's StateChanged event and turns input on or
 * off, while LoadModel fills the list from the game model and selects the active investigator's
 * location. Play and map taps are gated by isInputAllowed, which SetInputEnabled keeps in step
 * with the small view's navigation. Coroutines handle entrance purchases, finishing a location and
 * revealing new locations, and each ends by either starting the game controller's clock sequence
 * or re-enabling input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LocationPickViewController : MonoBehaviour, IActivatableViewController 
{
    #region const
    public static string kTag = "PickViewController";

    #endregion

    #region IActivatableViewController
    public LocationPickSmallView smallView;
    public LocationPreviewView previewView;
    public MapView mapView;

    public UIButton buttonHelpMap;

    /// <summary>
    /// Set by a LocationNew notification and cleared only after CoroutineShowNewLocations has
    /// revealed the new locations.
    /// </summary>
    public bool NewLocationsToDisplay
    {
        get { return newLocationsToDisplay; }
    }

    public Camera viewCam
    {
        get { return Camera.mainCamera; }
    }

    /// <summary>
    /// Activation moves the main camera to this object, turns on the map and input, and subscribes
    /// TogglePreviewShow to nameplate state changes. Deactivation turns the map and input off and
    /// removes the subscription. The help-map button is shown only while the second help video has
    /// not been watched.
    /// </summary>
    public void SetActive(bool isActive)
    {
        isActiveVC = isActive;
        if(isActive)
        {
            Camera.mainCamera.transform.position = gameObject.transform.position;

            mapView.Active = true;
            SetInputEnabled(true);
            AudioManager.Instance.PlayMusic(AudioManager.AudioMusicPhase.Game);
            // Paired with the removal in the else branch; the event holds one entry for each true
            // call not yet matched by a false call.
            NameplateView.Instance.StateChanged += TogglePreviewShow;

            if (!GameOptions.Instance.HelpVideo2Watched)
            {
                buttonHelpMap.gameObject.SetActiveRecursively(true);
            }
            else
            {
                buttonHelpMap.gameObject.SetActiveRecursively(false);
            }

        }
        else
        {
            mapView.Active = false;
            SetInputEnabled(false);
            NameplateView.Instance.StateChanged -= TogglePreviewShow;
        }
    }

    /// <summary>
    /// Only LocationNew is handled. The flag is always set, but the reveal starts at once only when
    /// this controller is active and the Play button is enabled; otherwise it waits for a later
    /// CoroutineShowNewLocations run, such as the one LocationSucceeded starts. Returns 0 in every
    /// case.
    /// </summary>
    public float HandleEvent (GameNotification toHandle)
    {
        switch (toHandle.ID)
        {
            case (GameNotification.GameNotificationType.LocationNew):
                newLocationsToDisplay = true;
                if (isActiveVC && smallView.buttonPlay.controlIsEnabled)
                {
                    StartCoroutine(CoroutineShowNewLocations(false));
                }
                break;
        }
        return 0;
    }

    public void LoadModel ()
    {        
        // Keeping this false during the load stops LoadLocation from playing the map-movement
        // sound for the initial selection.
        isInitialized = false;
        GameModel theModel = GameModel.Instance;
        
        availableLocations.Clear();
        availableLocations.AddRange(theModel.GetAvailableLocations());
        // SortLocations asks mapView for world positions, so it runs after the map has been given
        // the locations.
        mapView.LoadLocations(availableLocations);
        SortLocations();
        
        Location curAtLoc = theModel.ActiveInvestigator.Location;
        // If the investigator's location is not in the list, curIndex keeps its previous value.
        for(int i = 0; i < availableLocations.Count; i++)
        {
            if(curAtLoc == availableLocations[i])
            {
                curIndex = i;
                break;
            }   
        }

        LoadLocation (availableLocations[curIndex]);

        isInitialized = true;
    }
    #endregion

    #region public 
    /// <summary>
    /// Wraps forward: with 5 locations, index 4 becomes 0.
    /// </summary>
    public void LocationNext()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickRightArrow);
        curIndex++;
        if(curIndex >= availableLocations.Count )
        {
            curIndex = 0;
        }
        
        LoadLocation (availableLocations[curIndex]);
    }
    
    /// <summary>
    /// Wraps backward: with 5 locations, index 0 becomes 4.
    /// </summary>
    public void LocationPrev()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickLeftArrow);
        curIndex--;
        if(curIndex < 0)
        {
            curIndex = availableLocations.Count - 1;
        }
        
        LoadLocation (availableLocations[curIndex]);
    }
    
    /// <summary>
    /// The Entrance does not start play; it opens the preview instead. Any other location is
    /// recorded in the model, the preview is hidden and the game controller starts the
    /// go-to-location sequence.
    /// </summary>
    public void LocationPlay()
    {
        if(!isInputAllowed)
        {
            return;
        }
        Location.LocationID locID = availableLocations[curIndex].ID;
        if(locID == Location.LocationID.Entrance)
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickEntranceLoaded);
            ShowPreviewView ();
            return;
        }

        
        // Disabling input first means a second Play tap returns at the isInputAllowed check
        // instead of starting the sequence again.
        SetInputEnabled(false);
        GameModel.Instance.PickLocationAsActive(locID);
        StopAnimationsAndHidePreview();
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickLocationPlay);
        
        GameController gc = GameObject.FindGameObjectWithTag(GameController.kTag).GetComponent<GameController>();
        gc.StartGoToLocationPlaySequence();
    }
    
    /// <summary>
    /// If the tapped location is not in the list, curIndex is unchanged and the current location is
    /// simply reloaded.
    /// </summary>
    public void LocationSelected(Location locationSelected)
    {
        if(!isInputAllowed)
        {
            return;
        }
        for(int i = 0; i < availableLocations.Count; i++)
        {
            if(availableLocations[i] == locationSelected)
            {
                curIndex = i;
                break;
            }
        }
        LoadLocation(availableLocations[curIndex]);
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickLocationTapped);
    }
    
    public void LocationSucceeded()
    {
        StartCoroutine(CoroutineLocationSuccess());
    }
    
    /// <summary>
    /// The tap sound always plays. The nameplate's ButtonDepressed state then picks show or hide,
    /// and hiding adds a second sound.
    /// </summary>
    public void TogglePreviewShow()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickNameplateTapped);
        
        if(NameplateView.Instance.ButtonDepressed)
        {
            ShowPreviewView();
        }
        else
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickLocationPreviewHide);
            HidePreviewView();
        }
    }
    
    /// <summary>
    /// Same as the hide branch of TogglePreviewShow, but without the tap sound.
    /// </summary>
    public void StopAnimationsAndHidePreview()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickLocationPreviewHide);
        HidePreviewView();
    }
    
    public void EntranceNotificationPurchased(GameNotification toApply, int cost, Vector3 worldPos)
    {
        List<GameNotification> list = new List<GameNotification>();
        list.Add( toApply );
        EntranceNotificationPurchased(list, cost, worldPos );
    }

    /// <summary>
    /// Trophies are spent first. If that fails, only a sound plays and nothing else changes. On
    /// success the investigator moves to the Entrance and the notifications are applied to pending
    /// abilities before the coroutine animates them.
    /// </summary>
    public void EntranceNotificationPurchased(List<GameNotification> toApply, int cost, Vector3 worldPos)
    {
        GameModel theModel = GameModel.Instance;
        
        if(!(theModel.ActiveInvestigator.SpendTrophies(cost)))
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationEntranceNotEnoughMoney);
            return;
        }
        
        theModel.MoveActiveInvestigatorToEntrance();
        theModel.ActiveInvestigator.ModifyPendingNotificationsForAbilities(toApply);
        
        previewView.ShowSpentTrophies(cost);
        StartCoroutine(CoroutineLocationEntranceEffect(toApply, worldPos));
    }
    
    /// <summary>
    /// Locks both the preview controls and this screen's input while the spin runs.
    /// </summary>
    public void EntranceSpinStarted()
    {
        previewView.SetControlsEnabled(false);
        SetInputEnabled(false);
    }
    
    
    /// <summary>
    /// Both the small view's navigation buttons and the flag checked by LocationPlay and
    /// LocationSelected follow this value.
    /// </summary>
    public void SetInputEnabled(bool isEnabled)
    {
        smallView.SetNavigationEnabled(isEnabled);
        isInputAllowed = isEnabled;
    }

    public void ShowMapHelpDialog()
    {
        DialogViewController.Instance.dialogVideoTutorial.LoadModel( VideoCanvasView.VideoType.HowToPlay2 );
        DialogViewController.Instance.ShowDialog( DialogViewController.Instance.dialogVideoTutorial );

        GameOptions.Instance.HelpVideo2Watched = true;
        buttonHelpMap.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// An out-of-range index, for example with an empty list, loads map textures for null and hides
    /// the preview.
    /// </summary>
    public void LoadTextures()
    {
        if (curIndex < availableLocations.Count && curIndex >= 0)
        {
            mapView.LoadTextures(availableLocations[curIndex]);
            previewView.LoadModel(availableLocations[curIndex]);
        }
        else
        {
            mapView.LoadTextures(null);
            HidePreviewView();
        }
    }

    public void UnloadTextures()
    {
        mapView.UnloadTextures();
    }
    #endregion

    #region protected

    /// <summary>
    /// Passed to the header as the completion callback for each purchased-notification animation.
    /// </summary>
    protected void AnimationDelegatePurchasedNotificationDone()
    {
        numPendingHeaderAnimations--;
    }
    
    /// <summary>
    /// Waits until no dialog is showing, then launches one header animation per notification from
    /// the screen position of worldPos, 0.5 s apart.
    /// </summary>
    protected IEnumerator CoroutineLocationEntranceEffect(List<GameNotification> notesToApply, Vector3 worldPos)
    {
        SetInputEnabled(false);
        while(DialogViewController.Instance.DialogShowing())
        {
            yield return null;
        }
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationEntranceItemPurchased);
        previewView.SetControlsEnabled(false);
        
        HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
        foreach(GameNotification toFire in notesToApply)
        {
            Vector3 screenPos = hVC.headerCamera.WorldToScreenPoint(worldPos);
            hVC.AnimateAndPostNotification(toFire, new Vector2(screenPos.x, screenPos.y), AnimationDelegatePurchasedNotificationDone);
            yield return new WaitForSeconds(0.5f);
            // The count rises only after the 0.5 s wait. An animation that ends within 0.3 s first
            // takes the count from 0 to -1, and this line brings it back to 0.
            numPendingHeaderAnimations++;
        }
        HidePreviewView();
        
        // Polls every 0.1 s until every launched animation has called back.
        while(numPendingHeaderAnimations > 0)
        {
            yield return new WaitForSeconds(0.1f);
        }
        // AnimateBlindsStandardSpeed returns a duration that is used as the wait, so the clock
        // sequence starts after the blinds have played.
        yield return new WaitForSeconds(hVC.transitionBlinds.AnimateBlindsStandardSpeed(1.0f));
        
        GameController gc = GameObject.FindGameObjectWithTag(GameController.kTag).GetComponent<GameController>();
        // Sets the flag directly rather than through SetInputEnabled, so the small view's
        // navigation stays disabled.
        isInputAllowed = true;
        gc.StartAdvanceClockSequence();
    }
    
    /// <summary>
    /// Locks every input path and hides the Play button, then plays the map's completion animation
    /// for the current location and waits for it to finish.
    /// </summary>
    protected IEnumerator CoroutineLocationSuccess()
    {
        SetInputEnabled(false);
        smallView.SetNavigationEnabled(false);
        NameplateView.Instance.InputAllowed = false;
        smallView.SetButtonVisible(false);
        
        mapView.ShrinkIcon();
        mapView.AnimateLocationComplete(availableLocations[curIndex]);

        while(mapView.IsAnimating)
        {
            yield return null;
        }
                
        // Started as a separate coroutine that this one does not wait for; with isEndturn true it
        // finishes by starting the clock sequence.
        StartCoroutine(CoroutineShowNewLocations(true));
        yield return null;
    }
    
    /// <summary>
    /// Compares the model's locations with the local list and, when any are new and the flag is
    /// set, reveals them one by one on the map. It then rebuilds and re-sorts the list and restores
    /// the previous selection. Finally it either plays the blinds and advances the clock, or
    /// reloads the start location and re-enables input.
    /// </summary>
    protected IEnumerator CoroutineShowNewLocations(bool isEndturn)
    {
        GameModel theModel = GameModel.Instance;
        
        HeaderViewController hVC = GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>();
        hVC.SetInputEnabled(false);
        SetInputEnabled(false);
        NameplateView.Instance.SetButtonDepressed(false);
        previewView.HideAnimation();
        
        List<Location> modelLocations = theModel.GetAvailableLocations();
        List<Location> newLocations = new List<Location>();
        
        // A location counts as new when it is in the model's list but not in the local list.
        foreach(Location location in modelLocations)
        {
            if(!(availableLocations.Contains(location)))
            {
                newLocations.Add(location);
            }
        }
        
        // Kept by reference so the selection can be found again after the list is replaced and
        // re-sorted.
        Location startLocation = availableLocations[curIndex];
        
        // We only make sense of the number of new location if the player is in a location that did add new locations.
        // Eg player is at location A, card at location B adds new locations C,D,E. Once player travels to location C, player should not see any popups for C.
        if(newLocations.Count > 0 && newLocationsToDisplay)
        {
            if(previewView.IsVisible)
            {
                HidePreviewView();
                yield return new WaitForSeconds(0.5f);
            }
            
            mapView.ShrinkIcon();
            while(mapView.IsAnimating)
            {
                yield return new WaitForSeconds(0.1f);
            }
            
            yield return new WaitForSeconds(1);
            
            while(DialogViewController.Instance.DialogShowing())
            {
                yield return null;
            }
            // Each new location is loaded into the small view and nameplate, marked as entered
            // play and animated, and the loop waits for the map to finish before the next one.
            foreach(Location location in newLocations)
            {
                smallView.LoadModel(location, new List<Investigator>());
                location.LocationEnteredPlay();
                mapView.AnimateLocationNew(location);
                NameplateView.Instance.LoadLocation(location);
                
                while(mapView.IsAnimating)
                {
                    yield return null;
                }
            }
            
            // The local list is replaced only in this branch; with no new locations, or with the
            // flag clear, it stays as it was.
            availableLocations.Clear();
            availableLocations.AddRange(modelLocations);
            
            SortLocations();
            newLocationsToDisplay = false;
            
            for(int i = 0; i < availableLocations.Count; i++ )
            {
                if(availableLocations[i] == startLocation)
                {
                    curIndex = i;
                    break;
                }
            }
        }
        
        smallView.SetButtonVisible(true);
        // End of turn goes straight to the blinds and clock, so the views are not reloaded and
        // input stays disabled.
        if(isEndturn)
        {
            yield return new WaitForSeconds(GameObject.FindGameObjectWithTag(HeaderViewController.kTag).GetComponent<HeaderViewController>().transitionBlinds.AnimateBlindsStandardSpeed(1.0f));
            
            GameController gc = GameObject.FindGameObjectWithTag(GameController.kTag).GetComponent<GameController>();
            gc.StartAdvanceClockSequence();
        }
        else
        {
            smallView.LoadModel(startLocation, theModel.InvestigatorsAtLocation(startLocation.ID));
            mapView.SelectLocation(startLocation);
            previewView.LoadModel(startLocation);
            NameplateView.Instance.LoadLocation(startLocation);
            SetInputEnabled(true);
            hVC.SetInputEnabled(true);
            theModel.FireAbilityInventoryAvailabilityNotifications();
        }

        yield return null;
    }
    
    /// <summary>
    /// Insertion sort from left to right by x, where positions within 0.1 in x count as the same
    /// column and are ordered by ascending y. Example: A(1,5), B(1.05,2), C(0,3). A gives [A]; B
    /// shares A's column and 2&lt;5, so it goes before A to give [B,A]; C has 0&lt;1.05, giving
    /// [C,B,A]. An equal y in the same column goes after the existing item.
    /// </summary>
    protected void SortLocations()
    {
        List<Location> sortedList = new List<Location>();
        bool inserted = false;
        
        foreach(Location toInsert in availableLocations)
        {
            Vector3 toInsertPos = mapView.LocationWorldPos(toInsert.ID);
            inserted = false;
            Vector3 mapPos;
            for(int i = 0; i < sortedList.Count; i++)
            {
                Location insertCheck = sortedList[i];
                
                mapPos = mapView.LocationWorldPos(insertCheck.ID);
                if(Mathf.Abs(toInsertPos.x-mapPos.x) < 0.1f)
                {
                    //At the same Xpos. Y reversed as true y is top down
                    if(toInsertPos.y<mapPos.y)
                    {
                        sortedList.Insert( i , toInsert );
                        inserted = true;
                        break;
                    }
                }
                else if(toInsertPos.x < mapPos.x)
                {
                    sortedList.Insert( i , toInsert );
                    inserted = true;
                    break;
                }
            }
            if(!inserted)
            {
                sortedList.Add(toInsert);
            }
        }
        
        // curIndex is not adjusted here; LoadModel and CoroutineShowNewLocations find their
        // location again after sorting.
        availableLocations = sortedList;
    }
    
    /// <summary>
    /// Also releases the nameplate button so it matches the hidden preview.
    /// </summary>
    protected void HidePreviewView()
    {
        previewView.HideAnimation();
        NameplateView.Instance.SetButtonDepressed(false);
    }
    
    /// <summary>
    /// Loads the current location before animating, so the preview never shows a stale location.
    /// </summary>
    protected void ShowPreviewView()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickLocationPreviewShow);
        previewView.LoadModel(availableLocations[curIndex]);
        previewView.ShowAnimation();
        NameplateView.Instance.SetButtonDepressed(true);
    }
    
    /// <summary>
    /// Updates the nameplate, small view (with investigators present) and map selection. The
    /// preview is reloaded only if it is visible, because ShowPreviewView loads it when opened.
    /// </summary>
    protected void LoadLocation(Location toLoad)
    {
        GameModel theModel = GameModel.Instance;
        List<Investigator> investAtLoc = theModel.InvestigatorsAtLocation(toLoad.ID);
        
        NameplateView.Instance.LoadLocation(toLoad);
        smallView.LoadModel(toLoad, investAtLoc);
        
        if(previewView.IsVisible)
        {
            previewView.LoadModel(toLoad);
        }
        
        mapView.SelectLocation(toLoad);

        if(isInitialized)
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickMapMovement);
        }    
    }
    
    protected void MapMovementDone()
    {
    
    }
    #endregion
    #region private
    /// <summary>
    /// Sorted by map position by SortLocations; curIndex indexes into it.
    /// </summary>
    private List<Location> availableLocations = new List<Location>();
    private int curIndex = 0;
    private bool isActiveVC = false;
    private bool newLocationsToDisplay = false;
    private bool isInitialized = false;
    /// <summary>
    /// Checked by LocationPlay and LocationSelected; LocationNext and LocationPrev do not read it.
    /// </summary>
    private bool isInputAllowed = false;
    /// <summary>
    /// Raised per launched header animation and lowered by
    /// AnimationDelegatePurchasedNotificationDone.
    /// </summary>
    private int numPendingHeaderAnimations = 0;
    #endregion
}
