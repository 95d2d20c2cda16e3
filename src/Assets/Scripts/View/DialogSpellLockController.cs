/*
 * Lets the player drag dice onto one or two lock targets to hold them with a spell item. A die
 * shows as Held while it sits on a target and reverts to Rolling when it is removed or the drop is
 * rejected. The number of targets is the summed Data of the item's SpellLock effects.
 * ConfirmDialog sets each pending die's model to Held and then uses the item through GameModel.
 */
using UnityEngine;

public class DialogSpellLockController : DialogDieBase
{
    protected Vector3 locationLockViewStart1;
    protected Vector3 locationLockViewStart2;
    protected InventoryItem pendingItem;
    
    public OriginDialogIconView originIconView;
    public SpriteText textDescription;
    
    // Awake() instead because start is called after the first LoadModel
    public void Awake() {
        textTitle.Text = Localization.GetString(Localization.StringKey.UI_SpellLockDialog_Title);   
        
        // The two target positions sit symmetrically about x = 0.
        locationLockViewStart1 = new Vector3(-3f, 0.25f, 0f);
        locationLockViewStart2 = new Vector3( 3f, 0.25f, 0f);
    }
    
    public void LoadModel (InventoryItem toUse, IDialogDieParent parentVC) {
        base.LoadModel(parentVC);
        // pendingItem must be set before Show, which reads its effects and text.
        pendingItem = toUse;
    }
    
    
    public override void ConfirmDialog() {
        base.ConfirmDialog();
        
        // Only here does Held reach the die models; until now the change was a temporary view
        // change.
        foreach (DieView dv in pendingDice.Values) {
            dv.ModelObject.State = Die.DieState.Held;
            dv.ResetView();
        }
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericDieChanged);
        
        GameModel.Instance.InventoryItemUse(pendingItem);
    }
    
    public override bool DieDroppedOnTarget(DieView droppedDieView, DieDropTargetView dropTarget) {
        // The die is previewed as Held before the base decides on the drop, and set back to
        // Rolling if the drop is refused.
        droppedDieView.TempChangeDie(droppedDieView.ModelObject.Type, Die.DieState.Held, droppedDieView.ModelObject.Result);
        
        if (base.DieDroppedOnTarget(droppedDieView, dropTarget)) {
            return true;
        }
        droppedDieView.TempChangeDie(droppedDieView.ModelObject.Type, Die.DieState.Rolling, droppedDieView.ModelObject.Result);
        return false;
    }
    
    public override void Show() {
        base.Show();
        
        GameNotification[] items = pendingItem.Effects;
        
        originIconView.LoadInventoryItem(pendingItem);
        textDescription.Text = pendingItem.GameText;
        
        // Example: two SpellLock effects with Data 1 each give numLocks 2.
        int numLocks = 0;
        foreach (GameNotification gn in items) {
            if (gn.ID == GameNotification.GameNotificationType.SpellLock) {
                numLocks += gn.Data;
            }
        }
        SetupLockViewPositions(numLocks);
        
        // Confirm stays hidden until a die is added.
        buttonConfirm.gameObject.SetActiveRecursively(false);
    }
    
    protected override void DieAddedToDialog(DieView toAdd) {
        base.DieAddedToDialog(toAdd);
        toAdd.TempChangeDie(toAdd.ModelObject.Type, Die.DieState.Held, toAdd.ModelObject.Result);
        buttonConfirm.gameObject.SetActiveRecursively(true);
    }
    
    protected override void DieRemovedFromDialog(DieView toRemove) {
        base.DieRemovedFromDialog(toRemove);
        toRemove.TempChangeDie(toRemove.ModelObject.Type, Die.DieState.Rolling, toRemove.ModelObject.Result);
        // Confirm is hidden again once the last pending die is removed.
        if (pendingDice.Count <= 0) {
            buttonConfirm.gameObject.SetActiveRecursively(false);
        }
    }
    
    protected void SetupLockViewPositions(int numLocks) {
        
        // Every target is reactivated first so that a one-lock layout from an earlier Show does
        // not leave the second target hidden.
        foreach (DieDropTargetView dv in dropTargets) {
            dv.gameObject.SetActiveRecursively(true);
        }
        
        // For one lock the offset is (3 - -3) / 2 = 3, which centres the first target at x = 0.
        // Any other count, including zero, uses both fixed positions, and only the first two
        // targets are placed.
        if (numLocks == 1) {
            float offset = (locationLockViewStart2.x - locationLockViewStart1.x)/2;
            dropTargets[0].transform.localPosition = new Vector3(locationLockViewStart1.x + offset, locationLockViewStart1.y, locationLockViewStart1.z);
            
            dropTargets[1].gameObject.SetActiveRecursively(false);
        } else {
            dropTargets[0].transform.localPosition = locationLockViewStart1;
            dropTargets[1].transform.localPosition = locationLockViewStart2;
        }
    } 
}
