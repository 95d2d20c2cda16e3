/*
 * Builds a column of AssistView icons, one per investigator, and slides them between hidden and
 * shown x positions. ShowAssistIcons rebuilds the column only when the count changes, then loads
 * each icon with its investigator and a shared drop handler. Only investigators in the able list
 * accept dice. Icons keep their drop targets, so DieAssistAccepted and DieAssistCancelled find an
 * icon by its target or its investigator. Taps on any icon come back through one relay and are
 * raised as assistViewTapped.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssistParentView : MonoBehaviour
{
    public delegate void AssistViewEvent(AssistView viewSelected);
    public event AssistViewEvent assistViewTapped = delegate{};
    public GameObject prefabAssistView;
    public GameObject prefabAssistSparkleBlast;
    public Transform assistStartPos;
    public Transform assistEndPos;
    public Vector2 v2Hiding;
    public Vector2 v2Showing;

    /// <summary>
    /// Owned by this view: entries are created, wired to the tap relay and destroyed only in the
    /// Create methods.
    /// </summary>
    List<AssistView> assistViews = new List<AssistView>();

    public void ShowAssistIcons(List<Investigator> ableFocus, List<Investigator> allFocus,
        DieDropTargetView.HandleDropDelegate dropDelegateFunction)
    {
        // Existing icons are reused when the count matches, so showing the same number of
        // investigators again keeps their positions and subscriptions.
        if(assistViews.Count != allFocus.Count)
        {
            CreateAssistViewsVertical(allFocus.Count);
        }
        
        for(int i = 0; i < allFocus.Count; ++i)
        {    
            AssistView assistView = assistViews[i];
            Investigator assist = allFocus[i];

            // An investigator that is in allFocus but not in ableFocus still gets an icon, but
            // that icon refuses drops.
            assistView.LoadModel(ableFocus.Contains(assist), assist, dropDelegateFunction);
            
            Vector3 dest = assistView.transform.localPosition;
            // Only x changes, so each icon slides sideways and keeps the vertical slot set when it
            // was created.
            dest.x = v2Showing.x;
            
            // The delay staggers the icons: with three icons, the third starts 0.4 s after the
            // first. FromTo starts from the current position, so an icon caught mid-slide
            // continues from where it is.
            AnimatePosition.Do(assistView.gameObject, EZAnimation.ANIM_MODE.FromTo, assistView.transform.localPosition,
                dest, EZAnimation.cubicOut, 0.5f, i * 0.2f);
        }

        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayAssistShow);
    }

    public void HideAssistIcons(bool withSoundEffect)
    {
        foreach(AssistView assistView in assistViews)
        {
            // Drops are switched off first so that a sliding-out icon can't take a die.
            assistView.dropTargetView.DropsAllowed = false;
            Vector3 dest = assistView.transform.localPosition;
            dest.x = v2Hiding.x;
            
            AnimatePosition.Do(assistView.gameObject, EZAnimation.ANIM_MODE.FromTo, assistView.transform.localPosition,
                dest, EZAnimation.linear, 0.5f, 0f);
        }

        if(withSoundEffect == true)
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayAssistHide);
        }
    }

    /// <summary>
    /// Marks the icon that owns the given drop target as assisted and returns its investigator, or
    /// null when no icon uses that target.
    /// </summary>
    public Investigator DieAssistAccepted(DieDropTargetView targetAssistView)
    {
        foreach(AssistView assistView in assistViews)
        {
            if(assistView.dropTargetView == targetAssistView)
            {
                assistView.Assisted();
                return assistView.Model;
            }
        }

        return null;
    }

    /// <summary>
    /// Only the first icon whose model matches is cancelled; with no match nothing happens.
    /// </summary>
    public void DieAssistCancelled(Investigator cancelInvestigator)
    {
        foreach(AssistView assistView in assistViews)
        {
            if(assistView.Model == cancelInvestigator)
            {
                assistView.Cancel();
                break;
            }
        }
    }
    
    public void PlaceOnCameraRightEdge(Camera camToAlign)
    {
        // Viewport x 1 is the right edge and y 0.5 the vertical middle; z is the distance of 3
        // units in front of the camera.
        Vector3 rightPos = camToAlign.ViewportToWorldPoint(new Vector3(1f, 0.5f, 3f));

        transform.position = rightPos;
    }
    
    /// <summary>
    /// Single relay that every icon's Tapped event is subscribed to, so outside listeners only need
    /// assistViewTapped.
    /// </summary>
    protected void AssistViewTapped(AssistView tappedView)
    {
        assistViewTapped(tappedView);
    }
    
    /// <summary>
    /// Lays icons out in a row centred between the start and end markers. Old icons are
    /// unsubscribed and destroyed first.
    /// </summary>
    protected void CreateAssistViewsHorizontal(int numViews)
    {
        //eliminate old ones
        while(assistViews.Count > 0)
        {
            AssistView removeView = assistViews[0];
            // Unsubscribing before Destroy stops a view that is still alive until the end of the
            // frame from reaching this relay.
            removeView.Tapped -= AssistViewTapped;
            
            Destroy(removeView.gameObject);
            assistViews.Remove(removeView);
        }

        assistViews.Clear();

        //create first one
        GameObject assistGO = (GameObject)Instantiate(prefabAssistView);
        assistGO.name = "AssistView0";
        
        AssistView assistView = assistGO.GetComponent<AssistView>();
        // The icon width is read from the first instance and used to space all the others.
        float assistWidth = assistView.dropTargetView.imageIcon.width;
        
        float rangeX = assistEndPos.position.x - assistStartPos.position.x;
        // Half the world-space distance between the markers is added to the start marker's local x
        // to get the row's centre.
        float startX = rangeX / 2;
        
        Vector3 newPosition = assistStartPos.localPosition;
        newPosition.x += startX;
        newPosition.y = v2Hiding.y;
        
        // (numViews - 1) / 2 is integer division. With four icons that is 1, plus half a width,
        // for 1.5 widths, which places the icons at -1.5, -0.5, 0.5 and 1.5 widths around the
        // centre.
        if(numViews % 2 == 0)
        {
            //even offset half a bit
            newPosition.x -= (numViews -1) / 2 * assistWidth;
            newPosition.x -= assistWidth / 2;
        }
        else
        {
            //center one to starting position
            newPosition.x -= ((numViews -1) / 2 * assistWidth);
        }

        assistGO.transform.parent = transform;
        assistGO.transform.localPosition = newPosition;
        assistView.prefabSparkleBlast = prefabAssistSparkleBlast;
        assistView.Tapped += AssistViewTapped;
        assistViews.Add(assistView);
        
        for(int i = 1; i < numViews; ++i)
        {
            assistGO = (GameObject)Instantiate(prefabAssistView);
            assistGO.name = "AssistView" + i;

            Vector3 iconPosition = newPosition;
            // Each further icon is placed one width to the right of the first.
            iconPosition.x = newPosition.x + (i * assistWidth);
            iconPosition.y = v2Hiding.y;
            
            assistGO.transform.parent = transform;
            assistGO.transform.localPosition = iconPosition;
            
            assistView = assistGO.GetComponent<AssistView>();
            assistView.prefabSparkleBlast = prefabAssistSparkleBlast;
            assistView.Tapped += AssistViewTapped;
            assistViews.Add(assistView);
        }
    }
    
    /// <summary>
    /// Stacks icons upward from the end marker, offset by the hiding position, so a new column
    /// starts hidden. Old icons are torn down the same way as in the horizontal layout.
    /// </summary>
    protected void CreateAssistViewsVertical(int numViews)
    {
        //eliminate old ones
        while(assistViews.Count > 0)
        {
            AssistView removeView = assistViews[0];
            removeView.Tapped -= AssistViewTapped;
            
            Destroy(removeView.gameObject);
            assistViews.Remove(removeView);
        }

        assistViews.Clear();

        //create first one
        GameObject assistGO = (GameObject)Instantiate(prefabAssistView);
        assistGO.name = "AssistView0";
        
        AssistView assistView = assistGO.GetComponent<AssistView>();
        // The icon height is read from the first instance and used as the step between rows.
        float assistHeight = assistView.dropTargetView.imageIcon.height;

        Vector3 newPosition = assistEndPos.localPosition;
        newPosition.x += v2Hiding.x;
        newPosition.y += v2Hiding.y;

        assistGO.transform.parent = transform;
        assistGO.transform.localPosition = newPosition;
        assistView.Tapped += AssistViewTapped;
        assistViews.Add(assistView);
        
        for(int i = 1; i < numViews; ++i)
        {
            assistGO = (GameObject)Instantiate(prefabAssistView);
            assistGO.name = "AssistView" + i;

            assistView = assistGO.GetComponent<AssistView>();

            Vector3 iconPosition = newPosition;
            iconPosition.x = newPosition.x;
            // Each icon sits one height above the previous: with a height of 40, the third icon is
            // 80 units above the first.
            iconPosition.y = newPosition.y + (i * assistHeight);
            
            assistGO.transform.parent = transform;
            assistGO.transform.localPosition = iconPosition;
            assistView.Tapped += AssistViewTapped;
            assistViews.Add(assistView);
        }
    }
}
