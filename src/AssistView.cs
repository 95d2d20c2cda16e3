/*
 * Shows one investigator as a drop target for an assist die and reacts when a die lands there or
 * is taken back. LoadModel sets the icon, the drop handler and whether drops are allowed. Assisted
 * plays a sparkle, tints the icon to the held colour and hides the drop marker. Cancel fades the
 * icon back to white and allows drops again. Clicked raises Tapped for the parent to relay.
 */
using UnityEngine;

public class AssistView : MonoBehaviour
{
    public delegate void TapDelegate(AssistView tappedView);

    public event TapDelegate Tapped = delegate{};

    public GameObject prefabSparkleBlast;
    public DieDropTargetView dropTargetView;
    
    protected Investigator modelInvestigator;

    public Investigator Model
    {
        get { return modelInvestigator; }
    }
    
    public void LoadModel(bool isAble, Investigator toLoad, DieDropTargetView.HandleDropDelegate dropDelegateMethod)
    {
        modelInvestigator = toLoad;
        
        QuickIconView.LoadIcon(toLoad, dropTargetView.imageIcon);
        dropTargetView.SetupDropTarget(dropDelegateMethod);
        dropTargetView.DropsAllowed = isAble;
        // The allowed flag both gates drops and sets how the target is drawn, so the two stay in
        // step.
        dropTargetView.ShowDropAllowed(isAble);
    }

    public void Assisted()
    {
        // The held tint marks the icon as used, matching dice that are held.
        Color toTint = DieView.colorHeldTint;
                
        SparkleBlastView.CreateSparkleBlast(prefabSparkleBlast, DieView.GetColorForDieState(Die.DieType.Green, Die.DieState.Held),
            transform.position);
        FadeSprite.Do(dropTargetView.imageIcon, EZAnimation.ANIM_MODE.To, toTint, EZAnimation.linear, 0.5f);

        if(dropTargetView.imageDropIcon != null)
        {
            // The drop marker is optional, so the null check lets prefabs without one still be
            // assisted.
            dropTargetView.imageDropIcon.Hide(true);
        }

        AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayGlyphAssisted);
    }

    public void Cancel()
    {
        // Opaque white is the untinted colour, so the fade undoes the tint from Assisted.
        Color original = new Color(1f, 1f, 1f, 1f);
        
        FadeSprite.Do(dropTargetView.imageIcon, EZAnimation.ANIM_MODE.To, original, EZAnimation.linear, 0.5f);
        // Re-enabling drops lets the same investigator be assisted again after a cancel.
        dropTargetView.DropsAllowed = true;
    }

    public void Clicked()
    {
        Tapped(this);
    }
}
