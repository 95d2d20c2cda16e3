// Stand-in for the EZ GUI toolkit's controls (buttons, radio and toggle buttons, lists, slider, text field)
// and its input and drag-and-drop types. Nothing is drawn and no touch is read: a control holds what the
// code sets, and fires what the code hands it when the host or a test acts through Press, Drop or Type.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public interface IUIObject
{
    GameObject gameObject { get; }
    Transform transform { get; }
}

public interface IUIListObject : IUIObject
{
    string Text { get; set; }
    SpriteText TextObj { get; }
    object Data { get; set; }
}

public interface IKeyFocusable
{
    string Content { get; }
}

public interface IEZDragDrop : IUIObject
{
    bool DropHandled { get; set; }
    GameObject DropTarget { get; }
}

public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, DRAG, RELEASE_OFF }

    public INPUT_EVENT evt;
}

public enum EZDragDropEvent { Begin, Update, Dragged, DragEnter, DragExit, Dropped, Cancelled, CancelDone }

public class EZDragDropParams
{
    public EZDragDropEvent evt;
    public IEZDragDrop dragObj;

    public EZDragDropParams(EZDragDropEvent evt, IEZDragDrop dragObj)
    {
        this.evt = evt;
        this.dragObj = dragObj;
    }
}

public delegate void EZDragDropDelegate(EZDragDropParams parms);
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(IUIObject obj);

public class UIManager : MonoBehaviour
{
    static UIManager manager;

    public float cancelDragDuration = 0.25f;

    public static UIManager instance
    {
        get
        {
            if (manager == null) { manager = new GameObject("UIManager").AddComponent<UIManager>(); }
            return manager;
        }
    }
}

public class AutoSpriteControlBase : AutoSpriteBase, IUIObject, IEZDragDrop
{
    EZInputDelegate inputDelegate;
    EZValueChangedDelegate changeDelegate;
    EZDragDropDelegate dragDropDelegate;

    public bool controlIsEnabled = true;
    public bool IsDraggable;
    public SpriteText spriteText;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";

    public bool DropHandled { get; set; }
    public GameObject DropTarget { get; private set; }

    public virtual string Text
    {
        get { return spriteText == null ? "" : spriteText.Text; }
        set
        {
            if (spriteText == null) { spriteText = gameObject.AddComponent<SpriteText>(); }
            spriteText.Text = value;
        }
    }

    public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }
    public void SetValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate = del; }
    public void AddDragDropDelegate(EZDragDropDelegate del) { dragDropDelegate += del; }

    // What a tap on the control does: the input delegate, the control's own change, then the method
    // named in the inspector on its script. A disabled control takes no input.
    public void Press()
    {
        if (!controlIsEnabled) { return; }
        POINTER_INFO ptr = new POINTER_INFO();
        ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        if (inputDelegate != null) { inputDelegate(ref ptr); }
        if (Toggle()) { ValueChanged(); }
        if (scriptWithMethodToInvoke != null && methodToInvoke != "")
        {
            MethodInfo m = scriptWithMethodToInvoke.GetType().GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new System.Type[0], null);
            m.Invoke(scriptWithMethodToInvoke, null);
        }
    }

    // Changes the control's value as a tap does; true when it changed.
    protected virtual bool Toggle() { return false; }

    protected void ValueChanged()
    {
        if (changeDelegate != null) { changeDelegate(this); }
    }

    // Drags this control onto a target and lets it go there: the target's scripts get OnEZDragDrop,
    // the control's drag-drop delegates get each event; a drop that no target handles is cancelled.
    public void Drop(GameObject target)
    {
        DropHandled = false;
        DropTarget = target;
        Fire(new EZDragDropParams(EZDragDropEvent.Begin, this));
        Tell(target, new EZDragDropParams(EZDragDropEvent.Dropped, this));
        if (!DropHandled)
        {
            Tell(target, new EZDragDropParams(EZDragDropEvent.Cancelled, this));
            Tell(target, new EZDragDropParams(EZDragDropEvent.CancelDone, this));
        }
    }

    // Each event of a drop goes to the target's scripts (OnEZDragDrop), then to the control's delegates.
    void Tell(GameObject target, EZDragDropParams parms)
    {
        if (target != null)
        {
            foreach (MonoBehaviour script in target.GetComponentsInChildren<MonoBehaviour>())
            {
                if (script.gameObject != target) { continue; }
                MethodInfo m = script.GetType().GetMethod("OnEZDragDrop", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null) { m.Invoke(script, new object[] { parms }); }
            }
        }
        Fire(parms);
    }

    void Fire(EZDragDropParams parms)
    {
        if (dragDropDelegate != null) { dragDropDelegate(parms); }
    }
}

public class UIButton : AutoSpriteControlBase
{
}

public class UIRadioBtn : AutoSpriteControlBase
{
    bool isOn;

    // Turning one on turns off the other radio buttons under the same parent.
    public bool Value
    {
        get { return isOn; }
        set
        {
            if (isOn == value) { return; }
            isOn = value;
            if (value && transform.parent != null)
            {
                foreach (Transform sibling in transform.parent)
                {
                    UIRadioBtn other = sibling.gameObject.GetComponent<UIRadioBtn>();
                    if (other != null && other != this) { other.Value = false; }
                }
            }
            ValueChanged();
        }
    }

    protected override bool Toggle()
    {
        if (isOn) { return false; }
        Value = true;
        return false;
    }
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
    int state;

    public int stateCount = 2;
    public int StateNum { get { return state; } }

    public void SetState(int s) { state = s; }
    public void SetToggleState(int s) { state = s; }

    protected override bool Toggle()
    {
        state = (state + 1) % stateCount;
        return true;
    }
}

public class UIListItem : UIButton, IUIListObject
{
    public object Data { get; set; }
    public SpriteText TextObj { get { return spriteText; } }
}

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
    public SpriteText spriteText;

    public object Data { get; set; }
    public SpriteText TextObj { get { return spriteText; } }

    public string Text
    {
        get { return spriteText == null ? "" : spriteText.Text; }
        set
        {
            if (spriteText == null) { spriteText = gameObject.AddComponent<SpriteText>(); }
            spriteText.Text = value;
        }
    }
}

public class UIScrollList : MonoBehaviour, IUIObject
{
    readonly List<IUIListObject> items = new List<IUIListObject>();

    public bool controlIsEnabled = true;
    public IUIListObject SelectedItem;
    public int scrolledToIndex;

    public int Count { get { return items.Count; } }
    public IUIListObject GetItem(int index) { return items[index]; }

    // Makes a copy of the prefab as the list's next item.
    public IUIListObject CreateItem(GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.transform.parent = transform;
        go.SetActive(true);
        IUIListObject item = go.GetComponent<IUIListObject>();
        items.Add(item);
        return item;
    }

    public void ClearList(bool destroy)
    {
        foreach (IUIListObject item in items)
        {
            if (destroy) { Object.Destroy(item.gameObject); }
        }
        items.Clear();
        SelectedItem = null;
    }

    public void ScrollToItem(int index, float scrollTime) { scrolledToIndex = index; }
}

public class UISlider : AutoSpriteControlBase
{
    UIButton knob;
    float sliderValue;

    public float Value
    {
        get { return sliderValue; }
        set
        {
            sliderValue = Mathf.Clamp01(value);
            ValueChanged();
        }
    }

    public AutoSpriteControlBase GetKnob()
    {
        if (knob == null)
        {
            knob = new GameObject("Knob").AddComponent<UIButton>();
            knob.transform.parent = transform;
        }
        return knob;
    }
}

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
    public delegate void FocusDelegate(UITextField field);
    public delegate void CommitDelegate(IKeyFocusable control);

    FocusDelegate focusDelegate;
    CommitDelegate commitDelegate;

    public bool hideInput;

    public string Content { get { return Text; } }

    public void SetFocusDelegate(FocusDelegate del) { focusDelegate = del; }
    public void SetCommitDelegate(CommitDelegate del) { commitDelegate = del; }

    // What a player's typing does: the field takes focus, holds the text, and commits it.
    public void Type(string text)
    {
        if (focusDelegate != null) { focusDelegate(this); }
        Text = text;
        Commit();
    }

    public void Commit()
    {
        if (commitDelegate != null) { commitDelegate(this); }
    }
}
