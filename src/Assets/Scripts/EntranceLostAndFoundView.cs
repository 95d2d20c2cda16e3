/*
 * Wheel panel where one press spins an arrow over six prize icons and reports the prize it lands
 * on. StartSpin hides the button, plays a sound and tells the LocationPickViewController a spin
 * began, then runs CoroutineSpinArrow. The coroutine picks a random index and eases the arrow
 * round over three to four seconds. It then snaps the arrow to that index's 60-degree slot and
 * passes the matching GameNotification to the controller with integer 0 and the prize icon's
 * position. OnEnable resets the arrow and shows the button again, so each enable allows one spin.
 */
using UnityEngine;
using System.Collections;

public class EntranceLostAndFoundView : MonoBehaviour 
{
	
	public SpriteText textDescription;
	public UIButton buttonSpin;
	public GameObject arrowPivot;
	
	public GameObject goSanity;
	public GameObject goClue;
	public GameObject goStamina;
	public GameObject goCommon;
	public GameObject goTrophy;
	public GameObject goSpell;
	
	private const float kSpinTimeMin			= 3.0f;
	private const float kSpinTimeMax 			= 4.0f;
	/// <summary>
	/// These are int bounds for Random.Range, whose upper bound is exclusive, so the arrow makes 2
	/// or 3 full turns, never 4.
	/// </summary>
	private const int kSpinsMin					= 2;
	private const int kSpinsMax					= 4;
	private const float kStartRotationZ			= 30.0f;
	
	// Use this for initialization
	private void Start () 
	{
		textDescription.Text = Localization.GetString(Localization.StringKey.UI_EntrancePreviewLostAndFound_Description);
	}
	
	private void OnEnable()
	{
		// Reset the spin arrow
		arrowPivot.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, EntranceLostAndFoundView.kStartRotationZ);
		buttonSpin.Hide(false);
	}

	public void SetControlsEnabled(bool isEnabled)
	{
		buttonSpin.controlIsEnabled = isEnabled;
	}

	public void StartSpin ()
	{
		// Hide the button
		buttonSpin.Hide(true);
		// Start spin SFX
		AudioManager.Instance.PlaySFx(AudioManager.Instance.locationEntranceSpinStarted);
		LocationPickViewController controller = GameObject.FindGameObjectWithTag(LocationPickViewController.kTag).GetComponent<LocationPickViewController>(); 
		controller.EntranceSpinStarted();
		StartCoroutine(CoroutineSpinArrow());
	}
	
	protected IEnumerator CoroutineSpinArrow ()
	{
		// Get the start time for animation
		float startSpinTime = Time.time;
		// Ge the duration of the anim
		float spinDuration = Random.Range(EntranceLostAndFoundView.kSpinTimeMin, 
									EntranceLostAndFoundView.kSpinTimeMax);
		// Determine what items we'll receive
		int itemIndex = Random.Range(0, 6);
		// Compute the rotation amount
		float rotationAmt = (-Random.Range(EntranceLostAndFoundView.kSpinsMin, 
								EntranceLostAndFoundView.kSpinsMax) * 360.0f) -
								(itemIndex * 60.0f) - EntranceLostAndFoundView.kStartRotationZ;
		// Percent complete of interpolation
		float percent = 0.0f;
		// The total rotation is chosen so the end angle, the start of 30 plus rotationAmt, equals
		// itemIndex * -60 modulo 360. With index 2 and 3 turns, rotationAmt is -1080 - 120 - 30 =
		// -1230, ending at -1200, which is the same as -120. This makes the later snap land where
		// the eased spin stops.
		while ((Time.time - startSpinTime) < spinDuration)
		{
			// Calculate the spin percentage
			percent = EZAnimation.cubicOut(Time.time - startSpinTime,
										   EntranceLostAndFoundView.kStartRotationZ, 
										   rotationAmt, 
										   spinDuration);
			// Spin the arrow by 360 * randomnum over spin seconds
			arrowPivot.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, percent);
			yield return null;
		}
		// Snap the arrow to the choosen value
		arrowPivot.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, (itemIndex * -60.0f));
		// Set the initial value so we can choke in errors more easily
		GameNotification toPost = null;
		// Choose - Prizes
		Vector3 worldPos = new Vector3();
		// Index i sits at i * -60 degrees, and each value 0 to 5 from Random.Range(0, 6) has a
		// case, so toPost is always set before it is sent.
		switch (itemIndex)
		{
		case 0:
			toPost = new GameNotification(GameNotification.GameNotificationType.SanityCurrent, -1);
			worldPos = this.goSanity.transform.position;
			break;
		case 1:
			toPost = new GameNotification(GameNotification.GameNotificationType.ClueCurrent);
			worldPos = this.goClue.transform.position;
			break;
		case 2:
			toPost = new GameNotification(GameNotification.GameNotificationType.StaminaCurrent, -1);
			worldPos = this.goStamina.transform.position;
			break;
		case 3:
			toPost = new GameNotification(GameNotification.GameNotificationType.CommonItemCurrent, 1);
			worldPos = this.goCommon.transform.position;
			break;
		case 4:
			toPost = new GameNotification(GameNotification.GameNotificationType.TrophyCurrent, -1);
			worldPos = this.goTrophy.transform.position;
			break;
		case 5:
			toPost = new GameNotification(GameNotification.GameNotificationType.SpellCurrent, 1);
			worldPos = this.goSpell.transform.position;
			break;
		}
		LocationPickViewController pickVC = GameObject.FindGameObjectWithTag(LocationPickViewController.kTag).GetComponent<LocationPickViewController>();
		pickVC.EntranceNotificationPurchased(toPost, 0, worldPos);
	}
}
