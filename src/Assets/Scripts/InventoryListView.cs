/*
 * A slide-in inventory panel fills a scroll list with one view per inventory item and re-raises
 * each view's selection through its own ItemSelected event. Showing the panel tweens it to
 * kShowVector and rebuilds the list from the game model: playable items come first, and the
 * investigator's remaining items follow as disabled entries. Hiding tweens it back to kHideVector.
 * isVisible records the direction of the last tween and drives ToggleInventoryVisible, which stops
 * any running tween before starting the other. The outline methods walk the built list to
 * highlight one item or none.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryListView : MonoBehaviour
{
    public delegate void DelegateSelected(InventoryItem itemSelected);
    /// <summary>
    /// Initialized with an empty delegate so InventoryViewSelected can raise it even when nothing
    /// has subscribed.
    /// </summary>
    public event DelegateSelected ItemSelected = delegate {};

    protected const float kShowHideAnimationDuration = 0.25f;
    
    public UIScrollList listItems;
    public GameObject prefabActionView;

    /// <summary>
    /// The show and hide positions differ only in y (-8.0 vs -13.5), so the panel slides 5.5 units
    /// vertically.
    /// </summary>
    protected Vector3 kHideVector = new Vector3(1.25f, -13.5f, 2.8f);
    protected Vector3 kShowVector = new Vector3(1.25f, -8.0f, 2.8f);
    protected AnimatePosition animationShowHide;
    
    /// <summary>
    /// Set as soon as a tween starts, not when it finishes, so a toggle during a tween reverses the
    /// direction.
    /// </summary>
    protected bool isVisible;

    public bool Visible
    { get { return isVisible; } }
    
    public void PopulateList(List<InventoryItem> items)
    {
        // The list is cleared before the null check, so a null list leaves the panel empty rather
        // than showing stale entries.
        listItems.ClearList(true);
        
        if(items == null) return;

        listItems.gameObject.SetActiveRecursively(true);
        
        foreach(InventoryItem curItem in items)
        {
            GameObject curObject = listItems.CreateItem(prefabActionView).gameObject;
            InventoryItemView curView = curObject.GetComponent<InventoryItemView>();
            curView.LoadModel(curItem);
            // Each entry routes its selection back through InventoryViewSelected.
            curView.Selected += new InventoryItemView.InventoryItemSelectedDelegate(InventoryViewSelected);
        }
    }

    public void PopulateList(List<InventoryItem> activeItems, List<InventoryItem> disabledItems)
    {
        listItems.ClearList(true);
        
        // If either list is null, nothing is added, even when the other list has items.
        if(activeItems == null || disabledItems == null) 
        { return; }

        listItems.gameObject.SetActiveRecursively(true);
        
        foreach(InventoryItem curItem in activeItems)
        {
            GameObject curObject = listItems.CreateItem(prefabActionView).gameObject;
            InventoryItemView curView = curObject.GetComponent<InventoryItemView>();
            curView.LoadModel(curItem);
            curView.Selected += new InventoryItemView.InventoryItemSelectedDelegate(InventoryViewSelected);
        }

        // Entries from disabledItems come after every active entry and are shown disabled with no
        // outline, yet they stay subscribed to Selected.
        foreach (InventoryItem curDisabled in disabledItems)
        {
            GameObject curObject = listItems.CreateItem(prefabActionView).gameObject;
            InventoryItemView curView = curObject.GetComponent<InventoryItemView>();
            curView.LoadModel(curDisabled);
            curView.Selected += new InventoryItemView.InventoryItemSelectedDelegate(InventoryViewSelected);
            curView.SetItemEnabled(false);
            curView.SetOutlineVisible(false);
        }
    }
    
    public void ToggleInventoryVisible()
    {
        // Stopping first keeps the old tween from moving the panel while the new one runs.
        StopCurrentAnimation();
        
        if(isVisible)
        {
            // Hiding Inventory
            AudioManager.Instance.PlaySFx(AudioManager.Instance.inventoryPanelHide);
            HideInventoryList();
        }
        else
        {
            // Showing Inventory
            AudioManager.Instance.PlaySFx(AudioManager.Instance.inventoryPanelShow);
            ShowInventoryList();
        }
    }

    public void DisableAllOutlines()
    {
        // Assumes every list entry carries an InventoryItemView, as the entries built by
        // PopulateList do.
        int listCount = listItems.Count;
        for(int i=0; i<listCount; i++)
        {
            IUIListObject listObj = listItems.GetItem(i);
            InventoryItemView itemView = listObj.gameObject.GetComponent<InventoryItemView>();
            itemView.SetOutlineVisible(false);
        }
    }

    public void ShowInventoryItemSelected(InventoryItem toShowSelected)
    {
        int listCount = listItems.Count;
        for (int i = 0; i < listCount; i++)
        {
            IUIListObject listObj = listItems.GetItem(i);
            InventoryItemView itemView = listObj.gameObject.GetComponent<InventoryItemView>();

            // Compares with == against the model each view loaded, so every matching entry is
            // outlined and all others are cleared.
            if (itemView.Model == toShowSelected)
            { itemView.SetOutlineVisible(true); }
            else
            { itemView.SetOutlineVisible(false); }
        }
    }

    public void InventoryViewSelected(InventoryItem selectedItem)
    {
        ItemSelected(selectedItem);
    }
    
    // -----------------------------------------------
    // Animation
    // -----------------------------------------------
    public void HideInventoryList()
    {
        animationShowHide = 
            AnimatePosition
            .Do(
            gameObject, 
            EZAnimation.ANIM_MODE.To, 
            kHideVector, 
            EZAnimation.linear,
            kShowHideAnimationDuration,
            0.0f,
            null,
            null
            );
        
        isVisible = false;
    }
    
    public void ShowInventoryList()
    {
        // While a dialog is open, this returns before any tween or list rebuild and leaves
        // isVisible false, so the next toggle tries to show the panel again.
        if(DialogViewController.Instance.DialogShowing()) return;

        animationShowHide = 
            AnimatePosition
            .Do(
            gameObject, 
            EZAnimation.ANIM_MODE.To, 
            kShowVector, 
            EZAnimation.linear,
            kShowHideAnimationDuration,
            0.0f,
            null,
            null
            );

        GameModel gameModel = GameModel.Instance;
        List<InventoryItem> allInventory = gameModel.ActiveInvestigator.GetAllInventoryItems();
        List<InventoryItem> playableInventory = gameModel.GetPlayableInventory();
        
        // Removing each playable item from the full list leaves only the non-playable items. For
        // example, all {A,B,C} with playable {B} gives active {B} and disabled {A,C}. Each Remove
        // call drops only the first equal entry.
        foreach(InventoryItem curItem in playableInventory)
        {
            allInventory.Remove(curItem);
        }

        PopulateList(playableInventory, allInventory);

        isVisible = true;
    }
    
    protected void StopCurrentAnimation()
    {
        // Stops the tween only when it is still running and targets this panel's own object.
        if(animationShowHide != null && animationShowHide.running && animationShowHide.GetSubject() == gameObject )
        {
            animationShowHide.Stop();
        }
    }
}
