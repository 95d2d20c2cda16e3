/*
 * Fills a scroll list with one entry per inventory item, padded by a given number of blank entries
 * before and after. All entries come from the same prefab. Item entries store their item as list
 * data and load it into their InventoryItemView, and padding entries hide their icon. The list is
 * always cleared first, and a null item list leaves it empty with no padding.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemListView : MonoBehaviour
{
    public UIScrollList listItems;
    public GameObject prefabActionView;

    public void PopulateList(List<InventoryItem> items, int withFrontBuffer, int withBackBuffer)
    {
        listItems.ClearList(true);

        if (items == null)
        {
            return;
        }

        listItems.gameObject.SetActiveRecursively(true);

        for (int ii = 0; ii < withFrontBuffer; ii++)
        {
            UIListItemContainer objItem = listItems.CreateItem(prefabActionView) as UIListItemContainer;
            QuickIconView quickView = objItem.gameObject.GetComponentInChildren<QuickIconView>();
            quickView.GetComponent<PackedSprite>().Hide(true);
        }

        foreach (InventoryItem ii in items)
        {
            GameObject go = listItems.CreateItem(prefabActionView).gameObject;
            // A newly created inactive entry is switched on just long enough to load its model,
            // then off again, so the list's own visibility choice is kept.
            bool isActive = go.active;

            if (isActive == false)
            {
                go.SetActiveRecursively(true);
            }

            UIListItem itemDisplay = go.GetComponent<UIListItem>();
            itemDisplay.Data = ii;
            InventoryItemView itemView = itemDisplay.gameObject.GetComponent<InventoryItemView>();

            itemView.LoadModel(ii);

            if (isActive == false)
            {
                go.SetActiveRecursively(false);
            }
        }

        for (int ii = 0; ii < withBackBuffer; ii++)
        {
            GameObject go = listItems.CreateItem(prefabActionView).gameObject;
            bool isActive = go.active;

            if (isActive == false)
            {
                go.SetActiveRecursively(true);
            }

            QuickIconView quickView = go.GetComponentInChildren<QuickIconView>();
            quickView.GetComponent<PackedSprite>().Hide(true);
       
            if (isActive == false)
            {
                go.SetActiveRecursively(false);
            }
        }
    }
}
