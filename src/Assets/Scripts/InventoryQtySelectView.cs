/*
 * A quantity stepper: the plus and minus buttons change an integer count, refresh its label and
 * raise ValueChanged with this view as the source.
 */
using UnityEngine;

public class InventoryQtySelectView : MonoBehaviour
{
    public delegate void QtySelectValueChanged(InventoryQtySelectView source);
    public event QtySelectValueChanged ValueChanged = delegate {};

    public PackedSprite imageIcon;
    public UIButton buttonPlus;
    public UIButton buttonMinus;
    public SpriteText textQty;

    protected int curQty;
    
    public int Qty
    {
        get { return curQty; }
        set 
        { 
            curQty = value; 
            // Setting Qty refreshes the label and the minus button but does not raise
            // ValueChanged; only the button handlers raise it.
            QtyUpdated();
        }
    }
    
    // Use this for initialization
    public void Start()
    {
        // Makes both buttons invoke their handlers on this component.
        buttonPlus.scriptWithMethodToInvoke = this;
        buttonMinus.scriptWithMethodToInvoke = this;
    }
    
    public void DecrementQty()
    {
        curQty--;
        QtyUpdated();
        ValueChanged(this);
    }
    
    public void IncrementQty()
    {
        curQty++;
        QtyUpdated();
        ValueChanged(this);
    }

    public void ShowIncrement(bool isVisible)
    {
        buttonPlus.Hide(!isVisible);
    }

    public void ShowDecrement(bool isVisible)
    {
        buttonMinus.Hide(!isVisible);
    }
    
    protected void QtyUpdated()
    {
        
        textQty.Text = curQty.ToString();
        
        // Hiding the minus button at zero or below stops the buttons from taking the count
        // negative; no upper limit is applied here.
        if(curQty <= 0)
        {
            ShowDecrement(false);
        }
        else
        {
            ShowDecrement(true);
        }
    }
}
