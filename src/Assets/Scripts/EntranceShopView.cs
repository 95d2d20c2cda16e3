/*
 * Souvenir shop panel of five buttons, each creating a single-quantity GameNotification for a
 * clue, common item, unique item, spell or elder sign. Each handler passes it to the
 * LocationPickViewController found by tag, with a per-button integer and the button's world
 * position. The integers are 1, 2, 3, 4 and 10 in that order. Start sets the description text and
 * fills the list that SetControlsEnabled walks; before Start runs, that list is empty and toggling
 * has no effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntranceShopView : MonoBehaviour 
{
	public UIButton buttonClue;
	public UIButton buttonCommon;
	public UIButton buttonUnique;
	public UIButton buttonSpell;
	public UIButton buttonElderSign;
	public SpriteText textDescription;
	
	/// <summary>
	/// Holds the same five buttons as the fields above; a button added to the panel must also be
	/// added in Start for SetControlsEnabled to toggle it.
	/// </summary>
	private List<UIButton> buttons = new List<UIButton>();

	// Use this for initialization
	private void Start () 
	{
		textDescription.Text = Localization.GetString(Localization.StringKey.UI_EntrancePreviewSouvenirs_Description);
		
		buttons.Add(buttonClue);
		buttons.Add(buttonCommon);
		buttons.Add(buttonUnique);
		buttons.Add(buttonSpell);
		buttons.Add(buttonElderSign);
	}

	public void SetControlsEnabled(bool isEnabled)
	{
		foreach (UIButton uiBtn in buttons) {
			uiBtn.controlIsEnabled = isEnabled;
		}
	}

	public void PurchaseClueToken ()
	{
		GameNotification noteClue = new GameNotification (GameNotification.GameNotificationType.ClueCurrent, 1);
		// The controller is fetched by tag on each press, so this works only while an object with
		// LocationPickViewController.kTag and that component exists in the scene.
		LocationPickViewController controller = GameObject.FindGameObjectWithTag (LocationPickViewController.kTag).GetComponent<LocationPickViewController> ();
		controller.EntranceNotificationPurchased (noteClue, 1, buttonClue.transform.position);
	}

	public void PurchaseCommon ()
	{
		GameNotification noteCommon = new GameNotification (GameNotification.GameNotificationType.CommonItemCurrent, 1);
		LocationPickViewController controller = GameObject.FindGameObjectWithTag (LocationPickViewController.kTag).GetComponent<LocationPickViewController> ();
		controller.EntranceNotificationPurchased (noteCommon, 2, buttonCommon.transform.position);
	}

	public void PurchaseUnique ()
	{
		GameNotification noteUnique = new GameNotification (GameNotification.GameNotificationType.UniqueItemCurrent, 1);
		LocationPickViewController controller = GameObject.FindGameObjectWithTag (LocationPickViewController.kTag).GetComponent<LocationPickViewController> ();
		controller.EntranceNotificationPurchased (noteUnique, 3, buttonUnique.transform.position);
	}

	public void PurchaseSpell ()
	{
		GameNotification noteSpell = new GameNotification (GameNotification.GameNotificationType.SpellCurrent, 1);
		LocationPickViewController controller = GameObject.FindGameObjectWithTag (LocationPickViewController.kTag).GetComponent<LocationPickViewController> ();
		controller.EntranceNotificationPurchased (noteSpell, 4, buttonSpell.transform.position);
	}

	public void PurchaseElderSign ()
	{
		GameNotification noteElderSign = new GameNotification (GameNotification.GameNotificationType.ElderSign, 1);
		LocationPickViewController controller = GameObject.FindGameObjectWithTag (LocationPickViewController.kTag).GetComponent<LocationPickViewController> ();
		controller.EntranceNotificationPurchased (noteElderSign, 10, buttonElderSign.transform.position);
	}
	
	
}
