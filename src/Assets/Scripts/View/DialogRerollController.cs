/*
 * Lets the player pick dice to reroll with an inventory item. LoadModel stores the item and the
 * parent. Show then shows one drop target per rolling die and hides the confirm button. Dice
 * dropped by hand or placed by AllAvailableDice go into pendingDice, which maps each drop target
 * to its die view, and the confirm button shows only while that map is non-empty. ConfirmDialog
 * consumes the item and passes the chosen dice to the parent's ReRollDice.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogRerollController : DialogDieBase
{
    protected InventoryItem pendingItemToUse;
    protected IDialogRerollParent rerollParent;
    
    public UIButton buttonAllDice;
    public OriginDialogIconView dialogSourceView;
    public SpriteText textDescription;
    
    /// <summary>
    /// Corners, in local coordinates, of the box that the 3 by 3 drop-target grid is laid out in.
    /// </summary>
    private Vector2 gridTopLeft = new Vector2(-4.5f, 3.2f);
    private Vector2 gridBottomRight = new Vector2(4.5f, -3.2f);
    
    private const int kNumRows = 3;
    private const int kNumCols = 3;
    
    /// <summary>
    /// Stores the item and parent before base.LoadModel, so Show and ConfirmDialog can read them.
    /// </summary>
    public void LoadModel (InventoryItem pendingItem, IDialogRerollParent newParentVC) {
        pendingItemToUse = pendingItem;
        rerollParent = newParentVC;
        
        base.LoadModel(newParentVC);
    }
    
    // ---- Overrides ----
    
    public override void ConfirmDialog() {
        base.ConfirmDialog();
        
        // Reads the selected dice before the item is consumed and the reroll is handed to the
        // parent.
        List<Die> pool = GetSelectedDice();
        GameModel.Instance.InventoryItemUse(pendingItemToUse);

        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericDieChanged);

        rerollParent.ReRollDice(pool);
    }
    
    public override void Show() {
        base.Show();
        
        textTitle.Text = pendingItemToUse.Name;
        textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogReroll_RerollDescription);
        dialogSourceView.LoadInventoryItem(pendingItemToUse);
        
        GameModel gm = GameModel.Instance;
        List<Die> poolDice = gm.GetRollingDice();
        // Confirm stays hidden until DieAddedToDialog or AllAvailableDice places at least one die.
        buttonConfirm.gameObject.SetActiveRecursively(false);
                
        SetupDropTargets(poolDice);
    }
    
    protected override void DieAddedToDialog(DieView toAdd) {
        base.DieAddedToDialog(toAdd);
        
        if (pendingDice.Count > 0) {
            buttonConfirm.gameObject.SetActiveRecursively(true);
        }
    }
    
    protected override void DieRemovedFromDialog(DieView toRemove) {
        base.DieRemovedFromDialog(toRemove);
        
        if (pendingDice.Count <= 0) {
            buttonConfirm.gameObject.SetActiveRecursively(false);
        }
    }
    
    /// <summary>
    /// Puts each rolling die not yet selected into the first free drop target and slides it there.
    /// Once every target is taken, the remaining dice are skipped. The drop sound plays even if no
    /// die moved.
    /// </summary>
    public void AllAvailableDice () {
        List<Die> poolDice = GameModel.Instance.GetRollingDice();
        DieView[] allDice = rerollParent.Dice.diceViews;
        
        foreach (DieView dice in allDice) {
            if (poolDice.Contains(dice.ModelObject) && !pendingDice.ContainsValue(dice)) {
                foreach (DieDropTargetView dropTarget in dropTargets) {
                    if (pendingDice.ContainsKey(dropTarget) == false) {
                        pendingDice[dropTarget] = dice;
                        rerollParent.Dice.AnimateDieToPosition(dice.ModelObject,dropTarget.transform.position);
                        
                        buttonConfirm.gameObject.SetActiveRecursively(true);
                        dropTarget.ShowDropAllowed(false);
                        
                        break;
                    }
                }
            }
        }
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericDieDropped);        
        
    }
        
    /// <summary>
    /// Order follows the enumeration of pendingDice's values, not the drop-target order.
    /// </summary>
    protected List<Die> GetSelectedDice() {
        List<Die> toReturn = new List<Die>();
        List<DieView> dropped = new List<DieView>(pendingDice.Values);     
        
        foreach (DieView droppedDie in dropped) {
            toReturn.Add(droppedDie.ModelObject);
        }
        return toReturn;
    }
    
    protected void SetupDropTargets(List<Die> currentPool) {
        
        int numDice = currentPool.Count;
        // The Investigator_Researcher item allows at most 2 targets, so 5 rolling dice give 2
        // targets, and the all-dice button is hidden. This method never shows the button again.
        if (pendingItemToUse.ID == InventoryItem.InventoryID.Investigator_Researcher && numDice > 2) {
            numDice = 2;
            buttonAllDice.gameObject.SetActiveRecursively(false);
        }
        
        List<Vector2> locations = LayoutHelper.GridPyramid2DLayoutObjects(numDice, gridTopLeft, gridBottomRight, kNumRows, kNumCols);
        
        int i = 0;
        // Expects dropTargets to hold at least numDice entries; the targets after that are
        // deactivated below.
        for (i = 0; i < numDice; i ++) {
            dropTargets[i].gameObject.SetActiveRecursively(true);
            dropTargets[i].gameObject.transform.localPosition = new Vector3(locations[i].x, locations[i].y, 0);
        }
        
        while (i < dropTargets.Length) {
            dropTargets[i++].gameObject.SetActiveRecursively(false);
        }
    }
}
