/*
 * Shows one investigator's portrait with an animated overlay for their state. LoadInvestigator
 * keeps the model, fills the portrait through QuickIconView and sets the overlay. After that,
 * SetStatus, SetDisabled and SetVisible adjust the two sprites on their own. ModelObject returns
 * the investigator that was loaded last.
 */
using UnityEngine;

public class InvestigatorStatusView : MonoBehaviour
{
    private const string kInsaneOverlay = "Shatter";
    private const string kDeadOverlay = "Bloody";
    private const string kAliveOverlay = "Normal";
    public PackedSprite imageIcon;
    public PackedSprite imageStatus;

    private Investigator model;

    /// <summary>
    /// Multiplying the portrait by half grey dims it, and the white colour brings back the sprite's
    /// own colours.
    /// </summary>
    private Color disabledColor = new Color(0.5f, 0.5f, 0.5f);
    private Color enabledColor = new Color(1.0f, 1.0f, 1.0f);

    public Investigator ModelObject
    {
        get
        {
            return model;
        }
    }

    public void LoadInvestigator(Investigator toLoad)
    {
        model = toLoad;

        QuickIconView.LoadIcon(toLoad, imageIcon);
        SetStatus(toLoad.Status);
    }

    public void SetDisabled(bool isDisabled)
    {
        if (isDisabled == true)
        {
            imageIcon.SetColor(disabledColor);
        }
        else
        {
            imageIcon.SetColor(enabledColor);
        }
    }

    public void SetVisible(bool isVisible)
    {
        imageIcon.Hide(!isVisible);
        imageStatus.Hide(!isVisible);
    }

    /// <summary>
    /// Maps each listed state to an overlay animation by name. Any state not listed leaves the
    /// overlay playing whatever it played before.
    /// </summary>
    public void SetStatus(Investigator.InvestigatorState toSet)
    {
        switch (toSet)
        {
            case Investigator.InvestigatorState.Deceased:
                imageStatus.PlayAnim(kDeadOverlay);
                break;
            case Investigator.InvestigatorState.Insane:
                imageStatus.PlayAnim(kInsaneOverlay);
                break;
            case Investigator.InvestigatorState.Playable:
                imageStatus.PlayAnim(kAliveOverlay);
                break;
            default:
                break;
        }
    }
}
