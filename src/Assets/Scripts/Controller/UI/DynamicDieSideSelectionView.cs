/*
 * Shows one selectable die face. LoadModel stores a type and result, takes the tint from the
 * Rolling-state colour and hooks the radio button, so each value change recolours the icon and
 * replays its frame. LoadModel must run before the button changes, since enabledColor is only set
 * there.
 */
using UnityEngine;

public class DynamicDieSideSelectionView : MonoBehaviour
{
    public PackedSprite imageIcon;
    public UIRadioBtn button;
    
    protected Die.DieResult modelResult;
    protected Die.DieType modelType;
    
    protected Color enabledColor;
    /// <summary>
    /// Unselected faces stay fully opaque but are dimmed to mid grey.
    /// </summary>
    protected Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    
    public Die.DieResult ResultRepresented
    {
        get { return modelResult; }
    }
    
    public void LoadModel(Die.DieType newType, Die.DieResult newResult)
    {
        this.modelResult = newResult;
        this.modelType = newType;
        
        enabledColor = DieView.GetColorForDieState(modelType, Die.DieState.Rolling);
        button.SetValueChangedDelegate( ButtonValueChanged );
    }
    
    public bool IsSelected()
    {
        return button.Value;
    }
    
    public void SetButtonEnabled(bool isEnabled)
    {
        button.controlIsEnabled = isEnabled;
        imageIcon.Hide(!button.controlIsEnabled);
    }
    
    public void SetButtonValue(bool isOn)
    {
        button.Value = isOn;
        // Calls the handler directly so the icon always matches the value just set.
        ButtonValueChanged(button);
    }
    
    protected void SetImageEnabled(bool isEnabled)
    {
        // The frame depends only on the result, so selected and unselected faces differ only in
        // tint.
        string animName = DieView.GetRollAnimFrameName(modelResult);
        
        if (!isEnabled)
        {
            imageIcon.SetColor(disabledColor);
        }
        else
        {
            imageIcon.SetColor(enabledColor);
        }
        
        imageIcon.PlayAnim(animName);
    }
    
    protected void ButtonValueChanged(IUIObject obj)
    {
        SetImageEnabled(button.Value);
    }
}
