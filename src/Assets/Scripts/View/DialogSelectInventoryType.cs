/*
 * Lets the player spread a scrounged total across common item, unique item, spell and clue
 * selectors. LoadModel adds up the positive Data of matching notifications, removes those entries
 * from the caller's list and hooks the selectors' ValueChanged events. Show resets every selector
 * to zero, and the confirm button appears only once the chosen sum reaches the total.
 * ConfirmDialog appends one notification per chosen unit back into the same list, but only for the
 * Drifter investigator, and then unhooks the events. LoadModel must run before Show.
 */
using System.Collections.Generic;

public class DialogSelectInventoryType : DialogBase
{
    /// <summary>
    /// Holds a reference to the list passed to LoadModel, so removals and additions change the
    /// caller's list.
    /// </summary>
    protected List<GameNotification> scroungeList;
    private int totalQty;
    
    private int numCommon;
    private int numSpell;
    private int numUnique;
    
    public void LoadModel (List<GameNotification> inventoryReceived) {
        scroungeList = inventoryReceived;
        
        bool consumeThis = false;
        numCommon = 0; numSpell = 0; numUnique = 0;
        // Matches are gathered first and removed after the loop, because removing from a List
        // inside its own foreach throws InvalidOperationException.
        List<GameNotification> toRemove = new List<GameNotification>();
        
        foreach (GameNotification gn in scroungeList) {
            consumeThis = false;
            // Entries with Data of zero or less add nothing and stay in the list; for example,
            // CommonItemAll with 2 plus SpellCurrent with 1 gives numCommon 2 and numSpell 1, and
            // both entries are removed.
            if (gn.ID == GameNotification.GameNotificationType.CommonItemAll ||
                gn.ID == GameNotification.GameNotificationType.CommonItemCurrent) {
                
                if (gn.Data > 0) {
                    numCommon += gn.Data;
                    consumeThis = true;
                }
            }
            
            if (gn.ID == GameNotification.GameNotificationType.UniqueItemAll ||
                gn.ID == GameNotification.GameNotificationType.UniqueItemCurrent) {
                
                if (gn.Data > 0) {
                    numUnique += gn.Data;
                    consumeThis = true;
                }
            }
            
            if (gn.ID == GameNotification.GameNotificationType.SpellAll ||
                gn.ID == GameNotification.GameNotificationType.SpellCurrent) {
                
                if (gn.Data > 0) {
                    numSpell += gn.Data;
                    consumeThis = true;
                }
            }
            
            if(consumeThis) {
                toRemove.Add(gn);
            }
        }
        
        foreach (GameNotification gn in toRemove) {
            scroungeList.Remove(gn);
        }
        
        
        // The handlers are removed again in ConfirmDialog.
        commonItem.ValueChanged += ItemValueChanged;
        uniqueItem.ValueChanged += ItemValueChanged;
        spellItem.ValueChanged += ItemValueChanged;
        clueItem.ValueChanged += ItemValueChanged;
        
        // Clues count toward the player's selection but never toward this total.
        totalQty = numCommon + numSpell + numUnique;
    }
    
    
    // ---- Overrides ----
    
    public override void Show() {
        base.Show();
        
        // Hiding cancel means the player has to allocate before closing.
        buttonCancel.gameObject.SetActiveRecursively(false);
        textTitle.Text = Localization.GetString(Localization.StringKey.UI_ScroungeDialog_Title);
        
        UpdateDescriptionQty();
        
        commonItem.Qty = 0;
        spellItem.Qty = 0;
        uniqueItem.Qty = 0;
        clueItem.Qty = 0;
        
        // Called once to set the increment buttons and confirm button for the zeroed selectors;
        // the argument itself is not read.
        ItemValueChanged(commonItem);
    }
    
    public override void ConfirmDialog() {
        bool isDrifter = (GameModel.Instance.ActiveInvestigator.ID == Investigator.InvestigatorID.DRIFTER);
        // Each selector is counted down to zero; for a Drifter with commonItem.Qty 2, two
        // CommonItemCurrent entries with Data 1 are appended, while other investigators get
        // nothing appended.
        while (commonItem.Qty > 0) {
            if (isDrifter) {
                scroungeList.Add(new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent,1));
            }
            commonItem.Qty--;
        }
        
        while (uniqueItem.Qty > 0) {
            if (isDrifter) {
                scroungeList.Add(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent,1));
            }
            uniqueItem.Qty--;
        }
        
        while (spellItem.Qty > 0) {
            if (isDrifter) {
                scroungeList.Add(new GameNotification(GameNotification.GameNotificationType.SpellCurrent,1));
            }
            spellItem.Qty--;
        }
        
        while (clueItem.Qty > 0) {
            if (isDrifter) {
                scroungeList.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent,1));
            }
            clueItem.Qty--;
        }
        
        commonItem.ValueChanged -= ItemValueChanged;
        uniqueItem.ValueChanged -= ItemValueChanged;
        spellItem.ValueChanged -= ItemValueChanged;
        clueItem.ValueChanged -= ItemValueChanged;
        
        base.ConfirmDialog();
    }
    
    // --- End overrides ----
    
    // ---- Action Logic ----
    
    protected void ItemValueChanged(InventoryQtySelectView changed) {
        // Example with totalQty 3: a sum of 2 keeps increments shown and confirm hidden, and a sum
        // of 3 hides increments and shows confirm.
        int cQty = this.commonItem.Qty + this.uniqueItem.Qty + this.spellItem.Qty + this.clueItem.Qty;
        
        if (cQty < totalQty) {
            commonItem.ShowIncrement(true);
            uniqueItem.ShowIncrement(true);
            spellItem.ShowIncrement(true);
            clueItem.ShowIncrement(true);
            buttonConfirm.gameObject.SetActiveRecursively(false);
        }
        else {
            commonItem.ShowIncrement(false);
            uniqueItem.ShowIncrement(false);
            spellItem.ShowIncrement(false);
            clueItem.ShowIncrement(false); 
            buttonConfirm.gameObject.SetActiveRecursively(true);
        }
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericSelectionMade);
    }
    
    protected void UpdateDescriptionQty() {
        // The total is appended as a number after the localized text.
        textDescription.Text = Localization.GetString(Localization.StringKey.UI_ScroungeDialog_Description ) + totalQty.ToString();
    }

    public InventoryQtySelectView commonItem;
    public InventoryQtySelectView uniqueItem;
    public InventoryQtySelectView spellItem;
    public InventoryQtySelectView clueItem;
    public SpriteText textDescription;
}
