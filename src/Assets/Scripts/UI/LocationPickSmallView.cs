/*
 * Builds a row of small clickable icons that sum up a location: the investigators present, the
 * monsters among its tasks, its die locks, and its midnight and terror effects. Icon objects are
 * reused through a pool. GetQuickIcon takes or creates one, wires its button to a dialog method by
 * name and tracks it. ReturnAllIcons deactivates every tracked icon and puts it back in the pool.
 * LoadModel returns the previous icons first, adds the new ones, then OrganizeQuickIcon centres
 * the row.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocationPickSmallView : MonoBehaviour
{
    public UIButton buttonPlay;
    public UIButton buttonPrev;
    public UIButton buttonNext;

    public GameObject prefabQuickIcon;
    public GameObject quickIconCenterPos;

    /// <summary>
    /// Set for each loaded location; when true, tapping an investigator icon shows no assist
    /// warning.
    /// </summary>
    private bool isEntrance;

    /// <summary>
    /// Icons now shown, in the left-to-right order they will be laid out; the stack holds inactive
    /// icons for reuse.
    /// </summary>
    private List<PackedSprite> quickIconsUsed = new List<PackedSprite>();
    private Stack<PackedSprite> quickIconsPool = new Stack<PackedSprite>();

    protected enum QuickIconType
    {
        Midnight,
        Terror,
        Assist,
        DieLock,
        Monster
    }

    void Start()
    {
        //Generate some minimum possible icons
        List<PackedSprite> quickIcons = new List<PackedSprite>();
        
        // Creating five icons and returning them at once leaves five inactive instances in the
        // pool, so a typical first load needs no new instances.
        for (int ii = 0; ii < 5; ii++)
        {
            quickIcons.Add(GetQuickIcon( QuickIconType.Assist));
        }

        ReturnAllIcons();
    }

    void Update()
    {

    }

    public void LoadModel(Location toLoad, List<Investigator> investigatorsAtLocation)
    {
        isEntrance = toLoad.ID == Location.LocationID.Entrance ? true : false;

        // Without this, the previous location's icons would stay visible and stay in the layout.
        ReturnAllIcons();
        PackedSprite usedSprite;

        foreach (Investigator ii in investigatorsAtLocation)
        {
            usedSprite = GetQuickIcon(QuickIconType.Assist);
            QuickIconView.LoadIcon(ii, usedSprite);
        }

        // Only tasks that are Monster instances get an icon; other tasks are skipped.
        foreach (Task task in toLoad.Tasks)
        {
            if (task is Monster)
            {
                usedSprite = GetQuickIcon(QuickIconType.Monster);
                QuickIconView.LoadIcon(task as Monster, usedSprite);
            }
        }

        {
            List<Die.DieType> dieLocks = GameModel.Instance.GetDieLocksForLocation(toLoad);

            foreach (Die.DieType ii in dieLocks)
            {
                usedSprite = GetQuickIcon(QuickIconType.DieLock);
                QuickIconView.LoadIcon(ii, usedSprite);
            }
        }

        if (GameModel.Instance.LocationHasMidnightEffect(toLoad) == true)
        {
		    usedSprite = GetQuickIcon(QuickIconType.Midnight);
		    QuickIconView.LoadIcon(GameNotification.GameNotificationType.Midnight, usedSprite);
        }

        if (GameModel.Instance.LocationHasTerrorEffect(toLoad) == true)
        {
            usedSprite = GetQuickIcon(QuickIconType.Terror);
            QuickIconView.LoadIcon(GameNotification.GameNotificationType.TerrorEffect, usedSprite);
        }

        // Runs last because the layout depends on the final icon count.
        OrganizeQuickIcon();
    }

    public void LoadModelWithoutImage(Location toLoad, List<Investigator> investigatorsAtLocation)
    {
          
    }

    public void SetButtonVisible(bool isVisible)
    {
        buttonPlay.Hide(!isVisible);
    }

    public void SetNavigationEnabled(bool isEnabled)
    {
        buttonPrev.controlIsEnabled = isEnabled;
        buttonNext.controlIsEnabled = isEnabled;
        buttonPlay.controlIsEnabled = isEnabled;
    }

    /// <summary>
    /// Reuses a pooled icon or creates one from the prefab under this view. Either way, the
    /// PackedSprite should sit beneath a parent that carries the UIButton, and that parent is what
    /// gets activated and positioned.
    /// </summary>
    protected PackedSprite GetQuickIcon(QuickIconType type)
    {
        PackedSprite icon = null;

        if (quickIconsPool.Count > 0)
        {
            icon = quickIconsPool.Pop();
        }
        else
        { 
            GameObject obj = GameObject.Instantiate(prefabQuickIcon) as GameObject;
            PackedSprite newIcon = obj.GetComponentInChildren<PackedSprite>();
     
            obj.transform.parent = this.gameObject.transform;

            if (newIcon != null)
            {
                icon = newIcon;
            }
        }

        //Add Button Delegate
        UIButton uiButton = icon.transform.parent.GetComponent<UIButton>();

        if (uiButton != null)
        {
            // The button calls the named method on this component by string, so the Show methods
            // below must keep these exact names. A reused icon is bound again each time because
            // its previous type may differ.
            uiButton.scriptWithMethodToInvoke = this;

            switch (type)
            {
                case QuickIconType.Assist:
                    uiButton.methodToInvoke = "ShowAssistDialog";
                    break;
                case QuickIconType.DieLock:
                    uiButton.methodToInvoke = "ShowLockDialog";
                    break;
                case QuickIconType.Terror:
                    uiButton.methodToInvoke = "ShowTerrorDialog";
                    break;
                case QuickIconType.Midnight:
                    uiButton.methodToInvoke = "ShowMidnightDialog";
                    break;
                case QuickIconType.Monster:
                    uiButton.methodToInvoke = "ShowMonsterDialog";
                    break;
                default:
                    break;
            }
        }

        //Show Object
        icon.gameObject.transform.parent.gameObject.SetActiveRecursively(true);
       
        //Track
        quickIconsUsed.Add(icon);
        return icon;
    }
    
    protected void OrganizeQuickIcon()
    {
        if (quickIconsUsed.Count < 1)
        {
            return;
        }

        // All icons are taken to share the first icon's width.
        float widthIcon = quickIconsUsed[0].width;
        Vector3 startPosition = quickIconCenterPos.transform.position;
        // Integer division, plus a half-width shift for even counts, centres the row. With 3 icons
        // the start is one width left, giving -1, 0, +1. With 4 icons it is (3/2=1)+0.5 widths
        // left, giving -1.5, -0.5, +0.5, +1.5.
        startPosition.x -= ((quickIconsUsed.Count - 1) / 2) * widthIcon;

        if (quickIconsUsed.Count % 2 == 0)
        {
            startPosition.x -= 0.5f * widthIcon;
        }

        Vector3 curPos = startPosition;

        for (int ii = 0; ii < quickIconsUsed.Count; ii++)
        {
            // Moves the parent, since the button and sprite are positioned as one object.
            quickIconsUsed[ii].gameObject.transform.parent.transform.position = curPos;
            curPos.x += widthIcon;
        }
    }
    
    protected void ShowAssistDialog()
    {
        // At the entrance location this warning is not shown.
        if (isEntrance == false)
        {
            DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogAssistWarning);
        }
    }

    protected void ShowLockDialog()
    {
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogDieLockWarning);
    }

    protected void ShowTerrorDialog()
    {
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogTerrorWarning);     
    }

    protected void ShowMidnightDialog()
    {
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogMidnightWarning);
    }

    protected void ShowMonsterDialog()
    {
    }

    protected void ReturnQuickIcon(PackedSprite toReturn)
    {
        // Does not remove the icon from quickIconsUsed. ReturnAllIcons clears that list
        // afterwards, because removing items inside its foreach would throw.
        toReturn.gameObject.transform.parent.gameObject.SetActiveRecursively(false);
        quickIconsPool.Push(toReturn);
    }

    protected void ReturnAllIcons()
    {
        foreach (PackedSprite ii in quickIconsUsed)
        {
            ReturnQuickIcon(ii);
        }

        quickIconsUsed.Clear();
    }
}
