/*
 * Panel of five first-aid buttons, each building one or two sanity or stamina GameNotification
 * objects. Each handler passes them to the scene's LocationPickViewController through
 * EntranceNotificationPurchased, along with an integer and the pressed button's world position.
 * The two "free" handlers send a fixed amount of 1 with integer 0. The "full" handlers size the
 * restore from the active investigator's max and current values in GameModel.Instance. Start fills
 * the button list that SetControlsEnabled toggles, so enabling or disabling reaches the buttons
 * only after Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntranceFirstAidView : MonoBehaviour 
{
	public UIButton buttonFreeSanity;
	public UIButton buttonFreeStamina;
	public UIButton buttonFullSanity;
	public UIButton buttonFullStamina;
	public UIButton buttonFullBoth;
	public SpriteText textDescription;
	
	private List<UIButton> buttons = new List<UIButton>();
	
	// Use this for initialization
	private void Start ()
	{
		textDescription.Text = Localization.GetString(Localization.StringKey.UI_EntrancePreviewMedical_Description);
		
		buttons.Add(buttonFreeSanity);
		buttons.Add(buttonFreeStamina);
		buttons.Add(buttonFullSanity);
		buttons.Add(buttonFullStamina);
		buttons.Add(buttonFullBoth);
	}

	public void SetControlsEnabled(bool isEnabled)
	{
		foreach (UIButton uiBtn in buttons) {
			uiBtn.controlIsEnabled = isEnabled;
		}
	}

	public void LocationEntranceFreeSanity ()
	{
		GameNotification noteSanity = new GameNotification (GameNotification.GameNotificationType.SanityCurrent, 1);
		// The controller is looked up by tag on every press, so an object carrying
		// LocationPickViewController.kTag with that component must be in the scene, or the call
		// fails before anything is sent.
		LocationPickViewController controller = GameObject.FindGameObjectWithTag (LocationPickViewController.kTag).GetComponent<LocationPickViewController> ();
		controller.EntranceNotificationPurchased (noteSanity, 0, buttonFreeSanity.transform.position);
	}

	public void LocationEntranceFreeStamina ()
	{
		GameNotification notestamina = new GameNotification (GameNotification.GameNotificationType.StaminaCurrent, 1);
		LocationPickViewController controller = GameObject.FindGameObjectWithTag (LocationPickViewController.kTag).GetComponent<LocationPickViewController> ();
		controller.EntranceNotificationPurchased (notestamina, 0, buttonFreeStamina.transform.position);
	}

	public void LocationEntranceFullSanity ()
	{
		GameModel model = GameModel.Instance;
		// Amount needed to refill, e.g. max 5 and current 3 gives 2; at full sanity this is 0 and
		// the notification is still sent.
		int diff = (model.ActiveInvestigator.MaxSanity - model.ActiveInvestigator.CurrentSanity);
		GameNotification noteSanity = new GameNotification (GameNotification.GameNotificationType.SanityCurrentFull, diff);
		LocationPickViewController controller = GameObject.FindGameObjectWithTag (LocationPickViewController.kTag).GetComponent<LocationPickViewController> ();
		controller.EntranceNotificationPurchased (noteSanity, 2, buttonFullSanity.transform.position);
	}

	public void LocationEntranceFullStamina ()
	{
		GameModel model = GameModel.Instance;
		int diff = (model.ActiveInvestigator.MaxStamina - model.ActiveInvestigator.CurrentStamina);
		GameNotification notestamina = new GameNotification (GameNotification.GameNotificationType.StaminaCurrentFull, diff);
		LocationPickViewController controller = GameObject.FindGameObjectWithTag (LocationPickViewController.kTag).GetComponent<LocationPickViewController> ();
		controller.EntranceNotificationPurchased (notestamina, 2, buttonFullStamina.transform.position);
	}

	public void LocationEntranceFullStaminaSanity ()
	{
		GameModel model = GameModel.Instance;
		int staminaDiff = (model.ActiveInvestigator.MaxStamina - model.ActiveInvestigator.CurrentStamina);
		int sanityDiff = (model.ActiveInvestigator.MaxSanity - model.ActiveInvestigator.CurrentSanity);
		// Stamina goes into the list first, then sanity, and both travel in one call to the list
		// overload with integer 4.
		LocationPickViewController controller = GameObject.FindGameObjectWithTag (LocationPickViewController.kTag).GetComponent<LocationPickViewController> ();
		List<GameNotification> notesWithPrice = new List<GameNotification> ();
		GameNotification notestamina = new GameNotification (GameNotification.GameNotificationType.StaminaCurrentFull, staminaDiff);
		notesWithPrice.Add (notestamina);
		notestamina = new GameNotification (GameNotification.GameNotificationType.SanityCurrentFull, sanityDiff);
		notesWithPrice.Add (notestamina);
		
		controller.EntranceNotificationPurchased (notesWithPrice, 4, buttonFullBoth.transform.position);
	}
}
