/*
 * Turns the complete button on or off and passes its confirmation to the battle play view
 * controller; LoadModel has an empty body, so it shows nothing of the task.
 */
using UnityEngine;
using PreviewLabs;
using System.Collections.Generic;

public class AncientOneTaskView : MonoBehaviour
{
    public List<TaskIconView> taskIcons;
    public Material matTaskIcon;
    public UIButton buttonComplete;

    public AncientOneBattlePlayViewController aoPlayVC;

    public void LoadModel(Task toModel)
    {
    }

    public void ShowCompletable(bool isCompletable)
    {
        buttonComplete.controlIsEnabled = isCompletable;

        if(isCompletable == true)
        {
            buttonComplete.Color = Color.white;
        }
        else
        {
            // Clear makes the disabled button fully transparent, so it is hidden rather than
            // greyed out.
            buttonComplete.Color = Color.clear;
        }
    }
    
    public void ConfirmTask()
    {
        aoPlayVC.CompleteTask();
    }
}
