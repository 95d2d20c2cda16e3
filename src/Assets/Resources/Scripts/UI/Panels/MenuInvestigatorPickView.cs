using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// A view for the investigator pick.
/// </summary>
public class MenuInvestigatorPickView : MonoBehaviour
{
    //
    // constants
    //

    private const string kBackgroundResource = "Textures/MainMenuInvestigatorPickBG";


    //
    // public interface
    //

    #region inspector assigned


    public Material matInvestigatorImageRound;
    public Material matBG;
    public SpriteText investigatorName;
    public CircularProgressView progressSanity;
    public SpriteText sanityCount;
    public CircularProgressView progressStamina;
    public SpriteText staminaCount;
    public SpriteText abilityTitle;
    public SpriteText abilityText;
    public SpriteText textStartingItems;
    public LocationResultView startingItems;

    /// <summary>
    /// Slot order here is the order of the list GetSelectedInvestigatorsList returns.
    /// </summary>
    public List<MenuInvestigatorPickDropTargetView> pickedInvestigators;
    /// <summary>
    /// After LoadView, button i shows allInvestigators[i]; LoadInvestigatorIcons keeps the two
    /// lists aligned by index.
    /// </summary>
    public List<MenuInvestigatorPickDragView> investigatorButtons;

    public UIButton buttonStart;

    public MenuInvestigatorPickPoolTargetView poolTarget;

    #endregion




    //
    // protected
    //

    #region members

    
    protected List<Investigator> allInvestigators;
    protected List<EZAnimation> transitionAnimations = new List<EZAnimation>();

    #endregion





    //
    // Monobehaviour calls
    //

    private void Start()
    {
        this.Localize();

        // set the handlers for the drag and drop targets
        foreach (MenuInvestigatorPickDropTargetView dropTarget in this.pickedInvestigators)
        {
            // Dragging a filled slot shows the pool target as a drop area, and stopping the drag
            // hides it again.
            dropTarget.dropDelegate = this.InvestigatorDroppedOnTarget;
            dropTarget.DragStarted += this.TargetViewDragStart;
            dropTarget.DragStopped += this.TargetViewDragStop;
        }
        // The pool only accepts slots dragged back out of the pick; see InvestigatorDroppedOnPool.
        this.poolTarget.dropDelegate = this.InvestigatorDroppedOnPool;

    }


    //
    // Methods, called from others
    //

    /// <summary>
    /// Was pressed button. Go out of this view and show the main-screen, located in self.
    /// </summary>
    public void BackButtonPressed()
    {
        this.StartCoroutine(this.CoroutineBackToMainMenu());
    }

    /// <summary>
    /// I am reading for the investigator pick, show me to the user.
    /// </summary>
    public void LoadView()
    {
        // The pool stays hidden until a slot drag begins.
        this.poolTarget.gameObject.SetActiveRecursively(false);
        // get the available investigators
        this.allInvestigators = new InvestigatorPool().GetAllInvestigators();

        // load in images to all drag/drop investigators
        this.LoadInvestigatorIcons();

        // load in the 1st investigator
        this.ShowInfo(this.allInvestigators[0]);
        // Button 0 matches allInvestigators[0] because the icons are loaded in pool order. This
        // needs a non-empty pool and at least one button.
        this.investigatorButtons[0].Selected = true;

        // re-set the views.
        foreach(MenuInvestigatorPickDragView dragView in this.investigatorButtons)
        {
            dragView.ResetView();
        }
        foreach (MenuInvestigatorPickDropTargetView dropView in this.pickedInvestigators)
        {
            dropView.ResetView();
        }

        // no game start possible
        this.buttonStart.controlIsEnabled = false;

        // a background image as applicable
        ResourceWrapper.Instance.SetMaterialTexture(kBackgroundResource, this.matBG);
        
        this.StartCoroutine(this.CoroutineShowIntroDialog());
    }

    public void UnloadView()
    {
        foreach (MenuInvestigatorPickDragView dragView in this.investigatorButtons)
        {
            dragView.ResetView();
        }

        // unload images
        this.matInvestigatorImageRound.mainTexture = null;
        // Clearing both textures stops the shared materials from holding the images after this
        // view closes.
        this.matBG.mainTexture = null;
    }

    /// <summary>
    /// An investigator was selected. Make his info. 
    /// </summary>
    public void InvestigatorSelected()
    {
        // an unusable investigator, just  in case.
        Investigator.InvestigatorID selectedID = Investigator.InvestigatorID.ARCHAEOLOGIST;

        // Drag buttons take precedence. The slots are searched only when no button is selected,
        // and the first selected match wins.
        MenuInvestigatorPickDragView foundView = null;
        foreach(MenuInvestigatorPickDragView dragView in this.investigatorButtons)
        {
            if (dragView.Selected)
            {
                // found it.
                selectedID = dragView.ModelID;
                foundView = dragView;
                break;
            }
        }
        if (foundView == null)
        {
            foreach (MenuInvestigatorPickDropTargetView target in this.pickedInvestigators)
            {
                if (target.Selected)
                {
                    selectedID = target.ModelID;
                    break;
                }
            }
        }

        // find in on the list
        Investigator foundInvestigator = null;
        foreach(Investigator investigator in this.allInvestigators)
        {
            if (investigator.ID == selectedID)
            {
                foundInvestigator = investigator;
                break;
            }
        }
        // If nothing was selected, the fallback ID is looked up like any other. Info and sound
        // happen only if the pool contains it.
        if (foundInvestigator != null)
        {
            // play sound
            AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickInvestigatorSelected);

            this.ShowInfo(foundInvestigator);
        }
    }


    /// <summary>
    /// Get all the from the pick. 
    /// </summary>
    public List<Investigator.InvestigatorID> GetSelectedInvestigatorsList()
    {
        List<Investigator.InvestigatorID> ids = new List<Investigator.InvestigatorID>();

        foreach(MenuInvestigatorPickDropTargetView dropTarget in this.pickedInvestigators)
        {
            // Empty slots add INVALID, so the list always has one entry per slot.
            ids.Add(dropTarget.ModelID);
        }

        return ids;
    }

    /// <summary>
    /// Asked to get a random investigator. 
    /// </summary>
    public void GetRandomInvestigator()
    {
        // make a list, so we do not have doubles
        List<Investigator.InvestigatorID> investigatorIDs = new List<Investigator.InvestigatorID>();
        // Any earlier picks are replaced, because every slot is refilled below.
        foreach (Investigator investigator in allInvestigators)
        {
            investigatorIDs.Add(investigator.ID);
        }

        foreach (MenuInvestigatorPickDragView dragView in investigatorButtons)
        {
            dragView.ResetView();
        }

        // Removing each drawn ID keeps the slots distinct. This assumes there are no more slots
        // than investigators.
        foreach (MenuInvestigatorPickDropTargetView target in pickedInvestigators)
        {
            // pick a random index
            int index = UnityEngine.Random.Range(0, investigatorIDs.Count);
            Investigator.InvestigatorID targetID = investigatorIDs[index];
            
            target.LoadInvestigator(targetID);
            target.Selected = true;
            // An investigator without a button (beyond the button count) leaves no graphic to
            // move.
            foreach (MenuInvestigatorPickDragView dragView in investigatorButtons)
            {
                if (dragView.ModelID == targetID)
                {
                    // and set the position for this investigator graphics object
                    dragView.buttonSelected.transform.position = target.DropWorldPosition();
                    break;
                }
            }

            // Called for every slot, so the last slot's investigator stays on display.
            this.ShowInfo(targetID);

            // remove it from the list
            investigatorIDs.Remove(targetID);
        }

        // play sound
        AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickRandomButton);

        this.UpdateGameStartButton();
    }


    /// <summary>
    /// Start a campagin. Just says it.  
    /// </summary>
    public void StartButtonPressed()
    {
        // play sound
        AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickEnterMuseum);

        this.StartCoroutine(this.CoroutineShowContinueDialog());
    }






    //
    // implementation
    //

    #region public interface, called from others





    /// <summary>
    /// One at a time.
    /// </summary>
    /// <returns></returns>
    protected System.Collections.IEnumerator CoroutineBackToMainMenu()
    {
        // play sound
        AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickBackButton);

        MenuSystemViewController menuVC = GameObject.FindGameObjectWithTag(MenuSystemViewController.kTag).GetComponent<MenuSystemViewController>();
        menuVC.WipeToCenterFromRight();
        // Waiting for the full wipe means the panel switch happens while the screen is covered.
        yield return new WaitForSeconds(MenuSystemViewController.kWipeDuration);
        menuVC.ShowMainPanel();
    }

    /// <summary>
    /// A single filled slot is enough to allow starting.
    /// </summary>
    protected void UpdateGameStartButton()
    {
        foreach(MenuInvestigatorPickDropTargetView target in this.pickedInvestigators)
        {
            if (target.ModelID != Investigator.InvestigatorID.INVALID)
            {
                this.buttonStart.controlIsEnabled = true;
                return;
            }
        }

        this.buttonStart.controlIsEnabled = false;
    }

    /// <summary>
    /// Find the drag button based on a model it. Returns null when not found. 
    /// Useful, to set the image, such that the user gets visual feedback when dropping an investigator.
    /// </summary>
    protected MenuInvestigatorPickDragView GetInvestigatorDragButtonForID(Investigator.InvestigatorID toFind)
    {
        // Returns the first match, or null for INVALID and for IDs that have no button.
        foreach(MenuInvestigatorPickDragView dragView in this.investigatorButtons)
        {
            if (dragView.ModelID == toFind)
            {
                return dragView;
            }
        }

        return null;
    }

    /// <summary>
    /// An investigator was dropped on a slot. Feedback. 
    /// </summary>
    protected bool InvestigatorDroppedOnTarget(GameObject droppedObject, MenuInvestigatorPickDropTargetView droppedTarget)
    {
        // did we come from an investigator?
        MenuInvestigatorPickDragView dragView = droppedObject.transform.parent.gameObject.GetComponent<MenuInvestigatorPickDragView>();
        // The dropped object is the drag view's child graphic, so the component is looked up on
        // its parent.
        if (dragView != null)
        {
            // reset the old one, this allows to add a new investigator always to the first empty spot.
            if (droppedTarget.ModelID != Investigator.InvestigatorID.INVALID)
            {
                // An occupied slot sends its previous investigator's button back, so the new pick
                // takes the slot.
                MenuInvestigatorPickDragView otherView = this.GetInvestigatorDragButtonForID(droppedTarget.ModelID);
                otherView.ResetView();
            }

            // same id
            droppedTarget.LoadInvestigator(dragView.ModelID);
            // set the button position to the slot, such that it looks like it was dropped.
            dragView.buttonSelected.transform.position = droppedTarget.DropWorldPosition();
            droppedTarget.Selected = true;
            this.ShowInfo(dragView.ModelID);
            this.UpdateGameStartButton();
            
            // play sound
            AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickDroppedOnTarget);

            return true;
        }
        MenuInvestigatorPickDropTargetView sourceTarget = droppedObject.gameObject.GetComponent<MenuInvestigatorPickDropTargetView>();
        // A slot dropped onto another slot swaps the two investigators.
        if (sourceTarget != null)
        {
            // same?
            if (sourceTarget == droppedTarget)
            {
                // Dropping a slot onto itself is rejected and changes nothing.
                return false;
            }

            // move the drag too
            sourceTarget.transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);

            // set the other image in place
            Investigator.InvestigatorID dropTargetID = droppedTarget.ModelID;

            // Uses the ID captured before the LoadInvestigator below overwrites the dropped-on
            // slot.
            MenuInvestigatorPickDragView foundViewToMove = this.GetInvestigatorDragButtonForID(dropTargetID);

            // same id
            droppedTarget.LoadInvestigator(sourceTarget.ModelID);
            // set the button position to the slot, such that it looks like it was dropped.
            MenuInvestigatorPickDragView sourceDragView = this.GetInvestigatorDragButtonForID(sourceTarget.ModelID);
            sourceDragView.buttonSelected.transform.position = droppedTarget.DropWorldPosition();
            // and the target slot
            sourceTarget.LoadInvestigator(dropTargetID);

            // Null when the dropped-on slot was empty. The swap then becomes a move, and the
            // source slot ends up INVALID.
            if (foundViewToMove != null)
            {
                foundViewToMove.buttonSelected.transform.position = sourceTarget.DropWorldPosition();
            }

            // The number of filled slots is unchanged by a swap or move, so the start button is
            // not updated.
            droppedTarget.Selected = true;
            this.ShowInfo(droppedTarget.ModelID);

            // play sound
            AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickDroppedOnTarget);

            return true;
        }

        // default: neither an investigator nor a drop target
        return false;
    }


    /// <summary>
    /// An investigator was dropped on the pool. Feedback. 
    /// </summary>
    protected bool InvestigatorDroppedOnPool(GameObject droppedObject)
    {
        // did we come from an investigator?
        MenuInvestigatorPickDropTargetView target = droppedObject.gameObject.GetComponent<MenuInvestigatorPickDropTargetView>();
        // Only slots can be returned to the pool. A drag button dropped here is rejected.
        if (target == null)
        {
            return false;
        }

        // ok, move the other one to its place.
        Investigator.InvestigatorID targetID = target.ModelID;
        // The investigator's button goes back to its home spot and becomes the selection.
        foreach(MenuInvestigatorPickDragView dragView in this.investigatorButtons)
        {
            if (dragView.ModelID == targetID)
            {
                dragView.ResetView();
                dragView.Selected = true;
                break;
            }
        }
        target.ResetView();

        // and hide the pool - only present during the drag
        this.poolTarget.gameObject.SetActiveRecursively(false);

        // Emptying a slot may leave none filled, which disables starting.
        this.UpdateGameStartButton();

        // play sound
        AudioManager.Instance.PlaySFx(AudioManager.Instance.investigatorPickDroppedOnPool);

        return true;
    }

    /// <summary>
    /// An ID not in the pool, such as INVALID, shows nothing and keeps the current display.
    /// </summary>
    protected void ShowInfo(Investigator.InvestigatorID toShowID)
    {
        // find me.
        foreach(Investigator investigator in this.allInvestigators)
        {
            if (investigator.ID == toShowID)
            {
                this.ShowInfo(investigator);
                break;
            }
        }
    }

    /// <summary>
    /// Set a preview for this pick. Changes the views.
    /// </summary>
    protected void ShowInfo(Investigator toShow)
    {
        this.SetSelectedInvestigatorTexture(toShow.ID);

        this.investigatorName.Text = toShow.Name;
        this.sanityCount.Text = toShow.MaxSanity.ToString();
        // The preview shows the starting state, so both bars are full.
        this.progressSanity.SetPercent(1.0f);
        this.staminaCount.Text = toShow.MaxStamina.ToString();
        this.progressStamina.SetPercent(1.0f);

        this.abilityTitle.Text = toShow.GameTextTitle.ToUpper();
        this.abilityText.Text = toShow.GameText;
        this.startingItems.LoadModel(toShow.StartingItems);
    }

    /// <summary>
    /// Load images for all available drag buttons. Important to do on start.
    /// </summary>
    protected void LoadInvestigatorIcons()
    {
        // Extra buttons stay unloaded, and investigators beyond the button count get no button.
        for (int i = 0; i < this.allInvestigators.Count; ++i)
        {
            if (i >= this.investigatorButtons.Count)
            {
                // done
                break;
            }

            this.investigatorButtons[i].LoadInvestigator(this.allInvestigators[i].ID);
        }
    }


    protected void SetSelectedInvestigatorTexture(Investigator.InvestigatorID toLoadID)
    {
        string resourceName = QuickIconView.ConvertInvestigatorToResourceName(toLoadID, true);

        ResourceWrapper.Instance.SetMaterialTexture(resourceName, this.matInvestigatorImageRound);
    }




    /// <summary>
    /// Show 'welcome' and give a hint on controlling this menu.  
    /// </summary>
    /// <returns></returns>
    protected System.Collections.IEnumerator CoroutineShowIntroDialog()
    {
        MenuSystemViewController menuVC = GameObject.FindGameObjectWithTag(MenuSystemViewController.kTag).GetComponent<MenuSystemViewController>();

        menuVC.dialogMainMenu.ShowOnTimer(Localization.GetString(Localization.StringKey.UI_MenuInvestigatorPanelView_IntroDialog), 3.0f);
        
        // Yields once only. The timed dialog is not waited on.
        yield return null;
    }

    /// <summary>
    /// Ask the user to confirm starting the game.  
    /// </summary>
    /// <returns></returns>
    protected System.Collections.IEnumerator CoroutineShowContinueDialog()
    {
        MenuSystemViewController menuVC = GameObject.FindGameObjectWithTag(MenuSystemViewController.kTag).GetComponent<MenuSystemViewController>();

        menuVC.dialogMainMenu.Show(Localization.GetString(Localization.StringKey.UI_MenuInvestigatorPanelView_ContinueDialog_Text),
                Localization.GetString(Localization.StringKey.UI_MenuInvestigatorPanelView_ContinueDialog_Proceed),
                this.ConfirmContinueDialog,
                Localization.GetString(Localization.StringKey.UI_MenuInvestigatorPanelView_ContinueDialog_Cancel),
                this.CancelContinueDialog);
                
        yield return null;
    }

    /// <summary>
    /// Cancelling leaves the current picks as they are.
    /// </summary>
    protected void CancelContinueDialog()
    {
        // got nothing, so noting to do here.
    }

    protected void ConfirmContinueDialog()
    {
        this.StartCoroutine(this.CoroutineContinueDialog());
    }

    protected System.Collections.IEnumerator CoroutineContinueDialog()
    {
        MenuSystemViewController mVC = GameObject.FindGameObjectWithTag(MenuSystemViewController.kTag).GetComponent<MenuSystemViewController>();
        mVC.WipeToCenterFromRight();
        
        // make it so that the wipe and the Dialog blend
        yield return new WaitForSeconds(1.0f);

        // Starts a fixed one second after the wipe begins, so the wipe and the dialog overlap.
        mVC.StartGameWithMenuSettings();
    }

    protected void TargetViewDragStart()
    {
        // The pool is shown only while a slot is being dragged.
        this.poolTarget.gameObject.SetActiveRecursively(true);
    }
    protected void TargetViewDragStop()
    {
        this.poolTarget.gameObject.SetActiveRecursively(false);
    }


    #endregion


    /// <summary>
    /// Localize all game text.
    /// </summary>
    protected void Localize()
    {
        this.textStartingItems.Text = Localization.GetString(Localization.StringKey.UI_MenuInvestigatorPanelView_StartingItems);
    }

}
