/*
 * Lets the player choose whether an assist costs one Sanity or one Stamina point, using a
 * two-position slider where 0 means Sanity and 1 means Stamina. LoadModel picks the higher stat as
 * the default and writes both button labels directly, with the chosen one reduced by one. Later
 * moves of the slider, whether from the buttons or from a drag, go through SliderValueChanged.
 * That handler keeps the icon on the knob and rewrites both labels from the stored investigator.
 */
using UnityEngine;

public class AssistPenaltySlider : MonoBehaviour {
	const float kSanityValue = 0.0f;
	const float kStaminaValue = 1.0f;
	const int kSliderModifier = -1;
	
	public enum AssistPenaltyState {
		Sanity,
		Stamina
	}
	protected AssistPenaltyState								curState;

	public AssistPenaltyState State {
		get { return curState; }
	}

	public UISlider		slider;
	public QuickIconView		imageIcon;

	public UIButton									buttonSanity;
	public UIButton									buttonStamina;
	protected Investigator								modelInvestigator;

	public Investigator Model {
		get { return modelInvestigator;	}
	}
	protected bool									isInitializing = false;
	
	// Use this for initialization
	public void Start () {
		slider.SetValueChangedDelegate(SliderValueChanged);
		slider.SetInputDelegate(SliderInputDelegate);
	}

	public void LoadModel(Investigator toLoad)
	{
		Debug.Log ("AssistSlider LoadModel");
		// While this flag is set, SliderValueChanged only moves the icon, so setting slider.Value
		// below cannot overwrite the labels written here.
		isInitializing = true;
		modelInvestigator = toLoad;

		int investigatorSanity = toLoad.CurrentSanity;
		int investigatorStamina = toLoad.CurrentStamina;
		// Ties take the else branch, so Sanity 3 and Stamina 3 default to Stamina, with labels
		// Stamina 2 and Sanity 3.
		if(investigatorSanity > investigatorStamina)
		{
			buttonSanity.Text = (investigatorSanity+kSliderModifier).ToString();
			curState = AssistPenaltyState.Sanity;
			slider.Value = kSanityValue;
			buttonStamina.Text = investigatorStamina.ToString();
		}
		else
		{
			buttonStamina.Text = (investigatorStamina+kSliderModifier).ToString();
			curState = AssistPenaltyState.Stamina;
			slider.Value = kStaminaValue;
			buttonSanity.Text = investigatorSanity.ToString();
		}
		
		isInitializing = false;
		
		imageIcon.LoadIcon(toLoad);
	}

	public void StaminaSelected()
	{
		slider.Value = kStaminaValue;
	}

	public void SanitySelected()
	{
		slider.Value = kSanityValue;
	}

	protected void SliderInputDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
		{
			// Snaps a released knob to the nearest end: a release at 0.6 becomes 1 (Stamina) and
			// one at 0.4 becomes 0 (Sanity).
			slider.Value = Mathf.RoundToInt(slider.Value);
		}
	}

	protected void SliderValueChanged(IUIObject changedObject)
	{
		Debug.Log("AssistSlider: " + this + " SliderValueChanged: " + slider.Value);

		// update icon
		Vector3 newImagePos = slider.GetKnob().gameObject.transform.localPosition;
		newImagePos.z -= 0.2f;
		imageIcon.gameObject.transform.localPosition = newImagePos;

		//update text
		if (isInitializing == false)
		{
			// Mid-drag values are rounded here too, so 0.3 already shows the Sanity penalty before
			// the release snap.
			if (Mathf.Round(slider.Value) == kSanityValue)	// if it is rounded at 0
			{
				UpdateTextForSanity();
			}
			else	// if it is rounded at 1
			{
				UpdateTextForStamina();
			}
		}
	}

	protected void UpdateTextForSanity()
	{
		buttonStamina.Text = modelInvestigator.CurrentStamina.ToString();
		buttonSanity.Text = (modelInvestigator.CurrentSanity+kSliderModifier).ToString();
	}

	protected void UpdateTextForStamina()
	{
		buttonStamina.Text = (modelInvestigator.CurrentStamina+kSliderModifier).ToString();
		buttonSanity.Text = modelInvestigator.CurrentSanity.ToString();	
	}
}
