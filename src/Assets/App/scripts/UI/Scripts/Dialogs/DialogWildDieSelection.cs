/*
 * Lets the player pick a result for a wild die from four radio buttons. LoadDialog must run before
 * Show, because it stores the die view and hooks up the tint handler. While the dialog is open,
 * each pick is previewed on the die view. Confirm writes the pick to the die model, and Cancel
 * rebuilds the view from the model, discarding the preview.
 */
using UnityEngine;

public class DialogWildDieSelection : DialogBase 
{
	public UIRadioBtn selectionInvestigation;
	public UIRadioBtn selectionLore;
	public UIRadioBtn selectionTerror;
	public UIRadioBtn selectionPeril;
	public GameObject prefabSparkleBlast;
	
	protected DieView wildDieView;
	
	public void LoadDialog(DieView dieView)
	{
		wildDieView = dieView;
		selectionInvestigation.SetValueChangedDelegate(ButtonValueChanged);
		selectionLore.SetValueChangedDelegate(ButtonValueChanged);
		selectionTerror.SetValueChangedDelegate(ButtonValueChanged);
		selectionPeril.SetValueChangedDelegate(ButtonValueChanged);
	}
	
	public override void Show()
	{
		base.Show();
		textTitle.Text = Localization.GetString(Localization.StringKey.UI_WildDieDialog_Title);
		// Preselects the button for the die's current result; for example, a LORE die opens with
		// Lore checked.
		switch(wildDieView.ModelObject.Result) 
		{
		case Die.DieResult.INVESTIGATION4:
			selectionInvestigation.Value = true;
			break;
		case Die.DieResult.LORE:
			selectionLore.Value = true;
			break;
		case Die.DieResult.PERIL:
			selectionPeril.Value = true;
			break;
		case Die.DieResult.TERROR:
			selectionTerror.Value = true;
			break;
		// If the die has no matching result, every button is cleared and greyed, and confirm stays
		// hidden until OptionSelected shows it.
		default:
			selectionInvestigation.Value = false;
			selectionInvestigation.SetColor(DieView.colorGrayTint);
			selectionLore.Value = false;
			selectionLore.SetColor(DieView.colorGrayTint);
			selectionPeril.Value = false;
			selectionPeril.SetColor(DieView.colorGrayTint);
			selectionTerror.Value = false;
			selectionTerror.SetColor(DieView.colorGrayTint);
			buttonConfirm.gameObject.SetActiveRecursively(false);
			break;
		}
	}
	
	public void OptionSelected()
	{
		// Update the object
		buttonConfirm.gameObject.SetActiveRecursively(true);
		Die.DieResult type = GetTypeFromSelections();
		// The die keeps its type and state, and only its shown result changes, so this is a
		// preview that CancelDialog can undo.
		wildDieView.TempChangeDie(wildDieView.ModelObject.Type, wildDieView.ModelObject.State, type);
		
		SparkleBlastView.CreateSparkleBlast(prefabSparkleBlast, DieView.GetColorForDieState(Die.DieType.Red, Die.DieState.Rolling), wildDieView.transform.position);
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericSelectionMade);
	}
	
	public override void ConfirmDialog()
	{
		Die.DieResult type = GetTypeFromSelections();
		// Only here does the model change; everything before this touched the view alone.
		wildDieView.ModelObject.Result = type;
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericDieChanged);
		
		
		// hand off to base
		base.ConfirmDialog();
	}
	
	public override void CancelDialog()
	{
		base.CancelDialog();
		// Runs after the base cancel, so the die view drops any preview shown by OptionSelected.
		wildDieView.UpdateFromModel();
	}
	
	/// <summary>
	/// Checks the buttons in a fixed order and returns PERIL when none of the first three is set,
	/// including when nothing is selected.
	/// </summary>
	protected Die.DieResult GetTypeFromSelections()
	{
		if(selectionInvestigation.Value)
			return Die.DieResult.INVESTIGATION4;
		if(selectionLore.Value)
			return Die.DieResult.LORE;
		if(selectionTerror.Value)
			return Die.DieResult.TERROR;
		return Die.DieResult.PERIL;
	}
	
	protected void ButtonValueChanged(IUIObject obj)
	{
		// Assumes only radio buttons are registered to this handler, as LoadDialog does; a checked
		// button gets the red tint and an unchecked one gets grey.
		UIRadioBtn button = (UIRadioBtn)obj;	
		if(button.Value)
		{
			button.SetColor(DieView.colorRedTint);
		}
		else
		{
			button.SetColor(DieView.colorGrayTint);
		}
	}
}
