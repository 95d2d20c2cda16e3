/*
 * Fills a scroll list with one item per string, creating each item from a prefab, tinting its
 * shared material red and writing the string into its label. When PopulateList gets null, it falls
 * back to nineteen identical placeholder strings instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogListView : MonoBehaviour {

    public UIScrollList scrollList;
    public GameObject itemPrefab;

    protected List<string> sampleList;

    // dummy data
    protected void CreateSampleData() {
        sampleList = new List<string>();
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
        sampleList.Add("Menu item");
    }

    public void PopulateList(List<string> entries) {
        if (entries == null) {
            CreateSampleData();
        } else {
            // The caller's list is stored by reference, not copied.
            sampleList = entries;
        }
        
        foreach (string str in sampleList) {
            UIListItem item = (UIListItem) scrollList.CreateItem(itemPrefab);
            // Changing sharedMaterial alters the one material shared by every renderer using it,
            // not just this item.
            item.renderer.sharedMaterial.color = Color.red;
            // The prefab must carry a LogItemView, or the next line fails.
            LogItemView logItemView = item.GetComponent<LogItemView>();
            logItemView.textLabel.Text = str;
        } 
    }
}
